/*
 * A node shape that paints a bitmap loaded by resource name from the core resource provider, one
 * pixel in from its top-left corner. Each size query returns the explicitly set size when it is
 * non-empty. Otherwise it returns the bitmap size plus 2 in each direction, or Size.Empty when no
 * bitmap was loaded.
 */
#region

using System.Drawing;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

#endregion

namespace Elrevia.Together.DiagramBasics.Shapes.Node {
    public class ImageShape : NodeShape {
        private Bitmap image = null;

        public ImageShape(string resName) {
            image = ResManager.CoreResourceProvider().GetBitmap(resName);
        }

        public override Size getMinimumSize(int width) {
            return minimumSize.IsEmpty
                ? image == null
                    ? Size.Empty
                    : new Size(image.Width + 2, image.Height + 2)
                : minimumSize;
        }

        public override Size getPreferredSize(int width) {
            return preferredSize.IsEmpty
                ? image == null
                    ? Size.Empty
                    : new Size(image.Width + 2, image.Height + 2)
                : preferredSize;
        }

        public override Size getMaximumSize(int width) {
            return maximumSize.IsEmpty
                ? image == null
                    ? Size.Empty
                    : new Size(image.Width + 2, image.Height + 2)
                : maximumSize;
        }

        protected override void paintSelf(
            Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g) {
            base.paintSelf(g);
            // The +1 offsets match the +2 added to each size, leaving a one-pixel margin on every
            // side.
            g.DrawImage(image, Location.X + 1, (Location.Y + 1));
        }
    }
}
