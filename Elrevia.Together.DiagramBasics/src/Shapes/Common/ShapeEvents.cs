namespace Elrevia.Together.DiagramBasics.Shapes.Common
{
  /// <summary>
  /// Change categories a shape reports to its listeners; they are bit flags and are OR-ed
  /// together. Bits 64 and 128 are the shape's visibility marks.
  /// </summary>
  public class INotifiableShape
  {
    public const int MOVED = 1;
    public const int RESIZED = 2;
    public const int STYLE_CHANGED = 8;
  }

  public class ShapeEvent
  {
    public const int LAYOUT = 16;
    public const int CHILD_ADDED = 32;
    public const int CHILD_REMOVED = 512;
    public const int VISUAL_CHANGED = 1024;
    public const int SUBSHAPE = 2048;
    /// <summary>
    /// Categories after which a container lays out its children again: size, text, style,
    /// explicit layout, children added or removed, and a child shown or hidden (64, 128).
    /// </summary>
    public const int LAYOUT_DEMAND = INotifiableShape.RESIZED | 4 | INotifiableShape.STYLE_CHANGED | LAYOUT
                                     | CHILD_ADDED | 64 | 128 | CHILD_REMOVED | VISUAL_CHANGED;
  }

  /// <summary>
  /// Request codes a shape sends to its container; code 1 asks to be shown.
  /// </summary>
  public class ShapeRequest
  {
    public const int EXPAND_REQUEST = 2;
  }
}
