using java.awt;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.debug {
/**
	* Something the debug view draws, with the far corner of what it draws.
	*/
public interface Paintable {
    void paint(Graphics g);
    int getPaintableXBound();
    int getPaintableYBound();
}
}
