using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	/// <summary>
	/// Collects the points of a route and makes them the edge's points, dropping repeats, and
	/// records the new lines and bends in the lines manager.
	/// </summary>
	public sealed class LineTracer
	{
		private LinesManager linesManager;
		private Edge edge;
		private java.util.Vector points = new java.util.Vector();

		public void start(LinesManager linesManager, Edge edge)
		{
			this.linesManager = linesManager;
			this.edge = edge;
			points.removeAllElements();
		}

		public void addPoint(Point point)
		{
			if (points.size() > 0)
			{
				Point last = (Point) points.lastElement();
				if (last.x == point.x && last.y == point.y)
				{
					return;
				}
			}
			points.addElement(new Point(point.x, point.y, edge));
		}

		public void finish()
		{
			if (points.size() == 1)
			{
				Point only = (Point) points.elementAt(0);
				points.addElement(new Point(only.x, only.y, edge));
			}
			edge.resetPoints();
			for (int i = 0; i < points.size(); i++)
			{
				edge.addPoint((Point) points.elementAt(i));
			}
			if (linesManager != null)
			{
				edge.addToLinesManager(linesManager);
			}
			points.removeAllElements();
		}
	}
}
