/*
 * Lays out a graph on a grid. Each connected component gets its own lattice of rows and columns,
 * each vertex first gets one row and one column there, and each simple edge is drawn with one
 * bend. _doLayout runs the stages in a fixed order over all components: initial placement, which
 * creates the per-vertex records in _vertexInfos; edge records built from those placements; extra
 * rows and columns for vertices with several edges on one side; element sizes taken from vertex
 * sizes; packing of all component lattices into one area; and finally pixel coordinates. Each
 * stage reads what the previous one wrote into _vertexInfos, _edgeInfos or _last_boxes_positions,
 * so the stages cannot be reordered. doLayout is the public entry point, and it writes positions
 * straight into the request's graph before passing that graph to the response.
 */
using System;
using java.awt;
using com.ms.vjsharp.util;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.algorithm;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.impl.nlayout.util.operation;

namespace com.tormera.modules.impl.nlayout.alg.orthogonal {
public class SimpleOrthogonalAlgorithmImpl {
    /// <summary>
    /// Shared empty list given to every side that has no edges. Its add methods do nothing, so this
    /// one static instance, handed to many vertices, stays empty.
    /// </summary>
    private static readonly java.util.ArrayList EMPTY_ARRAYLIST = new EmptyArrayList();
    /// <summary>
    /// Per-vertex placement records keyed by the vertex's GraphElementId. Whichever placement
    /// method runs fills them, and every later stage reads them.
    /// </summary>
    private java.util.HashMap _vertexInfos;

    /// <summary>
    /// Per-edge records keyed by edge id, created in _fillEdgeType once vertex rows and columns
    /// exist.
    /// </summary>
    private java.util.HashMap _edgeInfos;

    /// <summary>
    /// Chosen initial placement, one of the FLD constants; set by the constructor and read in
    /// _doLayout.
    /// </summary>
    private sbyte _firstDistributionType;

    /// <summary>
    /// Selectors for the initial placement. In _doLayout, FLD_DUMMY runs _distributeDummy, FLD_TREE
    /// runs _distributeBalanced and FLD_BALANCED runs _distributeTree.
    /// </summary>
    public const sbyte FLD_DUMMY = (sbyte)0;
    public const sbyte FLD_TREE = (sbyte)1;
    public const sbyte FLD_BALANCED = (sbyte)2;

    /// <summary>
    /// Selectors passed to GraphSubset.get and getSize to pick either vertices or simple edges.
    /// </summary>
    private const sbyte FLG_VERTEX = (sbyte)1;
    private const sbyte FLG_EDGE_SIMPLE = (sbyte)2;

    /// <summary>
    /// Keys for the four per-side edge lists kept in OrthogonalVertexInfo.
    /// </summary>
    private const sbyte SIDE_LEFT = (sbyte)12;
    private const sbyte SIDE_BOTTOM = (sbyte)14;
    private const sbyte SIDE_RIGHT = (sbyte)16;
    private const sbyte SIDE_TOP = (sbyte)18;

    /// <summary>
    /// Top-left origin of each component's packed box, indexed by component number; null until
    /// _fillLatticeWithElementSizes runs.
    /// </summary>
    private Point[] _last_boxes_positions;

    /// <summary>
    /// Share of the visible area used when packing; 1 until doLayout copies it from the request.
    /// </summary>
    private double _visibleAreaProportion;

    /**
		* Constructor with parameter for initial first distribution
		*
		*/
    public SimpleOrthogonalAlgorithmImpl(sbyte firstDestribution)
        : base() {
        _vertexInfos = new java.util.HashMap();
        _edgeInfos = new java.util.HashMap();
        _firstDistributionType = FLD_DUMMY;
        _last_boxes_positions = null;
        _visibleAreaProportion = 1;

        // Stored without checking. A value other than the three FLD constants reaches the branch
        // in _doLayout that only prints a message.
        _firstDistributionType = firstDestribution;
    }

    public virtual bool doLayout(ManagerRequest request, ManagerResponse response) {
        bool flag;
        // Returns false and leaves the response untouched when the request, the response or the
        // request's graph is null.
        if (request == null || response == null || (request.getGraph() == null)) {
            flag = false;
        } else {
            _visibleAreaProportion = request.getVisibleAreaProportion();
            Graph graph = request.getGraph();
            // The graph is laid out in place, so the same object is then set on the response.
            _doLayout(graph);

            response.setGraph(graph);

            flag = true;
        }

        return flag;
    }

