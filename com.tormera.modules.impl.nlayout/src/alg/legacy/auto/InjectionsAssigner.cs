/*
 * Places the points where edges attach to vertex sides. assignInjectionsSides must run first. It
 * gives each edge a way code and a side for each end, and it sets both offsets to -1, meaning "not
 * yet placed". assignInjections then makes passes over every vertex and each of its four sides.
 * For each side it fills the shared solver with one EdgeInjection per edge end or edge group,
 * solves, and writes the offsets back into the edges. Preferred positions come from the other
 * end's stored offset, so later sides and passes build on earlier results.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
    public sealed partial class InjectionsAssigner
    {
        private Optioner optioner;
        private InjectionsSolver solver;
        private Edge[] edges;
        /// <summary>
        /// Set to 1 at the start of assignInjections. The add methods apply some first-pass-only
        /// bounds when it is 1.
        /// </summary>
        private int passNumber;
        /// <summary>
        /// Reset for each side and raised for each self-loop end added, so the attractor positions
        /// of self-loop ends on one side stay distinct and keep the order in which they were added.
        /// </summary>
        private int attractorCounter;

        public InjectionsAssigner(Optioner optioner)
        {
            myVertices = null;
            edges = null;
            absLevels = null;
            passNumber = 0;
            attractorCounter = 0;
            this.optioner = optioner;
            solver = new InjectionsSolver(this.optioner);
        }

        /// <summary>
        /// Edges are handled in array order. chooseWay reads the way codes of neighbouring
        /// same-level edges, so it sees codes already chosen for earlier edges and the current
        /// values of later ones.
        /// </summary>
        public void assignInjectionsSides(Vertex[] vertices, Edge[] edges, Vertex[][] levels)
        {
            myVertices = vertices;
            this.edges = edges;
            absLevels = levels;

            for (int i = 0; i < this.edges.Length; i++)
            {
                Edge edge = this.edges[i];
                // Must precede assignSides, which picks a self-loop's sides from edge.way;
                // chooseWay gives self-loops 6.
                edge.way = chooseWay(edge);
                assignSides(edge);
                // -1 marks an unknown offset; the add methods check for it before using the other
                // end's position.
                edge.srcOffset = edge.dstOffset = -1;
            }
        }

        public void assignInjections(Vertex[] vertices, Edge[] edges, Vertex[][] levels)
        {
            myVertices = vertices;
            this.edges = edges;
            absLevels = levels;
            passNumber = 1;

            // A pass count below 1 runs no pass.
            while (passNumber <= optioner.nInjectionsAssignerPasses)
            {
                for (int i = 0; i < myVertices.Length; i++)
                {
                    Vertex vertex = myVertices[i];
                    // Sides 3 and 4 are solved along the vertex width, sides 1 and 2 along its
                    // height. Offsets stored for one side are already visible to the next.
                    assignTopBottomInjections(vertex, 3);
                    assignTopBottomInjections(vertex, 4);
                    assignLeftRightInjections(vertex, 1);
                    assignLeftRightInjections(vertex, 2);
                }
                passNumber++;
            }
        }

        private void assignTopBottomInjections(Vertex vertex, int sideId)
        {
            solver.setSize(vertex.getWidth());
            // Integer percentage of the smaller dimension: width 80, height 40 and 25 percent give
            // 10.
            int oSpace = java.lang.Math.min(vertex.getWidth(), vertex.getHeight()) * optioner.nOutermostSpacePercents / 100;
            solver.setMaxOutermostSpace(oSpace);
            solver.resetInjections();
            attractorCounter = 0;
            Link[] list = vertex.myLinks;

            for (int i = 0; i < list.Length; i++)
            {
                Edge edge = list[i].myEdge;

                if (edge.vertex1 == vertex && edge.srcInject == sideId)
                {
                    addTopBottomInjection(edge, true);
                }

                if (edge.vertex2 == vertex && edge.dstInject == sideId)
                {
                    // Grouped edges share one injection. The group is added only for the first
                    // link in this vertex's list that carries it, so it is added at most once per
                    // side.
                    EdgesGroup group = edge.myGroup;

                    if (group == null)
                    {
                        addTopBottomInjection(edge, false);
                    }
                    else
                    {
                        int j = 0;

                        for (; j < i; j++)
                        {
                            if (list[j].myEdge.myGroup == group)
                            {
                                break;
                            }
                        }

                        if (j == i)
                        {
                            addGroupInjection(group);
                        }
                    }
                }
            }
            solver.solve();
            storeOffsets();
        }

        private void assignLeftRightInjections(Vertex vertex, int sideId)
        {
            // Dummy vertices are skipped, so ends on their sides 1 and 2 keep earlier offsets.
            if (!vertex.isDummy)
            {
                solver.setSize(vertex.getHeight());
                int oSpace = java.lang.Math.min(vertex.getWidth(), vertex.getHeight()) * optioner.nOutermostSpacePercents / 100;
                solver.setMaxOutermostSpace(oSpace);
                solver.resetInjections();
                attractorCounter = 0;

                foreach (Link link in vertex.myLinks)
                {
                    Edge edge = link.myEdge;

                    if (edge.vertex1 == vertex && edge.srcInject == sideId)
                    {
                        addLeftRightInjection(edge, true);
                    }

                    if (edge.vertex2 == vertex && edge.dstInject == sideId)
                    {
                        addLeftRightInjection(edge, false);
                    }
                }
                solver.solve();
                storeOffsets();
            }
        }

        /// <summary>
        /// srcVertex holds the end named by srcFlag and dstVertex the far end; x values are
        /// relative to srcVertex's left.
        /// </summary>
        private void addTopBottomInjection(Edge edge, bool srcFlag)
        {
            Vertex srcVertex = !srcFlag ? edge.vertex2 : edge.vertex1;
            Vertex dstVertex = !srcFlag ? edge.vertex1 : edge.vertex2;
            EdgeInjection inj = new EdgeInjection(edge, srcFlag);

            if (dstVertex != srcVertex)
            {
                int x00 = srcVertex.getLeft();
                int x01 = srcVertex.getRight();
                int x10 = dstVertex.getLeft();
                int x11 = dstVertex.getRight();

                // On pass 1 an ungrouped end is limited to the horizontal overlap of the two
                // vertices. Example: own span 100..200 and other span 150..260 give 50..100. With
                // no overlap the bounds open to the full int range.
                if (passNumber == 1 && edge.myGroup == null)
                {
                    inj.minBound = java.lang.Math.max(x10 - x00, 0);
                    inj.maxBound = java.lang.Math.min(x11 - x00, x01 - x00);

                    if (inj.maxBound < inj.minBound)
                    {
                        inj.minBound = int.MinValue;
                        inj.maxBound = int.MaxValue;
                    }
                }
                // The preferred position starts at the other vertex's left. It becomes the other
                // end's exact x once that end has an offset, and for ungrouped edges it is then
                // also the best offset.
                inj.bary1 = x10 - x00;

                if (srcFlag)
                {
                    if (edge.dstOffset != -1)
                    {
                        inj.bary1 = inj.bary1 + edge.dstOffset;

                        if (edge.myGroup == null)
                        {
                            inj.bestOffset = inj.bary1;
                        }
                    }
                }
                else if (edge.srcOffset != -1)
                {
                    inj.bary1 = inj.bary1 + edge.srcOffset;

                    if (edge.myGroup == null)
                    {
                        inj.bestOffset = inj.bary1;
                    }
                }
            }
            else
            {
                // Self-loop ends are pinned near int.MinValue for way 3 or 5 and near int.MaxValue
                // otherwise, stepped by the counter.
                inj.attractorFlag = true;

                if (edge.way == 3 || edge.way == 5)
                {
                    inj.bary1 = inj.attractorOffset = int.MinValue + attractorCounter;
                }
                else
                {
                    inj.bary1 = inj.attractorOffset = int.MaxValue - attractorCounter;
                }
                attractorCounter++;
            }
            inj.leftIconSpace = IconSpacing.calculateInjectionIconsSpace(edge, srcFlag, 3);
            inj.rightIconSpace = IconSpacing.calculateInjectionIconsSpace(edge, srcFlag, 4);
            solver.addInjection(inj);
        }

        /// <summary>
        /// Its preferred x is the truncated mean of the members' source x (source left plus source
        /// offset when known). Its bounds span the members' range clipped to the vertex, and they
        /// are set on every pass. Example: sources 120 and 180 with vertex 100..200 give 50 and
        /// bounds 20..80.
        /// </summary>
        private void addGroupInjection(EdgesGroup group)
        {
            Vertex dstVertex = group.vertex2;
            EdgeInjection inj = new EdgeInjection(group);
            int x0 = dstVertex.getLeft();
            int x1 = dstVertex.getRight();
            Edge[] list = group.myEdges;
            int sum = 0;
            int minX = int.MaxValue;
            int maxX = int.MinValue;

            for (int i = 0; i < list.Length; i++)
            {
                Edge edge = list[i];
                Vertex srcVertex = edge.vertex1;
                int x = srcVertex.getLeft();

                if (edge.srcOffset != -1)
                {
                    x += edge.srcOffset;
                }
                sum += x;
                minX = java.lang.Math.min(minX, x);
                maxX = java.lang.Math.max(maxX, x);
            }
            sum /= list.Length;
            inj.bary1 = sum - x0;
            inj.minBound = java.lang.Math.max(minX - x0, 0);
            inj.maxBound = java.lang.Math.min(maxX - x0, x1 - x0);

            // An empty range, as when every source lies left of the vertex, removes the bounds.
            if (inj.maxBound < inj.minBound)
            {
                inj.minBound = int.MinValue;
                inj.maxBound = int.MaxValue;
            }
            inj.leftIconSpace = IconSpacing.calculateInjectionIconsSpace(group, 3);
            inj.rightIconSpace = IconSpacing.calculateInjectionIconsSpace(group, 4);
            solver.addInjection(inj);
        }

        /// <summary>
        /// Used for same-level edges and self-loops. bary1 is the order distance between the
        /// vertices, negated for way 1. bary2 is the other end's y relative to this top, made exact
        /// once that end has an offset.
        /// </summary>
        private void addLeftRightInjection(Edge edge, bool srcFlag)
        {
            Vertex srcVertex = !srcFlag ? edge.vertex2 : edge.vertex1;
            Vertex dstVertex = !srcFlag ? edge.vertex1 : edge.vertex2;
            EdgeInjection inj = new EdgeInjection(edge, srcFlag);
            int way = edge.way;
            int y00 = srcVertex.getTop();

            if (dstVertex != srcVertex)
            {
                inj.bary1 = java.lang.Math.abs(dstVertex.absPos - srcVertex.absPos);

                if (way == 1)
                {
                    inj.bary1 = -inj.bary1;
                }
                inj.bary2 = dstVertex.getTop() - y00;
                bool clumsyProof = false;

                if (srcFlag)
                {
                    if (edge.dstOffset != -1)
                    {
                        inj.bary2 = inj.bary2 + edge.dstOffset;
                        clumsyProof = true;
                    }
                }
                else if (edge.srcOffset != -1)
                {
                    inj.bary2 = inj.bary2 + edge.srcOffset;
                    clumsyProof = true;
                }
                // The limit set by non-dummy vertices between the two ends may already lie past
                // this vertex: at or beyond its height for way 2, at or above its top for way 1.
                // Then no range remains and the end is pinned to that value.
                int farTop = findFarBound(srcVertex, dstVertex, way);

                if (way == 2 && farTop >= srcVertex.getHeight() || way == 1 && farTop <= 0)
                {
                    inj.attractorFlag = true;
                    inj.attractorOffset = farTop;
                }
                else
                {
                    // Way 2 may use the side below the limit and way 1 the side above it. With no
                    // blocking vertex the limit stays at int.MinValue or int.MaxValue, leaving
                    // that end of the range open.
                    if (way == 2)
                    {
                        inj.minBound = farTop;
                        inj.maxBound = srcVertex.getHeight();
                    }
                    else
                    {
                        inj.minBound = 0;
                        inj.maxBound = farTop;
                    }

                    // A placed far end pulls this end to the same y, which also becomes the best
                    // offset if it fits the bounds.
                    if (clumsyProof)
                    {
                        inj.attractorFlag = true;
                        inj.attractorOffset = inj.bary2;

                        if (inj.minBound <= inj.bary2 && inj.bary2 <= inj.maxBound)
                        {
                            inj.bestOffset = inj.bary2;
                        }
                    }
                    else if (passNumber == 1)
                    {
                        // On pass 1 with no placed far end, the range is narrowed to the other
                        // vertex's vertical span, but only if the result is not empty.
                        int minNew = java.lang.Math.max(inj.minBound, dstVertex.getTop() - y00);
                        int maxNew = java.lang.Math.min(inj.maxBound, dstVertex.getBottom() - y00);

                        if (minNew <= maxNew)
                        {
                            inj.minBound = minNew;
                            inj.maxBound = maxNew;
                        }
                    }
                }
            }
            else
            {
                // Self-loop ends are pinned low for way 3 or 4 and high otherwise, a different
                // pairing from the top and bottom sides.
                inj.attractorFlag = true;

                if (way == 3 || way == 4)
                {
                    inj.bary1 = inj.attractorOffset = int.MinValue + attractorCounter;
                }
                else
                {
                    inj.bary1 = inj.attractorOffset = int.MaxValue - attractorCounter;
                }
                attractorCounter++;
            }
            inj.leftIconSpace = IconSpacing.calculateInjectionIconsSpace(edge, srcFlag, 1);
            inj.rightIconSpace = IconSpacing.calculateInjectionIconsSpace(edge, srcFlag, 2);
            solver.addInjection(inj);
        }

        /// <summary>
        /// An edge injection writes the source or destination offset chosen by srcFlag. A group
        /// injection writes the group's offset and every member's destination offset. Any other
        /// base type throws IJA001.
        /// </summary>
        private void storeOffsets()
        {
            for (int i = 0; i < solver.getInjectionCount(); i++)
            {
                EdgeInjection injection = (EdgeInjection) solver.getInjection(i);

                if (injection.edgeBase is Edge)
                {
                    Edge edge = (Edge) injection.edgeBase;

                    if (injection.srcFlag)
                    {
                        edge.srcOffset = injection.offset;
                    }
                    else
                    {
                        edge.dstOffset = injection.offset;
                    }
                }
                else if (injection.edgeBase is EdgesGroup)
                {
                    EdgesGroup group = (EdgesGroup) injection.edgeBase;
                    group.dstOffset = injection.offset;

                    foreach (Edge groupEdge in group.myEdges)
                    {
                        groupEdge.dstOffset = injection.offset;
                    }
                }
                else
                {
                    throw new java.lang.RuntimeException("IJA001(unknown edge instance)");
                }
            }
        }

        /// <summary>
        /// Returns a limit relative to owner's top, taken from the non-dummy vertices strictly
        /// between owner and other on owner's level. For way 2 it is the largest bottom plus
        /// bottomExt plus spacing; for way 1 it is the smallest top minus topExt minus spacing. The
        /// scan stops once the value leaves the height range, because it only moves outward.
        /// Example: top 100, height 50, bottom 130, ext 5 and spacing 10 give 45.
        /// </summary>
        private int findFarBound(Vertex owner, Vertex other, int way)
        {
            if (way != 1 && way != 2)
            {
                throw new java.lang.RuntimeException("IJA002(bad way)");
            }
            int ownerLevel = owner.level;
            int ownerOrder = owner.absPos;
            int otherOrder = other.absPos;
            int minOrder = java.lang.Math.min(ownerOrder, otherOrder);
            int maxOrder = java.lang.Math.max(ownerOrder, otherOrder);
            int top = owner.getTop();
            int height = owner.getHeight();
            int far = way != 2 ? int.MaxValue : int.MinValue;
            Vertex[] aLevel = absLevels[ownerLevel];

            for (int curOrder = minOrder + 1; curOrder < maxOrder; curOrder++)
            {
                Vertex under = aLevel[curOrder];

                if (!under.isDummy)
                {
                    if (way == 2)
                    {
                        far = java.lang.Math.max(far, under.getBottom() + under.bottomExt + optioner.nRectanglesSpace - top);

                        if (far >= height)
                        {
                            break;
                        }
                    }
                    else
                    {
                        far = java.lang.Math.min(far, under.getTop() - under.topExt - optioner.nRectanglesSpace - top);

                        if (far <= 0)
                        {
                            break;
                        }
                    }
                }
            }
            return far;
        }

        /// <summary>
        /// Edges between levels get -1 and self-loops get 6. For a same-level edge, each link of
        /// each vertex between the ends votes. Links to higher levels, and same-level links leaving
        /// the span with way 2, add to weight2. Links to lower levels, and same-level links leaving
        /// the span with way 1, add to weight1. The smaller weight picks the way, and a tie gives
        /// 2. Example: weights 3 and 1 give 2.
        /// </summary>
        private int chooseWay(Edge edge)
        {
            Vertex edgeSrc = edge.vertex1;
            Vertex edgeDst = edge.vertex2;
            int result;

            if (edgeSrc.level != edgeDst.level)
            {
                result = -1;
            }
            else if (edgeSrc == edgeDst)
            {
                result = 6;
            }
            else
            {
                int edgeLevel = edgeSrc.level;
                Vertex[] aLevel = absLevels[edgeLevel];
                int edgeSrcOrder = edgeSrc.absPos;
                int edgeDstOrder = edgeDst.absPos;
                int minOrder = java.lang.Math.min(edgeSrcOrder, edgeDstOrder);
                int maxOrder = java.lang.Math.max(edgeSrcOrder, edgeDstOrder);
                int weight1 = 0;
                int weight2 = 0;

                for (int curOrder = minOrder + 1; curOrder < maxOrder; curOrder++)
                {
                    Vertex peak = aLevel[curOrder];
                    Link[] list = peak.myLinks;

                    for (int i = 0; i < list.Length; i++)
                    {
                        Vertex otherVertex = list[i].myVertex;

                        if (otherVertex.level == edgeLevel)
                        {
                            int otherOrder = otherVertex.absPos;

                            if (otherOrder < minOrder || otherOrder > maxOrder)
                            {
                                int localWay = list[i].myEdge.way;

                                if (localWay == 1)
                                {
                                    weight1++;
                                }
                                else if (localWay == 2)
                                {
                                    weight2++;
                                }
                            }
                        }
                        else if (otherVertex.level > edgeLevel)
                        {
                            weight2++;
                        }
                        else
                        {
                            weight1++;
                        }
                    }
                }

                if (weight1 < weight2)
                {
                    result = 1;
                }
                else if (weight2 < weight1)
                {
                    result = 2;
                }
                else
                {
                    result = 2;
                }
            }
            return result;
        }

        /// <summary>
        /// For edges between levels, the lower-level end uses side 4 and the higher-level end side
        /// 3. On one level the end with the smaller order uses side 2 and the other end side 1.
        /// Self-loops take their sides from the way code; codes other than 3 to 6 throw IJA003.
        /// </summary>
        private void assignSides(Edge edge)
        {
            Vertex srcVertex = edge.vertex1;
            Vertex dstVertex = edge.vertex2;
            int srcLevel = srcVertex.level;
            int dstLevel = dstVertex.level;

            if (srcLevel < dstLevel)
            {
                edge.srcInject = 4;
                edge.dstInject = 3;
            }
            else if (dstLevel < srcLevel)
            {
                edge.srcInject = 3;
                edge.dstInject = 4;
            }
            else
            {
                int srcOrder = srcVertex.absPos;
                int dstOrder = dstVertex.absPos;

                if (srcOrder < dstOrder)
                {
                    edge.srcInject = 2;
                    edge.dstInject = 1;
                }
                else if (dstOrder < srcOrder)
                {
                    edge.srcInject = 1;
                    edge.dstInject = 2;
                }
                else
                {
                    switch (edge.way)
                    {
                        case 3:
                            edge.srcInject = 3;
                            edge.dstInject = 1;
                            break;

                        case 5:
                            edge.srcInject = 4;
                            edge.dstInject = 1;
                            break;

                        case 4:
                            edge.srcInject = 3;
                            edge.dstInject = 2;
                            break;

                        case 6:
                            edge.srcInject = 4;
                            edge.dstInject = 2;
                            break;

                        default:
                            throw new java.lang.RuntimeException("IJA003(undefined way)");
                    }
                }
            }
        }

        /// <summary>
        /// Tied to one edge end, chosen by srcFlag, or to a whole group, which always counts as the
        /// destination end, as storeOffsets expects.
        /// </summary>
        private sealed class EdgeInjection : Injection
        {
            public EdgeBase edgeBase;
            public bool srcFlag;

            public EdgeInjection(Edge edge, bool srcFlag)
            {
                edgeBase = edge;
                this.srcFlag = srcFlag;
            }

            public EdgeInjection(EdgesGroup edgesGroup)
            {
                edgeBase = edgesGroup;
                srcFlag = false;
            }
        }
    }
}
