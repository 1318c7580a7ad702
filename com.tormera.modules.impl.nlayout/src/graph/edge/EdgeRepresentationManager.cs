/*
 * Holds edge-layout settings as static state shared by all callers. It keeps one lazily created
 * linear helper and one orthogonal representation helper, chosen by a representation code. It also
 * holds a parallel-edge spacing factor and a point proximity tolerance.
 */
using System;

using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout.graph.edge;
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	public abstract class EdgeRepresentationManager
	{
		private static OrthogonalEdgeRepresentationUtil orthogonalEdgeRepresentationUtil;
		private static LinearEdgeRepresentationUtil linearEdgeRepresentationUtil;

		public static OrthogonalEdgeRepresentationUtil getOrthogonalEdgeRepresentationUtil()
		{
			// Created on first request and reused afterwards; the linear helper works the same
			// way.
			if(orthogonalEdgeRepresentationUtil == null)
				orthogonalEdgeRepresentationUtil = new OrthogonalEdgeRepresentationUtil();
			return orthogonalEdgeRepresentationUtil;
		}

		public static LinearEdgeRepresentationUtil getLinearEdgeRepresentationUtil()
		{
			if(linearEdgeRepresentationUtil == null)
				linearEdgeRepresentationUtil = new LinearEdgeRepresentationUtil();
			return linearEdgeRepresentationUtil;
		}

		/// <summary>
		/// Code 1 gives the linear helper and 2 the orthogonal one. Any other code falls back to
		/// linear.
		/// </summary>
		public static EdgeRepresentation getEdgeRepresentationUtil(sbyte representation)
		{
			switch(representation)
			{
				case 1: // linear
					return getLinearEdgeRepresentationUtil();

				case 2: // orthogonal
					return getOrthogonalEdgeRepresentationUtil();

				default :
					return getLinearEdgeRepresentationUtil();
			}
		}

		public const double DEFAUT_PARALLEL_EDGES_DISTANCE = 0d;
		private static double parallelEdgesDistance = DEFAUT_PARALLEL_EDGES_DISTANCE;

		public static double getParallelEdgesDistance()
		{ return parallelEdgesDistance; }

		public static void setParallelEdgesDistance(double parallelEdgesDistance)
		{ EdgeRepresentationManager.parallelEdgesDistance = parallelEdgesDistance; }

		/// <summary>
		/// The factor scales a side length: with factor 0.25, a side of 40 gives 10. The default
		/// factor of 0 always gives 0.
		/// </summary>
		public static float getParallelEdgesDistanceValue(float sideLength)
		{ return (float)(sideLength * parallelEdgesDistance); }
//--------------------------------------------------------
		public const int DEFAUT_POINT_PROXIMITY = 3;

		private static int pointProximity = DEFAUT_POINT_PROXIMITY;

		/// <summary>
		/// Negative input is stored as its magnitude, so -5 becomes 5.
		/// </summary>
		public static void setPointProximity(int pointProximity)
		{ EdgeRepresentationManager.pointProximity = java.lang.Math.abs(pointProximity); }

		public static int getPointProximity()
		{ return pointProximity; }

	}
}
