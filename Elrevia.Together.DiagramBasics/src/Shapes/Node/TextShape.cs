/*
 * A single-line text node shape that sizes itself to its text and draws it vertically centred,
 * aligned left, centre or right. Text is cut off with an ellipsis when it is wider than the shape.
 * Text and style changes re-measure through adjustSizeToText. A text change also resets the shape
 * to its preferred size, unless the user has sized it.
 */
#region

using System.Drawing;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

#endregion

namespace Elrevia.Together.DiagramBasics.Shapes.Node {
    public partial class TextShape : NodeShape, ITextShapeEx {
        protected static Graphics cGraphics
            = new System.Windows.Forms.Control().CreateGraphics();
        public static int LEFT_ALIGNMENT = 0;
        public static int CENTER_ALIGNMENT = 1;
        public static int RIGHT_ALIGNMENT = 2;
        private string shapeText;
        private int textAlignment = LEFT_ALIGNMENT;
        protected Size textSize = Size.Empty;

        public TextShape() {
        }

        public string Text {
            get {
                return shapeText;
            }
            // Does nothing when the text is the same. Otherwise it raises category 4. If
            // re-measuring changed the size and the shape is not user-sized, it also goes through
            // willChange, setToPreferredSize and category 2, so the shape grows or shrinks to fit.
            // changed() is called last in either case.
            set {
                if (shapeText != value) {
                    shapeText = value;
                    updateEventCategory(4);
                    if (full_adjustSizeToText() && !UserSize) {
                        willChange();
                        setToPreferredSize();
                        updateEventCategory(2);
                    }
                    changed();
                }
            }
        }


        public int Alignment {
            get {
                return textAlignment;
            }
            set {
                textAlignment = value;
            }
        }

        /// <summary>
        /// Replacing the style changes the font and colours, so category 4 is raised and observers
        /// are notified. Measurement is not redone here.
        /// </summary>
        public override IShapeStyle Style {
            set {
                base.Style = value;
                updateEventCategory(4);
                changed();
            }
        }

        /// <summary>
        /// Re-measures before answering, so textSize matches the current text and font, and then an
        /// explicit minimum size takes precedence.
        /// </summary>
        public override Size getMinimumSize(int width) {
            full_adjustSizeToText();
            return minimumSize.IsEmpty
                ? new Size(textSize.Width, textSize.Height)
                : minimumSize;
        }

        public override Size getPreferredSize(int width) {
            full_adjustSizeToText();
            return preferredSize.IsEmpty
                ? new Size(textSize.Width, textSize.Height)
                : preferredSize;
        }

        protected override void paintSelf(
            Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g) {
            base.paintSelf(g);
            int x = 0;
            int y = 0;
            // Centred vertically in the shape. Horizontally it is offset by the alignment and
            // clamped at 0, so text wider than the shape starts at the left edge instead of
            // off-shape.
            y = (Size.Height - textSize.Height) / 2;
            if (textAlignment == CENTER_ALIGNMENT) {
                x = (Size.Width - textSize.Width) / 2;
            } else if (textAlignment == RIGHT_ALIGNMENT) {
                x = Size.Width - textSize.Width;
            }
            if (x < 0) {
                x = 0;
            }
            bool selected = Selected && (g.Mode & 1) == 0;
            Color color = selected
                ? Style.SelectionForegroundColor
                : Style.ForegroundColor;
            string text = truncateText(shapeText, g, Size.Width, Style.Font);
            using (SolidBrush brush = new SolidBrush(color)) {
                g.DrawString(text, Style.Font, brush, Location.X
                    + x, Location.Y + y);
            }
        }

        // Shortens text wider than the available space and appends an ellipsis.
        private string truncateText(string s, IDiagramGraphics g, int width,
            Font f) {
            // Text that fits is returned unchanged. Otherwise characters are dropped from the end
            // until the text fits within width minus the ellipsis width plus 2. For example, with
            // a width of 50 and an ellipsis 9 wide, the target is 43. At least one character is
            // always kept, even if it alone is too wide. Each step re-measures the whole string,
            // so the cost grows with the amount removed.
            if (g.MeasureString(s, f).Width <= width) {
                return s;
            }
            string ts = s;
            bool d = false;
            int dots = g.MeasureString("...", f).Width;
            int maxWidth = width - dots + 2;
            while (ts.Length > 1 && g.MeasureString(ts, f).Width > maxWidth) {
                ts = ts.Substring(0, ts.Length - 1);
                d = true;
            }
            // A single-character string is never shortened, so it is returned without the
            // ellipsis.
            if (!d) {
                return ts;
            }
            return ts + "...";
        }

        /// <summary>
        /// A style change alters the font, so the text is measured again before change category 4
        /// is reported.
        /// </summary>
        protected override void styleChanged() {
            full_adjustSizeToText();
            changed(4);
        }

        /// <summary>
        /// Returns the result of adjustSizeToText unchanged. The Text setter uses that result to
        /// decide whether to resize the shape.
        /// </summary>
        private bool full_adjustSizeToText() {
            bool r = false;
            if (adjustSizeToText()) {
                r = true;
            }
            return r;
        }
    }
}