    private void _doLayout(Graph graph) {
        // Each subset is one connected component; each gets its own lattice and later its own box
        // in the packing.
        java.util.ArrayList subsets = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().getTopolotyManager().getConnectedComponents(graph);

        int subsetsNumber = subsets.size();
        int[] subsetsSizes = new int[subsetsNumber];
        java.util.ArrayList[] verticesArrays = new java.util.ArrayList[subsetsNumber];
        Lattice[] lattices = new Lattice[subsetsNumber];


        for (int subsetNumber = 0; subsetNumber < subsetsNumber; subsetNumber++) {
            //This's first stage

            GraphSubset component = (GraphSubset)(object)subsets.get(subsetNumber);
            subsetsSizes[subsetNumber] = component.getSize(FLG_VERTEX);

            // The lattice is sized by the vertex count, and each placement method gives every
            // vertex a row index and a column index below that count.
            lattices[subsetNumber] = new Lattice(subsetsSizes[subsetNumber]);
            // The order of this list fixes the indexes that the placement methods use in their
            // busy markers.
            verticesArrays[subsetNumber] = _createComponentVectices(component);

            if (_firstDistributionType == SimpleOrthogonalAlgorithmImpl.FLD_DUMMY) {
                _distributeDummy(
                    graph,
                    verticesArrays[subsetNumber],
                    lattices[subsetNumber]);
            } else if (_firstDistributionType == SimpleOrthogonalAlgorithmImpl.FLD_TREE) {
                _distributeBalanced(
                    graph,
                    verticesArrays[subsetNumber],
                    lattices[subsetNumber]);
            } else if (_firstDistributionType == SimpleOrthogonalAlgorithmImpl.FLD_BALANCED) {
                _distributeTree(
                    graph,
                    verticesArrays[subsetNumber],
                    lattices[subsetNumber]);
            } else {
                // Only a message is printed; no vertex records are created for this component.
                java.lang.System.err.println("ERRRRRRoRRRR!");
            }
        }

        // Edge records need both endpoints placed, so this loop runs only after every component
        // has been placed.
        for (int i = 0; i < subsetsNumber; i++) {
            _fillEdgeType((GraphSubset)(object)subsets.get(i));
        }

        // Widening rows and columns needs the edge records built by the previous loop.
        for (int i = 0; i < subsetsNumber; i++) {
            _updateRowsAndColomns(
                graph,
                verticesArrays[i],
                lattices[i]);
        }

        for (int i = 0; i < subsetsNumber; i++) {
            _updateLatticeSizes(
                verticesArrays[i],
                lattices[i]);
        }

        // Packing needs every lattice's final size at once, so it runs between the per-component
        // loops.
        _fillLatticeWithElementSizes(lattices);

        // Component i is drawn at _last_boxes_positions[i], which matches the order of subsets.
        for (int i = 0; i < subsetsNumber; i++) {
            _fillCoordinates(
                (GraphSubset)(object)subsets.get(i),
                verticesArrays[i],
                lattices[i],
                i);
        }
    }

    /**
		* Fill latices with exact sizes of elements (see BoxInfo)
		*/
    private void _fillLatticeWithElementSizes(Lattice[] lattices) {
        // Turns each lattice's total width and height into a box and packs all boxes into one area
        // with a spacing of 30, shaped by the visible area proportion. The resulting origins are
        // kept for _fillCoordinates.
        Dimension[] boxesSizes = new Dimension[lattices.Length];

        for (int i = 0; i < lattices.Length; i++) {
            boxesSizes[i] = new Dimension(lattices[i].getWidth(), lattices[i].getHeight());
        }

        //packing boxes with different sizes to the screen without intersections
        _last_boxes_positions = BoxInfo.packBoxes(boxesSizes, /* distance */30, _visibleAreaProportion);
    }

    /**
		* Fill path for each edge and coordinates for all vertices
		*/
    private void _fillCoordinates(
        GraphSubset subset,
        java.util.ArrayList vertices,
        Lattice lattice,
        int number) {
        //center elements on the lattice
        lattice.setPositionsToElements(true, _last_boxes_positions[number].y);
        // Rows are offset by the box's y and columns by its x, so each component's elements get
        // positions inside its own packed box.
        lattice.setPositionsToElements(false, _last_boxes_positions[number].x);

        //then assign element coordinates as vertex coordinates

        int verticesNumber = vertices.size();

        // A vertex spans from its element number minus its added rows or columns up to that
        // number, so its corner is read from the lowest spanned row and column.
        for (int i = 0; i < verticesNumber; i++) {
            Vertex vertex = (Vertex)(object)vertices.get(i);
            OrthogonalVertexInfo info = _getOrthogonalVertexInfo(vertex);

            Lattice.Element rowElement = lattice.getElement(((Lattice.Pair)info).getRow().getNo() - info.getAddedRows(), true);
            Lattice.Element colomnElement = lattice.getElement(((Lattice.Pair)info).getColomn().getNo() - info.getAddedColomns(), false);

            // The vertex is moved back by a tenth of its size, since its elements hold only 80
            // percent of that size (see _updateLatticeSizes). For example, column position 200 and
            // width 50 give x = 200 - 5 = 195.
            vertex.setX(colomnElement.getPosition() - Utilities.floatToInt(vertex.getWidth() * 0.1f));
            vertex.setY(rowElement.getPosition() - Utilities.floatToInt(vertex.getHeight() * 0.1f));
        }

        // Edges are routed last, once every vertex and lattice element has a position.
        java.util.Iterator iter = subset.get(FLG_EDGE_SIMPLE);
        while (iter.hasNext()) {
            Edge edge = (Edge)(object)iter.next();
            _getOrthogonalEdgeInfo(edge).createBodyWithOneBend(edge);
        }
    }

