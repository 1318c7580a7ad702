/*
 * Locator that ignores the bounds passed to it and always returns its fixed point, so a handle
 * using it does not follow its node.
 */
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Handle
{
  public class SimpleLocator : IHandleLocator
  {
    private PointF absPoint = PointF.Empty;

    public SimpleLocator(PointF absPoint) : base()
    {
      setPoint(absPoint);
    }

    public void setPoint(PointF absPoint)
    {
      this.absPoint = absPoint;
    }

    public PointF getLocation(Rectangle bounds)
    {
      return new PointF(this.absPoint.X,this.absPoint.Y);
    }
  }
}
