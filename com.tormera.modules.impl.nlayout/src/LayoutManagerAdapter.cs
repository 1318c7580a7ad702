using System;
using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.adjustment;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.uml;
using com.tormera.modules.impl.nlayout.graph;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.impl.nlayout.util.operation;
using com.tormera.modules.impl.nlayout.graph.info;

namespace com.tormera.modules.impl.nlayout
{

	/// <summary>
	/// Some adapter for layout managers
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/LayoutManager;")]
	public abstract class LayoutManagerAdapter : LayoutManager {
		
		/// <summary>
		/// Main graph
		/// </summary>

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public GraphImpl myGraph;
		
		/// <summary>
		/// Property manager. Stores set of properties for this implementation
		/// </summary>

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public PropertyManager myPropertyManager;
		
		/// <summary>
		/// Type of diagram (like collaboration diagram or activity diagram)
		/// </summary>

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public DiagramType myDiagramType;
		
		/// <summary>
		/// Algorithm wrapper (for using of different algorithms)
		/// </summary>

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public AlgorithmWrapper myLayoutingAlgorithm;

		/// <summary> Aligns vertices. All vertices will be moved vertically (horizontally) to corresponding line.
		/// Intersections are not garanted.
		/// 
		/// </summary>
		/// <param name="verticesIdsToAlign"> Id's of vertices, which we align.
		/// </param>
		/// <param name="alignSide">  Defines alignment side.
		/// 
		/// </param>
		/// <returns> Returns Info Store, with information about changed graph model elements.
		/// </returns>
		/// <throws>  MethodCannotBeApplied If align can't be applied to this layoutManager</throws>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract InfoStore alignVertices(java.util.List verticesIdsToAlign, sbyte alignSide);

		/// <summary>
		/// moves some vertex to guide point and rearanges another 
		/// selected vertex for appropriate presenation
		/// 
		/// </summary>
		/// <param name="verticesIdsToArange"> Id's of vertices, which we move/rearange.
		/// </param>
		/// <param name="guidePoint"> guide point
		/// 
		/// </param>
		/// <returns> Returns Info Store, with information about changed graph model elements.
		/// </returns>
		/// <throws>  MethodCannotBeApplied If align can't be applied to this layoutManager</throws>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract InfoStore arrangeVertives(java.util.List verticesIdsToArange, java.awt.Point guidePoint);

		/// <summary> Delegates creation of information about all edges.
		/// 
		/// </summary>
		/// <param name="request"> body prediction request
		/// 
		/// </param>
		/// <returns> info about modified graph model one
		/// </returns>
		public abstract EdgeInfo bodyPredictionUtil(BodyPredictionRequest request);

		/// <summary> Does initial layout of current diagram.
		/// 
		/// </summary>
		/// <param name="request"> layout request
		/// 
		/// </param>
		/// <returns> layout response
		/// </returns>
		public abstract LayoutResponse doInitialLayout(LayoutRequest request);

		/// <summary> Produce layout of inner graph diagram.</summary>
		/// <param name="request"> inner layout request - indicated vertex layout
		/// </param>
		/// <returns> inner layout response
		/// </returns>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract InnerLayoutResponse doInnerLayout(InnerLayoutRequest request);

		/// <summary> Does layout operations
		/// 
		/// </summary>
		/// <param name="request"> layout request
		/// </param>
		/// <returns> layout response</returns>
		public abstract LayoutResponse doLayout(LayoutRequest request);

		/// <summary> Does layout with the obtained request
		/// 
		/// </summary>
		/// <throws>  MethodCannotBeApplied If partial layout can't be applied to this layoutManager</throws>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract LayoutResponse doLayoutWith(LayoutRequest request);

		/// <summary> Does partial layout for the request
		/// </summary>
		/// <throws>  MethodCannotBeApplied If partial layout can't be applied to this layoutManager</throws>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract InfoStore doPartialLayout(PartialLayoutRequest request);

