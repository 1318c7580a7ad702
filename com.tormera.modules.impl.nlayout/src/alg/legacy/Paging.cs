/*
 * Moves a coordinate so that an element plus its margins does not cross more page boundaries than
 * its size requires. paginate clamps the position into the allowed range and counts the pages it
 * touches. If that count exceeds the minimum, it picks the nearer of two candidates: one that ends
 * just before a boundary and one that starts just after it. Page settings are read from the shared
 * Optioner on every call.
 */
using System;

namespace com {

    namespace tormera {

        namespace modules {

            namespace impl {

                namespace nlayout {

                    namespace alg {

                        namespace legacy {

                            sealed public class Paging {
                                private Optioner optioner;

                                public Paging(Optioner optioner) {
                                    this.optioner = optioner;
                                }

                                /// <summary>
                                /// Throws if paging is off, or if no range is left once size is
                                /// reserved; maxBound is reduced by size so that it bounds the
                                /// start position.
                                /// </summary>
                                public int paginate(int pos, int size, int minBound, int maxBound, bool vertical) {
                                    if (!optioner.pagingFlag) {
                                        throw new java.lang.RuntimeException("PAGN001");
                                    }

                                    int pageSize = !vertical ? optioner.pageWidth : optioner.pageHeight;
                                    int margin = optioner.pageMargin;
                                    minBound = java.lang.Math.max(minBound, margin);
                                    maxBound -= size;
                                    if (maxBound < minBound) {
                                        throw new java.lang.RuntimeException("PAGN002");
                                    }

                                    // Example: page 1000, margin 10, pos 980 and size 50 give a
                                    // page span of 1 while pagesNeeded is 0. The candidates are
                                    // before 940 and after 1010, and 1010 is nearer to 980, so the
                                    // result is 1010.
                                    int result = java.lang.Math.min(java.lang.Math.max(pos, minBound), maxBound);

                                    int firstPage = (result - margin) / pageSize;
                                    int lastPage = (result + size + margin) / pageSize;
                                    int pagesNeeded = (size + 2 * margin) / pageSize;
                                    if ((lastPage - firstPage) != pagesNeeded) {
                                        int before = lastPage * pageSize - size - margin;
                                        int after = (firstPage + 1) * pageSize + margin;
                                        // When before is below minBound and after exceeds
                                        // maxBound, the clamped position is kept; distance ties
                                        // between the two candidates go to before.
                                        if (before < minBound) {
                                            result = after <= maxBound ? after : result;
                                        }
                                        else if (after > maxBound) {
                                            result = before;
                                        }
                                        else {
                                            result = java.lang.Math.abs(after - pos) >= java.lang.Math.abs(before - pos) ? before : after;
                                        }
                                    }

                                    return result;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
