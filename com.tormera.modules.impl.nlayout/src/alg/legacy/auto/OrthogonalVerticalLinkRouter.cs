using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	/// <summary>
	/// Routes edges between neighbouring levels with horizontal and vertical segments only: down
	/// from the source, across at the y that LinksRouter gave the edge, and down to the target.
	/// </summary>
	public sealed class OrthogonalVerticalLinkRouter : LinkRouter
	{
		private LineTracer lineTracer = new LineTracer();

		public void setLayoutingQueue(LayoutingQueue layoutingQueue)
		{
		}

		public void setLevels(Vertex[][] levels)
		{
		}

		public void setLevelsTop(int[] levelsTop)
		{
		}

		public void setLevelsBottom(int[] levelsBottom)
		{
		}

		public void route(Edge e)
		{
			Point src = e.getSrcInjectionPoint();
			Point dst = e.getDstInjectionPoint();
			lineTracer.start(null, e);
			lineTracer.addPoint(src);
			if (src.x != dst.x)
			{
				lineTracer.addPoint(new Point(src.x, e.y, e));
				lineTracer.addPoint(new Point(dst.x, e.y, e));
			}
			lineTracer.addPoint(dst);
			lineTracer.finish();
		}

		public void remove(Edge e)
		{
		}
	}
}