    /**
		* Fill size of each bow on lattice appropriately to hold the element
		* 	and linked edges
		*/
    private void _updateLatticeSizes(java.util.ArrayList vertices, Lattice lattice) {
        // Each vertex's height and width, scaled by 0.8, is split evenly across its own row or
        // column and the added ones before it. Height 100 with one added row gives 40 to each of
        // two rows. Those portions, raised to at least 30, are then passed to
        // increaseLastElementSizes.
        float elementProp = 0.8f;//elements will take less space than its portion of blok on screen to support blank space for free place routing

        for (int i = 0; i < vertices.size(); i++) {
            Vertex vertex = (Vertex)(object)vertices.get(i);
            OrthogonalVertexInfo info = _getOrthogonalVertexInfo(vertex);

            int elementHeightPortion = Utilities.floatToInt(vertex.getHeight() * elementProp / (1 + info.getAddedRows()));
            int elementWidthPortion = Utilities.floatToInt(vertex.getWidth() * elementProp / (1 + info.getAddedColomns()));

            int row = ((Lattice.Pair)info).getRow().getNo();
            int colomn = ((Lattice.Pair)info).getColomn().getNo();

            // j runs from 0 to the added count inclusive, covering row, row-1, and so on down to
            // row minus the added rows.
            for (int j = 0; j <= info.getAddedRows(); j++) {
                Lattice.Element element = lattice.getElement(row - j, true);
                element.setSize(elementHeightPortion);
            }

            for (int j = 0; j <= info.getAddedColomns(); j++) {
                Lattice.Element element = lattice.getElement(colomn - j, false);
                element.setSize(elementWidthPortion);
            }

            //adjust sizes of last elements
            info.increaseLastElementSizes(
                java.lang.Math.max(30, elementHeightPortion),
                java.lang.Math.max(30, elementWidthPortion));
        }
    }

    /**
		* Leave at least one void row or colomn between neighbour vertecies,
		*   set new lattice distribution
		*/
    private void _updateRowsAndColomns(Graph graph, java.util.ArrayList vertices, Lattice lattice) {
        // Works in two passes. The first sorts each vertex's edges onto four sides and computes
        // the extra rows and columns for all vertices before the lattice changes. The second
        // inserts those rows and columns and spreads the edges over them.
        int verticesNumber = vertices.size();

        for (int i = 0; i < verticesNumber; i++) {
            Vertex vertex = (Vertex)(object)vertices.get(i);
            OrthogonalVertexInfo info = _getOrthogonalVertexInfo(vertex);


            int row = ((Lattice.Pair)info).getRow().getNo();
            int colomn = ((Lattice.Pair)info).getColomn().getNo();

            java.util.ArrayList topEdges = null;
            java.util.ArrayList bottomEdges = null;
            java.util.ArrayList leftEdges = null;
            java.util.ArrayList rightEdges = null;

            // An incoming edge holds this vertex's row and its start's column, so the column shows
            // which side the start lies on. An edge whose column equals this vertex's column goes
            // to the bottom list.
            java.util.ArrayList inEdges = graph.getIncomingSimpleEdges(((GraphElement)vertex).getId());

            for (int j = 0; j < inEdges.size(); j++) {
                Edge edge = (Edge)(object)inEdges.get(j);
                OrthogonalEdgeInfo edgeInfo = _getOrthogonalEdgeInfo(edge);

                if (((Lattice.Pair)edgeInfo).getColomn().getNo() < colomn) {
                    topEdges = _addItemToArrayList(topEdges, edge);
                } else {
                    bottomEdges = _addItemToArrayList(bottomEdges, edge);
                }
            }

            // An outgoing edge holds this vertex's column and its end's row. Rows numbered below
            // this vertex's row go to the left list; the rest go to the right list.
            java.util.ArrayList outEdges = graph.getOutgoingSimpleEdges(((GraphElement)vertex).getId());

            for (int j = 0; j < outEdges.size(); j++) {
                Edge edge = (Edge)(object)outEdges.get(j);
                OrthogonalEdgeInfo edgeInfo = _getOrthogonalEdgeInfo(edge);

                if (((Lattice.Pair)edgeInfo).getRow().getNo() < row) {
                    leftEdges = _addItemToArrayList(leftEdges, edge);
                } else {
                    rightEdges = _addItemToArrayList(rightEdges, edge);
                }
            }


            // Sides without edges get the shared empty list rather than null.
            info.setIncidence(_ifNullCreateEmptyList(topEdges), SIDE_TOP);
            info.setIncidence(_ifNullCreateEmptyList(bottomEdges), SIDE_BOTTOM);
            info.setIncidence(_ifNullCreateEmptyList(leftEdges), SIDE_LEFT);
            info.setIncidence(_ifNullCreateEmptyList(rightEdges), SIDE_RIGHT);

            // One row per edge on the busier of top and bottom, minus the vertex's own row. Three
            // top and one bottom edge give 2 added rows; no edges give 0.
            info.setAddedRows(java.lang.Math.max(java.lang.Math.max(info.getIncidencesSize(SIDE_TOP), info.getIncidencesSize(SIDE_BOTTOM)), 1) - 1);
            info.setAddedColomns(java.lang.Math.max(java.lang.Math.max(info.getIncidencesSize(SIDE_LEFT), info.getIncidencesSize(SIDE_RIGHT)), 1) - 1);
        }

        for (int i = 0; i < verticesNumber; i++) {
            Vertex vertex = (Vertex)(object)vertices.get(i);
            OrthogonalVertexInfo info = _getOrthogonalVertexInfo(vertex);

            // The extra rows and columns go before the vertex's own element, which matches the
            // number-minus-added indexing used by the later stages.
            lattice.insertElementsBefore(((Lattice.Pair)info).getRow(), info.getAddedRows());
            lattice.insertElementsBefore(((Lattice.Pair)info).getColomn(), info.getAddedColomns());

            // Top and bottom edges are spread over rows, left and right edges over columns.
            _distributeByDirection(SIDE_TOP, vertex, info, true, lattice);
            _distributeByDirection(SIDE_BOTTOM, vertex, info, true, lattice);
            _distributeByDirection(SIDE_LEFT, vertex, info, false, lattice);
            _distributeByDirection(SIDE_RIGHT, vertex, info, false, lattice);
        }
    }

