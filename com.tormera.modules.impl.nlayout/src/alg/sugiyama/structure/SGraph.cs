using System;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.identification;
namespace com.tormera.modules.impl.nlayout.alg.sugiyama.structure
{
	
public class SGraph {
	
	/**
	 * Default dummy width and vertex. 
	 */
	public static readonly java.awt.Point DEFAULT_DUMMY_POSITION = new java.awt.Point( 0 , 0);

	/**
	 * Default dummy vertex size.  
	 */
	public static readonly java.awt.Dimension DEFAULT_DUMMY_SIZE = new java.awt.Dimension( 0 , 0);

	// graph in which the structure is described
	private Graph internalGraph;

	// graph in which the base structure is described
	private object externalGraph;

	// used to know which graph was received in the constructor, true for Graph false GraphSubset
	private bool wasReceivedGraph = true;

	// generator of ids
	private IdGenerator idGenerator;

	// an instance of factory for internal graph elements
	private GraphElementFactory graphElementFactory;

	// contains the subgraphs for a graph
	private java.util.TreeMap components;

	// contains the connected component in the order according to number of fertexes
	private java.util.ArrayList componentListSortedByCardinality;

	// maps the roots of the each cc to its ids 
	private java.util.TreeMap ccRootsByCCId;

	// contains the vertices grouped by layers; key - cc id;  value TreeMap: key - layer; value ArrayList (with vertices)
	private java.util.TreeMap layeredCCMap;

	// the minimal vertex layer number
	private int minLayer;

	// the maximum layer vertex number
	private int maxLayer;

	// contains the ids of the dummy vertices and edges created from restructured edges.
	// Thei restructurization happens in the Breaking Cicles step of
	// the sugiyama algorithm
	private java.util.ArrayList restructuredEdges;

	// default constructor, local graph is created as empty
	public SGraph( IdGenerator idGenerator ) 
	{
		// This constructor is also run first by the other two constructors, which afterwards set
		// externalGraph and wasReceivedGraph and then scan the source graph.
		wasReceivedGraph = true;
		components = null;
		componentListSortedByCardinality = null;
		ccRootsByCCId = new java.util.TreeMap();
		layeredCCMap = new java.util.TreeMap();
		minLayer = 0;
		maxLayer = 0;
		restructuredEdges = new java.util.ArrayList();
		
		graphElementFactory = com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getGraphElementFactory();
		// The internal graph uses the same IdGenerator as the source graph, so ids of copied
		// elements and generated dummy ids come from one sequence.
		internalGraph = graphElementFactory.createGraph( idGenerator.getGrayId() );
		internalGraph.setIdGenerator( idGenerator );
		this.idGenerator = idGenerator;
	}

	// creates an copy of an external graph
	public SGraph( Graph externalGraph ) 
		: this( externalGraph.getIdGenerator() )
	{
		this.externalGraph = externalGraph;
		wasReceivedGraph = true;
		scanFromExternalGraph();
	}

	// creates a partial structure of the given graph
	public SGraph( GraphSubset graphSubset, IdGenerator idGenerator ) 
		: this( idGenerator )
	{
		this.externalGraph = graphSubset;
		wasReceivedGraph = false;
		scanFromExternalGraph();
	}

	
	/**
	 * Method to scan the base graph and copy it to the algorithm's graph. The vertices are simply copied, the edges can be copied or
	 * cloned. They can be cloned only if edges do not contain bend points. The edges are cloned becase the algorithm will shape
	 * their bodies, for the other igraph classes, the bodies must be unmodified.
	 */
	public virtual void scanFromExternalGraph() 
	{
		Vertex externalVertex;
		GraphElementId id;
		Vertex internalVertex;
		java.util.Iterator iter = iterator_Vertices_();
		while (iter.hasNext()) {
			externalVertex = ((Vertex) (iter.next()));
			id = ((GraphElement) (externalVertex)).getId();
			internalVertex = graphElementFactory.createVertex( id ) ;
			internalVertex.setPosition( externalVertex.getX() , externalVertex.getY() );
			internalVertex.setSize( externalVertex.getWidth() , externalVertex.getHeight() );
			((GraphElement) (internalVertex)).setData( new SVertexInfo( externalVertex.getWidth() , externalVertex.getHeight() ) );

			internalGraph.addVertex( internalVertex );
		}

		iter = iterator_Edges_();
		while (iter.hasNext()) {
			SimpleEdge externalEdge = ((SimpleEdge) (iter.next()));
			GraphElementId id2 = ((GraphElement) (externalEdge)).getId();
			Vertex externalStartVertex = internalGraph.getVertex( ((GraphElement) (externalEdge.getStartVertex())).getId() ) ;
			Vertex externalEndVertex = internalGraph.getVertex( ((GraphElement) (externalEdge.getEndVertex())).getId() ) ;
			//TT23878: If an edge (a-b) is assigned to diagram with only vertex (a), then the vertex (b) will be  equal to null.
			//Because the graph doesn't contain a vertex (b).
			//To correct this, don't look the edges that don't have both exist vertexes.
			if( externalStartVertex != null && externalEndVertex != null ) {
				// Internal edges start with no bend points because the algorithm shapes their
				// bodies itself; the diagram edge is kept in SEdgeInfo for the way back out.
				SEdgeInfo internalEdgeInfo = new SEdgeInfo( ((Edge) (externalEdge)) );
				SimpleEdge internalEdge = graphElementFactory.createSimpleEdge( id2 , externalStartVertex , externalEndVertex , (java.util.ArrayList) null );
				((GraphElement) (internalEdge)).setData( internalEdgeInfo );
				// A loop is marked ignored so that layering and crossing counts skip it. Its
				// default body is computed now, and its bounds are merged into the source vertex's
				// layout box so the vertex keeps room for the loop and its label.
				if( ((Edge) (externalEdge)).isLoop() ) {
					internalEdgeInfo.setIgnored( true );
					((Edge) (internalEdge)).calculateDefaultBody();
					//modify the source vertex size to place the label for ignored loops
					modifySourceForIgnoredLoops( externalStartVertex , ((GraphElement) (internalEdge)).getBounds() );
				}
				internalEdge.setHierarchical( externalEdge.isHierarchical() );
				internalGraph.addSimpleEdge( internalEdge );
			}
		}
	}

	private void modifySourceForIgnoredLoops( Vertex sourceVertex , java.awt.Rectangle loopBounds ) 
	{
		SVertexInfo data = ((SVertexInfo) (((GraphElement) (sourceVertex)).getData()));
		data.mergeBounds( sourceVertex.getPositionTo( null ) , loopBounds );
	}

