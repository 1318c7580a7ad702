/*
 * Holds one process-wide LayoutFactory that creates layout options, layouters, nodes, links, icons
 * and points. getInstance returns null until setInstance runs, and any later setInstance call
 * throws.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.service.layout {
	public abstract class LayoutFactory {
		private static LayoutFactory instance;
		abstract public LayoutOptions createOptions(int layoutType, int linksType);
		abstract public Layouter createLayouter(LayoutOptions options);
		abstract public LayoutNode createNode();
		abstract public LayoutLink createLink();
		abstract public LayoutIcon createIcon();
		abstract public LayoutPoint createPoint(int x, int y);

		public static LayoutFactory getInstance() {
			return LayoutFactory.instance;
		}

		public static void setInstance(LayoutFactory instance) {
			if (LayoutFactory.instance != null) {
				throw new java.lang.RuntimeException();
			}
			LayoutFactory.instance = instance;
		}
	}
}