		/// <summary>Informs the layout manager that the indicated object (line or selflink) was created. </summary>
		/// <param name="edgeInfo">informational object about edge </param>
		/// <param name="isBodyCalculationRequired">whether body calculation is required</param>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract EdgeInfo edgeCreated(EdgeInfo edgeInfo, bool isBodyCalculationRequired);

		public abstract void edgeDeleted(GraphElementId edgeId);

		/// <summary> reset the labels calculation for the specified edge</summary>
		/// <param name="request"> request with the edge which labels must be reseted
		/// </param>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract EdgeInfo labelsReseted(LabelsResetedRequest request);

		/// <summary> Orders edges.
		/// 
		/// </summary>
		/// <param name="edgesIdsToOrder"> List of identifycators
		/// 
		/// </param>
		/// <returns>  Info Store, with information about changed graph model elements.
		/// </returns>
		/// <throws>  MethodCannotBeApplied If MyGraph can't be generatted</throws>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract InfoStore orderEdges(java.util.List edgesIdsToOrder);

		/// <summary> Is called after the creation of the specified collection of GraphElements (vertices + edges).
		/// </summary>
		/// <param name="createdElements">  created elements
		/// </param>
		/// <param name="avoidVertexOverlapping"> Specifies whether the new vertices should be automatically moved so
		/// that they don't overlap the ones existed before.
		/// </param>
		/// <param name="recalculateEdgeBody"> whether edge bodies are recalculated
		/// </param>
		/// <returns> Resulting InfoStore.
		/// </returns>
		public abstract InfoStore selectedGroupCreated(InfoStore createdElements, bool avoidVertexOverlapping, bool recalculateEdgeBody);

		/// <summary> Performs actions when the objects (vertices and edges are) deleted.
		/// </summary>
		/// <param name="deletedElementsIds">list of identifiers of elements, which are deleted
		/// 
		/// </param>
		public abstract void selectedGroupDeleted(java.util.List deletedElementsIds);

		public abstract InfoStore selectedGroupReshaped(InfoStore reshapedElements, bool avoidVertexOverlapping, bool recalculateEdgeBody);

		public abstract void selectedGroupUpdated(InfoStore updatedElements);

		/// <summary> Performs when vertex created. Implementation may performs
		/// operations with graph to layout this.
		/// 
		/// </summary>
		/// <param name="avoidOverlapping"> Specifies automatic vertex placing to avoid overlapping its predecessors
		/// </param>
		/// <returns> another vertex info
		/// </returns>
		/// <throws>  MethodCannotBeApplied If MyGraph can't be generatted</throws>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract VertexInfo vertexCreated(VertexInfo vertexInfo, bool avoidOverlapping);

		public abstract void vertexDeleted(GraphElementId vertexId);

		/// <summary> Performs when vertex resized. Implementation may performs
		/// operations with graph to layout this.
		/// 
		/// </summary>
		/// <param name="avoidOverlapping"> Specifies automatically vertex placing to avoid overlapping
		/// </param>
		/// <returns> structure with changed elements
		/// </returns>
		/// <throws>  MethodCannotBeApplied If MyGraph can't be generatted</throws>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/nlayout/MethodCannotBeApplied;")]
		public abstract InfoStore vertexReshaped(VertexInfo vertexInfo, bool avoidOverlapping);

		/// <summary>
		/// Constructs simple LayoutManagerAdapter 
		/// </summary>
		public LayoutManagerAdapter() : this((DiagramType) null, (PropertyManager) null) {
		}

		/// <summary>
		/// Constructs and initializes new LayoutManagerAdapter
		/// </summary>
		/// <param name="diagramType">type of diagram for laying out (collab. or activity diag.)</param>
		/// <param name="propertyManager">Property manager, which keeps set of properties</param>
		public LayoutManagerAdapter(DiagramType diagramType, PropertyManager propertyManager) {
			// The root graph starts without an id, which setIdGenerator assigns later. Its parent
			// is null because it is the top of the hierarchy, and it is placed at (10, 10).
			myGraph = new GraphImpl((GraphElementId) null);
			((GraphElementImpl)myGraph).setParent((Vertex) null);
			((VertexImpl)myGraph).setPosition(10, 10);
			myPropertyManager = propertyManager;
			// Goes through the setter so the algorithm wrapper is built together with the diagram
			// type. If the type is null, both myDiagramType and myLayoutingAlgorithm stay null.
			setDiagramType(diagramType);
		}