    private java.util.ArrayList _ifNullCreateEmptyList(java.util.ArrayList theList) {
        java.util.ArrayList result = (theList != null) ? theList : EMPTY_ARRAYLIST;
        return result;
    }

    /**
		* Arrange linked edges in the list according to their indexes in other element
		* Add appropriate rows or colomns, fill vertex - each edge pair information
		*
		*/
    private void _distributeByDirection(
        sbyte direction,
        Vertex vertex,
        OrthogonalVertexInfo info,
        bool isVertical,
        Lattice lattice) {
        // Always true, so invertedIndexer is the negation of isVertical: edges spread over rows
        // are ordered by their column, and edges spread over columns by their row.
        bool sadComment = true;

        java.util.ArrayList edges = info.getIncidences(direction);

        // Covers both a null list and the shared empty list.
        if (edges == null || (edges.size() == 0)) {
            return;
        }


        // The vertex's element number on the spreading axis; edges are assigned to this element
        // and to the ones just before it.
        int index = ((Lattice.Pair)info).getLatticeElement(isVertical).getNo();
        java.util.ArrayList preIndividuals = new java.util.ArrayList();// list of negative part
        java.util.ArrayList posIndividuals = new java.util.ArrayList();// list of positive

        //fill negative list

        for (int i = 0; i < edges.size(); i++) {
            // Edges are split by whether the far endpoint's element on this axis lies before the
            // vertex (pre) or at or after it (pos).
            Edge edge = (Edge)(object)edges.get(i);
            OrthogonalVertexInfo anotherVertexInfo = _getOrthogonalVertexInfo(edge.getAnotherEndPoint(((GraphElement)vertex).getId()).getId());
            Lattice.Element latticeElement = ((Lattice.Pair)anotherVertexInfo).getLatticeElement(isVertical);

            if (latticeElement.getNo() < index) {
                preIndividuals.add((object)edge);
            } else {
                posIndividuals.add((object)edge);
            }
        }


        //sort negative list

        bool invertedIndexer = (isVertical ^ sadComment);
        int[] indexes = new int[preIndividuals.size()];
        for (int i = 0; i < preIndividuals.size(); i++) {
            OrthogonalEdgeInfo edgeInfo = _getOrthogonalEdgeInfo((Edge)(object)preIndividuals.get(i));
            indexes[i] = ((Lattice.Pair)edgeInfo).getLatticeElement(invertedIndexer).getNo();
        }

        // The two groups are sorted with opposite flags, and which group gets which flag flips
        // between top/left and bottom/right.
        preIndividuals = (direction == SIDE_TOP || direction == SIDE_LEFT) ?
        SortCenter.sort(preIndividuals, indexes, true) :
        SortCenter.sort(preIndividuals, indexes, false);

        //sort positive list
        indexes = new int[posIndividuals.size()];
        for (int i = 0; i < posIndividuals.size(); i++) {
            OrthogonalEdgeInfo edgeInfo = _getOrthogonalEdgeInfo((Edge)(object)posIndividuals.get(i));
            indexes[i] = ((Lattice.Pair)edgeInfo).getLatticeElement(invertedIndexer).getNo();
        }

        posIndividuals = (direction == SIDE_TOP || direction == SIDE_LEFT) ?
        SortCenter.sort(posIndividuals, indexes, false) :
        SortCenter.sort(posIndividuals, indexes, true);
        //Setting index for each edge in lattices

        edges = posIndividuals;
        // Pos edges come first and pre edges follow in one list; this appends into posIndividuals
        // itself.
        ListUtil.addAll((java.util.List)edges, (java.util.List)preIndividuals);

        // The i-th edge takes element index - i: three edges on a vertex at element 7 take 7, 6
        // and 5. The added count from _updateRowsAndColomns leaves room for the busier of the two
        // opposite sides.
        for (int i = 0; i < edges.size(); i++) {
            OrthogonalEdgeInfo edgeInfo = _getOrthogonalEdgeInfo((Edge)(object)edges.get(i));
            ((Lattice.Pair)edgeInfo).setLatticeElement(lattice.getElement(index - i, isVertical), isVertical);
        }
    }

