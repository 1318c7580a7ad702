/*
 * A horizontal separator line whose height is held at 3 pixels whatever size is requested. The
 * width can range from 0 to MAX_SIZE_W, and the preferred width is the width offered. It paints a
 * thin translucent shadow one pixel below and right of a 1.5-pixel line in the foreground colour.
 */
#region

using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;

#endregion

namespace Elrevia.Together.DiagramBasics.Shapes.Node {
    public class LineSeparatorShape : NodeShape {
        public LineSeparatorShape() {
            // Alpha 40 out of 255 makes the shadow a faint black.
            Style.ShadowColor = Color.FromArgb(40, 0, 0, 0);
        }

        public override Size Size {
            set {
                // Only the requested width is kept, so layouts cannot make the separator taller or
                // shorter than 3.
                base.Size = new Size(value.Width, 3);
            }
        }

        public override Size getMaximumSize() {
            return new Size(MAX_SIZE_W, 3);
        }

        public override Size getMinimumSize() {
            return new Size(0, 3);
        }

        public override Size getPreferredSize(int width) {
            return new Size(width, 3);
        }

        protected override void paintSelf(IDiagramGraphics g) {
            using (Pen shadowPen = new Pen(Style.ShadowColor))
            using (Pen linePen = new Pen(Style.ForegroundColor, 1.5f)) {
                // The shadow runs from X+1 to the right edge. The main line stops 2 pixels short
                // of the edge, leaving the shadow's end visible.
                g.DrawLine(shadowPen, Location.X + 1,
                    Location.Y + 1, Location.X + Size.Width, Location.Y + 1);
                g.DrawLine(linePen,
                    Location.X, Location.Y, Location.X + Size.Width - 2,
                    Location.Y);
            }
        }
    }
}