		/// <summary> Sets id generator (for following graph model element generations)
		/// 
		/// </summary>
		/// <param name="idGenerator"> new Id generator (which is also set to the graph root)
		/// </param>
		public virtual void setIdGenerator(IdGenerator idGenerator) {
			// The generator must be set on the graph before the root takes its white id from it. A
			// null generator fails at the second line, after the graph already holds it.
			myGraph.setIdGenerator(idGenerator);
			((GraphElementImpl)myGraph).setId(idGenerator.getWhiteId());
		}

		/// <summary> Sets new property Manager (With available options)
		/// 
		/// </summary>
		/// <param name="propertyManager">New property manager
		/// </param>
		/// <see cref="com.tormera.modules.nlayout.adjustment.PropertyManager"/>
		public virtual void setPropertyManager(PropertyManager propertyManager) {
			myPropertyManager = propertyManager;
		}

		/// <summary> Returns diagram type (are used like flag for optimizationing of layout)
		/// 
		/// </summary>
		/// <returns> Diagram type object
		/// </returns>
		public virtual DiagramType getDiagramType() {
			DiagramType b = myDiagramType;
			return b;
		}

		/// <summary> Sets diagram type (are used like flag for optimizationing of layout)
		/// 
		/// </summary>
		/// <param name="diagramType">New diagram type object
		/// </param>
		public virtual void setDiagramType(DiagramType diagramType) {
			// A null type is ignored, so the previous type and its algorithm wrapper stay in
			// effect.
			if (diagramType != null) {
				myDiagramType = diagramType;
				// A new wrapper is built on every type change, so the algorithm always follows the
				// current type.
				myLayoutingAlgorithm = new AlgorithmWrapper(myDiagramType);
			}
		}

		/// <summary> Gets the names of all algorithms for the current diagram type from the algorithms keeper.
		/// 
		/// </summary>
		/// <returns> List of Strings.
		/// </returns>
		public virtual java.util.List getAlgorithmsNames() {
			// Passes myDiagramType as it is, which is null if no type was ever set.
			java.util.List b = LayoutAccess.getLayoutFactoryManager().getLayoutFactory().getAlgorithmsKeeper().getAllAlgorithmsNames(myDiagramType);
			java.util.List c = b;
			return c;
		}
		
		/// <summary> Release global edge reprsentation.The mehod sets edgeRepresentation
		/// for all edges in internam graph representation.
		/// 
		/// </summary>
		/// <param name="edgeRepresentation"> global edge representation
		/// 
		/// </param>
		public virtual void setEdgeRepresentation(sbyte edgeRepresentation) {
			// Only edges already in the graph are changed. Edges added later keep the
			// representation they are created with.
			if (myGraph != null) {
				java.util.Iterator b = myGraph.getAllEdges();
				while (b.hasNext()) {
					((Edge) b.next()).setRepresentation(edgeRepresentation);
				}
			}
		}

		/// <summary> REturns string of description of passed edgeReproduction value.
		/// 
		/// </summary>
		/// <param name="edgeRepresentation"> reproduction
		/// 
		/// </param>
		/// <returns> string message.
		/// </returns>
		public static string getEdgeRepresentationName(sbyte edgeRepresentation) {
			sbyte b = edgeRepresentation;
			string c;
			// Codes 1 and 2 are the only named styles. For example, 1 gives "linear", 2 gives
			// "orthogonal", and any other value such as 0 gives "unknown".
			switch (b) {
			case 1: 
				c = "linear";
				break;

			case 2: 
				c = "orthogonal";
				break;

			default: 
				c = "unknown";
				break;
			}
			return c;
		}

