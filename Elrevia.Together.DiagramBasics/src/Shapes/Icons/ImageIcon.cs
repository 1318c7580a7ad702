/*
 * Icon that draws a bitmap scaled into its bounds and then a one-pixel black frame, which is
 * shrunk by one pixel so it stays inside the box.
 */
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Icons
{
  public partial class ImageIcon : AbstractIcon
  {
    private Bitmap _image;

    public override void paint(IDiagramGraphics g, Rectangle shapeBounds)
    {
      RectangleF box = getBounds(shapeBounds);
      g.DrawImage(this._image, box.X, box.Y, box.Width, box.Height);
      g.DrawRectangle(Pens.Black, box.X, box.Y, box.Width - 1, box.Height - 1);
    }
  }
}