	/**
	 * Method to scan the algorithm's graph and copy to the base graph. The vertices are simply copied, the edges are copied in the dependence
	 * of their bodies: if the algorithm is inserted the bend points in the given edge, a new edge is created and complete to his
	 * new bodie and coordinates.
	 * If an edge was restructured (which means that it was source from being reverted), the method will create a totaly new edge,
	 * copy to is an original edge, and insert into the graph.
	 */
	public virtual Graph scanToExternalGraph() 
	{
		// the result graph
		Graph externalGraph = graphElementFactory.createGraph( externalGraphId_() );
		externalGraph.setIdGenerator( idGenerator );

		// vertices
		java.util.Iterator ide = internalGraph.verticesIds();
		Vertex internalVertex;
		Vertex externalVertex;
		GraphElementId id;
		while (ide.hasNext()) {
			id = ((GraphElementId) (ide.next()));
			// vertices could be generated from ignored and from restructured edges. In both these cases the vertex is -
			// skipped since it have already been copied.
			if( wasDummyRestructured( id ) ) {
				continue;
			}
			// do not add restructured dummy vertices
			internalVertex = internalGraph.getVertex( id ) ;
			externalVertex = graphElementFactory.createVertex( id ) ;
			externalVertex.setPosition( internalVertex.getX() , internalVertex.getY() );
			externalVertex.setSize( internalVertex.getWidth() , internalVertex.getHeight() );
			// set the same data as the base vertex
			((GraphElement) (externalVertex)).setData( ((GraphElement) (externalVertex_( id ))).getData() );

			externalGraph.addVertex( externalVertex );
		}

		// traverse all the edges: if an edge is maked to be restructured the method creates a new edge with the bend points
		// taken from the dummy vertices generated for it.
		// If an edge is straight, a copy of its body is used.
		ide = internalGraph.simpleEdgesIds();
		while (ide.hasNext()) {
			id = ((GraphElementId) (ide.next()));
			// do not take into consideration edges generated from restructured edges
			SimpleEdge internalEdge = ((SimpleEdge) (internalGraph.getEdge( id )));
			Vertex internalStartVertex = internalEdge.getStartVertex();
			Vertex internalEndVertex = internalEdge.getEndVertex();
			// if either of the edge`s vertices was created from the restructured edge then the edge is skiped
			// since these ones have already been copied to the new graph
			if( wasDummyRestructured( ((GraphElement) (internalStartVertex)).getId() ) ) {
				continue;
			}
			if( wasDummyRestructured( ((GraphElement) (internalEndVertex)).getId() ) ) {
				// create a bend point array list
				java.util.ArrayList bendPoints = new java.util.ArrayList();
				// the current internal edge
				SimpleEdge currentEdge = internalEdge;
				// the current internal vertex
				Vertex currentVertex = internalEndVertex;
				// Only segment 0 is read, which assumes every edge in a dummy chain has a single
				// straight segment; its out point starts the list and the in point of the last
				// segment ends it.
				EdgeSegmentLine currentSegment = ((EdgeSegmentLine) (((Edge) (internalEdge)).getBody().getSegmentWithNo( 0 ) ));
				// the first EdgeSegmentLine is different, the bend point is taken from the out point of the segment
				bendPoints.add( currentSegment.getOutPoint() );
				// This walks the chain of dummies from the real start vertex forward, adding each
				// dummy's absolute position as a bend point, until it reaches the first vertex
				// that was not created by restructuring. That vertex becomes the end of the
				// rebuilt external edge.
				while (wasDummyRestructured( ((GraphElement) (currentVertex)).getId() )) {
					// point
					bendPoints.add( new java.awt.Point( getVertexAbsolutePosition( ((GraphElement) (currentVertex)).getId() ) ) );
					// the edge through which the current vertex was generated
					currentEdge = ((SimpleEdge) (findSibling( currentEdge , currentVertex )));
					currentSegment = ((EdgeSegmentLine) (((Edge) (currentEdge)).getBody().getSegmentWithNo( 0 ) ));
					currentVertex = ((Vertex) (((Edge) (currentEdge)).getAnotherEndPoint( ((GraphElement) (currentVertex)).getId() ) ));
				}
				// the last segment
				bendPoints.add( currentSegment.getInPoint() );

				// the current end point is not restructured, for this time a new edge with the new body should be inserted
				SimpleEdge externalEdge = graphElementFactory.createSimpleEdge( getExternalEdgeId( internalEdge ) 
						, externalGraph.getVertex( ((GraphElement) (internalStartVertex)).getId() ) 
						, externalGraph.getVertex( ((GraphElement) (currentVertex)).getId() ) 
						, generatePointListFromBendpoints( bendPoints ) ) ;
				// add the edge to the graph
				externalGraph.addSimpleEdge( externalEdge );
				
				// copy the data from the edge
				SimpleEdge data = edge_( ((GraphElement) (externalEdge)).getId() );
				((Edge) (externalEdge)).setLabels( ((Edge) (data)).getLabels() );
				((GraphElement) (externalEdge)).setData( ((GraphElement) (data)).getData() ) ;
				externalEdge.setHierarchical( data.isHierarchical() );
				// determine whether the start and the end vertexes are in the same layer
				// and their relative positions
				SVertexInfo startVertexInfo = ((SVertexInfo) (vertex_( ((GraphElement) (internalStartVertex)).getId() )));
				SVertexInfo endVertexInfo = ((SVertexInfo) (vertex_( ((GraphElement) (currentVertex)).getId() ) ));
				if( startVertexInfo.getLayerNo() == endVertexInfo.getLayerNo() ) {
					if( java.lang.Math.abs( startVertexInfo.getRelativePosition() - endVertexInfo.getRelativePosition() ) == 1 )
						((Edge) (externalEdge)).calculateDefaultBody();
					else
						((Edge) (externalEdge)).calculateDefaultBody();
				}
			} 
			else {
				// the edge was not restructured
				SimpleEdge externalEdge = graphElementFactory.createSimpleEdge( id 
						, externalGraph.getVertex( ((GraphElement) (internalStartVertex)).getId() ) 
						, externalGraph.getVertex( ((GraphElement) (internalEndVertex)).getId() ) 
						, ((Edge) (internalEdge)).getBody().getStructureCopy() ) ;
				externalGraph.addSimpleEdge( externalEdge );
				
				// copy the data from the edge
				SimpleEdge data = edge_( id );
				((Edge) (externalEdge)).setLabels( ((Edge) (data)).getLabels() );
				((GraphElement) (externalEdge)).setData( ((GraphElement) (data)).getData() ) ;
			}
		}
		return externalGraph;
	}

	private bool wasDummyRestructured( GraphElementId id ) 
	{
		java.util.Iterator iter = restructuredEdges.iterator();
		while (iter.hasNext()) {
			if( com.ms.vjsharp.util.Utilities.callCompareTo( ((java.lang.Comparable) (iter.next())) , id ) == 0 )
				return true;
		}
		return false;
	}

	// returns the other simple edge incident to the given vertex
	private SimpleEdge findSibling( SimpleEdge edge
			, Vertex currentVertex ) 
	{
		// the current vertex
		java.util.ArrayList incidentSimpleEdges = internalGraph.getIncidentSimpleEdges( ((GraphElement) (currentVertex)).getId() );
		SimpleEdge sibling;
		// The incident list must hold at least two edges here; for a dummy with a single incident
		// edge the get(1) call fails.
		if( com.ms.vjsharp.util.Utilities.callCompareTo( ((java.lang.Comparable) (((GraphElement) (((SimpleEdge) (incidentSimpleEdges.get( 0 ))))).getId())) , ((GraphElement) (edge)).getId() ) == 0 ) 
			sibling = ((SimpleEdge) (incidentSimpleEdges.get( 1 )));
		else
			sibling = ((SimpleEdge) (incidentSimpleEdges.get( 0 )));
		return sibling;
	}