    /**
		* Fill things like path-type, connection-type, end-type
		*/
    private void _fillEdgeType(GraphSubset subset) {
        // For each simple edge, the record pairs the end vertex's row with the start vertex's
        // column, so the edge sits in the start's column and the end's row.
        java.util.Iterator iter = subset.get(FLG_EDGE_SIMPLE);
        while (iter.hasNext()) {
            Edge edge = (Edge)(object)iter.next();

            OrthogonalVertexInfo startVertexInfo = _getOrthogonalVertexInfo(edge.getStart().getId());
            OrthogonalVertexInfo endVertexInfo = _getOrthogonalVertexInfo(edge.getEnd().getId());

            //Edge's match Together notation
            OrthogonalEdgeInfo edgeInfo = new OrthogonalEdgeInfo(((Lattice.Pair)endVertexInfo).getRow(), ((Lattice.Pair)startVertexInfo).getColomn());

            _edgeInfos.put(((GraphElement)edge).getId(), edgeInfo);
        }
    }

    /**
		* Tree-like distribution. Super-main vertex find using process of
		* 	climbing the hill, that is using property of moving to the largest
		*	neighbour vertex
		*/
    private void _distributeBalanced(Graph graph, java.util.ArrayList vertices, Lattice lattice) {
        // In the row and column markers, true means that index is free; in the vertex markers,
        // true means that vertex is already placed. The vertex of highest degree (the first one on
        // ties) goes to the middle index (n-1)/2 on both axes, for example 3 for 7 vertices.
        // _distributeBalancedRecurrent then places the rest outward from it.
        int verticesNumber = vertices.size();
        bool[] removeMarcarRows, removeMarcarColomns, removeMarcarVertices;
        _initialize(removeMarcarRows = new bool[verticesNumber], true);
        _initialize(removeMarcarColomns = new bool[verticesNumber], true);
        _initialize(removeMarcarVertices = new bool[verticesNumber], false);

        Vertex maxDegreeVertex = null;
        int maxDegree = int.MinValue;
        int maxDegreeVertexNumber = -1;


        for (int i = 0; i < verticesNumber; i++) {
            Vertex vertex = (Vertex)(object)vertices.get(i);
            GraphElementId vertexId = ((GraphElement)vertex).getId();
            int degree = graph.getVertexDegree(vertexId);
            if (maxDegree < degree) {
                maxDegree = degree;
                maxDegreeVertex = vertex;
                maxDegreeVertexNumber = i;
            }

            // Records are created for every vertex of the component here, before any placement.
            OrthogonalVertexInfo info = new OrthogonalVertexInfo();
            _vertexInfos.put(vertexId, info);
        }

        OrthogonalVertexInfo maxDegreeVertexInfo = _getOrthogonalVertexInfo(maxDegreeVertex);

        int half = (verticesNumber - 1) / 2;
        ((Lattice.Pair)maxDegreeVertexInfo).setRow(lattice.getElement(half, true));
        ((Lattice.Pair)maxDegreeVertexInfo).setColomn(lattice.getElement(half, false));
        removeMarcarRows[half] = false;
        removeMarcarColomns[half] = false;

        removeMarcarVertices[maxDegreeVertexNumber] = true;

        _distributeBalancedRecurrent(graph, vertices, removeMarcarVertices,
            maxDegreeVertex, maxDegreeVertexInfo,
            removeMarcarRows, removeMarcarColomns, lattice);
    }

    private void _initialize(bool[] array, bool theValue) {
        if (array == null) {
            return;
        }

        for (int i = 0; i < array.Length; i++) {
            array[i] = theValue;
        }
    }

