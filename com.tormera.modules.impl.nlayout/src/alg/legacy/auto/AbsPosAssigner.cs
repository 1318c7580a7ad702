/*
 * Orders the vertices on each level of a layered layout to reduce crossings between links that
 * join vertices on the same level. buildLevels copies myVertices into one array per level in
 * absLevels and stores each vertex's index in that array in absPos; every later step relies on
 * absPos matching the array index. orderVertices then sorts each level by Bary values, sweeping
 * down and then up the levels once per configured phase. Within each run of equal Bary values,
 * reduceCrossings may move a vertex when crossingDelta scores the move well or a seeded random
 * draw allows it. buildLevels needs myVertices and an allocated absLevels array before it runs.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
    public sealed partial class AbsPosAssigner
    {
        /**
         * constructor
         *
         * @param  optioner  a pojo of options (parameters)
         */
        public AbsPosAssigner(
            Optioner optioner)
        {
            myVertices = null;
            absLevels = null;
            levelHasInnerLinks = null;

            options = optioner;
        }


        /**
         * Returns the vertex levels array
         *
         * @return the vertex levels array
         */
        public Vertex[][] getLevels()
        {
            // Returns the internal array itself, so later reordering shows through it and a
            // caller's changes affect this object.
            return absLevels;
        }


        /**
         * copies the vertex array into one dimensional vertex
         * arrays groupped by level. Each vertex stores the index in the
         * level where he can be found.
         */
        private void buildLevels()
        {
            // Makes two passes per level: one to count the level's vertices so the array has no
            // empty slots, and one to fill it. Vertices keep their relative order from myVertices.
            // A vertex whose level is outside 0..absLevels.Length-1 lands in no array. Example:
            // levels [0,1,0] give level 0 = [v0,v2] with absPos 0 and 1, and level 1 = [v1] with
            // absPos 0.
            for (int level = 0; level < absLevels.Length; level++)
            {
                int count = 0;

                for (int index = 0; index < myVertices.Length; index++)
                {
                    if (myVertices[index].level == level)
                    {
                        count++;
                    }
                }

                Vertex[] levelVertices = new Vertex[count];
                int position = 0;

                for (int index = 0; index < myVertices.Length; index++)
                {
                    if (myVertices[index].level == level)
                    {
                        myVertices[index].absPos = position;
                        levelVertices[position] = myVertices[index];
                        position++;
                    }
                }

                absLevels[level] = levelVertices;
            }
        }


        /**
         * this method mixes the vertices to find the minimum of a complicated
         * function(Gerhards bary optimization algorithm). The graph very often
         * looks quite good after mixing, but this does not necessarily search
         * the best solution.
         */
        private void orderVertices()
        {
            int levelCount = absLevels.Length;
            levelHasInnerLinks = new bool[levelCount];

            for (int level = 0; level < levelHasInnerLinks.Length; level++)
            {
                levelHasInnerLinks[level] = false;
            }

            // For each vertex, tempInt is set to the index of its first link to another vertex on
            // the same level, or -1 if there is none. crossingDelta starts its link scan at that
            // index. A link back to the vertex itself is not counted.
            for (int index = 0; index < myVertices.Length; index++)
            {
                Vertex vertex = myVertices[index];
                // A fresh Bary is created on every call, so values from an earlier ordering never
                // carry over.
                vertex.myBary = new Bary();

                Link[] links = vertex.myLinks;
                int level = vertex.level;

                int linkIndex;

                for (linkIndex = 0; linkIndex < links.Length; linkIndex++)
                {
                    Vertex linkedVertex = links[linkIndex].myVertex;

                    if ((linkedVertex.level == level) && ((object)linkedVertex != (object)vertex))
                    {
                        break;
                    }
                }

                // The scan ran to the end without a break, so the vertex has no link to another
                // vertex on its level.
                if (linkIndex == links.Length)
                {
                    vertex.tempInt = -1;
                }
                else
                {
                    vertex.tempInt = linkIndex;
                    levelHasInnerLinks[vertex.level] = true;
                }
            }

            // A single level has no neighbouring level to sweep against, so it gets one pass with
            // ordering on, mixing off, direction 0 and seed 0.
            if (absLevels.Length == 1)
            {
                reduceCrossings(0, 0, true, false, 0);
            } else
            {
                // The phase count comes from BCMethodPhasesDirected, and the ordering and mixing
                // arrays are read at the same index, so they must be at least as long. Each phase
                // sweeps down from level 0 with direction -1 when directed, then up with +1. Seeds
                // 2*phase and 2*phase+1 give every sweep its own fixed random sequence.
                for (int phase = 0; phase < options.BCMethodPhasesDirected.Length; phase++)
                {
                    bool directed = options.BCMethodPhasesDirected[phase];
                    bool ordering = options.BCMethodPhasesHOrdering[phase];
                    bool mixing = options.BCMethodPhasesMixing[phase];

                    for (int level = 0; level < absLevels.Length; level++)
                    {
                        int direction = directed ? -1 : 0;
                        reduceCrossings(level, direction, ordering, mixing, 2 * phase);
                    }

                    for (int level = absLevels.Length - 1; level >= 0; level--)
                    {
                        reduceCrossings(level, directed ? 1 : 0, ordering, mixing, 2 * phase + 1);
                    }
                }

            }
        }


        /**
         * This method does the main crossing reduction work consisting of a
         * 'Sifting'-Algorithm and 'Forced'-Algorithm
         */
        private bool reduceCrossings(int level, int direction, bool ordering, bool mixing, int seed)
        {
            Vertex[] vertices = absLevels[level];

            // With zero or one vertex there is nothing to reorder, so the method reports no
            // change.
            if (vertices.Length <= 1)
            {
                return false;
            }

            bool changed = false;

            for (int index = 0; index < vertices.Length; index++)
            {
                vertices[index].myBary.calculateFor(vertices[index], direction);
            }

            // Selection sort by Bary. For each index, the vertex that compares least among the
            // remaining vertices is found, the vertices between index and its old place shift
            // right by one, and it is placed at index, with absPos kept in step. Because lessThan
            // is strict, the earliest of equal vertices stays first. Example: values [3,1,2]
            // become [1,3,2] and then [1,2,3]. changed becomes true whenever a later vertex
            // compares less than the current minimum.
            for (int index = 0; index < vertices.Length - 1; index++)
            {
                Vertex smallest = vertices[index];

                for (int other = index + 1; other < vertices.Length; other++)
                {
                    Vertex candidate = vertices[other];

                    if (candidate.myBary.lessThan(smallest.myBary))
                    {
                        smallest = candidate;
                        changed = true;
                    }
                }

                int oldPosition = smallest.absPos;

                for (int position = oldPosition; position > index; position--)
                {
                    Vertex shifted = vertices[position - 1];
                    vertices[position] = shifted;
                    shifted.absPos = position;
                }

                vertices[index] = smallest;
                smallest.absPos = index;
            }

            // With neither option set, the sorted order is final.
            if (!ordering && !mixing)
            {
                return changed;
            }

            // This snapshot visits each vertex exactly once, even though the moves below reorder
            // vertices.
            Vertex[] originalOrder = new Vertex[vertices.Length];

            for (int index = 0; index < vertices.Length; index++)
            {
                originalOrder[index] = vertices[index];
            }

            int[] gains = new int[vertices.Length];

            //make the sequence for the reproduceable behaviour
            java.util.Random random = new java.util.Random(seed);
            // The first value of the seeded sequence is discarded before any draw is used.
            random.nextInt();

            for (int index = 0; index < originalOrder.Length; index++)
            {
                // The vertex's current position is read from absPos because earlier moves may have
                // shifted it. The search then widens to the run first..last of neighbours whose
                // Bary equals it, since a move inside that run does not undo the sort.
                int position = originalOrder[index].absPos;
                Bary bary = vertices[position].myBary;
                int first = position - 1;

                for (; first >= 0; first--)
                {
                    if (!bary.equalTo(vertices[first].myBary))
                    {
                        break;
                    }
                }

                first++;
                int last = position + 1;

                for (; last < vertices.Length; last++)
                {
                    if (!bary.equalTo(vertices[last].myBary))
                    {
                        break;
                    }
                }

                last--;

                // The vertex has no ties, so it stays where it is.
                if (first == last)
                {
                    continue;
                }

                int bestGain;
                int bestCount;

                // gains[target] holds crossingDelta for exchanging the block target..position-1
                // with the vertex (a move left), or the vertex with position+1..target (a move
                // right). Staying put scores 0, so bestGain is never negative. bestCount counts
                // how many targets reach bestGain.
                if (ordering)
                {
                    for (int target = first; target < position; target++)
                    {
                        gains[target] = crossingDelta(level, target, position - 1, position, position);
                    }

                    gains[position] = 0;

                    for (int target = position + 1; target <= last; target++)
                    {
                        gains[target] = crossingDelta(level, position, position, position + 1, target);
                    }

                    bestGain = int.MinValue;
                    bestCount = 0;

                    for (int target = first; target <= last; target++)
                    {
                        int gain = gains[target];

                        if (gain > bestGain)
                        {
                            bestGain = gain;
                            bestCount = 1;
                            continue;
                        }

                        if (gain == bestGain)
                        {
                            bestCount++;
                        }
                    }
                } else
                {
                    // Without ordering, every position in the run is an equal choice with gain 0.
                    bestGain = 0;
                    bestCount = (last - first) + 1;
                }

                int randomValue = random.nextInt();

                // && binds tighter than ||. The vertex moves when the best gain is positive, or
                // when it is zero, mixing is on and the random draw is negative.
                if (bestGain > 0 || bestGain == 0 && mixing && randomValue < 0)
                {
                    int choice = java.lang.Math.abs(randomValue) % bestCount;
                    int newPosition;

                    if (ordering)
                    {
                        // Picks the choice-th target whose gain equals bestGain, counting from 0
                        // left to right. Example: gains [2,0,2] with choice 1 picks the third
                        // slot.
                        int found = 0;

                        for (newPosition = first; newPosition <= last; newPosition++)
                        {
                            if (gains[newPosition] != bestGain)
                            {
                                continue;
                            }

                            if (found++ == choice)
                            {
                                break;
                            }
                        }
                    } else
                    {
                        newPosition = first + choice;
                    }

                    // Moving left: the vertices from newPosition to position-1 shift right by one
                    // and absPos follows them. Example: position 4 and newPosition 2 move the
                    // vertices at 3 and 2 to 4 and 3.
                    if (newPosition < position)
                    {
                        Vertex moved = vertices[position];

                        for (int shift = position; shift > newPosition; shift--)
                        {
                            Vertex shifted = vertices[shift - 1];
                            vertices[shift] = shifted;
                            shifted.absPos = shift;
                        }

                        vertices[newPosition] = moved;
                        moved.absPos = newPosition;
                        changed = true;
                    } else if (newPosition > position)
                    {
                        Vertex moved = vertices[position];

                        for (int shift = position; shift < newPosition; shift++)
                        {
                            Vertex shifted = vertices[shift + 1];
                            vertices[shift] = shifted;
                            shifted.absPos = shift;
                        }

                        vertices[newPosition] = moved;
                        moved.absPos = newPosition;
                        changed = true;
                    }
                }
            }

            return changed;
        }


        /**
         *This method is used by 'Sifting'-Algorithm to
         *compute the increasing of crossings
         */
        private int crossingDelta(int level, int leftStart, int leftEnd, int rightStart, int rightEnd)
        {
            // The left block must end before the right block starts; otherwise the method throws
            // with code APA001.
            if (leftEnd >= rightStart)
            {
                throw new java.lang.RuntimeException("APA001");
            }

            // A level with no same-level links yields 0 without scanning.
            if (!levelHasInnerLinks[level])
            {
                return 0;
            }

            Vertex[] vertices = absLevels[level];
            int delta = 0;

            // Each same-level link of a left-block vertex is scored by where its other end sits:
            // left of both blocks, inside the left block (ignored), between the blocks, inside the
            // right block, or beyond it. When the blocks are adjacent, rightEnd - leftEnd is the
            // right block's length and rightStart - leftStart is the left block's length. Example:
            // left 2..3 and right 4..4 give lengths 2 and 1.
            for (int index = leftStart; index <= leftEnd; index++)
            {
                Vertex vertex = vertices[index];
                int linkIndex = vertex.tempInt;

                if (linkIndex < 0)
                {
                    continue;
                }

                for (Link[] links = vertex.myLinks; linkIndex < links.Length; linkIndex++)
                {
                    Vertex linkedVertex = links[linkIndex].myVertex;

                    if (linkedVertex.level != level)
                    {
                        continue;
                    }

                    int linkedPosition = linkedVertex.absPos;

                    if (linkedPosition < leftStart)
                    {
                        delta -= rightEnd - leftEnd;
                    }
                    else if (linkedPosition <= leftEnd)
                    {
                        continue;
                    }
                    else if (linkedPosition < rightStart)
                    {
                        delta -= (rightStart - leftStart) + 2 * (index - linkedPosition);
                    }
                    else if (linkedPosition <= rightEnd)
                    {
                        delta -= (rightStart - leftStart) + (rightEnd - leftEnd) + 2 * (index - linkedPosition);
                    }
                    else
                    {
                        delta += rightEnd - leftEnd;
                    }
                }
            }

            // The same scan runs for right-block vertices. Links ending inside either block add
            // nothing here, and links ending beyond either side shift delta by the left block's
            // length.
            for (int index = rightStart; index <= rightEnd; index++)
            {
                Vertex vertex = vertices[index];
                int linkIndex = vertex.tempInt;

                if (linkIndex < 0)
                {
                    continue;
                }

                for (Link[] links = vertex.myLinks; linkIndex < links.Length; linkIndex++)
                {
                    Vertex linkedVertex = links[linkIndex].myVertex;

                    if (linkedVertex.level != level)
                    {
                        continue;
                    }

                    int linkedPosition = linkedVertex.absPos;

                    if (linkedPosition < leftStart)
                    {
                        delta += rightStart - leftStart;
                    }
                    else if (linkedPosition <= leftEnd)
                    {
                        continue;
                    }
                    else if (linkedPosition < rightStart)
                    {
                        delta -= (rightEnd - leftEnd) + 2 * (linkedPosition - index);
                    }
                    else if (linkedPosition <= rightEnd)
                    {
                        continue;
                    }
                    else
                    {
                        delta -= rightStart - leftStart;
                    }
                }
            }

            return delta;
        }


        /**
         * the layout options
         */
        private Optioner options;

        /**
         * only for speed up, if a level doesn't have an edge to go to an
         * adjacent level, this array contains the information.
         */
        private bool[] levelHasInnerLinks;
    }
}
