using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	/// <summary>
	/// The route of an edge whose ends lie on one level: ends facing each other with no vertex
	/// between are joined directly; otherwise the edge leaves its side, runs along the gap above
	/// (way 1) or below (way 2) the level at height y, and comes back to the other side.
	/// </summary>
	internal static class SameLevelRouting
	{
		internal static bool hasVerticesBetween(Vertex[][] levels, Vertex a, Vertex b)
		{
			return System.Math.Abs(a.absPos - b.absPos) > 1;
		}

		/// <summary>The height of the edge's line in its gap, from the stacking LinksRouter computed.</summary>
		internal static int pipeY(Edge edge, int[] levelsTop, int[] levelsBottom)
		{
			int level = edge.vertex1.level;
			if (edge.way == 1)
			{
				return levelsTop[level] - edge.tempInt + edge.aboveSpace;
			}
			return levelsBottom[level] + edge.tempInt - edge.underSpace;
		}

		internal static void trace(LineTracer tracer, LinesManager linesManager, Edge edge, int y, int step, bool direct)
		{
			Point src = edge.getSrcInjectionPoint();
			Point dst = edge.getDstInjectionPoint();
			tracer.start(linesManager, edge);
			tracer.addPoint(src);
			if (!direct)
			{
				int srcOut = edge.srcInject == EdgeBase.InjectRight ? src.x + step : src.x - step;
				int dstOut = edge.dstInject == EdgeBase.InjectRight ? dst.x + step : dst.x - step;
				tracer.addPoint(new Point(srcOut, src.y, edge));
				tracer.addPoint(new Point(srcOut, y, edge));
				tracer.addPoint(new Point(dstOut, y, edge));
				tracer.addPoint(new Point(dstOut, dst.y, edge));
			}
			tracer.addPoint(dst);
			tracer.finish();
		}

		/// <summary>
		/// A loop from a vertex to itself: out of the top or bottom side, round the corner and
		/// into the left or right side, keeping inside the room the vertex extents reserve.
		/// </summary>
		internal static void traceSelfLoop(LineTracer tracer, LinesManager linesManager, Optioner options, Edge edge)
		{
			Vertex vertex = edge.vertex1;
			int distance = System.Math.Max(options.nLinesSpace,
				System.Math.Min(vertex.getHeight(), vertex.getWidth()) * options.nOutermostSpacePercents / 100);
			Point src = edge.getSrcInjectionPoint();
			Point dst = edge.getDstInjectionPoint();
			int y = edge.srcInject == EdgeBase.InjectUp ? src.y - distance : src.y + distance;
			int x = edge.dstInject == EdgeBase.InjectLeft ? dst.x - distance : dst.x + distance;
			tracer.start(linesManager, edge);
			tracer.addPoint(src);
			tracer.addPoint(new Point(src.x, y, edge));
			tracer.addPoint(new Point(x, y, edge));
			tracer.addPoint(new Point(x, dst.y, edge));
			tracer.addPoint(dst);
			tracer.finish();
		}
	}
}
