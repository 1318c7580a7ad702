/*
 * Lets subclasses store a rectangle as the figure's cached bounds.
 */
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
  public abstract partial class AbstractFigure
  {
    protected void cacheBounds( Rectangle bounds )
    {
      // Overwrites any earlier value without recomputing anything.
      this.cachedBounds = bounds;
    }
  }
}
