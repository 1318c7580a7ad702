/*
 * Routes edges between two vertices of one level and records their lines in the lines manager.
 * Ends with no vertex between them are joined straight; otherwise the line runs in the gap above
 * or below the level, at the height given by SameLevelRouting.pipeY.
 */
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	/// <summary>Routes edges between two vertices of one level when links are drawn straight.</summary>
	public sealed class StraightHorizontalLinkRouter : LinkRouter
	{
		private Optioner optioner;
		private LinesManager linesManager;
		private LineTracer lineTracer = new LineTracer();
		private Vertex[][] levels;
		private int[] levelsTop;
		private int[] levelsBottom;

		public StraightHorizontalLinkRouter(Optioner optioner, LinesManager linesManager)
		{
			this.optioner = optioner;
			this.linesManager = linesManager;
		}

		public void setLayoutingQueue(LayoutingQueue layoutingQueue)
		{
		}

		public void setLevels(Vertex[][] levels)
		{
			this.levels = levels;
		}

		/// <summary>
		/// pipeY reads these arrays, so they must be set before route handles any detoured edge.
		/// </summary>
		public void setLevelsTop(int[] levelsTop)
		{
			this.levelsTop = levelsTop;
		}

		public void setLevelsBottom(int[] levelsBottom)
		{
			this.levelsBottom = levelsBottom;
		}

		public void route(Edge e)
		{
			// Direct when the ends' positions in the level differ by at most one.
			bool direct = !SameLevelRouting.hasVerticesBetween(levels, e.vertex1, e.vertex2);
			// trace does not use y when direct is true, so pipeY runs only for detours. For
			// example, with way 1, levelsTop[level] 100, tempInt 12 and aboveSpace 4, y is 100 -
			// 12 + 4 = 92.
			int y = direct ? 0 : SameLevelRouting.pipeY(e, levelsTop, levelsBottom);
			SameLevelRouting.trace(lineTracer, linesManager, e, y, optioner.nLinesSpace, direct);
		}

		public void remove(Edge e)
		{
			// Undoes the registration that route made through LineTracer.finish.
			e.removeFromLinesManager(linesManager);
		}
	}
}
