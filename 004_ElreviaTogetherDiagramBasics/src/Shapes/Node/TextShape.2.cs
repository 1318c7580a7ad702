using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node {
    public partial class TextShape {
        /// <summary>
        /// Measures the text in the shape's font; true when the measured size changed. No text, or
        /// no style or font yet, measures as empty.
        /// </summary>
        protected virtual bool adjustSizeToText() {
            Size size = Size.Empty;
            if (shapeText != null && shapeText.Length > 0 && Style != null && Style.Font != null) {
                lock (cGraphics) {
                    size = Size.Ceiling(cGraphics.MeasureString(shapeText, Style.Font));
                }
            }
            if (size == textSize) {
                return false;
            }
            textSize = size;
            return true;
        }
    }
}
