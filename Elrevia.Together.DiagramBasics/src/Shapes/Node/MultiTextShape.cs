/*
 * A node shape showing text that can span several lines. Its minimum and preferred sizes are
 * measured from the text and font against a given width, unless explicit sizes are set. Measuring
 * and painting use the same wrap and alignment settings, so the measured box fits the drawn text.
 * Measurements go through one static Graphics created from a Windows Forms control and shared by
 * every instance.
 */
#region

using System.Drawing;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

#endregion

namespace Elrevia.Together.DiagramBasics.Shapes.Node {
    public class MultiTextShape : NodeShape, ITextShapeEx {
        /// <summary>
        /// Shared by all instances and never disposed. It exists only so text can be measured
        /// outside painting.
        /// </summary>
        private static Graphics measureGraphics
            = new System.Windows.Forms.Control().CreateGraphics();
        private string shapeText = null;
        private int textAlignment = LEFT_ALIGNMENT;
        private Size textSize = Size.Empty;
        private bool wordWrap = true;
        private bool useWholeWidth = false;
        public static int LEFT_ALIGNMENT = 0;
        public static int CENTER_ALIGNMENT = 1;
        public static int RIGHT_ALIGNMENT = 2;

        public MultiTextShape() {
        }

        public string Text {
            get {
                return shapeText;
            }
            // Null is stored as an empty string, so measuring and drawing always get a string.
            // Category 2 is raised before changed() on every assignment, even when the text is the
            // same.
            set {
                if (value == null) {
                    shapeText = "";
                } else {
                    shapeText = value;
                }
                updateEventCategory(2);
                changed();
            }
        }

        public int Alignment {
            set {
                textAlignment = value;
            }
        }

        /// <summary>
        /// Without an explicit minimum size, this re-measures the text on every call and returns
        /// that size, so it is the same as the preferred size.
        /// </summary>
        public override Size getMinimumSize(int width) {
            if (minimumSize.IsEmpty) {
                SizeToText(width);
                return new Size(textSize.Width, textSize.Height);
            }
            return minimumSize;
        }

        public override Size getPreferredSize(int width) {
            if (preferredSize.IsEmpty) {
                SizeToText(width);
                return new Size(textSize.Width, textSize.Height);
            }
            return preferredSize;
        }

        protected override void paintSelf(
            Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g) {
            base.paintSelf(g);
            // Selection colours are used only when the graphics mode has its lowest bit clear.
            bool selected = Selected && (g.Mode & 1) == 0;
            Color color = selected
                ? Style.SelectionForegroundColor
                : Style.ForegroundColor;
            // The text is drawn into the shape's whole rectangle, so wrapping follows the current
            // Size width rather than the width used for measuring.
            StringFormat drawFormat = new StringFormat();
            if (!wordWrap) {
                drawFormat.FormatFlags |= StringFormatFlags.NoWrap;
            }
            if (textAlignment == CENTER_ALIGNMENT) {
                drawFormat.Alignment = StringAlignment.Center;
            } else if (textAlignment == RIGHT_ALIGNMENT) {
                drawFormat.Alignment = StringAlignment.Far;
            }
            SolidBrush brush = new SolidBrush(color);
            g.DrawString(shapeText, Style.Font, brush,
                new RectangleF(new PointF(Location.X, Location.Y), new SizeF(
                Size.Width, Size.Height)), drawFormat);
            brush.Dispose();
            drawFormat.Dispose();
        }

        /// <summary>
        /// Measures the text against width and stores the result in textSize. A width of 0 becomes
        /// 200 unless useWholeWidth is set. For example, text that measures 120 by 30 at width 200
        /// is stored as 121 by 30. Returns whether the stored size changed.
        /// </summary>
        private bool SizeToText(int width) {
            if (width == 0 && !useWholeWidth) {
                width = 200;
            }
            StringFormat format = new StringFormat();
            if (!wordWrap) {
                format.FormatFlags |= StringFormatFlags.NoWrap;
            }
            if (textAlignment == CENTER_ALIGNMENT) {
                format.Alignment = StringAlignment.Center;
            } else if (textAlignment == RIGHT_ALIGNMENT) {
                format.Alignment = StringAlignment.Far;
            }
            Size newSize = measureGraphics.MeasureString(shapeText, Style.Font,
                width, format).ToSize();
            format.Dispose();
            // need to add a little for some reason
            newSize = new Size(newSize.Width + 1, newSize.Height);
            bool changed = !newSize.Equals(textSize);
            textSize = newSize;
            return changed;
        }

        public bool WordWrap {
            set {
                wordWrap = value;
            }
        }

        public bool UseWholeWidth {
            set {
                useWholeWidth = value;
            }
        }
    }
}
