/*
 * Maps between the layout's own x/y axes and the drawing's axes through static helpers that hold
 * no state of their own and depend on the shared static flag
 * SugiyamaAlgorithm.outHierarchyDirection. When the flag is true, every method passes coordinates
 * through unchanged; when it is false, x and y are swapped, so the same layout code can place
 * layers along either axis. Reads, writes and moves of a point need the same flag value, or a
 * value written through one mapping is read back through the other.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using com.tormera.modules.nlayout.graph;


namespace com.tormera.modules.impl.nlayout.alg.sugiyama.structure {
    public class CoordinateManager {
        /// <summary>
        /// With the flag false and p = (3, 8), getX returns 8 and getY returns 3.
        /// </summary>
        public static int getX(java.awt.Point p) {
            int value;
            if (global::com.tormera.modules.impl.nlayout.alg.sugiyama.SugiyamaAlgorithm.outHierarchyDirection) {
                value = p.x;
            }
            else {
                value = p.y;
            }
            return value;
        }
        public static int getY(java.awt.Point p) {
            int value;
            if (global::com.tormera.modules.impl.nlayout.alg.sugiyama.SugiyamaAlgorithm.outHierarchyDirection) {
                value = p.y;
            }
            else {
                value = p.x;
            }
            return value;
        }
        public static int getX(int px, int py) {
            int value;
            if (global::com.tormera.modules.impl.nlayout.alg.sugiyama.SugiyamaAlgorithm.outHierarchyDirection) {
                value = px;
            }
            else {
                value = py;
            }
            return value;
        }
        public static int getY(int px, int py) {
            int value;
            if (global::com.tormera.modules.impl.nlayout.alg.sugiyama.SugiyamaAlgorithm.outHierarchyDirection) {
                value = py;
            }
            else {
                value = px;
            }
            return value;
        }
        /// <summary>
        /// Writes to the physical axis that getX reads, so getX after setX returns the written
        /// value; with the flag false, setX(p, 5) on (3, 8) gives (3, 5).
        /// </summary>
        public static void setX(java.awt.Point p, int x) {
            if (global::com.tormera.modules.impl.nlayout.alg.sugiyama.SugiyamaAlgorithm.outHierarchyDirection) {
                p.x = x;
            }
            else {
                p.y = x;
            }
        }
        public static void setY(java.awt.Point p, int y) {
            if (global::com.tormera.modules.impl.nlayout.alg.sugiyama.SugiyamaAlgorithm.outHierarchyDirection) {
                p.y = y;
            }
            else {
                p.x = y;
            }
        }
        /// <summary>
        /// The vector is in layout axes, so when the flag is false its components are added
        /// crosswise: (3, 8) moved by (1, 2) becomes (5, 9).
        /// </summary>
        public static void move(java.awt.Point p, java.awt.Point moveVector) {
            if (global::com.tormera.modules.impl.nlayout.alg.sugiyama.SugiyamaAlgorithm.outHierarchyDirection) {
                p.x = p.x + moveVector.x;
                p.y = p.y + moveVector.y;
            }
            else {
                p.x = p.x + moveVector.y;
                p.y = p.y + moveVector.x;
            }
        }
        /// <summary>
        /// Swaps the point in place when the flag is false; applying it twice restores the
        /// original, so the same call converts in either direction.
        /// </summary>
        public static void checkPosition(java.awt.Point p) {
            if (global::com.tormera.modules.impl.nlayout.alg.sugiyama.SugiyamaAlgorithm.outHierarchyDirection) {
                return;
            }
            int temp = p.x;
            p.x = p.y;
            p.y = temp;
        }
        /// <summary>
        /// Only the rectangle's position is swapped; its width and height stay as they are.
        /// </summary>
        public static void checkPosition(java.awt.Rectangle rect) {
            if (global::com.tormera.modules.impl.nlayout.alg.sugiyama.SugiyamaAlgorithm.outHierarchyDirection) {
                return;
            }
            int temp = rect.x;
            rect.x = rect.y;
            rect.y = temp;
        }
        
        public CoordinateManager() {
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
            string text = com.ms.vjsharp.lang.ObjectImpl.jloToString((object)this);
            return text;
        }
    }
}
