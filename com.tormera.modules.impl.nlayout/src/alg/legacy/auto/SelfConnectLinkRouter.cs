/*
 * Routes edges that start and end on the same vertex through SameLevelRouting.traceSelfLoop. In
 * orthogonal mode no lines manager is passed, so the loop's lines are never recorded, and remove
 * leaves the manager alone in that mode.
 */
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	/// <summary>Routes edges from a vertex to itself.</summary>
	public sealed class SelfConnectLinkRouter : LinkRouter
	{
		private Optioner optioner;
		private LinesManager linesManager;
		private LineTracer lineTracer = new LineTracer();

		public SelfConnectLinkRouter(Optioner optioner, LinesManager linesManager)
		{
			this.optioner = optioner;
			this.linesManager = linesManager;
		}

		/// <summary>
		/// Every setter here is empty because a loop is shaped from its own vertex, injection sides
		/// and options alone, with no level data.
		/// </summary>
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
			// With a null manager, LineTracer.finish skips addToLinesManager.
			SameLevelRouting.traceSelfLoop(lineTracer, optioner.bOrthogonalMode ? null : linesManager, optioner, e);
		}

		public void remove(Edge e)
		{
			// This tests the same flag as route, so only loops that route registered are
			// unregistered.
			if (!optioner.bOrthogonalMode)
			{
				e.removeFromLinesManager(linesManager);
			}
		}
	}
}
