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

  public partial class ActorFigure
  {
    /// <summary>
    /// A head over a stick figure filling the bounds: arms at a fifth of the height below the
    /// head, legs from two thirds down to the baseline. The first and last points of the outline
    /// lie on the baseline; body is the trunk inside the outline.
    /// </summary>
    public override void calcGeometry( Rectangle bounds )
    {
      float cx = bounds.X + bounds.Width / 2f;
      float headSize = Math.Min( bounds.Width, bounds.Height ) * 0.3f;
      shadowRect = new RectangleF( cx - headSize / 2, bounds.Y, headSize, headSize );
      float top = bounds.Y + headSize;
      float bottom = bounds.Bottom - 1;
      float legTop = bounds.Y + bounds.Height * 0.65f;
      float half = bounds.Width / 2f - 1;
      float trunk = Math.Max( 2f, bounds.Width / 10f );
      float armTop = top + ( legTop - top ) * 0.15f;
      float armBottom = top + ( legTop - top ) * 0.3f;
      leftArmPoly = new PointF[] {
        new PointF( cx - half, bottom ), new PointF( cx - trunk, legTop ), new PointF( cx - trunk, armBottom ),
        new PointF( cx - half, armBottom ), new PointF( cx - half, armTop ), new PointF( cx - trunk, armTop ),
        new PointF( cx - trunk, top ), new PointF( cx + trunk, top ), new PointF( cx + trunk, armTop ),
        new PointF( cx + half, armTop ), new PointF( cx + half, armBottom ), new PointF( cx + trunk, armBottom ),
        new PointF( cx + trunk, legTop ), new PointF( cx + half, bottom ), new PointF( cx + half - 2 * trunk, bottom ),
        new PointF( cx, legTop + 2 * trunk ), new PointF( cx - half + 2 * trunk, bottom ) };
      leftArm = new RectangleF( cx - half, armTop, half - trunk, armBottom - armTop );
      body = new RectangleF( cx - trunk + 1, armTop + 1, 2 * trunk - 2, legTop - armTop );
    }
  }

  public partial class ComponentFigure
  {
    /// <summary>
    /// The body right of a tab's width, and two tabs twice TABHEIGHT wide across its left edge,
    /// at a fifth and at three fifths of the height.
    /// </summary>
    public override void calcGeometry( Rectangle bounds )
    {
      boxRight = new RectangleF( bounds.X + TABHEIGHT, bounds.Y, bounds.Width - TABHEIGHT - 1, bounds.Height - 1 );
      boxTop = new RectangleF( bounds.X, bounds.Y + bounds.Height / 5f, 2 * TABHEIGHT, TABHEIGHT );
      boxLeft = new RectangleF( bounds.X, bounds.Y + bounds.Height * 3 / 5f, 2 * TABHEIGHT, TABHEIGHT );
    }
  }

  public partial class CaseWorkerFigure
  {
    /// <summary>
    /// The ellipse that getRadius fits into the bounds, the stick figure laid out on a tenth of
    /// it, and an arm stub across each side at half its height.
    /// </summary>
    public override void calcGeometry( Rectangle bounds )
    {
      radius = getRadius( bounds );
      w = Math.Min( radius.Width, radius.Height ) / 10f;
      float middle = radius.Y + radius.Height / 2 - w / 2;
      leftArm = new RectangleF( radius.X - w, middle, 2 * w, w );
      rightArm = new RectangleF( radius.Right - w, middle, 2 * w, w );
    }
  }
}