    /// <summary>
    /// Places all unplaced neighbours of a vertex first, each on the free row and column nearest
    /// the vertex's own, and only then recurses into them. This way deeper levels see every row and
    /// column their siblings took.
    /// </summary>
    private void _distributeBalancedRecurrent(
        Graph graph,
        java.util.ArrayList vertices,
        bool[] removeMarcarVertices,
        Vertex vertex,
        OrthogonalVertexInfo vertexInfo,
        bool[] removeMarcarRows,
        bool[] removeMarcarColomns,
        Lattice lattice) {
        java.util.ArrayList incidentVertices = graph.getIncidentVertices(((GraphElement)vertex).getId());

        int column = ((Lattice.Pair)vertexInfo).getColomn().getNo();
        int row = ((Lattice.Pair)vertexInfo).getRow().getNo();
        java.util.ArrayList nextIterationVertices = new java.util.ArrayList();

        for (int i = 0; i < incidentVertices.size(); i++) {
            Vertex iVertex = (Vertex)(object)incidentVertices.get(i);
            // The position in the component list is the index into the placed-vertex markers.
            int iVertexNumber = vertices.indexOf(iVertex);
            if (removeMarcarVertices[iVertexNumber]) {
                continue;
            }

            OrthogonalVertexInfo iVertexInfo = _getOrthogonalVertexInfo(iVertex);

            // With the parent at row 3 and rows 3 and 4 taken, the next neighbour gets row 2,
            // because the right side is checked first at each distance.
            int readyRow = _getNonBusyElementNumber(removeMarcarRows, row);
            int readyColomn = _getNonBusyElementNumber(removeMarcarColomns, column);

            ((Lattice.Pair)iVertexInfo).setRow(lattice.getElement(readyRow, true));
            ((Lattice.Pair)iVertexInfo).setColomn(lattice.getElement(readyColomn, false));
            removeMarcarRows[readyRow] = false;
            removeMarcarColomns[readyColomn] = false;
            removeMarcarVertices[iVertexNumber] = true;
            nextIterationVertices.add((object)iVertex);
        }

        //Next level incident may use information about busy lines,
        //   so execute this cycle after previous cycle!
        for (int i = 0; i < nextIterationVertices.size(); i++) {
            Vertex iVertex = (Vertex)(object)nextIterationVertices.get(i);

            _distributeBalancedRecurrent(graph, vertices, removeMarcarVertices, iVertex, _getOrthogonalVertexInfo(iVertex),
                removeMarcarRows, removeMarcarColomns, lattice);
        }
    }

    /**
		* This should be a good distribution algorithm
		*  it works well for trees of types organization, event, state chart diagrams
		*
		*/
    private void _distributeTree(Graph graph, java.util.ArrayList vertices, Lattice lattice) {
        // Rows follow predecessors and columns follow successors, where earlier and later are
        // judged by position in the vertex list.
        int verticesNumber = vertices.size();
        bool[] removeRowMarcar, removeColomnMarcar;
        java.util.ArrayList[] incomingVertices, outgoingVertices;


        _initialize(removeRowMarcar = new bool[verticesNumber], true);
        _initialize(removeColomnMarcar = new bool[verticesNumber], true);
        incomingVertices = new java.util.ArrayList[verticesNumber];
        outgoingVertices = new java.util.ArrayList[verticesNumber];

        for (int i = 0; i < vertices.size(); i++) {
            Vertex vertex = (Vertex)(object)vertices.get(i);
            GraphElementId vertexId = ((GraphElement)vertex).getId();
            _vertexInfos.put(vertexId, new OrthogonalVertexInfo());

            java.util.ArrayList vertexIncomingEdges = graph.getIncomingSimpleEdges(vertexId);
            java.util.ArrayList vertexOutgoingEdges = graph.getOutgoingSimpleEdges(vertexId);

            for (int k = 0; k < vertexIncomingEdges.size(); k++) {
                Edge edge = (Edge)(object)vertexIncomingEdges.get(k);
                Vertex edgeStart = (Vertex)edge.getStart();
                int edgeStartNumber = vertices.indexOf(edgeStart);

                // Only starts earlier in the list count as predecessors; a loop edge has the same
                // index and drops out.
                if (edgeStartNumber < i) { //loop edges will be skipped
                    incomingVertices[i] = _addItemToArrayList(incomingVertices[i], edgeStart);
                }
            }

            for (int k = 0; k < vertexOutgoingEdges.size(); k++) {
                Edge edge = (Edge)(object)vertexOutgoingEdges.get(k);
                Vertex edgeEnd = (Vertex)edge.getEnd();
                int edgeEndNumber = vertices.indexOf(edgeEnd);
                // Only ends later in the list count as successors.
                if (edgeEndNumber > i) {    //incoming edges are already analized, loop edges are skipped
                    outgoingVertices[i] = _addItemToArrayList(outgoingVertices[i], edgeEnd);
                }
            }
        }


        //-------------дерево разбиття вертикалей
        for (int i = 0; i < vertices.size(); i++) {
            Vertex vertex = (Vertex)(object)vertices.get(i);
            OrthogonalVertexInfo vertexInfo = _getOrthogonalVertexInfo(vertex);

            // Rows are assigned in list order, so every predecessor already has one. The vertex
            // takes the free row nearest the integer mean of its predecessors' rows, or nearest
            // (n-1)/3 if it has none, for example row 3 for 10 vertices.
            int xz;
            if ((incomingVertices[i] != null) && (incomingVertices[i].size() > 0)) {
                xz = _getNonBusyElementNumber(removeRowMarcar, _curtailIfMoreThan(incomingVertices[i], true));
            } else {
                xz = _getNonBusyElementNumber(removeRowMarcar, (verticesNumber - 1) / 3);
            }

            ((Lattice.Pair)vertexInfo).setRow(lattice.getElement(xz, true));
            removeRowMarcar[xz] = false;
        }

        //--------------дерево разбиття строк
        for (int i = vertices.size() - 1; i > -1; i--) {
            // Columns are assigned in reverse order, so every successor already has one; the
            // default start is (n-1)*2/3, for example 6 for 10 vertices.
            Vertex vertex = (Vertex)(object)vertices.get(i);
            OrthogonalVertexInfo vertexInfo = _getOrthogonalVertexInfo(vertex);

            int xz;
            if ((outgoingVertices[i] != null) && (outgoingVertices[i].size() > 0)) {
                xz = _getNonBusyElementNumber(removeColomnMarcar, _curtailIfMoreThan(outgoingVertices[i], false));
            } else {
                xz = _getNonBusyElementNumber(removeColomnMarcar, (verticesNumber - 1) * 2 / 3);
            }

            ((Lattice.Pair)vertexInfo).setColomn(lattice.getElement(xz, false));
            removeColomnMarcar[xz] = false;
        }
    }

