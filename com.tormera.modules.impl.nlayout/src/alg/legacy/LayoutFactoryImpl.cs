/*
 * Builds this package's concrete layout objects behind the LayoutFactory base type: an Optioner
 * for options, a Layouter wrapping those options, and a Vertex, Edge, Icon or geometry.Point for
 * graph parts. Each create method returns a new object and the factory keeps no state.
 * Constructing the factory passes it to LayoutFactory.setInstance.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	/// Implementation of the LayoutFactory
	public class LayoutFactoryImpl : com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutFactory
	{
		public const string oi_className = "com.tormera.modules.impl.nlayout.alg.legacy.LayoutFactoryImpl";
		public LayoutFactoryImpl()
		{
			// Runs on every construction, so each new factory is handed to setInstance.
			com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutFactory.setInstance(this);
		}
		public override com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutOptions createOptions(int layoutType, int linksType)
		{
			// layoutType and linksType go to the Optioner constructor unchecked.
			com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutOptions layoutOptions = new com.tormera.modules.impl.nlayout.alg.legacy.Optioner(layoutType, linksType);
			return layoutOptions;
		}
		public override com.tormera.modules.impl.nlayout.alg.legacy.service.layout.Layouter createLayouter(com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutOptions options)
		{
			// The cast requires options to be an Optioner, such as one from createOptions; any
			// other LayoutOptions type makes it throw InvalidCastException.
			com.tormera.modules.impl.nlayout.alg.legacy.service.layout.Layouter layouter = new com.tormera.modules.impl.nlayout.alg.legacy.Layouter((com.tormera.modules.impl.nlayout.alg.legacy.Optioner) options);
			return layouter;
		}
		public override com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode createNode()
		{
			com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode layoutNode = new com.tormera.modules.impl.nlayout.alg.legacy.Vertex();
			return layoutNode;
		}
		public override com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutLink createLink()
		{
			com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutLink layoutLink = new com.tormera.modules.impl.nlayout.alg.legacy.Edge();
			return layoutLink;
		}
		public override com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutIcon createIcon()
		{
			com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutIcon layoutIcon = new com.tormera.modules.impl.nlayout.alg.legacy.Icon();
			return layoutIcon;
		}
		public override com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint createPoint(int x, int y)
		{
			// x and y pass straight to geometry.Point.
			com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint layoutPoint = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(x, y);
			return layoutPoint;
		}
	}
}
