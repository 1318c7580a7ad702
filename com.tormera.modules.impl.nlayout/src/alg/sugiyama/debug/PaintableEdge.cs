/*
 * Wraps one edge so the debug view can draw it. paint draws the edge body in dark gray, and the
 * two bound methods return the right and bottom edges of the edge's bounds, or 0 when no edge was
 * given.
 */
using java.awt;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.debug {
/**
	* Debug - прорисовка промежуточного состояния графа.
	*/
public class PaintableEdge : Paintable {
    private Edge _edge;

    public PaintableEdge(Edge edge) {
        _edge = edge;
    }

    public virtual void paint(Graphics g) {
        if (_edge == null || _edge.bodyIsEmpty()) {
            return;
        }

        Color oldColor = g.getColor();

        g.setColor(Const.DARK_GRAY);

        _edge.getBody().paint(g);

        // Putting back the caller's colour leaves later drawing on the same Graphics unaffected.
        g.setColor(oldColor);
    }

    public virtual int getPaintableXBound() {
        if (_edge == null) {
            return 0;
        }
        Rectangle r = ((GraphElement)_edge).getBounds();
        int result = r.x + r.width;
        return result;
    }

    public virtual int getPaintableYBound() {
        if (_edge == null) {
            return 0;
        }
        Rectangle r = ((GraphElement)_edge).getBounds();
        int result = r.y + r.height;
        return result;
    }
}
}
