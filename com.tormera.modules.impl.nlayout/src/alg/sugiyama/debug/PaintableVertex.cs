/*
 * Paints a graph vertex for debug views as a dark gray rectangle labelled with its id, then lets
 * any SVertexInfo stored as the vertex's data paint its own details on top. Bounds are the
 * vertex's right and bottom edges, widened to the SVertexInfo's bounds when one is attached. A
 * null vertex paints nothing and reports 0.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.impl.nlayout.alg.sugiyama.structure;


namespace com.tormera.modules.impl.nlayout.alg.sugiyama.debug {
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/sugiyama/debug/Paintable;")]
    public class PaintableVertex : com.tormera.modules.impl.nlayout.alg.sugiyama.debug.Paintable {
        public virtual void paint(java.awt.Graphics g) {
            if (vertex == null) {
                return;
            }

            // The caller's color is saved here and restored at the end, so painting a vertex
            // leaves the Graphics color as it found it.
            java.awt.Color color = g.getColor();
            g.setColor(Const.DARK_GRAY);
            g.drawRect(vertex.getX(), vertex.getY(), vertex.getWidth(), vertex.getHeight());
            // The id label is placed a quarter of the way into the box; with x 10 and width 40 it
            // starts at x 20, using integer division.
            g.drawString(string.Empty + vertex.getId(), vertex.getX() + vertex.getWidth() / 4, vertex.getY() + vertex.getHeight() / 4);
            com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SVertexInfo svertex = getSVertexInfo();
            if (svertex != null) {
                svertex.paint(g);
            }
            g.setColor(color);
        }
        public virtual int getPaintableXBound() {
            if (vertex == null) {
                return 0;
            }
            com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SVertexInfo svertex = getSVertexInfo();
            if (svertex != null) {
                // With the box ending at x 50 and the attached info reporting 70, the bound is 70;
                // with no info attached it is 50.
                return java.lang.Math.max(svertex.getPaintableXBound(), vertex.getX() + vertex.getWidth());
            }
            return vertex.getX() + vertex.getWidth();
        }
        public virtual int getPaintableYBound() {
            if (vertex == null) {
                return 0;
            }
            com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SVertexInfo svertex = getSVertexInfo();
            if (svertex != null) {
                return java.lang.Math.max(svertex.getPaintableYBound(), vertex.getY() + vertex.getHeight());
            }
            return vertex.getY() + vertex.getHeight();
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
        private Vertex vertex;

        
        public PaintableVertex(Vertex vertex) {
            this.vertex = vertex;
        }
        /// <summary>
        /// Returns null when the data is absent or of another type; callers check the vertex for
        /// null first, since this reads it without a check.
        /// </summary>
        private SVertexInfo getSVertexInfo() {
            object data = vertex.getData();
            SVertexInfo info = (SVertexInfo)(data is SVertexInfo ? data : null);
            return info;
        }
    }
}
