using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
  public partial class TabFigure
  {
    /// <summary>
    /// The tab sits on the top left, a third of the width wide and as high as the top inset it
    /// adds; the pocket takes the rest of the bounds below it.
    /// </summary>
    public override void calcGeometry( Rectangle bounds )
    {
      tail = new Rectangle( bounds.X, bounds.Y, bounds.Width / 3, tabInt );
      ip = new Rectangle( bounds.X, bounds.Y + tabInt, bounds.Width, bounds.Height - tabInt );
    }
  }
}
