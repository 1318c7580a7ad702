/*
 * Marks a single guide line at a fixed coordinate for debug painting, drawn vertically or
 * horizontally depending on the orientation flag. It also reports how far it reaches so a painter
 * can size its area. It reports extent only along the axis it crosses and gives 0 along its own
 * length.
 */
using System.Drawing;
using System.Drawing.Drawing2D;


namespace com.tormera.modules.impl.nlayout.alg.sugiyama.debug {
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/sugiyama/debug/Paintable;")]
    public class PaintableLine : com.tormera.modules.impl.nlayout.alg.sugiyama.debug.Paintable {
        public virtual void paint(java.awt.Graphics g) {
            // Orientation true means vertical: the line is drawn at x = guide from y 0 to
            // int.MaxValue, so it runs past any visible area without needing the surface height.
            bool vertical = true;
            if (orientation == vertical) {
                g.drawLine(guide, 0, guide, 2147483647);
            }
            else {
                g.drawLine(0, guide, 2147483647, guide);
            }
        }

        /// <summary>
        /// A vertical line at guide 50 gives an X bound of 52 and a Y bound of 0; a horizontal one
        /// gives the reverse.
        /// </summary>
        public virtual int getPaintableXBound() {
            bool vertical = true;
            int bound;
            if (orientation == vertical) {
                bound = guide + 2;
            }
            else {
                bound = 0;
            }
            return bound;
        }
        public virtual int getPaintableYBound() {
            int bound;
            if (orientation != true) {
                bound = guide + 2;
            }
            else {
                bound = 0;
            }
            return bound;
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone((object)this);
            object copy = base.MemberwiseClone();
            return copy;
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            string text = com.ms.vjsharp.lang.ObjectImpl.jloToString((object)this);
            return text;
        }
        private int guide;
        private bool orientation;

        
        public PaintableLine(int guide, bool orientation) {
            this.guide = guide;
            this.orientation = orientation;
        }
    }
}