    /// <summary>
    /// Integer mean of the listed vertices' element numbers on one axis: rows 2, 3 and 5 give 10/3
    /// = 3. Callers pass only non-empty lists.
    /// </summary>
    private int _curtailIfMoreThan(java.util.ArrayList list, bool isVertical) {
        int result = 0;
        for (int i = 0; i < list.size(); i++) {
            OrthogonalVertexInfo info = _getOrthogonalVertexInfo((Vertex)(object)list.get(i));
            result += ((Lattice.Pair)info).getLatticeElement(isVertical).getNo();
        }
        int result1 = result / list.size();

        return result1;
    }

    /// <summary>
    /// Rows are assigned in order of vertices sorted by in-degree and columns in order sorted by
    /// out-degree, independently of each other.
    /// </summary>
    private void _distributeDummy(Graph graph, java.util.ArrayList vertices, Lattice lattice) {
        int verticesNumber = vertices.size();
        bool[] removeRowMarcar, removeColomnMarcar;
        int[] incomingVertexDegree, outgoingVertexDegree;

        _initialize(removeRowMarcar = new bool[verticesNumber], true);
        _initialize(removeColomnMarcar = new bool[verticesNumber], true);
        incomingVertexDegree = new int[verticesNumber];
        outgoingVertexDegree = new int[verticesNumber];

        for (int i = 0; i < verticesNumber; i++) {
            Vertex vertex = (Vertex)(object)vertices.get(i);
            GraphElementId vertexId = ((GraphElement)vertex).getId();
            incomingVertexDegree[i] = graph.getVertexInDegree(vertexId);
            outgoingVertexDegree[i] = graph.getVertexOutDegree(vertexId);

            OrthogonalVertexInfo info = new OrthogonalVertexInfo();
            _vertexInfos.put(vertexId, info);
        }

        _distributeDummyDimention(removeRowMarcar,
            SortCenter.sort(vertices, incomingVertexDegree, true),
            true, lattice);
        _distributeDummyDimention(removeColomnMarcar,
            SortCenter.sort(vertices, outgoingVertexDegree, true),
            false, lattice);
    }

    /// <summary>
    /// Walks the sorted list from its end, and each vertex takes the free element nearest size/2.
    /// The list's last vertex gets the middle and the others fan out, right before left: for 5
    /// vertices the elements are taken as 2, 3, 1, 4, 0.
    /// </summary>
    private void _distributeDummyDimention(bool[] removeMarcar, java.util.ArrayList vertices, bool isVertical, Lattice lattice) {
        int halphStartPoint = vertices.size() / 2;
        for (int i = vertices.size() - 1; i > -1; i--) {
            Vertex vertex = (Vertex)(object)vertices.get(i);

            int number = _getNonBusyElementNumber(removeMarcar, halphStartPoint);

            OrthogonalVertexInfo info = _getOrthogonalVertexInfo(vertex);
            ((Lattice.Pair)info).setLatticeElement(lattice.getElement(number, isVertical), isVertical);

            removeMarcar[number] = false;
        }
    }

