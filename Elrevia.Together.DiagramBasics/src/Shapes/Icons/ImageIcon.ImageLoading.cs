/*
 * Loads an icon bitmap from this assembly's embedded resources by name and sizes the icon to match
 * it.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Elrevia.Together.DiagramBasics.Shapes.Icons
{
  public partial class ImageIcon
  {
    /// <summary>
    /// Loads the named image from this assembly's resources; a missing image is a blank 16x16
    /// placeholder.
    /// </summary>
    public ImageIcon(string imageName, float rx, float ry, int anchor) : base(rx, ry)
    {
      this.Anchor = anchor;
      this._image = loadImage(imageName);
      // The size comes from the loaded bitmap, so the fallback gives 16x16.
      this.mySize = this._image.Size;
    }

    private static Bitmap loadImage(string imageName)
    {
      Assembly assembly = typeof(ImageIcon).Assembly;
      // Resources are checked in enumeration order, and the first match wins.
      foreach (string resource in assembly.GetManifestResourceNames())
      {
        string file = Path.GetFileNameWithoutExtension(resource);
        // The resource name loses its last extension and then must equal the name or end with "."
        // plus the name. For example, "A.Icons.plus.png" matches "plus".
        if (file == imageName || file.EndsWith("." + imageName))
        {
          using (Stream s = assembly.GetManifestResourceStream(resource))
            return new Bitmap(s);
        }
      }
      return new Bitmap(16, 16);
    }
  }
}
