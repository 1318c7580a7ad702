/*
 * An ImageIcon created with a different fixed name string, the caller's offsets and the caller's
 * anchor.
 */
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Icons
{
  public class ShortcutIcon : ImageIcon 
  {
    public ShortcutIcon(float rx, float ry, int anchor) : base("dei_shortcut", rx, ry, anchor)
    {} 
  }
}
