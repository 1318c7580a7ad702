/*
 * Decides whether two laid-out edges may cross, from the levels of their four end vertices and
 * their injection points, where each end meets its vertex. The public static entry sorts the pair
 * into one case: a self-loop, two edges lying on one level, a same-level edge meeting one end of
 * another edge, two edges spanning the same pair of levels, or anything else, which is refused.
 * Each case goes to a private check that compares injection x and y values. Most checks also
 * require equal way codes. Nothing is stored; every method reads only the two edges passed in.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
    public sealed class EdgesCrossPermitter : com.tormera.modules.impl.nlayout.alg.legacy.geometry.CrossPermitter
    {
        /// <summary>
        /// Both lines must carry an Edge as their attached object, or the casts throw.
        /// </summary>
        public bool permitCrossing(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line l1, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line l2)
        {
            Edge edge1 = (Edge) l1.getObject();
            Edge edge2 = (Edge) l2.getObject();
            bool result = permitCrossing(edge1, edge2);
            return result;
        }

        /// <summary>
        /// Self-loops are tested first because their two levels compare equal and would otherwise
        /// fall into the single-level branches. Example: levels 2,2 and 2,3 send edge1 and edge2's
        /// source end to levelVertexCheck with srcFlag true.
        /// </summary>
        public static bool permitCrossing(Edge edge1, Edge edge2)
        {
            Vertex srcVertex1 = edge1.vertex1;
            Vertex dstVertex1 = edge1.vertex2;
            Vertex srcVertex2 = edge2.vertex1;
            Vertex dstVertex2 = edge2.vertex2;
            int level1 = srcVertex1.level;
            int level2 = dstVertex1.level;
            int level3 = srcVertex2.level;
            int level4 = dstVertex2.level;
            bool result;

            if (srcVertex1 == dstVertex1)
            {
                result = checkVertexTops(edge1, edge2);
            }
            else if (srcVertex2 == dstVertex2)
            {
                result = checkVertexTops(edge2, edge1);
            }
            else if (level1 == level2)
            {
                // edge1 lies on one level. edge2 is allowed only if it lies on that same level, or
                // if exactly one of its ends is on it; the flag tells which end.
                if (level3 == level4)
                {
                    if (level1 == level3)
                    {
                        result = cleverLevelCheck(edge1, edge2);
                    }
                    else
                    {
                        result = false;
                    }
                }
                else if (level3 == level1)
                {
                    result = levelVertexCheck(edge1, edge2, true);
                }
                else if (level4 == level1)
                {
                    result = levelVertexCheck(edge1, edge2, false);
                }
                else
                {
                    result = false;
                }
            }
            else if (level3 == level4)
            {
                // Mirror of the case above: edge2 lies on one level and edge1 is the edge whose
                // end is tested.
                if (level1 == level3)
                {
                    result = levelVertexCheck(edge2, edge1, true);
                }
                else if (level2 == level3)
                {
                    result = levelVertexCheck(edge2, edge1, false);
                }
                else
                {
                    result = false;
                }
            }
            else if (level1 == level3 && level2 == level4)
            {
                // When both edges join the same two levels, the flag tells whether edge2 runs in
                // the same direction (true) or reversed (false).
                result = sameLevelsCheck(edge1, edge2, true);
            }
            else if (level1 == level4 && level2 == level3)
            {
                result = sameLevelsCheck(edge1, edge2, false);
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// edge1 is the self-loop. The result is true only when exactly one of edge2's endpoints
        /// falls inside the box spanned by edge1's injection points. Example: box (0,0)..(10,10)
        /// and edge2 from (5,5) to (20,5) give true.
        /// </summary>
        private static bool checkVertexTops(Edge edge1, Edge edge2)
        {
            int e1SrcX = edge1.getSrcInjectionX();
            int e1SrcY = edge1.getSrcInjectionY();
            int e1DstX = edge1.getDstInjectionX();
            int e1DstY = edge1.getDstInjectionY();
            int e2SrcX = edge2.getSrcInjectionX();
            int e2SrcY = edge2.getSrcInjectionY();
            int e2DstX = edge2.getDstInjectionX();
            int e2DstY = edge2.getDstInjectionY();
            bool e2Src = belongs(e2SrcX, e2SrcY, e1SrcX, e1SrcY, e1DstX, e1DstY);
            bool e2Dst = belongs(e2DstX, e2DstY, e1SrcX, e1SrcY, e1DstX, e1DstY);
            bool result;

            if (!e2Src)
            {
                result = e2Dst;
            }
            else
            {
                result = !e2Dst;
            }
            return result;
        }

        private static bool belongs(int x, int y, int x1, int y1, int x2, int y2)
        {
            // Inclusive test, so border points count as inside, and corner order does not matter.
            bool result = !((java.lang.Math.min(x1, x2) > x) || (x > java.lang.Math.max(x1, x2)) || (java.lang.Math.min(y1, y2) > y) || (y > java.lang.Math.max(y1, y2)));
            return result;
        }

        /// <summary>
        /// start and finish are the other edge's x at the levels of this edge's source and
        /// destination. The result is true when the x order at the destination reverses or ties the
        /// order at the source. Example: 10→30 against 20→25 gives true, 10→20 against 20→30 gives
        /// false.
        /// </summary>
        private static bool sameLevelsCheck(Edge edge, Edge other, bool srcFlag)
        {
            int edgeSrcX = edge.getSrcInjectionX();
            int edgeDstX = edge.getDstInjectionX();
            int start = other.getInjectionX(srcFlag);
            int finish = other.getInjectionX(!srcFlag);
            bool result;

            if (edgeSrcX < start)
            {
                result = !(edgeDstX < finish);
            }
            else
            {
                result = !(edgeDstX > finish);
            }
            return result;
        }

        /// <summary>
        /// The end of group chosen by srcFlag lies on edge's level. The direction in which group
        /// leaves that level must match edge's way: toward larger y with way 2, smaller y with way
        /// 1. Then group's x must lie strictly inside edge's span. Example: span 10..50 with x 30
        /// gives true.
        /// </summary>
        private static bool levelVertexCheck(Edge edge, Edge group, bool srcFlag)
        {
            int groupY1 = group.getInjectionY(srcFlag);
            int groupY2 = group.getInjectionY(!srcFlag);
            bool result = false;

            if (groupY2 > groupY1 && edge.way == 2 || groupY2 < groupY1 && edge.way == 1)
            {
                int edgeX1 = edge.getSrcInjectionX();
                int edgeX2 = edge.getDstInjectionX();
                int left = java.lang.Math.min(edgeX1, edgeX2);
                int right = java.lang.Math.max(edgeX1, edgeX2);
                int groupX = group.getInjectionX(srcFlag);

                result = left < groupX && groupX < right;
            }
            return result;
        }

        /// <summary>
        /// Equal x at both ends, in the same or swapped direction, goes to vertexLevelCheck. One
        /// shared x goes to edgeLevelCheck, whose flags name the shared end of each edge. No shared
        /// x goes to vertexVertexCheck.
        /// </summary>
        private static bool cleverLevelCheck(Edge edge1, Edge edge2)
        {
            int e1x1 = edge1.getSrcInjectionX();
            int e1x2 = edge1.getDstInjectionX();
            int e2x1 = edge2.getSrcInjectionX();
            int e2x2 = edge2.getDstInjectionX();
            bool result;

            if (e1x1 == e2x1)
            {
                if (e1x2 == e2x2)
                {
                    result = vertexLevelCheck(edge1, edge2, true);
                }
                else
                {
                    result = edgeLevelCheck(edge1, true, edge2, true);
                }
            }
            else if (e1x1 == e2x2)
            {
                if (e1x2 == e2x1)
                {
                    result = vertexLevelCheck(edge1, edge2, false);
                }
                else
                {
                    result = edgeLevelCheck(edge1, true, edge2, false);
                }
            }
            else if (e1x2 == e2x1)
            {
                result = edgeLevelCheck(edge1, false, edge2, true);
            }
            else if (e1x2 == e2x2)
            {
                result = edgeLevelCheck(edge1, false, edge2, false);
            }
            else
            {
                result = vertexVertexCheck(edge1, edge2);
            }
            return result;
        }

        /// <summary>
        /// Different way codes are refused. Otherwise the y values at the shared ends decide which
        /// edge must be horizontally shorter. With way 1 and edge1's y smaller, or way 2 and
        /// edge1's y larger, edge1 must span less than edge2; in the other cases it must span more.
        /// Equal spans are refused. Example: way 1, y 5 vs 8, spans 30 vs 50 give true.
        /// </summary>
        private static bool edgeLevelCheck(Edge edge1, bool flag1, Edge edge2, bool flag2)
        {
            int way = edge1.way;
            bool result;

            if (way != edge2.way)
            {
                result = false;
            }
            else
            {
                int cValue1 = edge1.getInjectionY(flag1);
                int cValue2 = edge2.getInjectionY(flag2);
                int x1 = edge1.getInjectionX(flag1);
                int x2 = edge1.getInjectionX(!flag1);
                int x3 = edge2.getInjectionX(flag2);
                int x4 = edge2.getInjectionX(!flag2);

                if (way == 1 && cValue1 < cValue2 || way == 2 && cValue1 > cValue2)
                {
                    result = java.lang.Math.abs(x1 - x2) < java.lang.Math.abs(x3 - x4);
                }
                else
                {
                    result = java.lang.Math.abs(x1 - x2) > java.lang.Math.abs(x3 - x4);
                }
            }
            return result;
        }

        /// <summary>
        /// Both edges join the same two x positions; permitted when their y order flips between the
        /// two ends, as in sameLevelsCheck.
        /// </summary>
        private static bool vertexLevelCheck(Edge edge1, Edge edge2, bool cross)
        {
            int s = edge1.getSrcInjectionY();
            int d = edge1.getDstInjectionY();
            int inj1 = edge2.getInjectionY(cross);
            int inj2 = edge2.getInjectionY(!cross);
            bool result;

            // Example: s 5, d 12, inj1 8, inj2 10 gives true. With s 5, d 8 and the same inj
            // values the result is false.
            if (s < inj1)
            {
                result = !(d < inj2);
            }
            else
            {
                result = !(d > inj2);
            }
            return result;
        }

        /// <summary>
        /// Different way codes are refused. Otherwise the result is true only when the spans
        /// interleave, with one edge starting strictly inside the other and ending outside it.
        /// Example: 10..30 with 20..40 gives true, while nested 10..30 with 15..25 gives false.
        /// </summary>
        private static bool vertexVertexCheck(Edge edge1, Edge edge2)
        {
            bool result;

            if (edge1.way != edge2.way)
            {
                result = false;
            }
            else
            {
                int e1Src = edge1.getSrcInjectionX();
                int e1Dst = edge1.getDstInjectionX();
                int e2Src = edge2.getSrcInjectionX();
                int e2Dst = edge2.getDstInjectionX();
                int e1Left = java.lang.Math.min(e1Src, e1Dst);
                int e1Right = java.lang.Math.max(e1Src, e1Dst);
                int e2Left = java.lang.Math.min(e2Src, e2Dst);
                int e2Right = java.lang.Math.max(e2Src, e2Dst);

                if (e1Left < e2Left && e2Left < e1Right)
                {
                    result = e2Right > e1Right;
                }
                else if (e1Left < e2Right && e2Right < e1Right)
                {
                    result = e2Left < e1Left;
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        public EdgesCrossPermitter()
        {
        }
    }
}
