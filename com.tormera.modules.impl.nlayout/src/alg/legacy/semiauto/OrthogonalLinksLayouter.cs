/*
 * Routes links as horizontal and vertical segments. doLayout assigns injections in strong mode and
 * applies them. When removeCycles then returns true, it assigns and applies them again in weak
 * mode, then ends with another removeCycles and addToLinesManager. layoutEdgeWithSelectedPoint
 * uses the same strong-then-weak order for one edge, after flagging which of its ends the dragged
 * point touches.
 */
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto
{
	/// <summary>
	/// Lays out links drawn with horizontal and vertical segments only: when an end moves to a
	/// new injection point, the bend next to it follows so the segment stays upright or level.
	/// </summary>
	public sealed class OrthogonalLinksLayouter : LinksLayouter
	{
		public OrthogonalLinksLayouter(Optioner optioner, LinesManager linesManager, bool transponate) : base(optioner, linesManager, transponate)
		{
		}

		public override void doLayout(Vertex[] vertices, Edge[] edges)
		{
			myVertices = vertices;
			myEdges = edges;
			this.removeCycles();
			myInjectionsAssigner.start(myVertices, myEdges);
			myInjectionsAssigner.setStrongMode();
			myInjectionsAssigner.assignInjections();
			this.makeInjections();
			if (this.removeCycles())
			{
				myInjectionsAssigner.setWeakMode();
				myInjectionsAssigner.assignInjections();
				this.makeInjections();
			}
			this.removeCycles();
			this.addToLinesManager();
		}

		public override void layoutEdgeWithSelectedPoint(Edge edge, Vertex[] vertices, Edge[] edges)
		{
			myVertices = vertices;
			myEdges = edges;
			myInjectionsAssigner.start(myVertices, myEdges);
			Point selected = (Point) edge.getSelectedPoint();
			int count = edge.getPointCount();
			for (int i = 0; i < count; i++)
			{
				if (edge.getPointAt(i) == selected)
				{
					// A point at index 0 or 1 flags the source end, and one at count - 2 or later
					// flags the destination end. With 3 points, index 1 flags both ends; with 5
					// points, index 2 flags neither. The || keeps any flag that is already set.
					edge.srcChange = edge.srcChange || i <= 1;
					edge.dstChange = edge.dstChange || i >= count - 2;
				}
			}
			myInjectionsAssigner.setStrongMode();
			myInjectionsAssigner.assignInjections();
			this.makeInjections(edge);
			if (this.removeCycles())
			{
				myInjectionsAssigner.setWeakMode();
				myInjectionsAssigner.assignInjections();
				this.makeInjections(edge);
			}
		}

		protected internal override void changeInjections(Edge e)
		{
			Point src = e.srcInject != EdgeBase.InjectUnknown ? e.getSrcInjectionPoint() : (e.getPointCount() > 0 ? e.getPointAt(0) : null);
			Point dst = e.dstInject != EdgeBase.InjectUnknown ? e.getDstInjectionPoint() : (e.getPointCount() > 0 ? e.getPointAt(e.getPointCount() - 1) : null);
			if (e.getPointCount() <= 2)
			{
				e.resetPoints();
				e.addPoint(src);
				// A diagonal gap gets one corner. For src (0,0) injected up and dst (10,5), the
				// corner is (0,5), so the first segment is vertical.
				if (src.x != dst.x && src.y != dst.y)
				{
					bool upright = e.srcInject == EdgeBase.InjectUp || e.srcInject == EdgeBase.InjectDown;
					e.addPoint(upright ? new Point(src.x, dst.y) : new Point(dst.x, src.y));
				}
				e.addPoint(dst);
				return;
			}
			int last = e.getPointCount() - 1;
			e.setPointAt(0, src);
			e.setPointAt(last, dst);
			// Longer paths keep their inner bends, and only the bend beside each end shifts along
			// one axis.
			follow(e.getPointAt(1), src, e.srcInject);
			follow(e.getPointAt(last - 1), dst, e.dstInject);
		}

		private static void follow(Point bend, Point end, int inject)
		{
			if (inject == EdgeBase.InjectUp || inject == EdgeBase.InjectDown)
			{
				bend.x = end.x;
			}
			else
			{
				bend.y = end.y;
			}
		}
	}
}
