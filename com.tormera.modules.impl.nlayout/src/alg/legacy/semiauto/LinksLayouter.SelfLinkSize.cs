using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto
{
	public abstract partial class LinksLayouter
	{
		protected internal Vertex[] myVertices = null;

		public abstract void doLayout(Vertex[] vertices, Edge[] edges);
		public abstract void layoutEdgeWithSelectedPoint(Edge edge, Vertex[] vertices, Edge[] edges);

		/// <summary>
		/// A self link already drawn as a five-point loop keeps its size: its ends move to the new
		/// injection points and the bends beside them follow, the far corner stays.
		/// </summary>
		protected internal bool keepSelfLinkCustomSize(Edge e)
		{
			if (e.getPointCount() != 5)
			{
				return false;
			}
			Point src = e.getSrcInjectionPoint();
			Point dst = e.getDstInjectionPoint();
			e.setPointAt(0, src);
			e.setPointAt(4, dst);
			e.getPointAt(1).x = src.x;
			e.getPointAt(1).y = e.getPointAt(2).y;
			e.getPointAt(3).x = e.getPointAt(2).x;
			e.getPointAt(3).y = dst.y;
			return true;
		}
	}
}
