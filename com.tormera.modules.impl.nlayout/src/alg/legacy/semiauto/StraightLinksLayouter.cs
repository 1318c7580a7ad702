/*
 * Routes links between already placed vertices as straight lines. doLayout removes cycles, assigns
 * endpoint injections in strong mode and applies them, and retries in weak mode when removeCycles
 * still returns true. It then registers the result with the lines manager and straightens the
 * edges. layoutEdgeWithSelectedPoint reruns the injection steps for one edge, handing self-loops
 * to the orthogonal layouter.
 */
using com.tormera.modules.impl.nlayout.alg.legacy;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto {
	using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;

	public sealed class StraightLinksLayouter : LinksLayouter {
		private Straightener myStraightener;
		private OrthogonalLinksLayouter myOrthLayouter;

		public StraightLinksLayouter(Optioner optioner, LinesManager linesManager, bool transponate) : base(optioner, linesManager, transponate) {
			myStraightener = new Straightener(myOptioner, myLinesManager);
			myOrthLayouter = new OrthogonalLinksLayouter(myOptioner, myLinesManager, transponate);
		}

		public override void doLayout(Vertex[] vertices, Edge[] edges) {
			myVertices = vertices;
			myEdges = edges;
			this.removeCycles();
			myInjectionsAssigner.start(myVertices, myEdges);
			myInjectionsAssigner.setStrongMode();
			myInjectionsAssigner.assignInjections();
			this.makeInjections();
			if (this.removeCycles()) {
				myInjectionsAssigner.setWeakMode();
				myInjectionsAssigner.assignInjections();
				this.makeInjections();
			}
			this.removeCycles();
			this.addToLinesManager();
			myStraightener.straighten(myEdges);
		}

		public override void layoutEdgeWithSelectedPoint(Edge edge, Vertex[] vertices, Edge[] edges) {
			myVertices = vertices;
			myEdges = edges;
			if (edge.vertex1 == edge.vertex2) {
				myOrthLayouter.layoutEdgeWithSelectedPoint(edge, myVertices, myEdges);
				return;
			}
			myInjectionsAssigner.start(myVertices, myEdges);
			Point selected = (Point) edge.getSelectedPoint();
			int count = edge.getPointCount();
			int selInd = 0;
			while (selInd < count) {
				if (edge.getPointAt(selInd) == selected) {
					break;
				}
				selInd++;
			}
			// A selected point that is not among the edge's points is an error. Index 1 is the
			// first point after the source and count-2 the last one before the target, so a
			// three-point edge gets both flags set.
			if (selInd == count) {
				throw new java.lang.RuntimeException("SSTLL001");
			}
			if (selInd == 1) {
				edge.srcChange = true;
			}
			if (selInd == count - 2) {
				edge.dstChange = true;
			}
			myInjectionsAssigner.setStrongMode();
			myInjectionsAssigner.assignInjections();
			this.makeInjections(edge);
			if (this.removeCycles()) {
				myInjectionsAssigner.setWeakMode();
				myInjectionsAssigner.assignInjections();
				this.makeInjections(edge);
			}
		}

		/// <summary>
		/// Replaces the first and last points with the injection points where srcInject or
		/// dstInject is not -1, and keeps the old end otherwise. An edge with no points gets both
		/// as new points.
		/// </summary>
		protected internal override void changeInjections(Edge e) {
			int count = e.getPointCount();
			Point srcPt;
			if (e.srcInject != -1) {
				srcPt = e.getSrcInjectionPoint();
			} else {
				srcPt = e.getPointAt(0);
			}
			Point dstPt;
			if (e.dstInject != -1) {
				dstPt = ((EdgeBase) e).getDstInjectionPoint();
			} else {
				dstPt = e.getPointAt(count - 1);
			}
			if (count == 0) {
				e.addPoint(srcPt);
				e.addPoint(dstPt);
				return;
			}
			e.setPointAt(0, srcPt);
			e.setPointAt(count - 1, dstPt);
		}
	}
}
