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
                    // Mono's GDI+ draws text after GDI+'s leading padding but measures it without the
                    // trailing one, so that padding is added for the text to fit its shape.
                    if (System.Type.GetType("Mono.Runtime") != null)
                        size.Width += (int)System.Math.Ceiling(Style.Font.Height / 6f);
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
