/*
 * Places vertices that have no links into free space beside the already laid-out drawing. Each
 * call walks the given vertices in order and handles only those with a link count of zero. After
 * each one is handled it is added to the RightBound, and to the LinesManager when one is set, so
 * every placed vertex becomes an obstacle for the next. Full mode searches rows for a free spot,
 * while incremental mode leaves unselected vertices in place unless the LinesManager rejects their
 * position. Paging, when enabled, moves coordinates off page boundaries.
 */
using System;
using java.util;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com {

    namespace tormera {

        namespace modules {

            namespace impl {

                namespace nlayout {

                    namespace alg {

                        namespace legacy {

                            sealed public class LonelyVerticesLayouter {
                                private Optioner optioner;
                                private Vector vertices;
                                private RightBound rightBound;
                                private LinesManager linesManager;
                                private Paging paging;
                                /// <summary>
                                /// maxX and bottom are the extents of the current RightBound; they
                                /// are refreshed before each row-search placement and read by
                                /// placeVertex.
                                /// </summary>
                                private int maxX;
                                private int bottom;
                                private int rightBoundStep;

                                public LonelyVerticesLayouter(Optioner optioner) {
                                    vertices = null;
                                    rightBound = null;
                                    linesManager = null;
                                    paging = null;

                                    this.optioner = optioner;
                                    this.rightBoundStep = this.optioner.rightBoundStep;
                                    // A Paging object exists only if the flag is already set when
                                    // this layouter is built, so paging options must be set before
                                    // construction.
                                    if (this.optioner.pagingFlag)
                                        paging = new Paging(this.optioner);
                                }

                                /// <summary>
                                /// Full mode clears linesManager, so every linkless vertex goes
                                /// through the row search and nothing is added to a LinesManager.
                                /// </summary>
                                public void layoutLonelyVertices(Vector verticesArray, RightBound startX) {
                                    vertices = verticesArray;
                                    rightBound = startX;
                                    linesManager = null;

                                    layout(false);
                                }

                                /// <summary>
                                /// Incremental mode needs a non-null LinesManager, since unselected
                                /// linkless vertices are checked against it.
                                /// </summary>
                                public void layoutLonelyVerticesForIncremental(Vector verticesArray, RightBound startX, LinesManager linesManager) {
                                    vertices = verticesArray;
                                    rightBound = startX;
                                    this.linesManager = linesManager;

                                    layout(true);
                                }

                                private void layout(bool incremental) {
                                    for (int i = 0; i < vertices.size(); i++) {
                                        Vertex vertex = (Vertex)vertices.elementAt(i);
                                        if (vertex.myNumberOfLinks == 0) {
                                            // In incremental mode an unselected vertex keeps its
                                            // position when the LinesManager accepts it; otherwise
                                            // it moves right by the RightBound shift, and a shift
                                            // of zero or less leaves it in place. Selected
                                            // vertices go through the row search as in full mode.
                                            if (incremental && (!vertex.isSelected())) {
                                                if (!linesManager.isCorrect(vertex)) {
                                                    int shift = rightBound.calculateShift(vertex);
                                                    if (shift > 0) {
                                                        int newX = ((Rectangle)vertex).getLeft() + shift;
                                                        if (optioner.pagingFlag) {
                                                            // The paging lower bound lets the vertex slide left
                                                            // by nComponentsSpace minus nMinComponentsSpace;
                                                            // with the defaults 20 and 10 and newX 100, minX is
                                                            // max(startX, 90).
                                                            int minX = java.lang.Math.max(optioner.startX, newX - optioner.nComponentsSpace + optioner.nMinComponentsSpace);
                                                            newX = paging.paginate(newX, ((Rectangle)vertex).getWidth(), minX, int.MaxValue, false);
                                                        }
                                                        ((Rectangle)vertex).setX(newX);
                                                    }
                                                }
                                            } else {
                                                // The bounds are re-read for every vertex because
                                                // each earlier vertex was added to the RightBound;
                                                // bottom is at least startY.
                                                maxX = rightBound.getMaxX(0, int.MaxValue);
                                                this.bottom = java.lang.Math.max(rightBound.getBottom(), optioner.startY);
                                                placeVertex(vertex);
                                            }

                                            // Adding the vertex after placement, in both modes,
                                            // makes it part of the bound that later vertices are
                                            // shifted past.
                                            rightBound.add(vertex);
                                            if (linesManager != null)
                                                linesManager.add(vertex);
                                        }
                                    }
                                }

                                /// <summary>
                                /// Tries rows from startY in steps of rightBoundStep up to one step
                                /// past bottom. In each row the vertex starts at x 0 and is pushed
                                /// right by the RightBound shift, and the first row where the
                                /// vertex plus nComponentsSpace fits left of maxX and above bottom
                                /// wins. With startY 10, bottom 100 and step 20, the rows tried are
                                /// 10, 30, 50, 70, 90 and 110.
                                /// </summary>
                                private void placeVertex(Vertex vertex) {
                                    int height = ((Rectangle)vertex).getHeight();
                                    int width = ((Rectangle)vertex).getWidth();
                                    int bestX = int.MinValue;
                                    int bestY = int.MinValue;
                                    int bestOverflow = int.MaxValue;
                                    // When paging moves y, the loop keeps counting from the moved
                                    // value.
                                    for (int y = optioner.startY; y < this.bottom + this.rightBoundStep; y += this.rightBoundStep) {
                                        if (optioner.pagingFlag)
                                            y = paging.paginate(y, height, y, int.MaxValue, true);
                                        ((Rectangle)vertex).setY(y);
                                        ((Rectangle)vertex).setX(0);

                                        int x = rightBound.calculateShift(vertex);
                                        if (optioner.pagingFlag) {
                                            int minX = java.lang.Math.max(optioner.startX, x - optioner.nComponentsSpace + optioner.nMinComponentsSpace);
                                            x = paging.paginate(x, width, minX, int.MaxValue, false);
                                        }
                                        // Example: x 50, width 30, spacing 20 and maxX 200 give
                                        // overflowX -100; y 10, height 40 and bottom 100 give
                                        // overflowY -30. Both are negative, so the vertex is
                                        // placed at (50, 10).
                                        int overflowX = x + width + optioner.nComponentsSpace - maxX;
                                        int overflowY = y + height + optioner.nComponentsSpace - this.bottom;
                                        if (overflowX < 0 && overflowY < 0) {
                                            ((Rectangle)vertex).setX(x);
                                            return;
                                        }

                                        // If no row fits, the best row is chosen by overflow along
                                        // the larger extent: horizontal overflow when maxX exceeds
                                        // bottom, vertical overflow otherwise. The strict
                                        // comparison keeps the earlier row on ties.
                                        if (maxX > this.bottom) {
                                            if (bestOverflow > overflowX) {
                                                bestOverflow = overflowX;
                                                bestX = x;
                                                bestY = y;
                                            }
                                        } else {
                                            if (bestOverflow > overflowY) {
                                                bestOverflow = overflowY;
                                                bestX = x;
                                                bestY = y;
                                            }
                                        }
                                    }

                                    ((Rectangle)vertex).setX(bestX);
                                    ((Rectangle)vertex).setY(bestY);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
