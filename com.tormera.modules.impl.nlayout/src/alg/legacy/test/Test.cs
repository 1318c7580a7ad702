/*
 * Builds a chain of ten 20-by-20 nodes joined by nine links and runs a layouter made from options
 * (1, 1) at quality 2. It then prints each node's resulting x, y to standard error.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.test {
	using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;

	public class Test {
		public static void main(string[] args) {
			// The created object is discarded; the factory used below is the one getInstance
			// returns.
			new LayoutFactoryImpl();
			LayoutFactory lf = LayoutFactory.getInstance();
			java.util.Vector nodes = new java.util.Vector();
			java.util.Vector links = new java.util.Vector();
			for (int i = 0; i < 10; i++) {
				LayoutNode node = lf.createNode();
				node.setHeight(20);
				node.setWidth(20);
				node.setShouldBeResized(true);
				node.setReshaped(true);
				nodes.addElement(node);
			}
			for (int i = 0; i < 9; i++) {
				LayoutLink link = lf.createLink();
				link.setFromNode((LayoutNode) nodes.elementAt(i));
				link.setToNode((LayoutNode) nodes.elementAt(i + 1));
				links.addElement(link);
			}
			LayoutOptions lo = lf.createOptions(1, 1);
			lo.setLayoutQuality(2);
			Layouter ll = lf.createLayouter(lo);
			ll.doLayout(nodes, links);
			for (int i = 0; i < 10; i++) {
				LayoutNode node = (LayoutNode) nodes.elementAt(i);
				java.lang.System.err.println(node.getX() + ", " + node.getY());
			}
		}
	}
}