	private java.util.ArrayList generatePointListFromBendpoints( java.util.ArrayList bendPoints ) 
	{
		java.util.ArrayList ret = new java.util.ArrayList();
		int size = bendPoints.size();
		if( size <= 1 )
			return ret;
		// N points give N-1 line segments, each running from one point to the next. For example,
		// points (0,0), (0,50), (40,50) give two segments. Every point is copied so that segments
		// never share a Point instance, and fewer than two points give an empty body.
		java.awt.Point startPoint = ((java.awt.Point) (bendPoints.get( 0 )));
		for (int i = 1; i < size; i++) {
			java.awt.Point newPoint = ((java.awt.Point) (bendPoints.get( i )));
			ret.add( graphElementFactory.createEdgeSegmentLine( new java.awt.Point( startPoint ) , new java.awt.Point( newPoint ) ));
			startPoint = newPoint;
		}
		return ret;
	}

	public virtual SimpleEdge getEdge( GraphElementId edgeId ) 
	{
		return ((SimpleEdge) (internalGraph.getEdge( edgeId )));
	}

	public virtual Vertex getVertex( GraphElementId vertexId ) 
	{
		return internalGraph.getVertex( vertexId );
	}

	public virtual bool containsVertex( GraphElementId vertexId ) 
	{
		return internalGraph.containsVertex( vertexId );
	}

	public virtual bool containsEdge( GraphElementId edgeId ) 
	{
		return internalGraph.containsEdge( edgeId );
	}

	public virtual int getVertexDegree( GraphElementId vertexId ) 
	{
		return internalGraph.getVertexDegree( vertexId );
	}

	public virtual java.util.Iterator getVerticesIds() 
	{
		return internalGraph.verticesIds();
	}

	public virtual java.util.Iterator getAllEdgesIds() 
	{
		return internalGraph.simpleEdgesIds();
	}

	// returns the collection of not ignored edges
	public virtual java.util.Iterator getEdges( java.util.Iterator internalIterator ) 
	{
		return new NotIgnoredEdgeIterator( internalIterator );
	}

	// iterates over the edges of an internal iterator skipping the ignored ones
	public class NotIgnoredEdgeIterator : java.util.Iterator 
	{
		// the internal iterator
		private java.util.Iterator internalIterator;
		// points to the next edge after which the iteration should continue
		private object nextReturnedEdge;

		public NotIgnoredEdgeIterator( java.util.Iterator internalIterator ) 
		{
			this.internalIterator = internalIterator;
			nextReturnedEdge = null;
		}

		public virtual object next() 
		{
			// The iterator relies on hasNext() being called before every next(); calling next()
			// without it returns null, and two calls in a row return the edge and then null.
			object nextElement = nextReturnedEdge;
			nextReturnedEdge = null;
			return nextElement;
		}

		public virtual bool hasNext() 
		{
			// if hasNext() wasn't called before
			if( nextReturnedEdge == null )
				search();
			// if nextSelectedElement is null it means that the previous returned element is the last not ignored edge
			if( internalIterator.hasNext() || nextReturnedEdge != null ) 
				return true;
			else 
				return false;
		}

		// do not implemented
		public virtual void remove() 
		{
			search();
		}

		// looks for the next not ignored edge
		private void search() 
		{
			while (internalIterator.hasNext()) {
				object nextEdge = internalIterator.next();
				SEdgeInfo data = ((SEdgeInfo) (((GraphElement) (((Edge) (nextEdge)))).getData()));
				if( ! data.isIgnored() ) {
					nextReturnedEdge = nextEdge;
					break;
				}
			}
		}
	}

	public virtual java.util.Iterator getEdges() 
	{
		return getEdges( internalGraph.simpleEdges() );
	}

	public virtual java.util.Iterator getIncidentSimpleEdges( GraphElementId vertexId ) 
	{
		return getEdges( internalGraph.getIncidentSimpleEdges( vertexId ).iterator() );
	}

	public virtual SEdgeInfo getEdgeInfo( GraphElementId edgeId ) 
	{
		Edge edge = internalGraph.getEdge( edgeId );
		return edge == null ? null : ((SEdgeInfo) (((GraphElement) (edge)).getData()));
	}

	private GraphElementId getExternalEdgeId( SimpleEdge edge ) 
	{
		return ((GraphElement) (((SEdgeInfo) (((GraphElement) (edge)).getData())).getNativeGraphEdge())).getId();
	}

	public virtual bool edgeIsIgnored( GraphElementId edgeId ) 
	{
		Edge edge = internalGraph.getEdge( edgeId );
		if( edge == null )
			return true;
		SEdgeInfo data = ((SEdgeInfo) (((GraphElement) (edge)).getData()));
		if( data == null )
			return true;
		return data.isIgnored();
	}

	public virtual void martEdgeAsIgnored( GraphElementId edgeId ) 
	{
		Edge edge = internalGraph.getEdge( edgeId );
		if( edge == null )
			return ;
		SEdgeInfo data = ((SEdgeInfo) (((GraphElement) (edge)).getData()));
		if( data != null )
			data.setIgnored( true ) ;
	}

	/// <summary>
	/// The vertex is appended to its component's layer bucket, so the vertex's CC id must already
	/// be set; calling this again for the same vertex adds it to the bucket a second time. minLayer
	/// and maxLayer only ever widen here.
	/// </summary>
	public virtual void setLayerNoToVertex( GraphElementId vertexId , int layerNo ) 
	{
		Vertex vertex = internalGraph.getVertex( vertexId );
		if( vertex == null )
			return ;
		SVertexInfo data = ((SVertexInfo) (((GraphElement) (vertex)).getData()));
		data.setLayerNo( layerNo ) ;
		java.lang.Integer layer = new java.lang.Integer( layerNo );
		GraphElementId ccId = data.getCCId();
		java.util.TreeMap layeredVertexMap = ((java.util.TreeMap) (layeredCCMap.get( ccId )));
		if( layeredVertexMap == null ) {
			layeredVertexMap = new java.util.TreeMap();
			layeredCCMap.put( ccId , layeredVertexMap );
		}
		java.util.ArrayList vertices = ((java.util.ArrayList) (layeredVertexMap.get( layer )));
		if( vertices == null ) {
			vertices = new java.util.ArrayList();
			layeredVertexMap.put( layer , vertices );
		}
		vertices.add( vertex );
		if( layerNo < minLayer )
			minLayer = layerNo ;
		if( layerNo > maxLayer )
			maxLayer = layerNo;
	}

	// vertex data
	public virtual int getVertexLayerNo( GraphElementId vertexId ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		return vertexInfo == null ? -1 : vertexInfo.getLayerNo();
	}

	public virtual bool vertexIsDummy( GraphElementId vertexId ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		return vertexInfo == null ? false : vertexInfo.isDummy();
	}

	public virtual int getVertexRelativePosition( GraphElementId vertexId ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		return vertexInfo == null ? -1 : vertexInfo.getRelativePosition();
	}

	public virtual void setVertexRelativePosition( GraphElementId vertexId , int relatedPosition ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		if( vertexInfo != null )
			vertexInfo.setRelativePosition( relatedPosition ) ;
	}

	public virtual float getVertexWeight( GraphElementId vertexId ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		return vertexInfo == null ? -1.0f : vertexInfo.getWeight();
	}

	public virtual void setVertexWeight( GraphElementId vertexId , float weight ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		if( vertexInfo != null )
			vertexInfo.setWeight( weight ) ;
	}

	public virtual float getVertexForceValue( GraphElementId vertexId ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		return vertexInfo == null ? 0f : vertexInfo.getForceValue();
	}
	