		/// <summary> Simple storing
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  fillGraphWithInfos(InfoStore infoStore) {
			if (infoStore == null)
				return ;
			
			java.util.ArrayList notAddedVerticesInfo;
			// Repeats the vertex pass over the infos left unadded until none is left or a pass
			// adds none of them.
			for (notAddedVerticesInfo = addVerticesToGraph(infoStore.getVerticesInfos(), false, false, null); !CollectionUtil.arrayIsEmpty(notAddedVerticesInfo); ) {
				java.util.ArrayList left = addVerticesToGraph(notAddedVerticesInfo.iterator(), false, false, null);
				notAddedVerticesInfo = (left != null && left.size() == notAddedVerticesInfo.size()) ? null : left;
			}
			
			// Edges are added only after all vertices, because each edge is built against vertices
			// already in myGraph. Edge infos that could not be turned into edges are returned by
			// addEdgesToGraph but not used here.
			addEdgesToGraph(infoStore.getEdgesInfos(), null);
		}

		/// <summary> First parameter should be iterator of vertices,
		/// the second should be iterator of edges.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  scanGraphElementsToInfos(java.util.Iterator vertices, java.util.Iterator edges, InfoStore infoStore) {
			
			// A null iterator skips that group of elements. infoStore itself must not be null.
			if (vertices != null) {
				while (vertices.hasNext()) {
					// Stores each element's current info, so the result reflects positions as they
					// are at scan time.
					infoStore.addVertexInfo(((Vertex) vertices.next()).getInfo());
				}
			}
			if (edges != null) {
				
				while (edges.hasNext()) {
					infoStore.addEdgeInfo(((Edge) edges.next()).getInfo());
				}
			}
		}

		/// <summary> We need only for constructing graph from InfoStore
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual java.util.ArrayList addVerticesToGraph(java.util.Iterator vertexInfos, bool correctShape, bool placeNullPositionedVertexWithoutOverlapping, GraphSubset updatedElements) {
				java.util.ArrayList b = null;
			
			java.util.ArrayList c;
			if (vertexInfos == null)
				c = b;
			else {
				while (vertexInfos.hasNext()) {
					VertexInfo curInfo = (VertexInfo) vertexInfos.next();
					Vertex vertex = HelperService.getVertexHelper().createVertexFromInfo(myGraph, curInfo, correctShape, placeNullPositionedVertexWithoutOverlapping);
					// A vertex the helper cannot build is recorded for the caller and skipped.
					if (vertex == null) {
						if (b == null)
							b = new java.util.ArrayList();
						b.add(curInfo);
						continue;
					}
					
					myGraph.addVertex(vertex);
					// Kind 1 marks vertices in the subset, which matches the get((sbyte) 1) reads
					// in composeUpdate and packInfoToSelectedGroupResponse. Only vertices the
					// helper reports as updated are recorded.
					if (HelperService.getVertexHelper().lastElementWasUpdated() && updatedElements != null) {
						updatedElements.addTo(vertex, (sbyte) 1);
					}
				}
				c = b;
			}
			return c;
		}

		/// <summary> We need only for constructing graph from InfoStore
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual java.util.ArrayList addEdgesToGraph(java.util.Iterator edgeInfos, GraphSubset updatedElements) {
			
			java.util.ArrayList b = null;
			
			java.util.ArrayList c;
			if (edgeInfos == null)
				c = b;
			else {
				while (edgeInfos.hasNext()) {
					EdgeInfo curEdgeInfo = (EdgeInfo) edgeInfos.next();
					Debug.logMe("\n add edges to graph util : \n \t curEdgeInfo = " + curEdgeInfo, false);
					
					// The edge is built against myGraph, so its end vertices are looked up among
					// vertices already added.
					Edge curEdge = HelperService.getEdgeHelper().createEdgeFromInfo((GraphImpl) myGraph, curEdgeInfo);
					Debug.logMe("\n add edges to graph util : \n \t created Edge  = " + curEdge, false);
					// Failed edge infos are collected for the caller. The list is created only on
					// the first failure, so the method returns null when every edge was added.
					if (curEdge == null) {
						if (b == null) 
							b = new java.util.ArrayList();
						b.add(curEdgeInfo);
					} else {
						
						myGraph.addEdge(curEdge);
						if (updatedElements != null) {
							// Kind 2 is used for edges added here. Readers also take kind 4
							// alongside kind 2 when collecting edges.
							updatedElements.addTo(curEdge, (sbyte) 2);
						}
					}
				}
				c = b;
			}
			return c;
		}

