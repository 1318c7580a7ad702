/*
 * Holds every tuning value of the legacy layout engine as public fields and presets them. The
 * constructor first sets defaults, then stores the layout type and switches on the links type,
 * which selects orthogonal or non-orthogonal mode and the matching dummy spacing. setLayoutQuality
 * then overwrites the phase arrays, iteration counts and routing switches with one of three
 * quality presets. The short setters change single values such as orientation, paging, start
 * offsets and focus. The three phase arrays stay null until setLayoutQuality runs with layout type
 * 1, 2 or 3.
 */
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;

namespace com {
    namespace tormera {

        namespace modules {

            namespace impl {

                namespace nlayout {

                    namespace alg {

                        namespace legacy {

                            /// <summary>
                            /// All fields are public and unvalidated, so any holder of the object
                            /// can change them after the presets are applied.
                            /// </summary>
                            sealed public class Optioner : LayoutOptions {
                                /// <summary>
                                /// setLayoutQuality applies its presets only when this is 1, 2 or
                                /// 3.
                                /// </summary>
                                public int layoutType;
                                /// <summary>
                                /// Set by the links type; it decides which routing branch each
                                /// quality preset takes.
                                /// </summary>
                                public bool bOrthogonalMode;
                                /// <summary>
                                /// Default horizontal spacing 20 and vertical spacing 40; the
                                /// horizontal value also feeds the dummy spacings in the
                                /// constructor.
                                /// </summary>
                                public int nSpaceH;
                                public int nSpaceV;
                                public int nLinesSpace;
                                public int nRectanglesSpace;
                                public int nIconsSpace;
                                /// <summary>
                                /// Both dummy spacings depend on the links type: 20 and 20 for type
                                /// 1; 10 and 10 for type 2, taken from nLinesSpace 10 and nSpaceH /
                                /// 2.
                                /// </summary>
                                public int nDummiesSpaceH;
                                public int nDummySpaceH;
                                /// <summary>
                                /// Gap of 20 that LonelyVerticesLayouter adds to a vertex's size
                                /// when testing fit. nMinComponentsSpace, 10, limits how far left
                                /// paging may move such a vertex: by nComponentsSpace minus
                                /// nMinComponentsSpace.
                                /// </summary>
                                public int nComponentsSpace;
                                public int nMinComponentsSpace;
                                /// <summary>
                                /// Row step of the free-place search in LonelyVerticesLayouter; the
                                /// search only advances while it is positive.
                                /// </summary>
                                public int rightBoundStep;
                                public int nOutermostSpacePercents;
                                public int selfConnectYLinkSize;
                                public int nInjectionChangeThreshold;
                                public int noIconsExt;
                                public int minExpandPipe;
                                public int minFirstSegLength;
                                public int mediumIconAdd;
                                public int levelsJustification;
                                /// <summary>
                                /// Paging is off by default and setPrintGrid turns it on;
                                /// Paging.paginate throws while this flag is false.
                                /// </summary>
                                public bool pagingFlag;
                                /// <summary>
                                /// Default page of 1000 by 1400 with margin 10; Paging uses the
                                /// width for horizontal positions and the height for vertical ones.
                                /// </summary>
                                public int pageWidth;
                                public int pageHeight;
                                public int pageMargin;
                                /// <summary>
                                /// The start offsets default to the page margin, 10, but are copied
                                /// once in the constructor, so a later margin change does not move
                                /// them.
                                /// </summary>
                                public int startX;
                                public int startY;
                                public int orientation;
                                public int semiautoNodeLayoutStep;
                                public int semiautoNodeLayoutMinLinkedDistance;
                                public int pointsCellSize;
                                public int linesCellSize;
                                public int rectanglesCellSize;
                                public int gRectanglesCellSize;
                                public bool smartLevels;
                                public bool adjustComponents;
                                /// <summary>
                                /// One entry per phase; each quality preset creates all three
                                /// arrays with the same length: 2 for quality 1, 5 for quality 2,
                                /// and 10 for qualities 3 and 4.
                                /// </summary>
                                public bool[] BCMethodPhasesDirected;
                                public bool[] BCMethodPhasesHOrdering;
                                public bool[] BCMethodPhasesMixing;
                                /// <summary>
                                /// The defaults 2 and 1 are replaced by every quality preset.
                                /// </summary>
                                public int nXCoordsPhase1Iterations;
                                public int nXCoordsPhase2Iterations;
                                public int nInjectionsAssignerPasses;
                                public int routingFlags;
                                public bool addStrongOrders;
                                public bool addNearInjectionsOrders;
                                public bool separateNearInjections;
                                public bool optimizeBends;
                                public bool stupidIcons;
                                public int nIconsShiftStep;
                                public bool incrementAfterAuto;
                                public bool fineTuneLevels;
                                public int userFocusX;
                                public int userFocusY;

