/*
 * An ImageIcon created with a fixed name string, the caller's offsets and the caller's anchor.
 */
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Icons
{
  public class LockedIcon : ImageIcon 
  {
    public LockedIcon(float rx, float ry, int anchor) : base("dei_lock", rx, ry, anchor)
      {}
  }
}
