/*
 * Paints one labelled dot at a point for debug views and reports the point itself as its extent; a
 * null point draws nothing and reports 0 for both bounds.
 */
using System.Drawing;
using System.Drawing.Drawing2D;


namespace com.tormera.modules.impl.nlayout.alg.sugiyama.debug {
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/sugiyama/debug/Paintable;")]
    public class PaintablePoint : com.tormera.modules.impl.nlayout.alg.sugiyama.debug.Paintable {
        public virtual void paint(java.awt.Graphics g) {
            if (point == null) {
                return;
            }
            // The 2x2 oval starts one pixel up and left of the point, so the dot sits on the
            // point; the label is drawn two pixels up and left of the point.
            g.fillOval(point.x - 1, point.y - 1, 2, 2);
            g.drawString(text, point.x - 2, point.y - 2);
        }

        public virtual int getPaintableXBound() {
            int bound;
            if (point == null) {
                bound = 0;
            }
            else {
                // The bound is the point's own x, without the dot's pixel or the label's width.
                bound = point.x;
            }
            return bound;
        }
        public virtual int getPaintableYBound() {
            int bound;
            if (point == null) {
                bound = 0;
            }
            else {
                bound = point.y;
            }
            return bound;
        }
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone((object)this);
            object copy = base.MemberwiseClone();
            return copy;
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            string result = com.ms.vjsharp.lang.ObjectImpl.jloToString((object)this);
            return result;
        }
        private java.awt.Point point;
        private string text;


        
        public PaintablePoint(java.awt.Point p, string text) {
            point = p;
            this.text = text;
        }
        
        /// <summary>
        /// Constructor without a label passes an empty string, so text is not null when paint draws
        /// it.
        /// </summary>
        public PaintablePoint(java.awt.Point p)
            : this(p, "") {
        }
    }
}