                                /// <summary>
                                /// Sets all defaults first and only then applies the arguments, so
                                /// the links type switch can overwrite the orthogonal flag and the
                                /// dummy spacings; the defaults already match links type 2. Any
                                /// links type other than 1 or 2 throws a RuntimeException.
                                /// </summary>
                                public Optioner(int layoutType,  int linksType) {
                                    this.layoutType = -1;
                                    bOrthogonalMode = true;
                                    nSpaceH = 20;
                                    nSpaceV = 40;
                                    nLinesSpace = 10;
                                    nRectanglesSpace = 10;
                                    nIconsSpace = 0;
                                    nDummiesSpaceH = nLinesSpace;
                                    // Computed from the default nSpaceH: 20 / 2 = 10.
                                    nDummySpaceH = nSpaceH / 2;
                                    nComponentsSpace = 20;
                                    nMinComponentsSpace = 10;
                                    rightBoundStep = 20;
                                    nOutermostSpacePercents = 20;
                                    selfConnectYLinkSize = 40;
                                    nInjectionChangeThreshold = 30;
                                    noIconsExt = 10;
                                    minExpandPipe = 40;
                                    minFirstSegLength = 10;
                                    mediumIconAdd = 20;
                                    levelsJustification = 4;
                                    pagingFlag = false;
                                    pageWidth = 1000;
                                    pageHeight = 1400;
                                    pageMargin = 10;
                                    startX = pageMargin;
                                    startY = pageMargin;
                                    orientation = 1;
                                    semiautoNodeLayoutStep = 10;
                                    semiautoNodeLayoutMinLinkedDistance = 20;
                                    pointsCellSize = 300;
                                    linesCellSize = 300;
                                    rectanglesCellSize = 300;
                                    gRectanglesCellSize = 300;
                                    smartLevels = true;
                                    adjustComponents = false;
                                    BCMethodPhasesDirected = null;
                                    BCMethodPhasesHOrdering = null;
                                    BCMethodPhasesMixing = null;
                                    nXCoordsPhase1Iterations = 2;
                                    nXCoordsPhase2Iterations = 1;
                                    nInjectionsAssignerPasses = 1;
                                    routingFlags = 0;
                                    addStrongOrders = true;
                                    addNearInjectionsOrders = true;
                                    separateNearInjections = true;
                                    optimizeBends = true;
                                    stupidIcons = false;
                                    nIconsShiftStep = 5;
                                    incrementAfterAuto = false;
                                    fineTuneLevels = true;
                                    userFocusX = 0;
                                    userFocusY = 0;

                                    // The real layout type replaces the -1 placeholder set at the
                                    // start.
                                    this.layoutType = layoutType;
                                    int i = linksType;
                                    switch (i) {
                                        // Links type 1 is non-orthogonal, and both dummy spacings
                                        // equal nSpaceH, 20 with the defaults.
                                        case 1: {
                                            bOrthogonalMode = false;
                                            nDummiesSpaceH = nSpaceH;
                                            nDummySpaceH = nSpaceH;
                                            break;
                                        }
                                        // Links type 2 restates the defaults: orthogonal,
                                        // nLinesSpace 10 and nSpaceH / 2 = 10.
                                        case 2: {
                                            bOrthogonalMode = true;
                                            nDummiesSpaceH = nLinesSpace;
                                            nDummySpaceH = nSpaceH / 2;
                                            break;
                                        }
                                        default: {
                                            throw new java.lang.RuntimeException("OPTN001");
                                        }
                                    }
                                }

