using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	/// <summary>
	/// Takes needless bends out of routed edges. removeUselessPoints drops repeated points and
	/// points lying on the straight line between their neighbours; optimizeBends goes further in
	/// the way the link style allows, keeping clear of the elements in the lines manager.
	/// </summary>
	public abstract class BendsOptimizer
	{
		protected internal LinesManager linesManager;

		protected BendsOptimizer(LinesManager linesManager)
		{
			this.linesManager = linesManager;
		}

		public void removeUselessPoints(Vertex[] vertices, Edge[] edges)
		{
			for (int i = 0; i < edges.Length; i++)
			{
				Edge edge = edges[i];
				int k = 1;
				while (k < edge.getPointCount() && edge.getPointCount() > 2)
				{
					Point previous = edge.getPointAt(k - 1);
					Point current = edge.getPointAt(k);
					bool repeated = previous.x == current.x && previous.y == current.y;
					bool onLine = false;
					if (!repeated && k + 1 < edge.getPointCount())
					{
						Point next = edge.getPointAt(k + 1);
						long cross = (long) (current.x - previous.x) * (next.y - current.y) - (long) (current.y - previous.y) * (next.x - current.x);
						long dot = (long) (current.x - previous.x) * (next.x - current.x) + (long) (current.y - previous.y) * (next.y - current.y);
						onLine = cross == 0 && dot >= 0;
					}
					if (repeated || onLine)
					{
						edge.deletePointAt(repeated && k + 1 == edge.getPointCount() ? k - 1 : k);
					}
					else
					{
						k++;
					}
				}
			}
		}

		public abstract void optimizeBends(Vertex[] vertices, Edge[] edges);
	}

	/// <summary>Straight links: a bend goes when the line joining its neighbours is clear.</summary>
	public sealed class StraightBendsOptimizer : BendsOptimizer
	{
		public StraightBendsOptimizer(LinesManager linesManager) : base(linesManager)
		{
		}

		public override void optimizeBends(Vertex[] vertices, Edge[] edges)
		{
			for (int i = 0; i < edges.Length; i++)
			{
				Edge edge = edges[i];
				if (edge.vertex1 == edge.vertex2 || edge.getPointCount() <= 2)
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

	/// <summary>Orthogonal links keep their right angles, so only needless points go.</summary>
	public sealed class OrthogonalBendsOptimizer : BendsOptimizer
	{
		public OrthogonalBendsOptimizer(LinesManager linesManager) : base(linesManager)
		{
		}

		public override void optimizeBends(Vertex[] vertices, Edge[] edges)
		{
			removeUselessPoints(vertices, edges);
		}
	}
}
