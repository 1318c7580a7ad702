/*
 * Declares two abstract layout entry points: one lays out vectors of vertices and edges as a
 * Layouter, and the other lays out vertex and edge arrays starting from a right bound and a y.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	public abstract class AbstractLayouter : service.layout.Layouter
	{
		public abstract void doLayout(java.util.Vector verticesArray, java.util.Vector edgesArray);
	}

	public abstract class AbstractComponentLayouter
	{
		public abstract void doLayout(Vertex[] vertices, Edge[] edges, RightBound startX, int startY);
	}
}