                                /// <summary>
                                /// Overwrites the quality-dependent fields for layout types 1, 2
                                /// and 3. For any other layout type the switch is skipped, nothing
                                /// changes, and even an unknown quality does not throw. Values are
                                /// assigned rather than merged, so the last call wins, except for
                                /// fields a branch leaves alone, which keep their earlier values.
                                /// </summary>
                                public void setLayoutQuality(int quality) {
                                    if ((layoutType == 2) || (layoutType == 1) || (layoutType == 3)) {
                                        int i = quality;
                                        switch (i) {
                                            // Quality 1 uses two phases with only the first
                                            // directed, no horizontal ordering or mixing, one
                                            // iteration in phase 1 and none in phase 2, and leaves
                                            // components and levels untuned.
                                            case 1: {
                                                adjustComponents = false;
                                                fineTuneLevels = false;
                                                BCMethodPhasesDirected = new bool[2];
                                                BCMethodPhasesDirected[0] = true;
                                                BCMethodPhasesDirected[1] = false;
                                                BCMethodPhasesHOrdering = new bool[2];
                                                BCMethodPhasesHOrdering[0] = false;
                                                BCMethodPhasesHOrdering[1] = false;
                                                BCMethodPhasesMixing = new bool[2];
                                                BCMethodPhasesMixing[0] = false;
                                                BCMethodPhasesMixing[1] = false;
                                                nXCoordsPhase1Iterations = 1;
                                                nXCoordsPhase2Iterations = 0;
                                                nInjectionsAssignerPasses = 1;
                                                // The orthogonal branch also turns off
                                                // near-injection orders; the non-orthogonal branch
                                                // leaves addNearInjectionsOrders and
                                                // separateNearInjections as they were.
                                                if (bOrthogonalMode) {
                                                    routingFlags = 1048575;
                                                    addStrongOrders = false;
                                                    addNearInjectionsOrders = false;
                                                    optimizeBends = false;
                                                    stupidIcons = true;
                                                }
                                                else {
                                                    routingFlags = 782591;
                                                    addStrongOrders = false;
                                                    optimizeBends = false;
                                                    stupidIcons = true;
                                                }
                                                break;
                                            }
                                            // Quality 2 uses five phases with the first three
                                            // directed, adjusts components without fine-tuning
                                            // levels, and runs one iteration in each coordinate
                                            // phase.
                                            case 2: {
                                                adjustComponents = true;
                                                fineTuneLevels = false;
                                                BCMethodPhasesDirected = new bool[5];
                                                BCMethodPhasesDirected[0] = true;
                                                BCMethodPhasesDirected[1] = true;
                                                BCMethodPhasesDirected[2] = true;
                                                BCMethodPhasesDirected[3] = false;
                                                BCMethodPhasesDirected[4] = false;
                                                BCMethodPhasesHOrdering = new bool[5];
                                                BCMethodPhasesHOrdering[0] = false;
                                                BCMethodPhasesHOrdering[1] = true;
                                                BCMethodPhasesHOrdering[2] = false;
                                                BCMethodPhasesHOrdering[3] = true;
                                                BCMethodPhasesHOrdering[4] = true;
                                                BCMethodPhasesMixing = new bool[5];
                                                BCMethodPhasesMixing[0] = false;
                                                BCMethodPhasesMixing[1] = true;
                                                BCMethodPhasesMixing[2] = false;
                                                BCMethodPhasesMixing[3] = true;
                                                BCMethodPhasesMixing[4] = false;
                                                nXCoordsPhase1Iterations = 1;
                                                nXCoordsPhase2Iterations = 1;
                                                nInjectionsAssignerPasses = 1;
                                                // Orthogonal quality 2 turns on strong orders,
                                                // near-injection orders and their separation but
                                                // keeps bend optimisation off.
                                                if (bOrthogonalMode) {
                                                    routingFlags = 1048575;
                                                    addStrongOrders = true;
                                                    addNearInjectionsOrders = true;
                                                    separateNearInjections = true;
                                                    optimizeBends = false;
                                                    stupidIcons = true;
                                                }
                                                else {
                                                    // The non-orthogonal routing flags differ per preset
                                                    // (782591, 32 and 0), while the orthogonal value is
                                                    // the same in all three.
                                                    routingFlags = 32;
                                                    addStrongOrders = true;
                                                    optimizeBends = false;
                                                    stupidIcons = true;
                                                }
                                                break;
                                            }
                                            // Qualities 3 and 4 share one preset of ten phases
                                            // with the first five directed, two iterations in each
                                            // coordinate phase and two injection assigner passes;
                                            // bend optimisation is on and stupidIcons is off in
                                            // both modes.
                                            case 3:
                                            case 4: {
                                                adjustComponents = true;
                                                fineTuneLevels = true;
                                                BCMethodPhasesDirected = new bool[10];
                                                BCMethodPhasesDirected[0] = true;
                                                BCMethodPhasesDirected[1] = true;
                                                BCMethodPhasesDirected[2] = true;
                                                BCMethodPhasesDirected[3] = true;
                                                BCMethodPhasesDirected[4] = true;
                                                BCMethodPhasesDirected[5] = false;
                                                BCMethodPhasesDirected[6] = false;
                                                BCMethodPhasesDirected[7] = false;
                                                BCMethodPhasesDirected[8] = false;
                                                BCMethodPhasesDirected[9] = false;
                                                BCMethodPhasesHOrdering = new bool[10];
                                                BCMethodPhasesHOrdering[0] = true;
                                                BCMethodPhasesHOrdering[1] = true;
                                                BCMethodPhasesHOrdering[2] = true;
                                                BCMethodPhasesHOrdering[3] = true;
                                                BCMethodPhasesHOrdering[4] = false;
                                                BCMethodPhasesHOrdering[5] = true;
                                                BCMethodPhasesHOrdering[6] = true;
                                                BCMethodPhasesHOrdering[7] = true;
                                                BCMethodPhasesHOrdering[8] = true;
                                                BCMethodPhasesHOrdering[9] = true;
                                                BCMethodPhasesMixing = new bool[10];
                                                BCMethodPhasesMixing[0] = false;
                                                BCMethodPhasesMixing[1] = true;
                                                BCMethodPhasesMixing[2] = true;
                                                BCMethodPhasesMixing[3] = true;
                                                BCMethodPhasesMixing[4] = false;
                                                BCMethodPhasesMixing[5] = false;
                                                BCMethodPhasesMixing[6] = true;
                                                BCMethodPhasesMixing[7] = true;
                                                BCMethodPhasesMixing[8] = false;
                                                BCMethodPhasesMixing[9] = false;
                                                nXCoordsPhase1Iterations = 2;
                                                nXCoordsPhase2Iterations = 2;
                                                nInjectionsAssignerPasses = 2;
                                                if (bOrthogonalMode) {
                                                    routingFlags = 1048575;
                                                    addStrongOrders = true;
                                                    addNearInjectionsOrders = true;
                                                    separateNearInjections = true;
                                                    optimizeBends = true;
                                                    stupidIcons = false;
                                                }
                                                else {
                                                    routingFlags = 0;
                                                    addStrongOrders = true;
                                                    optimizeBends = true;
                                                    stupidIcons = false;
                                                }
                                                break;
                                            }
                                            // An unknown quality throws only for layout types 1, 2
                                            // and 3, since the switch is not reached otherwise.
                                            default: {
                                                throw new java.lang.RuntimeException("OPTN002");
                                            }
                                        }
                                    }
                                    // This is the only difference between quality 3 and 4: for
                                    // layout type 1, quality 4 also sets incrementAfterAuto.
                                    // Nothing here resets the flag, so a later call with another
                                    // quality leaves it true.
                                    if ((layoutType == 1) && ((quality == 4))) {
                                        incrementAfterAuto = true;
                                    }
                                }