	public virtual GraphElementId getVertexCCId( GraphElementId vertexId ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		return vertexInfo == null ? null : vertexInfo.getCCId();
	}

	public virtual void setVertexForceValue( GraphElementId vertexId , float forceValue ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		if( vertexInfo != null )
			vertexInfo.setForceValue( forceValue ) ;
	}

	public virtual int getVertexX( GraphElementId vertexId ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		return vertexInfo == null ? int.MinValue : vertexInfo.getX();
	}

	public virtual void setVertexX( GraphElementId vertexId , int x ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		if( vertexInfo != null )
			vertexInfo.setX( x ) ;
	}

	public virtual int getVertexY( GraphElementId vertexId ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		return vertexInfo == null ? int.MinValue : vertexInfo.getY();
	}

	public virtual void setVertexY( GraphElementId vertexId , int y ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		if( vertexInfo != null )
			vertexInfo.setY( y ) ;
	}

	public virtual java.awt.Point getVertexAbsolutePosition( GraphElementId vertexId ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		return vertexInfo == null ? null : vertexInfo.getAbsolutePosition();
	}

	public virtual int getVertexXDistance( GraphElementId vertexId ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		return vertexInfo == null ? 0 : vertexInfo.getXDistance();
	}

	public virtual int getVertexYDistance( GraphElementId vertexId ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		return vertexInfo == null ? 0 : vertexInfo.getYDistance();
	}

	public virtual int getVertexLDistance( GraphElementId vertexId ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		return vertexInfo == null ? 0 : vertexInfo.getLDistance();
	}

	public virtual int getVertexTDistance( GraphElementId vertexId ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		return vertexInfo == null ? 0 : vertexInfo.getTDistance();
	}

	public virtual int getVertexRDistance( GraphElementId vertexId ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		return vertexInfo == null ? 0 : vertexInfo.getRDistance();
	}

	public virtual int getVertexBDistance( GraphElementId vertexId ) 
	{
		SVertexInfo vertexInfo = ((SVertexInfo) (vertex_( vertexId )));
		return vertexInfo == null ? 0 : vertexInfo.getBDistance();
	}

	// private method because only the underlying graph should not know about the SVertexInfo and SEdgeInfo
	private SVertexInfo vertex_( GraphElementId vertexId ) 
	{
		Vertex vertex = internalGraph.getVertex( vertexId );
		return vertex == null ? null : ((SVertexInfo) (((GraphElement) (vertex)).getData()));
	}

	/**
	 * Creates a forest which contains the trees which do not contain cicles. This is just a spaniing forest. The vertices are set
	 * in the forest's list according to their rank - the first are vertices wich all incident edges have been reversed,
	 * the last are those vertices without predecessors. 
	 */
	public virtual Forest getLayeringForest( bool directiveToInverseHierarchy ) 
	{
		// The forest's entry vertices serve as component roots. When two entries share a
		// component, the later one overwrites the earlier one in ccRootsByCCId.
		Forest forest = graphElementFactory.getTopolotyManager().getSpanningHierarchicalForest( internalGraph , directiveToInverseHierarchy );
		calculateCCs_();

		java.util.Iterator iter = forest.getEntryVerticesIds();
		while (iter.hasNext()) {
			Vertex vertex = internalGraph.getVertex( ((GraphElementId) (iter.next())) ) ;
			ccRootsByCCId.put( ((SVertexInfo) (((GraphElement) (vertex)).getData())).getCCId() , vertex );
		}
		return forest;
	}

	public virtual java.util.Iterator getCCRootsIterator() 
	{
		return ccRootsByCCId.values().iterator();
	}

	/// <summary>
	/// This shifts each component's layers so they begin at the graph-wide minLayer, and each layer
	/// that is missing or empty inside a component lowers the shift by one. For example, with
	/// minLayer 0 and layers {2,3,5}: the offset starts at -2, so 2 moves to 0 and 3 moves to 1;
	/// layer 4 is missing, which makes the offset -3, so 5 moves to 2.
	/// </summary>
	public virtual void compressComponents() 
	{
		java.util.TreeMap graphComponents = getConnectedComponents();
		java.util.Iterator iter = graphComponents.keySet().iterator();
		int maxLayer = int.MinValue;
		while (iter.hasNext()) {
			bool findMaxLayer = false;
			GraphElementId ccId = ((GraphElementId) (iter.next()));
			java.util.TreeMap layeredVertices = ((java.util.TreeMap) (layeredCCMap.get( ccId ) ));
			if( layeredVertices == null )
				continue;
			int minLayer = ((java.lang.Integer) (layeredVertices.firstKey())).intValue();
			int lastLayer = ((java.lang.Integer) (layeredVertices.lastKey())).intValue();
			int offLayers = this.minLayer - minLayer;
			// if we do not off set the vertices then we do not need to update neither indices in the maps nor external structures
			for (int layerNo = minLayer; layerNo <= lastLayer; layerNo++) {
				java.util.ArrayList layer = ((java.util.ArrayList) (layeredVertices.get( new java.lang.Integer( layerNo ) )));
				if( (layer == null) || (layer.size() == 0) )
					offLayers--;
				else if( offLayers != 0 ) {
					int newLayerNo = layerNo + offLayers;
					for (int i = 0; i < layer.size(); i++) {
						SVertexInfo info = ((SVertexInfo) (((GraphElement) (((Vertex) (layer.get( i ))))).getData()));
						info.setLayerNo( newLayerNo ) ;
						maxLayer = java.lang.Math.max( maxLayer , newLayerNo );
						findMaxLayer = true;
					}
					layeredVertices.put( new java.lang.Integer( newLayerNo ) , layer );
					layeredVertices.remove( new java.lang.Integer( layerNo ) );
				}
			}
			// A component that needed no shifting still adds its own last layer to the new graph
			// maximum.
			if( ! findMaxLayer ) {
				maxLayer = java.lang.Math.max( maxLayer , lastLayer );
			}
		}
		// maxLayer is recomputed from scratch here, while minLayer keeps its value.
		this.maxLayer = maxLayer;
	}

