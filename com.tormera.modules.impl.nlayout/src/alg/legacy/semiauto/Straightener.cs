using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto
{
	/// <summary>
	/// Takes the bends out of selected straight links wherever the line joining the neighbouring
	/// points is clear of the other elements in the lines manager.
	/// </summary>
	public sealed class Straightener
	{
		private Optioner optioner;
		private LinesManager linesManager;

		public Straightener(Optioner optioner, LinesManager linesManager)
		{
			this.optioner = optioner;
			this.linesManager = linesManager;
		}

		public void straighten(Edge[] edges)
		{
			for (int i = 0; i < edges.Length; i++)
			{
				Edge edge = edges[i];
				if (!edge.isSelected() || edge.vertex1 == edge.vertex2 || edge.getPointCount() <= 2)
				{
					continue;
				}
				edge.removeFromLinesManager(linesManager);
				int k = 1;
				while (k < edge.getPointCount() - 1)
				{
					Point previous = edge.getPointAt(k - 1);
					Point next = edge.getPointAt(k + 1);
					if (linesManager.isCorrect(new Line(previous.x, previous.y, next.x, next.y, edge)))
					{
						edge.deletePointAt(k);
					}
					else
					{
						k++;
					}
				}
				edge.addToLinesManager(linesManager);
			}
		}
	}
}