                                /// <summary>
                                /// Replaces the default orientation 1 with the given value,
                                /// unchecked.
                                /// </summary>
                                public void setVerticalDirection(int direction) {
                                    orientation = direction;
                                }

                                /// <summary>
                                /// Replaces the default justification 4 without checking the value.
                                /// </summary>
                                public void setNodeJustification(int just) {
                                    levelsJustification = just;
                                }

                                /// <summary>
                                /// Turns paging on and sets the page size; the margin stays 10 and
                                /// the start offsets do not move. LonelyVerticesLayouter creates
                                /// its Paging only if this flag is already set when it is built, so
                                /// this must be called before then.
                                /// </summary>
                                public void setPrintGrid(int w, int h) {
                                    pagingFlag = true;
                                    pageWidth = w;
                                    pageHeight = h;
                                }

                                /// <summary>
                                /// Overrides the start offsets, which otherwise equal the page
                                /// margin.
                                /// </summary>
                                public void setStartOffset(int x, int y) {
                                    startX = x;
                                    startY = y;
                                }

                                /// <summary>
                                /// Stores the focus point, which defaults to 0, 0, without checking
                                /// it.
                                /// </summary>
                                public void setUserFocus(int x, int y) {
                                    userFocusX = x;
                                    userFocusY = y;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