	/// <summary>
	/// Each listed edge is replaced by a chain of dummies, one for each layer strictly between its
	/// ends. For example, layers 1 and 4 give dummies on layers 2 and 3. When both ends are on the
	/// same layer, one dummy goes on the layer above. The final piece runs to the real end vertex.
	/// </summary>
	public virtual void restructureEdges( java.util.ArrayList restructuredEdges ) 
	{
		java.util.Iterator iter = restructuredEdges.iterator();
		SimpleEdge edge ;
		Vertex start;
		Vertex end;
		int startPointLayer;
		int endPointLayer;
		Vertex dummy;
		while (iter.hasNext()) {
			// the edge being restructured
			edge = ((SimpleEdge) (iter.next()));
			start = edge.getStartVertex();
			end = edge.getEndVertex();
			// Both end vertices must already have layer numbers and belong to connected
			// components, because this code reads their layers and component subgraphs directly.
			startPointLayer = vertex_( ((GraphElement) (start)).getId() ).getLayerNo();
			endPointLayer = vertex_( ((GraphElement) (end)).getId() ).getLayerNo();
			dummy = start;
			if( startPointLayer < endPointLayer ) {
				// the reverted direction of the edge
				for (int vertexLayer = startPointLayer + 1; vertexLayer < endPointLayer; vertexLayer++) {
					dummy = addDummyVertex( vertexLayer , dummy , edge );
				}
			}
			else if( startPointLayer > endPointLayer ) {
				// hierarchical edge return back
				for (int vertexLayer = startPointLayer - 1; vertexLayer > endPointLayer; vertexLayer--) {
					dummy = addDummyVertex( vertexLayer , dummy , edge );
				}
			} 
			else {
				// the edge in the same layer
				// a cycle
				dummy = addDummyVertex( startPointLayer - 1 , dummy , edge );
			}
			// ends on neighbouring layers need no dummy, so the original edge is kept as it is
			if( dummy == start )
				continue;
			
			// create a substitute edge to the beginning edge
			// 
			// an edge that connects substitute dummy vertex to the end vertex - the last connection
			SimpleEdge lastEdgePart = graphElementFactory.createSimpleEdge( idGenerator.getGrayId() , dummy , end , (java.util.ArrayList) null );
			// set data the same as in the original edge
			((GraphElement) (lastEdgePart)).setData( ((GraphElement) (edge)).getData() );
			((Edge) (lastEdgePart)).setDirection( ((Edge) (edge)).getDirection() );
			((Edge) (lastEdgePart)).setDirected( ((Edge) (edge)).isDirected() );
			lastEdgePart.setHierarchical( edge.isHierarchical() );
			// find the corresponding connected component subgraph and add the edge - so it is 
			// topology resticted in the other steps of the algorithm
			SGraphSubset cc = ((SGraphSubset) (getConnectedComponents().get( getVertexCCId( ((GraphElement) (dummy)).getId() ) )));
			cc.addEdge( ((Edge) (lastEdgePart)) );
			// add the newly created edge to the restructured list and into graph
			this.restructuredEdges.add( ((GraphElement) (lastEdgePart)).getId() );
			internalGraph.addSimpleEdge( lastEdgePart );
			// The original edge is removed only after the chain has been added, and the pieces
			// share its SEdgeInfo, so the diagram edge can still be reached through them.
			internalGraph.deleteEdge( ((GraphElement) (edge)).getId() );
		}
	}

	private Vertex addDummyVertex( int layerNo , Vertex source , SimpleEdge edge ) 
	{
		Vertex dummy = graphElementFactory.createVertex( idGenerator.getGrayId() , DEFAULT_DUMMY_POSITION , DEFAULT_DUMMY_SIZE );
		SVertexInfo data = new SVertexInfo( true , DEFAULT_DUMMY_SIZE.width , DEFAULT_DUMMY_SIZE.height );
		// A dummy inherits the component of the vertex it follows, so the whole chain stays in the
		// component of the edge's start vertex.
		data.setCCId( ((SVertexInfo) (((GraphElement) (source)).getData())).getCCId() );
		((GraphElement) (dummy)).setData( data );
		internalGraph.addVertex( dummy );
		setLayerNoToVertex( ((GraphElement) (dummy)).getId() , layerNo );
		// find the corresponding connected component subgraph and add both edges - so it is 
		// topology resticted in the other steps of the algorithm
		SGraphSubset cc = ((SGraphSubset) (getConnectedComponents().get( data.getCCId() )));
		cc.addVertex( dummy );
		SimpleEdge newEdge = graphElementFactory.createSimpleEdge( idGenerator.getGrayId() , source , dummy , (java.util.ArrayList) null );
		((GraphElement) (newEdge)).setData( ((GraphElement) (edge)).getData() );
		((Edge) (newEdge)).setDirection( ((Edge) (edge)).getDirection() );
		((Edge) (newEdge)).setDirected( ((Edge) (edge)).isDirected() );
		newEdge.setHierarchical( edge.isHierarchical() );
		cc.addEdge( ((Edge) (newEdge)) );
		restructuredEdges.add( ((GraphElement) (dummy)).getId() );
		restructuredEdges.add( ((GraphElement) (newEdge)).getId() );
		internalGraph.addSimpleEdge( newEdge );
		return dummy;
	}

	public virtual int getMinLayerNo() 
	{
		return minLayer;
	}

	public virtual int getMaxLayerNo() 
	{
		return maxLayer;
	}

	public virtual java.util.TreeMap getLayeredVertexCollectionForCC( GraphElementId ccId ) 
	{
		return ((java.util.TreeMap) (layeredCCMap.get( ccId )));
	}

	public virtual java.util.ArrayList getVertexCollectionForLayer( GraphElementId ccId , int layerNo ) 
	{
		java.util.TreeMap layer = ((java.util.TreeMap) (layeredCCMap.get( ccId )));
		return layer == null ? null : ((java.util.ArrayList) (layer.get( new java.lang.Integer( layerNo ) )));
	}

	public virtual java.util.ArrayList getLayeredPredecessors( GraphElementId vertexId , int layerNo ) 
	{
		return getAdjacentVerticesToLayer( vertexId , layerNo , 1 );
	}

	public virtual java.util.ArrayList getLayeredSuccessors( GraphElementId vertexId , int layerNo ) 
	{
		return getAdjacentVerticesToLayer( vertexId , layerNo , -1 );
	}

	private java.util.ArrayList getAdjacentVerticesToLayer( GraphElementId vertexId , int layerNo , int layerDifference ) 
	{
		java.util.ArrayList layeredAdjacent = new java.util.ArrayList();
		java.util.ArrayList adjacentVertices = internalGraph.getIncidentVertices( vertexId );
		if( adjacentVertices == null )
			return layeredAdjacent;
		
		java.util.Iterator iter = adjacentVertices.iterator();
		while (iter.hasNext()) {
			Vertex adjacentVertex = ((Vertex) (iter.next()));
			int adjacentVertexLayerNo = ((SVertexInfo) (((GraphElement) (adjacentVertex)).getData())).getLayerNo();
			// A positive difference means the neighbour is on a lower layer.
			// getLayeredPredecessors passes 1 and getLayeredSuccessors passes -1, while
			// getAdjacentEdgesToLayer reverses the subtraction for its signs.
			if( (layerNo - adjacentVertexLayerNo) == layerDifference ) {
				layeredAdjacent.add( adjacentVertex );
			}
		}
		return layeredAdjacent;
	}

	public virtual int calculateEdgeCrossings( int layerNo , GraphElementId ccId ) 
	{
		return calculateEdgeCrossings( layerNo , ((java.util.TreeMap) (layeredCCMap.get( ccId ))) );
	}

