using System;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml
{
  internal class FigureGeometry
  {
    /// <summary>
    /// The largest circle of at most the given diameter centred in the bounds.
    /// </summary>
    internal static Rectangle Circle( Rectangle bounds, int diameter )
    {
      int d = Math.Max( 0, Math.Min( diameter, Math.Min( bounds.Width, bounds.Height ) ) );
      return new Rectangle( bounds.X + ( bounds.Width - d ) / 2, bounds.Y + ( bounds.Height - d ) / 2, d, d );
    }
  }

  public partial class EntityFigure
  {
    /// <summary>
    /// A circle resting on a line: the circle fills the bounds above the line.
    /// </summary>
    public override void calcGeometry( Rectangle bounds )
    {
      ellipseRect = FigureGeometry.Circle( new Rectangle( bounds.X, bounds.Y, bounds.Width, bounds.Height - 3 ), int.MaxValue );
      rect = new Rectangle( ellipseRect.X, ellipseRect.Bottom + 2, ellipseRect.Width, 1 );
    }
  }

  public partial class ControlFigure
  {
    /// <summary>
    /// A circle with an arrow head on its top, an eighth of the diameter wide.
    /// </summary>
    public override void calcGeometry( Rectangle bounds )
    {
      shadowRect = FigureGeometry.Circle( bounds, int.MaxValue );
      radius = Math.Max( 2, shadowRect.Width / 8 );
      h = radius;
    }
  }

  public partial class BoundaryFigure
  {
    /// <summary>
    /// A circle whose left edge carries the boundary's upright line.
    /// </summary>
    public override void calcGeometry( Rectangle bounds )
    {
      radius = FigureGeometry.Circle( bounds, int.MaxValue );
    }
  }

  public partial class WorkerFigure
  {
    /// <summary>
    /// A circle with an arrow head on its top, holding a stick figure laid out on a tenth of
    /// the diameter.
    /// </summary>
    public override void calcGeometry( Rectangle bounds )
    {
      radius = FigureGeometry.Circle( bounds, int.MaxValue );
      radaus = radius.Width / 10f;
      width = Math.Max( 2f, radius.Width / 8f );
      h = width;
    }
  }
}
