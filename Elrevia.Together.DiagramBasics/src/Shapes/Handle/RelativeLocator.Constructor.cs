/*
 * Lets callers pass x and y separately, wrapped into one PointF.
 */
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Handle
{
  public partial class RelativeLocator
  {
    public RelativeLocator(float x, float y)
      : this(new PointF(x, y))
    {
    }
  }
}
