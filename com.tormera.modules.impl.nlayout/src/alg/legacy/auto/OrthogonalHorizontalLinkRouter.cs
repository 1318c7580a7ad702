using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	/// <summary>
	/// Routes edges between two vertices of one level with horizontal and vertical segments only;
	/// the line in the gap takes the y that LinksRouter gave the edge.
	/// </summary>
	public sealed class OrthogonalHorizontalLinkRouter : LinkRouter
	{
		private Optioner optioner;
		private LineTracer lineTracer = new LineTracer();
		private Vertex[][] levels;

		public OrthogonalHorizontalLinkRouter(Optioner optioner)
		{
			this.optioner = optioner;
		}

		public void setLayoutingQueue(LayoutingQueue layoutingQueue)
		{
		}

		public void setLevels(Vertex[][] levels)
		{
			this.levels = levels;
		}

		public void setLevelsTop(int[] levelsTop)
		{
		}

		public void setLevelsBottom(int[] levelsBottom)
		{
		}

		public void route(Edge e)
		{
			if (!SameLevelRouting.hasVerticesBetween(levels, e.vertex1, e.vertex2))
			{
				Point src = e.getSrcInjectionPoint();
				Point dst = e.getDstInjectionPoint();
				int middle = (src.x + dst.x) / 2;
				lineTracer.start(null, e);
				lineTracer.addPoint(src);
				lineTracer.addPoint(new Point(middle, src.y, e));
				lineTracer.addPoint(new Point(middle, dst.y, e));
				lineTracer.addPoint(dst);
				lineTracer.finish();
			}
			else
			{
				SameLevelRouting.trace(lineTracer, null, e, e.y, optioner.nLinesSpace, false);
			}
		}

		public void remove(Edge e)
		{
		}
	}
}
