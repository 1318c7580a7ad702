using System;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
  public partial class CircleFigure
  {
    /// <summary>
    /// The largest circle centred in the bounds.
    /// </summary>
    public override void calcGeometry( Rectangle bounds )
    {
      int d = Math.Min( bounds.Width, bounds.Height );
      circle = new Rectangle( bounds.X + ( bounds.Width - d ) / 2, bounds.Y + ( bounds.Height - d ) / 2, d, d );
    }
  }
}
