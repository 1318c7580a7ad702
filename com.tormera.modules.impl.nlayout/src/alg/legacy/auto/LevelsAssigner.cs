/*
 * Assigns integer levels to vertices so that a vertical link from a vertex to a downward neighbour
 * ends on a higher level. assignLevels runs fixed phases in order: cycle removal, longest-path
 * initial levels, grouping vertices into components joined by one-level vertical links, and
 * shifting those components to a cost-minimising offset. It then optionally fine-tunes single
 * vertices, compacts the used levels to 0..levelCount-1, and restores cycles. The bounds methods
 * write minShift and maxShift, resetShiftStatistics and accountLink fill linkCounts and penalties,
 * and findBestShift reads them, so a bounds call must precede each optimum-shift call. minLevel
 * and maxLevel track the current extent and widen as vertices move.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.auto {
    public partial class LevelsAssigner {
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public Optioner myOptioner;

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public Edge[] myEdges;
        /// <summary>
        /// Removes vertical cycles before levelling and restores them afterwards; the initial level
        /// pass depends on the vertical links being acyclic.
        /// </summary>
        private VerticalCyclesManager verticalCyclesManager;
        /// <summary>
        /// Stays -1 until adjustLevels has run.
        /// </summary>
        private int levelCount;

        /// <summary>
        /// When true, iDirected signs are read the other way round, swapping which vertical links
        /// count as upward and which as downward.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public bool inverseInheritances;

        /// <summary>
        /// Current lowest level in use; shifting and fine-tuning may push it below zero until
        /// adjustLevels renumbers the levels.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public int minLevel;

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public int maxLevel;

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public int oneSpanComponentCount;

        /// <summary>
        /// Inclusive range of allowed shifts for the vertex or component being placed. It is set by
        /// calculateNodeLevelShiftBounds or calculateComponentLevelShiftBounds, and an empty range
        /// (minShift &gt; maxShift) means no move.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public int minShift;

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public int maxShift;

        /// <summary>
        /// Indexed by shift - minShift; counts, per candidate shift, the links whose ideal shift
        /// clamps to that value.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public int[] linkCounts;

        /// <summary>
        /// Same indexing as linkCounts; holds the crowding cost that accountLink adds when
        /// smartLevels is on.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public int[] penalties;

        public LevelsAssigner(Optioner optioner) {
            myVertices = null;
            myEdges = null;
            levelCount = -1;
            inverseInheritances = false;
            oneSpanComponentCount = -1;
            linkCounts = null;
            penalties = null;
            myOptioner = optioner;
            int orientation = myOptioner.orientation;
            // Orientation values 2 and 4 select inverted inheritance direction.
            inverseInheritances = orientation == 2 || orientation == 4;
            verticalCyclesManager = new VerticalCyclesManager();
        }

        /// <summary>
        /// Phase order matters. findOneSpanComponents needs the initial levels, the shift phases
        /// need the components, and adjustLevels renumbers whatever extent the shifting produced.
        /// </summary>
        public virtual void assignLevels(Vertex[] vertices, Edge[] edges) {
            myVertices = vertices;
            myEdges = edges;
            verticalCyclesManager.removeVerticalCycles(myVertices, myEdges);
            assignInitialLevels();
            findOneSpanComponents();
            shiftOneSpanComponents();
            if (myOptioner.fineTuneLevels) {
                fineTuneNodeLevels();
            }
            adjustLevels();
            verticalCyclesManager.restoreVerticalCycles();
        }

        [com.ms.vjsharp.cor.JavaFlags(17)]
        public int getLevelCount() {
            return levelCount;
        }

        [com.ms.vjsharp.cor.JavaFlags(18)]
        private void assignInitialLevels() {
            // A vertex with any upward vertical link starts at -1 (not a root); the others become
            // roots at level 0. linkIndex differs from links.Length only when the loop broke on an
            // upward link.
            for (int vertexIndex = 0; vertexIndex < myVertices.Length; vertexIndex++) {
                Link[] links = myVertices[vertexIndex].myLinks;
                int linkIndex = 0;
                for (; linkIndex < links.Length; linkIndex++) {
                    if (links[linkIndex].myEdge.isVertical()) {
                        bool upward = !inverseInheritances ? links[linkIndex].iDirected > 0 : links[linkIndex].iDirected < 0;
                        if (upward) {
                            break;
                        }
                    }
                }
                myVertices[vertexIndex].level = linkIndex != links.Length ? -1 : 0;
            }
            int assigned = 1;
            int level = 0;
            // Each sweep moves the downward neighbours of level-L vertices to L+1, overwriting
            // earlier values, so a vertex reached by paths of different lengths ends on the
            // deepest level. A vertical cycle reachable from a root would keep assigned above zero
            // forever.
            while (assigned > 0) {
                assigned = 0;
                for (int vertexIndex = 0; vertexIndex < myVertices.Length; vertexIndex++) {
                    if (myVertices[vertexIndex].level == level) {
                        Link[] links = myVertices[vertexIndex].myLinks;
                        for (int linkIndex = 0; linkIndex < links.Length; linkIndex++) {
                            if (links[linkIndex].myEdge.isVertical()) {
                                bool downward = !inverseInheritances ? links[linkIndex].iDirected < 0 : links[linkIndex].iDirected > 0;
                                if (downward) {
                                    links[linkIndex].myVertex.level = level + 1;
                                    assigned++;
                                }
                            }
                        }
                    }
                }
                level++;
            }
            minLevel = 0;
            // The final sweep assigns nothing, so level has gone one past the deepest level. For a
            // chain a→b, level ends at 2 and maxLevel is 1.
            maxLevel = level - 1;
        }

        [com.ms.vjsharp.cor.JavaFlags(20)]
        public void adjustLevels() {
            // Occupied levels are first moved above the old range, to maxLevel+1+usedLevels, so
            // they cannot be matched again, and are then shifted down. Example: levels {-1, 0, 2}
            // with range -1..2 become 3, 4, 5 and then 0, 1, 2, with levelCount 3; the empty level
            // 1 disappears.
            int usedLevels = 0;
            for (int level = minLevel; level <= maxLevel; level++) {
                int count = 0;
                for (int i = 0; i < myVertices.Length; i++) {
                    Vertex vertex = myVertices[i];
                    if (vertex.level == level) {
                        vertex.level = maxLevel + 1 + usedLevels;
                        count++;
                    }
                }
                if (count > 0) {
                    usedLevels++;
                }
            }
            for (int i = 0; i < myVertices.Length; i++) {
                myVertices[i].level = myVertices[i].level - (maxLevel + 1);
            }
            levelCount = usedLevels;
        }

        [com.ms.vjsharp.cor.JavaFlags(18)]
        private void findOneSpanComponents() {
            // 0 means unvisited; components are numbered from 1.
            for (int i = 0; i < myVertices.Length; i++) {
                myVertices[i].myOneSpanComponent = 0;
            }
            int componentCount = 0;
            for (int i = 0; i < myVertices.Length; i++) {
                if (myVertices[i].myOneSpanComponent == 0) {
                    componentCount++;
                    markOneSpanComponent(componentCount, myVertices[i]);
                }
            }
            oneSpanComponentCount = componentCount;
        }

        [com.ms.vjsharp.cor.JavaFlags(18)]
        private void markOneSpanComponent(int component, Vertex vertex) {
            vertex.myOneSpanComponent = component;
            Link[] links = vertex.myLinks;
            for (int i = 0; i < links.Length; i++) {
                if (links[i].myEdge.isVertical() && java.lang.Math.abs(vertex.level - links[i].myVertex.level) == 1 && links[i].myVertex.myOneSpanComponent == 0) {
                    markOneSpanComponent(component, links[i].myVertex);
                }
            }
        }

        [com.ms.vjsharp.cor.JavaFlags(18)]
        private void shiftOneSpanComponents() {
            // Both arrays are indexed by component number minus one; components carries the ids
            // through the sort.
            int[] sizes = new int[oneSpanComponentCount];
            int[] components = new int[oneSpanComponentCount];
            for (int component = 1; component <= oneSpanComponentCount; component++) {
                sizes[component - 1] = 0;
                components[component - 1] = component;
            }
            for (int i = 0; i < myVertices.Length; i++) {
                sizes[myVertices[i].myOneSpanComponent - 1] = sizes[myVertices[i].myOneSpanComponent - 1] + 1;
            }
            // sortBiIntArray reorders components alongside sizes.
            Service.sortBiIntArray(sizes, components);
            // The component in the last sorted position is never shifted and anchors the others;
            // every other component gets its own bounds and best shift in turn.
            for (int i = 0; i < oneSpanComponentCount - 1; i++) {
                int component = components[i];
                calculateComponentLevelShiftBounds(component);
                int shift = getOptimumComponentLevelShift(component);
                shiftComponent(component, shift);
            }
        }

        [com.ms.vjsharp.cor.JavaFlags(18)]
        private void fineTuneNodeLevels() {
            // The end of the first pass is fixed in advance, so levels created by moves during
            // that pass are not swept.
            int lastLevel = maxLevel;
            for (int level = minLevel; level <= lastLevel; level++) {
                for (int i = 0; i < myVertices.Length; i++) {
                    Vertex vertex = myVertices[i];
                    // int.MinValue marks the vertices of this level as unplaced. The bounds and
                    // optimum-shift methods skip marked neighbours, so each vertex is placed
                    // relative only to vertices already settled.
                    if (vertex.level == level) {
                        vertex.level = int.MinValue;
                    }
                }
                for (int i = 0; i < myVertices.Length; i++) {
                    Vertex vertex = myVertices[i];
                    if (vertex.level != int.MinValue) {
                        continue;
                    }
                    // The vertex is restored to its own level before bounds are computed, since
                    // calculateNodeLevelShiftBounds measures shifts from vertex.level.
                    vertex.level = level;
                    calculateNodeLevelShiftBounds(vertex);
                    int shift = getOptimumNodeLevelShift(vertex);
                    if (shift != 0) {
                        int newLevel = vertex.level + shift;
                        vertex.level = newLevel;
                        minLevel = java.lang.Math.min(minLevel, newLevel);
                        maxLevel = java.lang.Math.max(maxLevel, newLevel);
                    }
                }
            }
            // Second phase: with no vertex marked, every neighbour counts. Sweeps repeat until a
            // full pass moves no vertex.
            bool changed = true;
            while (changed) {
                changed = false;
                for (int i = 0; i < myVertices.Length; i++) {
                    Vertex vertex = myVertices[i];
                    calculateNodeLevelShiftBounds(vertex);
                    int shift = getOptimumNodeLevelShift(vertex);
                    if (shift != 0) {
                        int newLevel = vertex.level + shift;
                        vertex.level = newLevel;
                        minLevel = java.lang.Math.min(minLevel, newLevel);
                        maxLevel = java.lang.Math.max(maxLevel, newLevel);
                    }
                }
            }
        }

        [com.ms.vjsharp.cor.JavaFlags(18)]
        private int getOptimumComponentLevelShift(int component) {
            int shift;
            // An empty range means the component cannot move, so it stays put; a single-value
            // range forces that shift without any costing.
            if (minShift > maxShift) {
                shift = 0;
            }
            else if (minShift == maxShift) {
                shift = minShift;
            }
            else {
                resetShiftStatistics();
                for (int i = 0; i < myVertices.Length; i++) {
                    if (myVertices[i].myOneSpanComponent == component) {
                        Vertex vertex = myVertices[i];
                        foreach (Link link in vertex.myLinks) {
                            // Only links leaving the component are costed, because links inside it
                            // keep their length under any shift.
                            if (link.myVertex.myOneSpanComponent != component) {
                                accountLink(vertex, link);
                            }
                        }
                    }
                }
                shift = findBestShift();
            }
            return shift;
        }

        [com.ms.vjsharp.cor.JavaFlags(20)]
        public int getOptimumNodeLevelShift(Vertex vertex) {
            int shift;
            if (minShift > maxShift) {
                shift = 0;
            }
            else if (minShift == maxShift) {
                shift = minShift;
            }
            else {
                resetShiftStatistics();
                foreach (Link link in vertex.myLinks) {
                    Vertex neighbour = link.myVertex;
                    // Self-links and neighbours still marked int.MinValue are ignored.
                    if ((object)neighbour != (object)vertex && neighbour.level != int.MinValue) {
                        accountLink(vertex, link);
                    }
                }
                shift = findBestShift();
            }
            return shift;
        }

        [com.ms.vjsharp.cor.JavaFlags(18)]
        private void resetShiftStatistics() {
            // The arrays are rebuilt for each candidate because the range size changes from one
            // call to the next.
            linkCounts = new int[maxShift - minShift + 1];
            for (int i = 0; i < linkCounts.Length; i++) {
                linkCounts[i] = 0;
            }
            penalties = new int[maxShift - minShift + 1];
            for (int i = 0; i < penalties.Length; i++) {
                penalties[i] = 0;
            }
        }

        [com.ms.vjsharp.cor.JavaFlags(18)]
        private void accountLink(Vertex vertex, Link link) {
            Vertex neighbour = link.myVertex;
            // This is the shift that would put vertex on neighbour's level. Values outside the
            // range are clamped to the nearest bound and get no crowding penalty.
            int shift = neighbour.level - vertex.level;
            if (shift < minShift) {
                shift = minShift;
            }
            else if (shift > maxShift) {
                shift = maxShift;
            }
            else if (myOptioner.smartLevels) {
                int vertexCrowding = 0;
                foreach (Link vertexLink in vertex.myLinks) {
                    Vertex other = vertexLink.myVertex;
                    if (other.level == neighbour.level && (object)other != (object)neighbour && (object)other != (object)vertex) {
                        vertexCrowding++;
                    }
                }
                int neighbourCrowding = 0;
                foreach (Link neighbourLink in neighbour.myLinks) {
                    Vertex other = neighbourLink.myVertex;
                    if (other.level == neighbour.level && (object)other != (object)neighbour && (object)other != (object)vertex) {
                        neighbourCrowding++;
                    }
                }
                penalties[shift - minShift] = penalties[shift - minShift] + (vertexCrowding + neighbourCrowding + 1);
            }
            linkCounts[shift - minShift] = linkCounts[shift - minShift] + 1;
        }

        [com.ms.vjsharp.cor.JavaFlags(18)]
        private int findBestShift() {
            // Cost of shift s is penalties[s] plus 2·linkCounts[o]·|o−s| summed over o. Example:
            // range -1..1, linkCounts [0, 2, 1], penalties 0 give costs 8, 2, 4, so 0 wins.
            int bestShift = maxShift + 1;
            int bestCost = int.MaxValue;
            for (int shift = minShift; shift <= maxShift; shift++) {
                int cost = penalties[shift - minShift];
                for (int other = minShift; other <= maxShift; other++) {
                    cost += 2 * linkCounts[other - minShift] * java.lang.Math.abs(other - shift);
                    // Once the running cost exceeds the best so far, this shift cannot win, so the
                    // remaining terms are skipped.
                    if (cost > bestCost) {
                        break;
                    }
                }
                if (cost < bestCost) {
                    bestCost = cost;
                    bestShift = shift;
                }
                else if (cost == bestCost && java.lang.Math.abs(shift) >= java.lang.Math.abs(bestShift)) {
                    bestShift = shift;
                }
            }
            return bestShift;
        }

        [com.ms.vjsharp.cor.JavaFlags(18)]
        private void calculateComponentLevelShiftBounds(int component) {
            int oldMinLevel = minLevel;
            int oldMaxLevel = maxLevel;
            for (int i = 0; i < myVertices.Length; i++) {
                if (myVertices[i].myOneSpanComponent == component) {
                    int level = myVertices[i].level;
                    minLevel = java.lang.Math.min(oldMinLevel, level);
                    maxLevel = java.lang.Math.max(oldMaxLevel, level);
                }
            }
            // The starting range leaves one level of slack beyond the minLevel and maxLevel
            // computed above; vertical links leaving the component then narrow it.
            minShift = minLevel - oldMaxLevel - 1;
            maxShift = maxLevel - oldMinLevel + 1;
            for (int i = 0; i < myVertices.Length; i++) {
                if (myVertices[i].myOneSpanComponent == component) {
                    int level = myVertices[i].level;
                    foreach (Link link in myVertices[i].myLinks) {
                        if (link.myEdge.isVertical()) {
                            Vertex neighbour = link.myVertex;
                            if (neighbour.myOneSpanComponent != component) {
                                // A downward neighbour caps maxShift so the vertex stays at least
                                // one level above it numerically; an upward neighbour raises
                                // minShift so the vertex stays at least one level below it.
                                if (link.iDirected < 0 && !inverseInheritances || link.iDirected > 0 && inverseInheritances) {
                                    maxShift = java.lang.Math.min(maxShift, neighbour.level - level - 1);
                                }
                                else {
                                    minShift = java.lang.Math.max(minShift, neighbour.level - level + 1);
                                }
                            }
                        }
                    }
                }
            }
        }

        [com.ms.vjsharp.cor.JavaFlags(20)]
        public void calculateNodeLevelShiftBounds(Vertex vertex) {
            int level = vertex.level;
            // Allows moving one level past the current extent. Example: level 2 with range 0..4
            // gives shifts -3..3; a downward neighbour on level 3 then caps maxShift at 0.
            minShift = minLevel - level - 1;
            maxShift = maxLevel - level + 1;
            foreach (Link link in vertex.myLinks) {
                if (link.myEdge.isVertical()) {
                    Vertex neighbour = link.myVertex;
                    if (neighbour.level == int.MinValue) {
                        continue;
                    }
                    if (link.iDirected < 0 && !inverseInheritances || link.iDirected > 0 && inverseInheritances) {
                        maxShift = java.lang.Math.min(maxShift, neighbour.level - level - 1);
                    }
                    else {
                        minShift = java.lang.Math.max(minShift, neighbour.level - level + 1);
                    }
                }
            }
        }

        [com.ms.vjsharp.cor.JavaFlags(18)]
        private void shiftComponent(int component, int shift) {
            // minLevel and maxLevel are widened so that later bounds calculations see the new
            // extent.
            if (shift != 0) {
                for (int i = 0; i < myVertices.Length; i++) {
                    if (myVertices[i].myOneSpanComponent == component) {
                        int level = myVertices[i].level + shift;
                        myVertices[i].level = level;
                        minLevel = java.lang.Math.min(minLevel, level);
                        maxLevel = java.lang.Math.max(maxLevel, level);
                    }
                }
            }
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone((object)this);
            object copy = base.MemberwiseClone();
            return copy;
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            string text = com.ms.vjsharp.lang.ObjectImpl.jloToString((object)this);
            return text;
        }
    }
}
