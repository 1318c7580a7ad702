using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
  public partial class CubicFigure
  {
    /// <summary>
    /// The front face fills the bounds below and left of the cube's depth; the outline runs round
    /// the front face and the top and right faces and is closed.
    /// </summary>
    public override void calcGeometry( Rectangle bounds )
    {
      outerRect = bounds;
      innerRect = new Rectangle( bounds.X, bounds.Y + m, bounds.Width - m, bounds.Height - m );
      cuboidPoint = new Point[] {
        new Point( bounds.Left, bounds.Top + m ),
        new Point( bounds.Left + m, bounds.Top ),
        new Point( bounds.Right, bounds.Top ),
        new Point( bounds.Right, bounds.Bottom - m ),
        new Point( innerRect.Right, bounds.Bottom ),
        new Point( bounds.Left, bounds.Bottom ),
        new Point( bounds.Left, bounds.Top + m ) };
    }
  }
}