	public virtual int calculateEdgeCrossings( int layerNo , java.util.TreeMap layeredAndSortedVertices ) 
	{
		// Layers outside the known range, or missing from this component, contribute zero
		// crossings.
		if( (layerNo < minLayer) || (layerNo > maxLayer) )
			return 0;
		int edgeCrossings = 0;
		java.util.ArrayList svEdges = new java.util.ArrayList();
		java.util.ArrayList adjacentVertices = ((java.util.ArrayList) (layeredAndSortedVertices.get( new java.lang.Integer( layerNo ) )));
		if( adjacentVertices == null )
			return 0;
		for (int i = 0; i < adjacentVertices.size(); i++) 
			ListUtil.addAll( svEdges , getEdgesToNextLayer( ((GraphElement) ((Vertex) (adjacentVertices.get( i )))).getId() , layerNo ) );

		int sortedCount = svEdges.size();
		// Two edges between this layer and the next cross exactly when their ends are in opposite
		// order on the two layers, meaning the product of the position differences is negative.
		// For example, positions (0→2) and (1→0) give (0-1)*(2-0) = -2, which is one crossing.
		// Shared ends give zero and are not counted.
		int startIPos;
		int endIPos;
		int startJPos;
		int endJPos;
		for (int index = 0; index < sortedCount; index++) {
			//each found vertex check for edge crossing (edge crossings happen only between edges that join in different layers
			SimpleEdge edge_1 = ((SimpleEdge) (internalGraph.getEdge( ((GraphElementId) (svEdges.get( index ))) )));
			GraphElementId startVertexId = ((GraphElement) (edge_1.getStartVertex())).getId();
			// Edges are collected without regard to direction, so the end that lies on this layer
			// is taken as the "start" in the comparison.
			if( getVertexLayerNo( startVertexId ) == layerNo ) {
				startIPos = getVertexRelativePosition( startVertexId );
				endIPos = getVertexRelativePosition( ((GraphElement) (edge_1.getEndVertex())).getId() );
			} 
			else {
				startIPos = getVertexRelativePosition( ((GraphElement) (edge_1.getEndVertex())).getId() );
				endIPos = getVertexRelativePosition( startVertexId );
			}
			for (int jndex = index + 1; jndex < sortedCount; jndex++) {
				SimpleEdge edge_2 = ((SimpleEdge) (internalGraph.getEdge( ((GraphElementId) (svEdges.get( jndex ))) )));
				startVertexId = ((GraphElement) (edge_2.getStartVertex())).getId();
				if( getVertexLayerNo( startVertexId ) == layerNo ) {
					startJPos = getVertexRelativePosition( startVertexId );
					endJPos = getVertexRelativePosition( ((GraphElement) (edge_2.getEndVertex())).getId() );
				} 
				else {
					startJPos = getVertexRelativePosition( ((GraphElement) (edge_2.getEndVertex())).getId() );
					endJPos = getVertexRelativePosition( startVertexId );
				}
				
				if( ((startIPos - startJPos) * (endIPos - endJPos)) < 0 ) {
					edgeCrossings++;
				}
			} // end of edges inner loop
		} // end of edges outer loop
		return edgeCrossings;
	}

	public virtual int calculateEdgeCrossings( GraphElementId ccId ) 
	{
		int allEdgeCrossings = 0;
		// The bound is strictly below maxLayer because each layer counts its crossings against the
		// next layer, and the last layer has none.
		for (int layerNo = minLayer; layerNo < maxLayer; layerNo++) 
			allEdgeCrossings += calculateEdgeCrossings( layerNo , ccId );
		return allEdgeCrossings;
	}

	public virtual java.util.ArrayList getEdgesToNextLayer( GraphElementId vertexId , int layerNo ) 
	{
		return getAdjacentEdgesToLayer( vertexId , layerNo , 1);
	}

	public virtual java.util.ArrayList getEdgesToPreviousLayer( GraphElementId vertexId , int layerNo ) 
	{
		return getAdjacentEdgesToLayer( vertexId , layerNo , -1);
	}

	// layer difference ==1 - layer is greater then given layer, layer difference ==-1 - smaller 
	private java.util.ArrayList getAdjacentEdgesToLayer( GraphElementId vertexId , int layerNo , int layerDifference ) 
	{
		java.util.ArrayList edges = new java.util.ArrayList();
		java.util.ArrayList incidentEdges = internalGraph.getIncidentSimpleEdges( vertexId );
		java.util.Iterator iter = incidentEdges.iterator();
		while (iter.hasNext()) {
			SimpleEdge candidate = ((SimpleEdge) (iter.next()));
			if( edgeIsIgnored( ((GraphElement) (candidate)).getId() ) )
				continue;
			Vertex that = ((Vertex) (((Edge) (candidate)).getAnotherEndPoint( vertexId )));
			int thatLayerNo = ((SVertexInfo) (((GraphElement) (that)).getData())).getLayerNo();
			if( (thatLayerNo - layerNo) == layerDifference ) {
				edges.add( ((GraphElement) (candidate)).getId() );
			}
		}
		return edges;
	}

	/// <summary>
	/// This is an insertion sort that keeps the original order when positions are equal, because a
	/// new element goes after the existing equal ones. The cost is quadratic in the list size.
	/// </summary>
	public virtual java.util.ArrayList sortVerticesIdAccordingToRelativePosition( java.util.ArrayList vertexIds ) 
	{
		java.util.ArrayList sortedVertices = new java.util.ArrayList();
		int size = vertexIds.size();
		int pos = 0;
		for (int i = 0; i < size; i++) {
			GraphElementId current = ((GraphElementId) (vertexIds.get( i ))) ;
			int curPos = getVertexRelativePosition( current );
			for (pos = 0; pos < sortedVertices.size(); pos++) {
				GraphElementId candidate = ((GraphElementId) (sortedVertices.get( pos ))) ;
				int posCandidate = getVertexRelativePosition( candidate );
				if( posCandidate > curPos ) {
					sortedVertices.add( pos , current );
					break;
				}
			}
			if( pos == sortedVertices.size() )
				sortedVertices.add( current );
		} // end for (int i = 0;i < size;i++){

		return sortedVertices;
	}

	public virtual java.util.ArrayList sortVerticesAccordingToRelativePosition( java.util.ArrayList vertices ) 
	{
		java.util.ArrayList sortedVertices = new java.util.ArrayList();
		
		for (int i = 0; i < vertices.size(); i++) {
			Vertex current = ((Vertex) (vertices.get( i )));
			int curPos = getVertexRelativePosition( ((GraphElement) (current)).getId() );
			int pos = 0;
			for (; pos < sortedVertices.size(); pos++) {
				Vertex candidate = ((Vertex) (sortedVertices.get( pos )));
				int posCandidate = getVertexRelativePosition( ((GraphElement) (candidate)).getId() );
				if( posCandidate > curPos ) {
					sortedVertices.add( pos , current );
					break;
				}
			}
			if( pos == sortedVertices.size() )
				sortedVertices.add( current );
		} // end for (int i = 0;i < size;i++){

		return sortedVertices;
	}

	public virtual void setAbsoluteVertexCoordinates() 
	{
		java.util.Iterator iter = internalGraph.verticesIds();
		while (iter.hasNext()) {
			GraphElementId id = ((GraphElementId) (iter.next()));
			Vertex vertex = internalGraph.getVertex( id ) ;
			SVertexInfo vertexInfo = ((SVertexInfo) (((GraphElement) (vertex)).getData()));
			vertex.setPosition( vertexInfo.getRealPosition() ) ;
		}
	}

	/// <summary>
	/// Loop bodies are computed before any other edge body, and that order is kept here.
	/// </summary>
	public virtual void calculateDefaultEdgeBodies() 
	{
		// loops
		java.util.Iterator iter = internalGraph.simpleEdgesIds();
		SimpleEdge edge;
		while (iter.hasNext()) {
			GraphElementId id = ((GraphElementId) (iter.next()));
			edge = ((SimpleEdge) (internalGraph.getEdge( id )));
			if( ((Edge) (edge)).isLoop() )
				((Edge) (edge)).calculateDefaultBody();
		} // while (iter.hasNext()){

		// all the other edges
		iter = internalGraph.simpleEdgesIds();
		while (iter.hasNext()) {
			GraphElementId id = ((GraphElementId) (iter.next()));
			edge = ((SimpleEdge) (internalGraph.getEdge( id )));
			if( ! ((Edge) (edge)).isLoop() )
				((Edge) (edge)).calculateDefaultBody();
		} // while (iter.hasNext()){
	}

