/*
 * Places a handle at a fixed fraction of a rectangle, so the handle follows the node whenever the
 * node moves or resizes. A component of 0 means the left or top edge, 1 means the right or bottom
 * edge, and 0.5 means the middle.
 */
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Handle
{
  public partial class RelativeLocator : IHandleLocator
  {
    /// <summary>
    /// The eight shared compass locators. Because they are static and mutable, calling setPoint on
    /// one moves every handle that uses it.
    /// </summary>
    public static RelativeLocator S = new RelativeLocator(0.5f,1);
    public static RelativeLocator N = new RelativeLocator(0.5f,0);
    public static RelativeLocator E = new RelativeLocator(1,0.5f);
    public static RelativeLocator W = new RelativeLocator(0,0.5f);
    public static RelativeLocator SE = new RelativeLocator(1,1);
    public static RelativeLocator SW = new RelativeLocator(0,1);
    public static RelativeLocator NE = new RelativeLocator(1,0);
    public static RelativeLocator NW = new RelativeLocator(0,0);
    
    private PointF relPoint = PointF.Empty;

    public RelativeLocator(PointF relPoint)
      : base()
    {
      setPoint(relPoint);
    }

    public void setPoint(PointF relPoint)
    {
      this.relPoint = relPoint;
    }

    /// <summary>
    /// Example: bounds (10,20,100,50) with relPoint (0.5,1) gives (10+50, 20+50) = (60,70), the
    /// bottom-centre point.
    /// </summary>
    public PointF getLocation(Rectangle bounds)
    {
      return new PointF(
        bounds.X + bounds.Width * relPoint.X,
        bounds.Y + bounds.Height * relPoint.Y);
    }
  }
}
