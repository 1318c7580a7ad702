/*
 * Maps a shape's bounds to the point where a handle sits.
 */
namespace Elrevia.Together.DiagramBasics.Shapes.Handle
{
  using System.Drawing;

  public interface IHandleLocator
  {
    PointF getLocation(Rectangle bounds);
  }
}