    /**
		* Find nearly closest (either negative alt positive direction)
		*   available element in array
		*/
    private int _getNonBusyElementNumber(bool[] removeMarcar, int startElementIndex) {
        //Of course, it is not dummy find, but simple
        //It's the same work either -half distance from left
        //   or -half distance from right

        int lenghOfLattice = removeMarcar.Length;
        // Searches outward from the start index, checking right before left at each distance; once
        // a side runs past an end it stays off. Returns -1 when every entry is busy. With start 2
        // and only entries 1 and 4 free, distance 1 finds 3 busy and 1 free, so it returns 1.
        bool isRightAvailable = true, isLeftAvailable = true;
        int resultIndex;

        for (int i = 0; i < lenghOfLattice; i++) {
            int right = startElementIndex + i;
            int left = startElementIndex - i;
            if (right >= lenghOfLattice) {
                isRightAvailable = false;
            }
            if (left < 0) {
                isLeftAvailable = false;
            }

            if (isRightAvailable && removeMarcar[right]) {
                resultIndex = right;
                return resultIndex;
            } else if (isLeftAvailable && removeMarcar[left]) {
                resultIndex = left;
                return resultIndex;
            }
        }

        resultIndex = -1;
        return resultIndex;
    }

    /// <summary>
    /// These lookups return null for an id with no record, for example before a placement method
    /// has run.
    /// </summary>
    private OrthogonalVertexInfo _getOrthogonalVertexInfo(Vertex vertex) {
        OrthogonalVertexInfo info = (OrthogonalVertexInfo)_vertexInfos.get(((GraphElement)vertex).getId());
        return info;
    }

    private OrthogonalVertexInfo _getOrthogonalVertexInfo(GraphElementId vertexElementId) {
        OrthogonalVertexInfo info = (OrthogonalVertexInfo)_vertexInfos.get(vertexElementId);
        return info;
    }

    /// <summary>
    /// Returns null for an edge that _fillEdgeType has not recorded.
    /// </summary>
    private OrthogonalEdgeInfo _getOrthogonalEdgeInfo(Edge edge) {
        OrthogonalEdgeInfo info = (OrthogonalEdgeInfo)_edgeInfos.get(((GraphElement)edge).getId());
        return info;
    }

    /// <summary>
    /// Copies the component's vertices in iterator order. That order decides the marker indexes and
    /// what the tree placement treats as earlier and later.
    /// </summary>
    private java.util.ArrayList _createComponentVectices(GraphSubset component) {
        java.util.ArrayList componentVectices = new java.util.ArrayList(component.getSize(FLG_VERTEX));
        java.util.Iterator iter = component.get(FLG_VERTEX);
        while (iter.hasNext()) {
            componentVectices.add(iter.next());
        }
        java.util.ArrayList result = componentVectices;
        return result;
    }

    /// <summary>
    /// Creates the list on first use, so callers must keep the returned reference.
    /// </summary>
    private java.util.ArrayList _addItemToArrayList(java.util.ArrayList theCollection, object item) {
        if (theCollection == null) {
            theCollection = new java.util.ArrayList();
        }

        theCollection.add(item);
        java.util.ArrayList result = theCollection;
        return result;
    }

    /// <summary>
    /// Debug text listing every vertex and edge record as "id : record".
    /// </summary>
    private string _toString() {
        java.lang.StringBuffer sb = new java.lang.StringBuffer("\n\t vert infos:");
        _appendInfo(_vertexInfos, sb);
        sb.append("\n\t edge infos:");
        _appendInfo(_edgeInfos, sb);
        string result = sb.ToString();
        return result;
    }

    private void _appendInfo(java.util.HashMap _info, java.lang.StringBuffer sb) {
        java.util.Iterator iter = _info.keySet().iterator();
        while (iter.hasNext()) {
            GraphElementId idd = (GraphElementId)iter.next();
            sb.append("\n\t");
            sb.append((object)idd);
            sb.append(" : ");
            sb.append(_info.get(idd));
        }

        sb.append("\n");
    }

    /// <summary>
    /// List whose add and addAll overrides discard the items and return false, which keeps the
    /// shared EMPTY_ARRAYLIST empty.
    /// </summary>
    public class EmptyArrayList : java.util.ArrayList {
        public override void add(int index, object element) {
        }

        public override bool add(object o) {
            bool result = false;
            return result;
        }

        public override bool addAll(java.util.Collection c) {
            bool result = false;
            return result;
        }

        public override bool addAll(int index, java.util.Collection c) {
            bool result = false;
            return result;
        }
    }
}
}