		/// <summary> Collects infos for vertices and edges of the graph
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual InfoStore composeUpdate(Graph someGraph) {
			InfoStore c;
			if (someGraph == null)
				c = null;
			else {
				InfoStore result;
				result = new InfoStoreImpl();
				// Simple edges are chained before semi edges, so the store receives all
				// simple-edge infos first.
				scanGraphElementsToInfos(someGraph.vertices(), new Iterators(someGraph.simpleEdges(), someGraph.semiEdges()), result);
				c = result;
			}
			return c;
		}

		/// <summary> Collects infos for vertices and edges of the graph subset
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual InfoStore composeUpdate(GraphSubset graphSubset) {
			InfoStore c;
			if (graphSubset == null)
				c = null;
			else {
				InfoStore result = new InfoStoreImpl();
				// Kind 1 supplies vertices, and kinds 2 and 4 are chained as edges, mirroring the
				// graph overload.
				scanGraphElementsToInfos(graphSubset.get((sbyte) 1), new Iterators(graphSubset.get((sbyte) 2), graphSubset.get((sbyte) 4)), result);
				c = result;
			}
			return c;
		}

		/// <summary> Makes final operations - prepare infostore element for
		/// updating returning structure. That is collect in infostore all
		/// updated elements: all generated or updated elements.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  packInfoToSelectedGroupResponse(GraphSubset info, InfoStore response) {
			// When either argument is null, nothing is packed and the response is left unchanged.
			if (info == null || response == null)
				return ;
			java.util.Iterator iter = info.get((sbyte) 1);
			if (iter != null) {
				while (iter.hasNext()) {
					Vertex vertex = (Vertex) iter.next();
					Debug.logMe("\n\n UPDATE GETS: = " + vertex, false);
					response.addVertexInfo(vertex.getInfo());
				}
			}
			// Edges of kinds 2 and 4 are added after all vertices, with kind 2 first.
			java.util.Iterator iterEdges = new Iterators(info.get((sbyte) 2), info.get((sbyte) 4));
			while (iterEdges.hasNext()) {
				Edge edge = (Edge) iterEdges.next();
				Debug.logMe("\n\n UPDATE GETS: = " + edge, false);
				response.addEdgeInfo(edge.getInfo());
			}
		}

		/// <summary> Returns the internal graph
		/// </summary>    
		public virtual Graph getInternalGraph() {
			// Returns the live working graph, so callers' changes affect this manager directly.
			Graph b = myGraph;
			return b;
		}

		public virtual void  test() {
			
			Debug.logMe("LM::graph = \n" + myGraph + "\n", true);
			Debug.logMe("\n\n available alg names : " + LayoutAccess.getLayoutFactoryManager().getLayoutFactory().getAlgorithmsKeeper().getAllAlgorithmsNames(myDiagramType) + "\n\n\n", true);
			Debug.logMe("\n\n available algs : \n" + CollectionUtil.printIterator(LayoutAccess.getLayoutFactoryManager().getLayoutFactory().getAlgorithmsKeeper().getAlgorithmInfosIterator()) + "\n\n\n", true);
		}
		
		
		/// <summary>
		/// Relies on myGraph, which the constructors always set.
		/// </summary>
		public override System.String ToString() {
			System.String b = myGraph.ToString();
			return b;
		}
		
		/// <summary> Creates and returns a copy of this object
		/// 
		/// </summary>
		/// <returns> a copy of this LayoutManagerAdapter
		/// </returns>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone() {
			// The copy is shallow, so the clone shares myGraph, the property manager and the
			// algorithm wrapper with the original.
			ObjectImpl.clone((System.Object) this);
			System.Object b = base.MemberwiseClone();
			return b;
		}
	}
}