	// returns thye list of vertices which are on the same layer and which x - coordinaty belongs to the start and the end point of the base x - line segment
	public virtual java.util.ArrayList[] getIntersectedVertices( SimpleEdge edge ) 
	{
		java.util.ArrayList[] result = new java.util.ArrayList[2];
		java.util.ArrayList sourceResult = new java.util.ArrayList();
		java.util.ArrayList targetResult = new java.util.ArrayList();
		// Both layers are looked up in the component of the edge's start vertex, and both lists
		// must exist, because they are iterated without a null check.
		GraphElementId ccId = ((SVertexInfo) (((GraphElement) (edge.getStartVertex())).getData())).getCCId();
		GraphElementId sourceId = ((GraphElement) (edge.getStartVertex())).getId();
		GraphElementId targetId = ((GraphElement) (edge.getEndVertex())).getId();
		int sourceLayerNo = getVertexLayerNo( sourceId );
		int targetLayerNo = getVertexLayerNo( targetId );
		LineSegment baseXLine = xProjection_( edge );
		java.util.ArrayList sourceLayer = getVertexCollectionForLayer( ccId , sourceLayerNo );
		java.util.ArrayList targetLayer = getVertexCollectionForLayer( ccId , targetLayerNo );

		java.util.Iterator iter = sourceLayer.iterator();
		Vertex vertex;
		while (iter.hasNext()) {
			vertex = ((Vertex) (iter.next()));
			if( baseXLine.pointBelongToSegment( (float) getVertexX( ((GraphElement) (vertex)).getId() ) ) ) {
				if( com.ms.vjsharp.util.Utilities.callCompareTo( ((java.lang.Comparable) (((GraphElement) (vertex)).getId())) , sourceId ) == 0 )
					continue;
				if( ((Edge) (edge)).getBody().intersectsWithRectangle( ((GraphElement) (vertex)).getBounds() ) ) {
					sourceResult.add( vertex );
				}
			}
		} 
		iter = targetLayer.iterator();
		while (iter.hasNext()) {
			vertex = ((Vertex) (iter.next()));
			if( baseXLine.pointBelongToSegment( (float) getVertexX( ((GraphElement) (vertex)).getId() ) ) ) {
				if( com.ms.vjsharp.util.Utilities.callCompareTo( ((java.lang.Comparable) (((GraphElement) (vertex)).getId())) , targetId ) == 0 )
					continue;
				if( ((Edge) (edge)).getBody().intersectsWithRectangle( ((GraphElement) (vertex)).getBounds() ) ) {
					targetResult.add( vertex );
				}
			}
		}
		result[0] = sourceResult;
		result[1] = targetResult;
		return result;
	}

	private LineSegment xProjection_( SimpleEdge linedge ) 
	{
		GraphElementId startVertexId = ((GraphElement) (linedge.getStartVertex())).getId();
		GraphElementId endVertexId = ((GraphElement) (linedge.getEndVertex())).getId();
		int startVertexXPos = getVertexX( startVertexId );
		int endVertexXPos = getVertexX( endVertexId );
		int startVertexXDistance = getVertexXDistance( startVertexId );
		int endVertexXDistance = getVertexXDistance( endVertexId );
		LineSegment lineSegment = null;
		// The projection spans from the left vertex's x minus its x-distance to the right vertex's
		// x plus its x-distance, whichever end is on the left. For example, x values 100 and 40
		// with distances 10 and 5 give [35, 110].
		if( startVertexXPos < endVertexXPos ) {
			lineSegment = new com.tormera.modules.nlayout.geometry.LineSegment( (float) (startVertexXPos - startVertexXDistance) , (float) (endVertexXPos + endVertexXDistance) );
		} 
		else {
			lineSegment = new com.tormera.modules.nlayout.geometry.LineSegment( (float) (endVertexXPos - endVertexXDistance) , (float) (startVertexXPos + startVertexXDistance) );
		}
		return lineSegment;
	}

	public virtual void bendEdge( SimpleEdge edge , java.awt.Point firstBend , java.awt.Point secondBend , GraphElementId ccId ) 
	{
		// the user data, which might be stored in the edge being bended
		object userData = null;
		// An edge that was itself produced by restructuring or an earlier bend already carries the
		// data of the diagram edge it stands for, so that data is kept; any other edge gets a
		// fresh SEdgeInfo built from itself.
		if( wasDummyRestructured( ((GraphElement) (edge)).getId() ) )
			userData = ((GraphElement) (edge)).getData();
		else
			userData = new SEdgeInfo( ((Edge) (edge)) );
		// create a first dummy vertex at the frist bend
		SVertexInfo vertexData = new SVertexInfo( true , DEFAULT_DUMMY_SIZE.width , DEFAULT_DUMMY_SIZE.height );
		vertexData.setX( firstBend.x ) ;
		vertexData.setY( firstBend.y ) ;
		vertexData.setCCId( ccId ) ;
		Vertex firstBendVertex = graphElementFactory.createVertex( idGenerator.getGrayId() , new java.awt.Point( firstBend ) , new java.awt.Dimension( DEFAULT_DUMMY_SIZE ) );
		SGraphSubset cc = ((SGraphSubset) (getConnectedComponents().get( ccId )));
		((GraphElement) (firstBendVertex)).setData( vertexData ) ;
		cc.addVertex( firstBendVertex ) ;
		internalGraph.addVertex( firstBendVertex ) ;
		// Both bend vertices and all three replacement edges are recorded as restructured, so
		// scanToExternalGraph joins them back into one external edge and does not copy the pieces
		// on their own.
		restructuredEdges.add( ((GraphElement) (firstBendVertex)).getId() );

		// create the second dummy vertex at the second bend
		vertexData = new SVertexInfo( true , DEFAULT_DUMMY_SIZE.width , DEFAULT_DUMMY_SIZE.height ) ;
		vertexData.setX( secondBend.x ) ;
		vertexData.setY( secondBend.y ) ;
		vertexData.setCCId( ccId ) ;
		Vertex secondBendVertex = graphElementFactory.createVertex( idGenerator.getGrayId() , new java.awt.Point( secondBend ) , new java.awt.Dimension( DEFAULT_DUMMY_SIZE ) ) ;
		((GraphElement) (secondBendVertex)).setData( vertexData ) ;
		cc.addVertex( secondBendVertex ) ;
		internalGraph.addVertex( secondBendVertex ) ;
		restructuredEdges.add( ((GraphElement) (secondBendVertex)).getId() );

		// create new edges which will sustitute the original one
		SimpleEdge edge1 = graphElementFactory.createSimpleEdge( idGenerator.getGrayId() , edge.getStartVertex() , firstBendVertex , (java.util.ArrayList) null );
		((GraphElement) (edge1)).setData( userData ) ;
		internalGraph.addSimpleEdge( edge1 ) ;
		((Edge) (edge1)).calculateDefaultBody();
		restructuredEdges.add( ((GraphElement) (edge1)).getId() );

		SimpleEdge edge2 = graphElementFactory.createSimpleEdge( idGenerator.getGrayId() , firstBendVertex , secondBendVertex , (java.util.ArrayList) null) ;
		((GraphElement) (edge2)).setData( userData ) ;
		internalGraph.addSimpleEdge( edge2 );
		((Edge) (edge2)).calculateDefaultBody();
		restructuredEdges.add( ((GraphElement) (edge2)).getId() );

		SimpleEdge edge3 = graphElementFactory.createSimpleEdge( idGenerator.getGrayId() , secondBendVertex , edge.getEndVertex() , (java.util.ArrayList) null) ;
		((GraphElement) (edge3)).setData( userData ) ;
		internalGraph.addSimpleEdge( edge3 );
		((Edge) (edge3)).calculateDefaultBody();
		restructuredEdges.add( ((GraphElement) (edge3)).getId() );

		// delete the original edge
		internalGraph.deleteEdge( ((GraphElement) (edge)).getId() ) ;
	}

	public virtual java.util.ArrayList getConnectedComponentsSortedByCardinality() 
	{
		if( componentListSortedByCardinality == null )
			calculateCCSortedByCardinality_();
		return componentListSortedByCardinality;
	}

	/// <summary>
	/// Components are kept in descending order of vertex count. A new component goes before the
	/// first one that has fewer vertices, so components with equal counts keep the order in which
	/// the map key set lists them.
	/// </summary>
	private void calculateCCSortedByCardinality_() 
	{
		// adding the found subgraphs one by one sorting them in their subcardinal
		componentListSortedByCardinality = new java.util.ArrayList();
		java.util.ArrayList amounts = new java.util.ArrayList();
		// This reads components directly, so calculateCCs_ must have run already; the result is
		// cached and is not rebuilt when components change afterwards.
		java.util.Iterator iter = components.keySet().iterator();
		while (iter.hasNext()) {
			object id = iter.next();
			SGraphSubset subgraph = ((SGraphSubset) (components.get( id ) ));
			int vertexAmount = subgraph.getVerticesAmount();
			int k = 0;
			for (; k < amounts.size(); k++) {
				if( ((java.lang.Integer) (amounts.get( k ))).intValue() < vertexAmount )
					break;
			} //end k

			if( k == amounts.size() ) {
				amounts.add( new java.lang.Integer( vertexAmount ) );
				componentListSortedByCardinality.add( subgraph );
			} 
			else {
				amounts.add( k , new java.lang.Integer( vertexAmount ) );
				componentListSortedByCardinality.add( k , subgraph );
			}
		} //end

	}

	private void calculateCCs_() 
	{
		// map containt the subgraphs for a graph, the key is the subgraph id
		components = new java.util.TreeMap();

		// graph elements map used to know whether a vertex or an edge was accessed
		java.util.TreeMap graphElementsMap = new java.util.TreeMap() ;
		java.util.Iterator iter = internalGraph.verticesIds();
		while (iter.hasNext()) {
			graphElementsMap.put( iter.next() , java.lang.Boolean.FALSE );
		}

		iter = internalGraph.simpleEdgesIds();
		while (iter.hasNext()) {
			graphElementsMap.put( iter.next() , java.lang.Boolean.FALSE );
		}

		// at this moment all the edges should be returned to their initial state - no restructurings should occur after this moment
		java.util.ArrayList roots = graphElementFactory.getTopolotyManager().getConnectedComponentsRoots( internalGraph );
		iter = roots.iterator();
		while (iter.hasNext()) {
			Vertex vertex = internalGraph.getVertex( ((GraphElementId) (iter.next())) ) ;
			SGraphSubset subgraph = new SGraphSubset( idGenerator.getGrayId() );
			innerCalculateCCs_( vertex , subgraph , graphElementsMap );
			components.put( subgraph.getId() , subgraph );
		}
	}

	public virtual java.util.TreeMap getConnectedComponents() 
	{
		if( components == null )
			calculateCCs_();
		return components;
	}

	private void innerCalculateCCs_( Vertex root 
		, SGraphSubset subgraph 
		, java.util.TreeMap graphElementsMap ) 
	{
		GraphElementId id = ((GraphElement) (root)).getId();
		// if vertex has already been visited
		if( ((java.lang.Boolean)graphElementsMap.get(id)).booleanValue()) {
			return ;
		}
		subgraph.addVertex( root );
		graphElementsMap.put( id , java.lang.Boolean.TRUE );
		java.util.ArrayList incidentSimpleEdges = internalGraph.getIncidentSimpleEdges( id );
		SimpleEdge currentEdge;
		java.util.Iterator iter = incidentSimpleEdges.iterator();
		while (iter.hasNext()) {
			currentEdge = ((SimpleEdge) (iter.next()));
			// if edge has already been visited
			if( ((java.lang.Boolean)graphElementsMap.get(((GraphElement) (currentEdge)).getId())).booleanValue()) {
				continue ;
			}
			subgraph.addEdge( ((Edge) (currentEdge)) ) ;
			graphElementsMap.put( ((GraphElement) (currentEdge)).getId() , java.lang.Boolean.TRUE );
		}
		java.util.ArrayList adjacentVertices = internalGraph.getIncidentVertices( id );
		iter = adjacentVertices.iterator();
		while (iter.hasNext()) 
			innerCalculateCCs_( ((Vertex) (iter.next())) , subgraph , graphElementsMap );
	}

	// calculates the geometrical boundingd boxes for the created connected components
	public virtual java.util.TreeMap calculateCCsBounds() 
	{
		java.util.TreeMap ccGraphDimensions = new java.util.TreeMap();
		// This iterates components directly, so getConnectedComponents or getLayeringForest must
		// have run first.
		java.util.Iterator iter = components.keySet().iterator();
		while (iter.hasNext()) {
			GraphElementId ccId = ((GraphElementId) (iter.next()));
			java.awt.Rectangle bounds = ((SGraphSubset) (components.get( ccId ))).getBounds();
			ccGraphDimensions.put( ccId , bounds );
		}
		return ccGraphDimensions;
	}

	// Methosd wrapper 
	private java.util.Iterator iterator_Vertices_() 
	{
		// The sbyte selector passed to GraphSubset.get picks the element kind: 1 returns the
		// vertices here and 2 returns the simple edges in iterator_Edges_, so these wrappers and
		// externalVertex_/edge_ must keep using the same pair of values.
		return (! wasReceivedGraph
				? ((GraphSubset) (externalGraph)).get( (sbyte) 1 )
				: ((Graph) (externalGraph)).vertices() );
	}

	private java.util.Iterator iterator_Edges_() 
	{
		return (! wasReceivedGraph
				? ((GraphSubset) (externalGraph)).get( (sbyte) 2 )
				: ((Graph) (externalGraph)).simpleEdges() );
	}

	private Vertex externalVertex_( GraphElementId id ) 
	{
		return (! wasReceivedGraph
				? ((Vertex) (((GraphSubset) (externalGraph)).get( id , (sbyte) 1 ))) 
				: ((Graph) (externalGraph)).getVertex( id ) );
	}

	private SimpleEdge edge_( GraphElementId id ) 
	{
		return ((SimpleEdge) (! wasReceivedGraph
				? ((SimpleEdge) (((GraphSubset) (externalGraph)).get( id , (sbyte) 2 ))) 
				: ((Graph) (externalGraph)).getEdge( id ) ) );
	}

	private GraphElementId externalGraphId_() 
	{
		return (! wasReceivedGraph
				? null 
				: ((GraphElement) ((Graph) (externalGraph))).getId() );
	}

	/**
	 * Returns an empty string representation.
	 */
	public override string ToString() 
	{
		string s = "";
		return s;
	}
}

}
