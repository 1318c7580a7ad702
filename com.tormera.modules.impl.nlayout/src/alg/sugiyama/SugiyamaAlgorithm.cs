using System;
using com.tormera.modules.impl.nlayout.alg.sugiyama.structure;
using com.tormera.modules.nlayout.algorithm;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.uml;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama {
	
	/// <summary> This is a version of the Sugiyama's algorithm (which arranges nodes in the given graph in
	/// an aesthetically pleasing manner).
	/// In our implementation, graph edges are arranged in an orthogonal manner.
	/// This can be useful for diagram types with no inherited sense, such as Component diagrams.
	/// In addition, SugiyamaAlgorithm has been updated to support inheritance arrangement.
	/// </summary>
	public class SugiyamaAlgorithm : com.tormera.modules.nlayout.algorithm.Algorithm {
		
		private com.tormera.modules.nlayout.graph.Graph graph;
		private com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraph sGraph;
		private sbyte layerOrderingHeuristics;
		private double hybridProportionParameter;
		private int minHorizontalDistance;
		private int minVerticalDistance;
		private int edgeSpacing;
		private bool useHierarchicalEdges = true;
		
		private bool isPrinting = false;
		private java.awt.Dimension pageSize;
		private java.awt.Dimension fieldSize;
		
		private bool isComponentOrClassDiagram = false;
		private java.awt.Point diagramOrigin;
		private java.awt.Point componentsOrigin;
		
		/// <summary> ID of diagram outVertexAlignment</summary>
		public static sbyte outVertexAlignment;
		
		/// <summary> ID of inheritance arrangement direction</summary>
		public static bool outHierarchyDirection;
		
		
		/// <summary> Constructor</summary>
		public SugiyamaAlgorithm()
		{
			this.initOrigins();
		}
		
		
		/// <summary> initialization point of diagram</summary>
		private void initOrigins()
		{
			// The diagram origin starts above zero (y = -20) so the first layer's top distance
			// plus minVerticalDistance lands it near the page top; checkPosition may adjust both
			// points before use.
			diagramOrigin = new java.awt.Point(20, - 20);
			com.tormera.modules.impl.nlayout.alg.sugiyama.structure.CoordinateManager.checkPosition(diagramOrigin);
			componentsOrigin = new java.awt.Point(20, 20);
			com.tormera.modules.impl.nlayout.alg.sugiyama.structure.CoordinateManager.checkPosition(componentsOrigin);
		}
		
		
		/// <summary> Initializes global variables to use in the algorithm</summary>
		private void initOptions()
		{
			// Options are re-read on every layout call, so property changes between calls take
			// effect without rebuilding the algorithm.
			layerOrderingHeuristics = Constants.findLayerOrderingHeuristicsCorrespondence((System.String) PropertyProvider.getPropertyValue("option.layout.sugiyama.layerOrderingHeuristics"));
			hybridProportionParameter = ((java.lang.Double) PropertyProvider.getPropertyValue("option.layout.sugiyama.hybridProportionParameter")).doubleValue();
			minHorizontalDistance = ((java.lang.Integer) PropertyProvider.getPropertyValue("option.layout.sugiyama.minHorizontalDistance")).intValue();
			minVerticalDistance = ((java.lang.Integer) PropertyProvider.getPropertyValue("minVerticalDistance")).intValue();
			// Edge spacing is a third of the horizontal gap; with minHorizontalDistance 60 it is
			// 20.
			edgeSpacing = minHorizontalDistance / 3;
			useHierarchicalEdges = true;
			// These two statics are shared by every instance, so concurrent layouts with different
			// options overwrite each other's alignment and direction.
			outVertexAlignment = (sbyte) Constants.findVertexAlignCorrespondence((System.String) PropertyProvider.getPropertyValue("option.justification"));
			outHierarchyDirection = (bool) Constants.findHierarchDirectionCorrespondence((System.String) PropertyProvider.getPropertyValue("option.inheritance"));
		}
		
		
		/// <summary> Scans the request to determine if the other diagram was selected, the inheritance arrangement was selected</summary>
		/// <param name="request">ManagerRequest Manager request object
		/// </param>
		public virtual void  scanRequestOptions(com.tormera.modules.nlayout.algorithm.ManagerRequest request)
		{
			PrintOptions printOptions = request.getPrintOptions();
			// A non-null print options object is the only switch for all page-margin offsets
			// below; without it every page offset helper returns 0 or true.
			isPrinting = (printOptions != null?true:false);
			
			if (isPrinting)
			{
				pageSize = printOptions.getPageSize();
				fieldSize = printOptions.getFieldSize();
			}
			
			DiagramType diagramType = request.getDiagramType();
			// Only diagram types 21 and 2 get the component-or-class treatment, which reverses
			// layer direction along edges in assignLayersDownTree.
			isComponentOrClassDiagram = (diagramType == null?false:diagramType.getType() == 21 || diagramType.getType() == 2);
		}
		
		
		/// <summary> Implements Manager.doLayoutForGraphSubset method.<p>
		/// Rearranges nodes in the graph using Sugiyama's algorithm. Edges arranged orthogonaly.</summary>
		/// <param name="request">ManagerRequest A request to be fulfilled
		/// </param>
		/// <param name="response">ManagerResponse A response to be returned
		/// </param>
		/// <returns> true if the layout was made, false otherwise.
		/// </returns>
		/// <seealso cref="com.tormera.modules.nlayout.algorithm.ManagerRequest">
		/// </seealso>
		/// <seealso cref="com.tormera.modules.nlayout.algorithm.ManagerResponse">
		/// </seealso>
		public virtual bool  doLayoutForGraphSubset(ManagerRequest request, ManagerResponse response, GraphSubset graphSubset)
		{
			return this.doLayoutInternal(request, response, graphSubset);
		}
		
		
		/// <summary> Implements Manager.doLayout method.<p>
		/// Rearranges all graph nodes using Sugiyama's algorithm. Edges arranged orthogonaly.</summary>
		/// <param name="request">ManagerRequest A request to perform operation
		/// </param>
		/// <param name="response">ManagerResponse A response to send back to requestor
		/// </param>
		/// <seealso cref="com.tormera.modules.nlayout.algorithm.ManagerRequest">
		/// </seealso>
		/// <seealso cref="com.tormera.modules.nlayout.algorithm.ManagerResponse">
		/// </seealso>
		/// <returns> true if the layout was made, false otherwise.
		/// </returns>
		public virtual bool  doLayout(ManagerRequest request, ManagerResponse response)
		{
			return this.doLayoutInternal(request, response, null);
		}
		
		
		/// <summary> Performs the layout of the whole graph or of the given subset</summary>
		/// <param name="request">ManagerRequest A request to perform operation
		/// </param>
		/// <param name="response">ManagerResponse A response to send back to requestor
		/// </param>
		/// <returns> true if the layout was made, false otherwise.
		/// </returns>
		private bool doLayoutInternal(ManagerRequest request, ManagerResponse response, GraphSubset graphSubset)
		{
			// A null request or response yields false before any state is touched.
			if (request == null || response == null)
			{
				return false;
			}
			// The property manager must be installed before initOptions reads from it.
			PropertyProvider.setPropertyManager(request.getPropertyManager());
			initOptions();
			scanRequestOptions(request);
			
			graph = request.getGraph();
			// An empty graph is reported as "no layout made" rather than producing an empty
			// response.
			if (graph == null || graph.isEmpty())
			{
				return false;
			}
			
			if (graphSubset != null)
				sGraph = new com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraph(graphSubset, graph.getIdGenerator());
			else
				sGraph = new com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraph(graph);
			
			// The phase order matters: ordering needs layers, coordinates need relative positions,
			// and routing needs final coordinates.
			assignLayers();
			
			orderVerticesWithinLayers();
			
			assignHorizontalCoordinates();
			
			routeEdges();
			
			// Components are packed side by side only when not printing, since packing would move
			// nodes off the margin-adjusted positions.
			if (!isPrinting)
			{
				arrangeComponents();
			}
			
			response.setGraph(sGraph.scanToExternalGraph());
			response.setVertexPositionsChanged(true);
			response.setVertexSizesChanged(false);
			response.setEdgeStructuresChanged(true);
			
			return true;
		}
		
		
		/// <summary> Sets layer numbers to the nodes of the graph</summary>
		private void  assignLayers()
		{
			// Each connected component is layered from its root in a spanning forest; the root is
			// placed on the minimum layer and children step one layer away.
			Forest forest = sGraph.getLayeringForest(isComponentOrClassDiagram);
			
			java.util.Iterator roots = sGraph.getCCRootsIterator();
			
			while (roots.hasNext())
			{
				GraphElementId root = ((Vertex) roots.next()).getId();
				
				sGraph.setLayerNoToVertex(root, sGraph.getMinLayerNo());
				
				assignLayersDownTree(forest.getTree(root), root);
			}
			
			// Compressing removes gaps in layer numbers left by the tree walk, which can go up as
			// well as down.
			sGraph.compressComponents();
			
			java.util.ArrayList nonImmediateEdges = new java.util.ArrayList();
			
			java.util.Iterator edges = sGraph.getEdges();
			
			while (edges.hasNext())
			{
				SimpleEdge edge = (SimpleEdge) edges.next();
				
				GraphElementId start = ((GraphElement) edge.getStartVertex()).getId();
				GraphElementId end = ((GraphElement) edge.getEndVertex()).getId();
				int startLayerNo = sGraph.getVertexLayerNo(start);
				int endLayerNo = sGraph.getVertexLayerNo(end);
				
				// Edges spanning zero or more than one layer are collected so restructureEdges can
				// adapt them; later phases expect edges between adjacent layers.
				if (System.Math.Abs(startLayerNo - endLayerNo) != 1)
				{
					nonImmediateEdges.add(edge);
				}
			}
			
			sGraph.restructureEdges(nonImmediateEdges);
		}
		
		
		/// <summary> The algorithm presented by Park</summary>
		private void  assignLayersDownTree(Tree tree, GraphElementId node)
		{
			if (tree.isLeaf(node))
			{
				return ;
			}
			
			int nodeLayerNo = sGraph.getVertexLayerNo(node);
			
			java.util.Iterator childrenIds = tree.getChildrenIds(node);
			
			while (childrenIds.hasNext())
			{
				GraphElementId childId = (GraphElementId) childrenIds.next();
				SimpleEdge connectingEdge = (SimpleEdge) tree.getBindEdge(childId);
				int childLayerNo = nodeLayerNo;
				
				// For component or class diagrams every edge follows direction; otherwise only
				// hierarchical edges do, and other edges always push the child one layer down.
				if (useHierarchicalEdges && connectingEdge.isHierarchical() || isComponentOrClassDiagram)
				{
					
					// When the edge starts at the parent the child goes below for component or
					// class diagrams and above otherwise, so the same edge direction yields
					// opposite layouts in the two modes.
					if (connectingEdge.startsWith(node) == isComponentOrClassDiagram)
					{
						childLayerNo++;
					}
					else
					{
						childLayerNo--;
					}
				}
				else
				{
					childLayerNo++;
				}
				
				sGraph.setLayerNoToVertex(childId, childLayerNo);
				
				assignLayersDownTree(tree, childId);
			}
		}
		
		
		/// <summary> Orders nodes within layers to minimize crossings of edges between
		/// ajacent layers</summary>
		private void  orderVerticesWithinLayers()
		{
			// Each layer starts its relative positions at 1; after each component the offset rises
			// so the next component's nodes sit to the right of all earlier ones.
			java.util.TreeMap minHorizontalOffsetMap = new java.util.TreeMap();
			for (int layerNo = sGraph.getMinLayerNo(); layerNo <= sGraph.getMaxLayerNo(); layerNo++)
			{
				minHorizontalOffsetMap.put(new java.lang.Integer(layerNo), new java.lang.Integer(1));
			}
			
			java.util.ArrayList components = sGraph.getConnectedComponentsSortedByCardinality();
			
			for (int i = 0; i < components.size(); i++)
			{
				SGraphSubset component = (SGraphSubset) components.get(i);
				java.util.TreeMap layers = sGraph.getLayeredVertexCollectionForCC(component.getId());
				
				java.util.Iterator layerNumbersIt = layers.keySet().iterator();
				int[] layerNumbers = new int[layers.size()];
				for (int j = 0; j < layerNumbers.Length; j++)
				{
					layerNumbers[j] = ((java.lang.Integer) layerNumbersIt.next()).intValue();
				}
				
				// Starting at MaxValue with the old value at MinValue forces at least one sweep; the
				// loop stops when crossings reach 0 or stop decreasing between rounds.
				int numberOfCrossings = System.Int32.MaxValue;
				int oldNumberOfCrossings = System.Int32.MinValue;
				
				// Only a strictly falling crossing count keeps the loop going, so it always ends.
				while ((numberOfCrossings < oldNumberOfCrossings || oldNumberOfCrossings == System.Int32.MinValue) && numberOfCrossings != 0)
				{
					//Down sweep
					for (int j = 0; j < layerNumbers.Length; j++)
					{
						int layerNo = layerNumbers[j];
						java.lang.Integer layerNoInt = new java.lang.Integer(layerNo);
						java.util.ArrayList vertices = (java.util.ArrayList) layers.get(layerNoInt);
						
						for (int k = 0; k < vertices.size(); k++)
						{
							GraphElementId vertexId = ((GraphElement) vertices.get(k)).getId();
							
							// The down sweep weighs each node by its predecessors, the up sweep by
							// its successors.
							float weight = calculateWeight(vertexId, true, layerNo);
							
							sGraph.setVertexWeight(vertexId, weight);
						}
						
						sortLayer(vertices, minHorizontalOffsetMap);
					}
					//Up sweep
					for (int j = layerNumbers.Length - 1; j > - 1; j--)
					{
						int layerNo = layerNumbers[j];
						java.lang.Integer layerNoInt = new java.lang.Integer(layerNo);
						java.util.ArrayList vertices = (java.util.ArrayList) layers.get(layerNoInt);
						
						for (int k = 0; k < vertices.size(); k++)
						{
							GraphElementId vertexId = ((GraphElement) vertices.get(k)).getId();
							
							float weight = calculateWeight(vertexId, false, layerNo);
							
							sGraph.setVertexWeight(vertexId, weight);
						}
						
						sortLayer(vertices, minHorizontalOffsetMap);
					}
					
					oldNumberOfCrossings = numberOfCrossings;
					numberOfCrossings = sGraph.calculateEdgeCrossings(component.getId());
				}
				
				// The widest layer including its starting offset sets the offset for every layer
				// of the next component; e.g. offset 1 with 4 nodes gives 5.
				int maxLayerSize = 1;
				
				for (int j = 0; j < layerNumbers.Length; j++)
				{
					int layerNo = layerNumbers[j];
					java.lang.Integer layerNoInt = new java.lang.Integer(layerNo);
					java.util.ArrayList vertices = (java.util.ArrayList) layers.get(layerNoInt);
					
					maxLayerSize = System.Math.Max(maxLayerSize, ((java.lang.Integer) minHorizontalOffsetMap.get(layerNoInt)).intValue() + vertices.size());
				}
				
				for (int layerNo = sGraph.getMinLayerNo(); layerNo <= sGraph.getMaxLayerNo(); layerNo++)
				{
					minHorizontalOffsetMap.put(new java.lang.Integer(layerNo), new java.lang.Integer(maxLayerSize));
				}
			}
		}
		
		
		/// <summary> Calculates forces applied to node positions by ajacent layers nodes.</summary>
		/// <param name="nodeId">GraphElementId An id of node the force is calculated for
		/// </param>
		/// <param name="isTopToBottom">sets the calculation direction of the force (true - from the higher layer to the lower, false - otherwise)
		/// </param>
		/// <param name="layerNo">number of subsequent layers layer which the force being calculated for</param>
		/// <returns> float The force applied to node position in terms of relative positions
		/// </returns>
		private float calculateWeight(GraphElementId nodeId, bool isTopToBottom, int layerNo)
		{
			float W;
			
			// Heuristic 1 is the average, 2 the median, anything else the hybrid blend.
			if (layerOrderingHeuristics == 1)
			{
				W = calculateAveragePosition(nodeId, isTopToBottom, layerNo);
			}
			else if (layerOrderingHeuristics == 2)
			{
				W = calculateMedianPosition(nodeId, isTopToBottom, layerNo);
			}
			else
			{
				W = calculateHybridPosition(nodeId, isTopToBottom, layerNo);
			}
			
			return W;
		}
		
		
		/// <summary> Calculates the average of node relative positions of its previos/next ajacent neighbours.<p>
		/// This value is called 'average position'.</summary>
		/// <param name="nodeId">GraphElementId An id of node the force is calculated for
		/// </param>
		/// <param name="isTopToBottom">sets the calculation direction of the force (true - from the higher layer to the lower, false - otherwise)
		/// </param>
		/// <param name="layerNo">number of subsequent layers layer which the force being calculated for</param>
		/// <returns> float The force applied to node position in terms of relative positions
		/// </returns>
		private float calculateAveragePosition(GraphElementId nodeId, bool isTopToBottom, int layerNo)
		{
			float result = 0.0F;
			
			java.util.ArrayList connectedNodesIds;
			
			if (isTopToBottom)
			{
				connectedNodesIds = sGraph.getLayeredPredecessors(nodeId, layerNo);
			}
			else
			{
				connectedNodesIds = sGraph.getLayeredSuccessors(nodeId, layerNo);
			}
			
			int cnodesSize = connectedNodesIds.size();
			
			// A node with no neighbours in that direction gets weight 1, which puts it at the left
			// end when offsets start at 1.
			if (cnodesSize == 0)
			{
				return 1.0F;
			}
			
			for (int i = 0; i < cnodesSize; i++)
			{
				result += sGraph.getVertexRelativePosition(((GraphElement) ((Vertex) connectedNodesIds.get(i))).getId());
			}
			
			result /= cnodesSize;
			
			return result;
		}
		
		
		/// <summary> Fixes at the middle position of a set of ids of nodes laying within the previous or the next ajacent layer.<p>
		/// The median value is a 'median position'.</summary>
		/// <param name="nodeId">GraphElementId An id of node the force is calculated for
		/// </param>
		/// <param name="isTopToBottom">sets the calculation direction of force (true - from the higher layer to the lower, false - otherwise)
		/// </param>
		/// <param name="layerNo">number of subsequent layers layer which the force being calculated for</param>
		/// <returns> float The force applied to node position in terms of relative positions
		/// </returns>
		private float calculateMedianPosition(GraphElementId nodeId, bool isTopToBottom, int layerNo)
		{
			java.util.ArrayList connectedNodesIds;
			
			if (isTopToBottom)
			{
				connectedNodesIds = sGraph.getLayeredPredecessors(nodeId, layerNo);
			}
			else
			{
				connectedNodesIds = sGraph.getLayeredSuccessors(nodeId, layerNo);
			}
			
			// The median needs neighbours ordered by their current relative position.
			connectedNodesIds = sGraph.sortVerticesAccordingToRelativePosition(connectedNodesIds);
			
			int cnodesSize = connectedNodesIds.size();
			
			float result;
			
			if (cnodesSize == 0)
			{
				result = 0.0F;
			}
			else if (cnodesSize % 2 == 1)
			{
				result = (float) sGraph.getVertexRelativePosition(((GraphElement) ((Vertex) connectedNodesIds.get((cnodesSize - 1) / 2))).getId());
			}
			else
			{
				result = (float) (sGraph.getVertexRelativePosition(((GraphElement) ((Vertex) connectedNodesIds.get(cnodesSize / 2))).getId()) + sGraph.getVertexRelativePosition(((GraphElement) ((Vertex) connectedNodesIds.get((cnodesSize / 2) - 1))).getId())) / 2;
			}
			
			return result;
		}
		
		
		/// <summary> Hybrid of AVERAGE_POSITION an MEDIAN_POSITION heuristics</summary>
		/// <param name="nodeId">GraphElementId An id of node the force is calculated for
		/// </param>
		/// <param name="isTopToBottom">sets the calculation direction of force (true - from the higher layer to the lower, false - otherwise)
		/// </param>
		/// <param name="layerNo">number of subsequent layers layer which the force being calculated for</param>
		/// <returns> float The force applied to node position in terms of relative positions
		/// 
		/// </returns>
		private float calculateHybridPosition(GraphElementId nodeId, bool isTopToBottom, int layerNo)
		{
			float p1 = calculateAveragePosition(nodeId, isTopToBottom, layerNo);
			float p2 = calculateMedianPosition(nodeId, isTopToBottom, layerNo);
			
			// hybridProportionParameter weighs the average against the median; 0.25 gives 25%
			// average and 75% median.
			float result = (float) (hybridProportionParameter * p1 + (1.0 - hybridProportionParameter) * p2);
			
			return result;
		}
		
		
		/// <summary> Orders nodes within layer being sorted according to the 'distance' parameter<p>
		/// Adjusts their apsolute horizontal positions using the minHorizontalOffsetMap</summary>
		/// <param name="layer">Layer to sort
		/// </param>
		/// <param name="minHorizontalOffsetMap">Map containing min offset for previos layer
		/// </param>
		private void  sortLayer(java.util.ArrayList layer, java.util.TreeMap minHorizontalOffsetMap)
		{
			// An empty layer is left untouched, which also avoids reading a layer number from a
			// missing first node.
			if (layer.size() == 0)
			{
				return ;
			}
			
			int layerNo = sGraph.getVertexLayerNo(((GraphElement) ((Vertex) layer.get(0))).getId());
			
			java.util.ArrayList sortedNodesIds = new java.util.ArrayList();
			
			GraphElementId id;
			GraphElementId current;
			
			// minRelPosition is computed but plays no part in the positions assigned below.
			int minRelPosition = System.Int32.MaxValue;
			
			for (int i = 0; i < layer.size(); i++)
			{
				id = ((GraphElement) ((Vertex) layer.get(i))).getId();
				minRelPosition = System.Math.Min(minRelPosition, sGraph.getVertexRelativePosition(id));
				
				float weight = sGraph.getVertexWeight(id);
				
				// Insertion sort by weight; a node with a weight equal to an earlier one goes
				// after it, so ties keep their prior order.
				int j = 0;
				for (; j < sortedNodesIds.size(); j++)
				{
					current = (GraphElementId) sortedNodesIds.get(j);
					float currWeight = sGraph.getVertexWeight(current);
					if (weight < currWeight)
					{
						sortedNodesIds.add(j, id);
						break;
					}
				}
				if (j == sortedNodesIds.size())
				{
					sortedNodesIds.add(id);
				}
			}
			
			// Positions are rewritten densely from the layer's offset; e.g. offset 5 with 3 nodes
			// gives 5, 6, 7.
			int offset = ((java.lang.Integer) minHorizontalOffsetMap.get(new java.lang.Integer(layerNo))).intValue();
			
			for (int i = 0; i < sortedNodesIds.size(); i++)
			{
				current = (GraphElementId) sortedNodesIds.get(i);
				sGraph.setVertexRelativePosition(current, i + offset);
			}
		}
		
		
		/// <summary> Adjusts horizontal coordinates of nodes of the graph within layers</summary>
		private void  assignHorizontalCoordinates()
		{
			java.util.ArrayList components = sGraph.getConnectedComponentsSortedByCardinality();
			
			// One point is shared across components so each component's right edge pushes the next
			// one further right.
			java.awt.Point minNodePosition = new java.awt.Point(diagramOrigin);
			
			for (int i = 0; i < components.size(); i++)
			{
				SGraphSubset component = (SGraphSubset) components.get(i);
				assignComponentHorizontalCoordinates(component, minNodePosition);
			}
		}
		
		
		/// <summary> Adjusts horizontal positions of vertices within one connected component with
		/// respects to relative positions of nodes which have been calculated by the SugiyamaAlgorithm</summary>
		/// <param name="component">SGraphSubset The connected component to arrange
		/// </param>
		private void assignComponentHorizontalCoordinates(SGraphSubset component, java.awt.Point minNodePosition)
		{
			java.util.TreeMap layers = sGraph.getLayeredVertexCollectionForCC(component.getId());
			
			int minLayerNo = ((java.lang.Integer) layers.firstKey()).intValue();
			int maxLayerNo = ((java.lang.Integer) layers.lastKey()).intValue();
			
			float prevForce = - 1.0F;
			float forceBeforePrevForce = - 2.0F;
			
			//Calculating coordinates of vertices in a layer considering 'distance' of immediately ajacent neighbours
			setInitialHorizontalCoordinates(component.getId(), minNodePosition.x);
			
			// The loop ends when two successive total displacements match; both start at distinct
			// negative values so at least two rounds run.
			while (prevForce != forceBeforePrevForce)
			{
				//Calculation of coordinates
				for (int layerNo = minLayerNo; layerNo <= maxLayerNo; layerNo++)
				{
					//Downward sweep
					java.util.ArrayList layer = (java.util.ArrayList) layers.get(new java.lang.Integer(layerNo));
					for (int i = 0; i < layer.size(); i++)
					{
						GraphElementId vertexId = ((GraphElement) ((Vertex) layer.get(i))).getId();
						float force = calculateHorizontalForce(vertexId, layerNo, false);
						
						sGraph.setVertexForceValue(vertexId, force);
						
						moveVertex(layer, vertexId, i, force, minNodePosition);
					}
				}
				for (int layerNo = maxLayerNo; layerNo >= minLayerNo; layerNo--)
				{
					//Upward sweep
					java.util.ArrayList layer = (java.util.ArrayList) layers.get(new java.lang.Integer(layerNo));
					for (int i = 0; i < layer.size(); i++)
					{
						GraphElementId vertexId = ((GraphElement) ((Vertex) layer.get(i))).getId();
						float force = calculateHorizontalForce(vertexId, layerNo, true);
						
						sGraph.setVertexForceValue(vertexId, force);
						
						moveVertex(layer, vertexId, i, force, minNodePosition);
					}
				}
				
				forceBeforePrevForce = prevForce;
				// Displacement is summed over every vertex of the graph, not just this component.
				prevForce = calculateTotalDisplacement();
			}
			
			//Moving vertices with respect to -- minHorOffset
			assignVerticalCoordinates(component.getId());
			
			for (int i = minLayerNo; i <= maxLayerNo; i++)
			{
				java.util.ArrayList curLayer = (java.util.ArrayList) layers.get(new java.lang.Integer(i));
				
				if (curLayer.size() != 0)
				{
					GraphElementId lastId = ((GraphElement) ((Vertex) curLayer.get(curLayer.size() - 1))).getId();
					
					// The next component starts at least 1.5 × minVerticalDistance right of this
					// component's rightmost node; with minVerticalDistance 40 that gap is 60.
					minNodePosition.x = System.Math.Max(minNodePosition.x, sGraph.getVertexX(lastId) + sGraph.getVertexRDistance(lastId) + com.ms.vjsharp.util.Utilities.floatToInt(minVerticalDistance * 1.5F));
				}
			}
		}
		
		
		/// <summary> Adjusts horizontal positions of vertices within one connected component with {@link #SugiyamaAlgorithm}</summary>
		private void  setInitialHorizontalCoordinates(GraphElementId ccId, int minHorOffset)
		{
			java.util.TreeMap layers = sGraph.getLayeredVertexCollectionForCC(ccId);
			
			int minLayerNo = ((java.lang.Integer) layers.firstKey()).intValue();
			
			int maxLayerNo = ((java.lang.Integer) layers.lastKey()).intValue();
			
			// Initial packing leaves a fixed gap of 63 between neighbouring nodes regardless of
			// minHorizontalDistance.
			int MINIMAL = 63;
			for (int layerNo = minLayerNo; layerNo <= maxLayerNo; layerNo++)
			{
				java.util.ArrayList layer = (java.util.ArrayList) layers.get(new java.lang.Integer(layerNo));
				// The layer is re-sorted by relative position and written back, so the later
				// sweeps and moveVertex see neighbours in left-to-right order.
				layer = sGraph.sortVerticesAccordingToRelativePosition(layer);
				layers.put(new java.lang.Integer(layerNo), layer);
				
				int currOffset = minHorOffset;
				
				for (int i = 0; i < layer.size(); i++)
				{
					Vertex curNode = (Vertex) layer.get(i);
					GraphElementId vertexId = ((GraphElement) curNode).getId();
					currOffset += sGraph.getVertexLDistance(vertexId);
					
					// When printing, a node that would straddle a page margin or page break is
					// shifted right into the printable area.
					currOffset += getPageXRangeOffset(currOffset - sGraph.getVertexLDistance(vertexId), currOffset + sGraph.getVertexRDistance(vertexId));
					
					sGraph.setVertexX(vertexId, currOffset);
					currOffset += (MINIMAL) + sGraph.getVertexRDistance(vertexId);
				}
			}
		}
		
		
		/// <summary> Adjusts absolute vertical positions of vertices in the graph</summary>
		private void  assignVerticalCoordinates(GraphElementId ccId)
		{
			java.util.TreeMap layers = sGraph.getLayeredVertexCollectionForCC(ccId);
			
			int minLayerNo = ((java.lang.Integer) layers.firstKey()).intValue();
			int maxLayerNo = ((java.lang.Integer) layers.lastKey()).intValue();
			// Every component's layers start from the same origin y, so components are laid out at
			// the same height before packing.
			int currVertical = diagramOrigin.y;
			
			for (int layerNo = minLayerNo; layerNo <= maxLayerNo; layerNo++)
			{
				java.util.ArrayList nodeIds = (java.util.ArrayList) layers.get(new java.lang.Integer(layerNo));
				
				int maxTop = System.Int32.MinValue;
				int maxBottom = System.Int32.MinValue;
				for (int j = 0; j < nodeIds.size(); j++)
				{
					GraphElementId id = ((GraphElement) ((Vertex) nodeIds.get(j))).getId();
					{
						int tDistance1 = sGraph.getVertexTDistance(id);
						if (tDistance1 > maxTop)
						{
							maxTop = tDistance1;
						}
					}
					{
						int bDistance1 = sGraph.getVertexBDistance(id);
						if (bDistance1 > maxBottom)
						{
							maxBottom = bDistance1;
						}
					}
				}
				
				// A layer's row sits below the previous one by the tallest top extent plus
				// minVerticalDistance; the next layer then starts after the tallest bottom extent.
				currVertical += maxTop + minVerticalDistance;
				// When printing, the whole row moves down if its band would cross a margin or page
				// break.
				currVertical += getPageYRangeOffset(currVertical - maxTop, currVertical + maxBottom);
				
				for (int j = 0; j < nodeIds.size(); j++)
				{
					sGraph.setVertexY(((GraphElement) ((Vertex) nodeIds.get(j))).getId(), currVertical);
				}
				currVertical += maxBottom;
			}
		}
		
		
		/// <summary> Adjust the horizontal position of the vertex which has identiefier NODE_ID providing
		/// 'distance' between siblings and the ajasent node</summary>
		private void moveVertex(java.util.ArrayList layer, GraphElementId curNodeId, int curNodeIndex, float force, java.awt.Point minNodePosition)
		{
			int hDistance = minHorizontalDistance;
			int distance = com.ms.vjsharp.util.Utilities.floatToInt(System.Math.Abs(force));
			int currPosition = sGraph.getVertexX(curNodeId);
			
			// A negative force moves the node left; a positive one moves it right; zero leaves it.
			if (force < 0.0F)
			{
				if (curNodeIndex > 0)
				{
					GraphElementId previousNodeId = ((GraphElement) (Vertex) layer.get(curNodeIndex - 1)).getId();
					// Free distance is the gap left between two neighbours after both half-widths
					// and minHorizontalDistance.
					int tDistance = getFreeDistance(previousNodeId, curNodeId, hDistance);
					if (tDistance < distance)
					{
						// If the left neighbour is in the way it is pushed left first by the
						// shortfall, recursively down the row, and the free gap is measured again.
						moveVertex(layer, previousNodeId, curNodeIndex - 1, tDistance - distance, minNodePosition);
						tDistance = getFreeDistance(previousNodeId, curNodeId, hDistance);
					}
					// The move is capped by the free gap and never negative, so nodes never pass
					// over their neighbours.
					distance = System.Math.Max(System.Math.Min(distance, tDistance), 0);
				}
				
				// A node never moves left of the component's starting x plus its own left extent.
				int newVertexPosition = System.Math.Max(minNodePosition.x + sGraph.getVertexLDistance(curNodeId), (currPosition - distance));
				
				newVertexPosition += getPageXRangeOffset(newVertexPosition - sGraph.getVertexLDistance(curNodeId), newVertexPosition + sGraph.getVertexRDistance(curNodeId));
				sGraph.setVertexX(curNodeId, newVertexPosition);
			}
			else if (force > 0.0F)
			{
				
				if (curNodeIndex < layer.size() - 1)
				{
					GraphElementId followerNodeId = ((GraphElement) (Vertex) layer.get(curNodeIndex + 1)).getId();
					int tDistance = getFreeDistance(curNodeId, followerNodeId, hDistance);
					if (tDistance < distance)
					{
						// The right neighbour is pushed right by the shortfall before this node
						// moves; nothing caps the rightmost node.
						moveVertex(layer, followerNodeId, curNodeIndex + 1, distance - tDistance, minNodePosition);
						tDistance = getFreeDistance(curNodeId, followerNodeId, hDistance);
					}
					distance = System.Math.Max(System.Math.Min(distance, tDistance), 0);
				}
				int newVertexPosition = System.Math.Max(minNodePosition.x + sGraph.getVertexLDistance(curNodeId), currPosition + distance);
				
				newVertexPosition += getPageXRangeOffset(newVertexPosition - sGraph.getVertexLDistance(curNodeId), newVertexPosition + sGraph.getVertexRDistance(curNodeId));
				sGraph.setVertexX(curNodeId, newVertexPosition);
			}
		}
		
		
		/// <summary> Calculates the distance between two vertices.<p>
		/// The distance incorporate all inner 'distance' parameters of the vertices as well as horizontal
		/// distance of the connectingEdge</summary>
		private int getFreeDistance(GraphElementId firstNodeId, GraphElementId secondNodeId, int hDistance)
		{
			// A negative result means the two nodes are closer than minHorizontalDistance allows.
			int distance = sGraph.getVertexX(secondNodeId);
			distance -= sGraph.getVertexX(firstNodeId);
			distance -= sGraph.getVertexRDistance(firstNodeId);
			distance -= sGraph.getVertexLDistance(secondNodeId);
			distance -= hDistance;
			
			int result = distance;
			
			return result;
		}
		
		
		/// <summary> Calculates the amount of horizontal displacement of all nodes.</summary>
		/// <returns> Horizontal displacements of all of the nodes
		/// </returns>
		private float calculateTotalDisplacement()
		{
			float sum = 0.0F;
			
			java.util.Iterator nodesIds = sGraph.getVerticesIds();
			
			while (nodesIds.hasNext())
			{
				GraphElementId id = (GraphElementId) nodesIds.next();
				
				java.util.Iterator edgesIds = sGraph.getIncidentSimpleEdges(id);
				
				int currNodeX = sGraph.getVertexX(id);
				
				float currDisplacement = 0.0F;
				
				while (edgesIds.hasNext())
				{
					SimpleEdge edge = (SimpleEdge) edgesIds.next();
					// The displacement is signed per node, so edges pulling left and right cancel
					// before the absolute value is taken.
					if (((java.lang.Comparable) ((GraphElement) edge.getStartVertex()).getId()).compareTo(id) == 0)
					{
						currDisplacement += currNodeX - sGraph.getVertexX(((GraphElement) edge.getEndVertex()).getId());
					}
					else
					{
						currDisplacement += currNodeX - sGraph.getVertexX(((GraphElement) edge.getStartVertex()).getId());
					}
				}
				sum += (float) System.Math.Abs(currDisplacement);
			}
			
			float result = sum;
			
			return result;
		}
		
		
		/// <summary> Calculates the stability value if the force considered is horizontal force.<p>
		/// Force = "Average horizontal distance" = AVERAGE(Node(id, layerno).x - Node_Previos/Next(id, layerno).x)</summary>
		/// <returns> "Average horizontal distance" between vertex being desired and Next or Previos layer vertices.
		/// </returns>
		private float calculateHorizontalForce(GraphElementId nodeId, int layerNo, bool nextLayer)
		{
			Vertex curNode = sGraph.getVertex(nodeId);
			java.util.ArrayList cnodes;
			
			if (nextLayer)
			{
				cnodes = sGraph.getLayeredSuccessors(nodeId, layerNo);
			}
			else
			{
				cnodes = sGraph.getLayeredPredecessors(nodeId, layerNo);
			}
			
			int cnodesSize = cnodes.size();
			
			float result;
			
			if (cnodesSize == 0)
			{
				result = 0.0F;
			}
			else
			{
				int xCurNode = sGraph.getVertexX(((GraphElement) curNode).getId());
				GraphElementId firstNodeId = ((GraphElement) (Vertex) cnodes.get(0)).getId();
				GraphElementId lastNodeId = ((GraphElement) (Vertex) cnodes.get(cnodesSize - 1)).getId();
				// The target is the midpoint of the first and last neighbour in list order, not
				// the mean of all neighbours; e.g. neighbours at 100 and 300 give 200.
				int xAverageCnodes = (sGraph.getVertexX(firstNodeId) + sGraph.getVertexX(lastNodeId)) / 2;
				result = xAverageCnodes - xCurNode;
			}
			
			return result;
		}
		
		
		/// <summary> Calculates coordinates of edges bent around the vertices they cross</summary>
		private void  routeEdges()
		{
			// Absolute coordinates and straight default edge bodies must exist before
			// intersections with nodes can be found.
			sGraph.setAbsoluteVertexCoordinates();
			sGraph.calculateDefaultEdgeBodies();
			
			java.util.TreeMap intersectedEdgesSegments = new java.util.TreeMap();
			
			java.util.Iterator edgeIt = sGraph.getEdges();
			
			java.util.TreeMap segmentStarts = new java.util.TreeMap();
			java.util.TreeMap segmentEnds = new java.util.TreeMap();
			
			// Clearance kept around nodes when bending is an eighth of the configured gaps; with
			// 80 it is 10.
			int verticalSpace = minVerticalDistance / 8;
			int horizontalSpace = minHorizontalDistance / 8;
			
			while (edgeIt.hasNext())
			{
				SimpleEdge edge = (SimpleEdge) edgeIt.next();
				
				// Edges within one layer are not bent here.
				if (sGraph.getVertexLayerNo(((Edge) edge).getStart().getId()) == sGraph.getVertexLayerNo(((Edge) edge).getEnd().getId()))
				{
					continue;
				}
				
				java.util.ArrayList[] intersected = sGraph.getIntersectedVertices(edge);
				
				// Edges that cross no node keep their default straight body.
				if (intersected[0].size() == 0 && intersected[1].size() == 0)
				{
					continue;
				}
				
				// The edge is normalised to upper and lower ends so one routing path handles both
				// directions; the intersected lists swap with it.
				bool isDownward = sGraph.getVertexLayerNo(((GraphElement) edge.getStartVertex()).getId()) < sGraph.getVertexLayerNo(((GraphElement) edge.getEndVertex()).getId());
				
				Vertex upperVertex;
				Vertex lowerVertex;
				java.util.ArrayList upperIntersected;
				java.util.ArrayList lowerIntersected;
				
				if (isDownward)
				{
					upperVertex = edge.getStartVertex();
					lowerVertex = edge.getEndVertex();
					upperIntersected = intersected[0];
					lowerIntersected = intersected[1];
				}
				else
				{
					upperVertex = edge.getEndVertex();
					lowerVertex = edge.getStartVertex();
					upperIntersected = intersected[1];
					lowerIntersected = intersected[0];
				}
				
				GraphElementId upperId = ((GraphElement) upperVertex).getId();
				GraphElementId lowerId = ((GraphElement) lowerVertex).getId();
				
				bool isLeftToRight = sGraph.getVertexX(upperId) < sGraph.getVertexX(lowerId);
				
				// The horizontal leg must lie below the upper node and every intersected node near
				// it, and above the lower node and every intersected node near it.
				int minY = sGraph.getVertexY(upperId) + sGraph.getVertexBDistance(upperId) + verticalSpace;
				int maxY = sGraph.getVertexY(lowerId) - sGraph.getVertexTDistance(lowerId) - verticalSpace;
				
				for (int i = 0; i < upperIntersected.size(); i++)
				{
					GraphElementId id = ((GraphElement) (Vertex) upperIntersected.get(i)).getId();
					int bottom = sGraph.getVertexY(id) + sGraph.getVertexBDistance(id) + verticalSpace;
					if (bottom > minY)
					{
						minY = bottom;
					}
				}
				
				for (int i = 0; i < lowerIntersected.size(); i++)
				{
					GraphElementId id = ((GraphElement) (Vertex) lowerIntersected.get(i)).getId();
					int top = sGraph.getVertexY(id) - sGraph.getVertexTDistance(id) - verticalSpace;
					if (top < maxY)
					{
						maxY = top;
					}
				}
				
				int startX;
				int endX;
				
				// The leg starts just past the outer side of the first or last blocking node near
				// the top, or just beside the upper node if none block there, depending on whether
				// the edge runs right or left.
				if (upperIntersected.size() != 0)
				{
					if (isLeftToRight)
					{
						GraphElementId id = ((GraphElement) (Vertex) upperIntersected.get(0)).getId();
						startX = sGraph.getVertexX(id) - sGraph.getVertexLDistance(id) - horizontalSpace;
					}
					else
					{
						GraphElementId id = ((GraphElement) (Vertex) upperIntersected.get(upperIntersected.size() - 1)).getId();
						startX = sGraph.getVertexX(id) + sGraph.getVertexRDistance(id) + horizontalSpace;
					}
				}
				else if (isLeftToRight)
				{
					startX = sGraph.getVertexX(upperId) + sGraph.getVertexRDistance(upperId) + horizontalSpace;
				}
				else
				{
					startX = sGraph.getVertexX(upperId) - sGraph.getVertexLDistance(upperId) - horizontalSpace;
				}
				
				if (lowerIntersected.size() != 0)
				{
					if (isLeftToRight)
					{
						GraphElementId id = ((GraphElement) (Vertex) lowerIntersected.get(lowerIntersected.size() - 1)).getId();
						endX = sGraph.getVertexX(id) + sGraph.getVertexRDistance(id) + horizontalSpace;
					}
					else
					{
						GraphElementId id = ((GraphElement) (Vertex) lowerIntersected.get(0)).getId();
						endX = sGraph.getVertexX(id) - sGraph.getVertexLDistance(id) - horizontalSpace;
					}
				}
				else if (isLeftToRight)
				{
					endX = sGraph.getVertexX(lowerId) - sGraph.getVertexLDistance(lowerId) - horizontalSpace;
				}
				else
				{
					endX = sGraph.getVertexX(lowerId) + sGraph.getVertexRDistance(lowerId) + horizontalSpace;
				}
				
				com.tormera.modules.nlayout.geometry.LineSegment horSegment = new com.tormera.modules.nlayout.geometry.LineSegment((float) startX, (float) endX);
				// Legs already placed at a given y are avoided so two bent edges do not overlap on
				// one line.
				int segmentY = findFreeSegmentY(intersectedEdgesSegments, new com.tormera.modules.nlayout.geometry.LineSegment((float) minY, (float) maxY), horSegment);
				
				java.util.ArrayList segsOnLine = (java.util.ArrayList) intersectedEdgesSegments.get(new java.lang.Integer(segmentY));
				if (segsOnLine == null)
				{
					segsOnLine = new java.util.ArrayList();
					intersectedEdgesSegments.put(new java.lang.Integer(segmentY), segsOnLine);
				}
				segsOnLine.add(horSegment);
				
				GraphElementId edgeId = ((GraphElement) edge).getId();
				
				if (isDownward)
				{
					// The stored points follow the edge's own direction, so upward edges get their
					// ends swapped back.
					segmentStarts.put(edgeId, new java.awt.Point(startX, segmentY));
					segmentEnds.put(edgeId, new java.awt.Point(endX, segmentY));
				}
				else
				{
					segmentStarts.put(edgeId, new java.awt.Point(endX, segmentY));
					segmentEnds.put(edgeId, new java.awt.Point(startX, segmentY));
				}
			}
			
			java.util.Iterator changestIt = segmentStarts.keySet().iterator();
			while (changestIt.hasNext())
			{
				GraphElementId id = (GraphElementId) changestIt.next();
				// Bending is done after all edges are examined so every leg is chosen before any
				// edge body changes.
				sGraph.bendEdge(sGraph.getEdge(id), (java.awt.Point) segmentStarts.get(id), (java.awt.Point) segmentEnds.get(id), sGraph.getVertexCCId(((Edge) sGraph.getEdge(id)).getStart().getId()));
			}
		}
		
		
		/// <summary> Finds a vertical position within ls1 where the horizontal segment ls2 crosses no segment already placed</summary>
		private int findFreeSegmentY(java.util.TreeMap horSegments, com.tormera.modules.nlayout.geometry.LineSegment ls1, com.tormera.modules.nlayout.geometry.LineSegment ls2)
		{
			int currYMin = com.ms.vjsharp.util.Utilities.floatToInt(ls1.getMin());
			int currYMax = com.ms.vjsharp.util.Utilities.floatToInt(ls1.getMax());
			
			// Candidate rows are tried every 5 units from the top of the allowed band.
			int stepSize = 5;
			int result = currYMin;
			
			// If no row in the band is free the top of the band is used, even if it overlaps
			// another leg.
			for (int y = currYMin; y <= currYMax; y += stepSize)
			{
				java.util.ArrayList segsOnLine = (java.util.ArrayList) horSegments.get(new java.lang.Integer(y));
				
				if (segsOnLine == null)
				{
					result = y;
					break;
				}
				
				int ids = segsOnLine.size();
				
				int j = 0;
				for (; j < ids; j++)
				{
					com.tormera.modules.nlayout.geometry.LineSegment curSeg = (com.tormera.modules.nlayout.geometry.LineSegment) segsOnLine.get(j);
					if (curSeg.intersectsWithAnotherSegment(ls2))
						break;
				}
				if (j == ids)
				{
					result = y;
					break;
				}
			}
			
			return result;
		}
		
		
		/// <summary> Calculates bounding boxes of connected components of the graph and sorts them.<p>
		/// After that graph components are laid horizontal by vertical in 'snake manner' to the right
		/// of the zero point</summary>
		private void  arrangeComponents()
		{
			java.util.TreeMap components = sGraph.getConnectedComponents();
			
			// A graph without components needs no packing.
			if (components == null || components.size() == 0)
			{
				return ;
			}
			
			java.util.TreeMap boundingRectangels = sGraph.calculateCCsBounds();
			
			//Sorting components using the keys - coordinates of the left upper corner of hosting rectangles
			java.util.ArrayList sortedCompGraphSubsetsIdList = sortComponents(boundingRectangels, components);
			
			int spaceVer = minVerticalDistance / 2;
			int spaceHor = minHorizontalDistance / 2;
			
			int VERTICAL = 0;
			int HORIZONTAL = 1;
			// CU records whether the current run of components is stacked downward (VERTICAL) or
			// laid rightward (HORIZONTAL).
			int CU = VERTICAL;
			
			java.awt.Rectangle bounds = new java.awt.Rectangle(componentsOrigin.x, componentsOrigin.y, 1, 1);
			
			java.awt.Point bbounds = new java.awt.Point(bounds.x, bounds.y);
			
			java.awt.Rectangle curBounds = new java.awt.Rectangle(bbounds.x, bbounds.y, bounds.width, bounds.height);
			java.awt.Point movingPoint = new java.awt.Point(curBounds.x + curBounds.width, curBounds.y);
			
			java.util.Iterator idIterator = sortedCompGraphSubsetsIdList.iterator();
			
			while (idIterator.hasNext())
			{
				GraphElementId curId = (GraphElementId) idIterator.next();
				bounds = (java.awt.Rectangle) boundingRectangels.get(curId);
				
				//------------------------------
				if ((CU == VERTICAL && curBounds.y + curBounds.height - movingPoint.y < bounds.height) || (CU == HORIZONTAL && curBounds.x + curBounds.width - movingPoint.x < bounds.width))
				{
					// If the occupied area reaches further right than down, the new run goes along
					// the bottom; otherwise it goes down the right side.
					if (curBounds.x + curBounds.width > curBounds.y + curBounds.height)
					{
						CU = HORIZONTAL;
					}
					else
					{
						CU = VERTICAL;
					}
					if (CU == HORIZONTAL)
					{
						movingPoint.x = bbounds.x;
						movingPoint.y = curBounds.y + curBounds.height;
					}
					if (CU == VERTICAL)
					{
						movingPoint.x = curBounds.x + curBounds.width;
						movingPoint.y = bbounds.y;
					}
				}
				//------------------------------
				
				java.awt.Point p = new java.awt.Point(movingPoint.x - bounds.x, movingPoint.y - bounds.y);
				
				CoordinateManager.checkPosition(p);
				
				((com.tormera.modules.impl.nlayout.alg.sugiyama.structure.SGraphSubset) components.get(curId)).move(p);
				
				bounds.x = movingPoint.x;
				bounds.y = movingPoint.y;
				
				// The occupied area grows by the component plus half the configured gaps, which
				// become the spacing to the next component.
				com.tormera.modules.nlayout.geometry.BoxInfo.joinBoxes(curBounds, new java.awt.Rectangle(bounds.x, bounds.y, bounds.width + spaceHor, bounds.height + spaceVer), curBounds);
				
				//------------------------------
				if (CU == VERTICAL)
				{
					movingPoint.y = movingPoint.y + (bounds.height + spaceVer);
				}
				if (CU == HORIZONTAL)
				{
					movingPoint.x = movingPoint.x + (bounds.width + spaceHor);
				}
				//------------------------------
			}
		}
		
		
		/// <summary> Sorts connected components subsets (represented by SGraphSubset) by thier
		/// 'upper left corner' coordinates, using the 'bounds' rectangles: the x coordinate then
		/// y coordinate within the similar x coordinates. Higher (smaller y) component gets before other</summary>
		/// <param name="bounds">TreeMap containing bounding boxes
		/// </param>
		/// <param name="components">TreeMap containing GraphSubset
		/// </param>
		/// <returns> ArrayList with sorted ids of subgraphs
		/// </returns>
		private java.util.ArrayList sortComponents(java.util.TreeMap bounds, java.util.TreeMap components)
		{
			java.util.ArrayList sortedIdList = new java.util.ArrayList();
			
			java.util.Iterator boundIt = bounds.keySet().iterator();
			while (boundIt.hasNext())
			{
				GraphElementId curId = (GraphElementId) boundIt.next();
				java.awt.Rectangle curBound = (java.awt.Rectangle) bounds.get(curId);
				
				int i = 0;
				for (; i < sortedIdList.size(); i++)
				{
					java.awt.Rectangle checkBound = (java.awt.Rectangle) bounds.get(sortedIdList.get(i));
					// A component is inserted before the first one lying entirely to its right, so
					// the order roughly follows x.
					if (checkBound.x > curBound.x + curBound.width)
					{
						sortedIdList.add(i, curId);
						break;
					}
				}
				if (i == sortedIdList.size())
				{
					sortedIdList.add(curId);
				}
			}
			
			java.util.ArrayList intersectIds = new java.util.ArrayList();
			java.awt.Rectangle joinRect = null;
			GraphElementId joinId = null;
			
			java.util.Iterator idsIt = sortedIdList.iterator();
			
			while (idsIt.hasNext())
			{
				GraphElementId currId = (GraphElementId) idsIt.next();
				java.awt.Rectangle curBound = (java.awt.Rectangle) bounds.get(currId);
				
				if (joinRect == null)
				{
					joinRect = curBound;
					joinId = currId;
				}
				else if (com.tormera.modules.nlayout.geometry.BoxInfo.boxesIntersect(curBound, joinRect))
				{
					com.tormera.modules.nlayout.geometry.BoxInfo.joinBoxes(joinRect, curBound, joinRect);
					
					((SGraphSubset) components.get(joinId)).merge(((SGraphSubset) components.get(currId)));
					
					bounds.put(joinId, joinRect);
					bounds.remove(currId);
					components.remove(currId);
					
					intersectIds.add(currId);
				}
				else
				{
					joinRect = curBound;
					joinId = currId;
				}
			}
			
			// Merged ids are removed afterwards because sortedIdList is being iterated while
			// merging.
			java.util.Iterator removeIt = intersectIds.iterator();
			while (removeIt.hasNext())
			{
				ListUtil.remove(sortedIdList, removeIt.next());
			}
			
			java.util.ArrayList idsResorted = new java.util.ArrayList();
			java.util.HashMap idAmountMap = new java.util.HashMap();
			
			java.util.Iterator idsIt2 = sortedIdList.iterator();
			int currAmount;
			while (idsIt2.hasNext())
			{
				GraphElementId currId = (GraphElementId) idsIt2.next();
				SGraphSubset curComp = (SGraphSubset) components.get(currId);
				
				currAmount = curComp.getEdgesAmount();
				idAmountMap.put(currId, new java.lang.Integer(currAmount));
				
				int i = 0;
				for (; i < idsResorted.size(); i++)
				{
					GraphElementId checkId = (GraphElementId) idsResorted.get(i);
					// Final order puts components with more edges first; equal counts keep their x
					// order.
					if (currAmount > ((java.lang.Integer) idAmountMap.get(checkId)).intValue())
					{
						idsResorted.add(i, currId);
						break;
					}
				}
				if (i == idsResorted.size())
				{
					idsResorted.add(currId);
				}
			}
			
			java.util.ArrayList result = idsResorted;
			
			return result;
		}
		
		
		/// <summary> Calculate the maximal offset for the vertex x coordinate value to satisfy printing with JPrintController</summary>
		/// <param name="x">Vertex x coordinate value
		/// </param>
		private int getPageXOffset(int x)
		{
			int offset;
			if (!isPrinting)
			{
				offset = 0;
			}
			else
			{
				// Coordinates are taken modulo the page size, so each page repeats the same
				// margins; e.g. page 600 and margin 50 turn x 620 into 20, giving offset 30.
				int xInPage = x % (pageSize.width);
				if (xInPage < fieldSize.width)
				{
					offset = fieldSize.width - xInPage;
				}
				else if (xInPage > pageSize.width - (fieldSize.width))
				{
					// A point inside the far margin is pushed past the page break and the next
					// page's margin.
					offset = pageSize.width - xInPage + (fieldSize.width);
				}
				else
				{
					offset = 0;
				}
			}
			return offset;
		}
		
		
		/// <summary> Calculate the maximal offset for the vertex y coordinate value to satisfy printing with JPrintController</summary>
		/// <param name="y">Vertex y coordinate value
		/// </param>
		private int getPageYOffset(int y)
		{
			int offset;
			if (!isPrinting)
			{
				offset = 0;
			}
			else
			{
				int yInPage = y % (pageSize.height);
				if (yInPage < fieldSize.height)
				{
					offset = fieldSize.height - yInPage;
				}
				else if (yInPage > pageSize.height - (fieldSize.height))
				{
					offset = pageSize.height - yInPage + (fieldSize.height);
				}
				else
				{
					offset = 0;
				}
			}
			return offset;
		}
		
		
		/// <summary> Calculates the maximal offset for the vertex x coordinate value to satisfy printing with JPrintController</summary>
		/// <param name="x1">Minimal x coordinate value
		/// </param>
		/// <param name="x2">Maximal x coordinate value
		/// </param>
		private int getPageXRangeOffset(int x1, int x2)
		{
			int offset;
			
			if (!isPrinting)
			{
				offset = 0;
			}
			else if (System.Math.Abs(x2 - x1) > pageSize.width - 2 * fieldSize.width)
			{
				offset = getPageXOffset(x1);
			}
			else
			{
				int xInPage1 = x1 % pageSize.width;
				int xInPage2 = x2 % pageSize.width;
				int pageCount1 = x1 / pageSize.width;
				int pageCount2 = x2 / pageSize.width;
				
				bool xIsOk1 = isXInPrintableArea(xInPage1);
				bool xIsOk2 = isXInPrintableArea(xInPage2);
				
				// No shift is needed when both ends are printable and on the same page.
				if (xIsOk1 && xIsOk2 && pageCount1 == pageCount2)
				{
					offset = 0;
				}
				else if (pageCount1 < pageCount2)
				{
					offset = pageSize.width + fieldSize.width - xInPage1;
				}
				else
				{
					offset = fieldSize.width - xInPage1;
				}
			}
			return offset;
		}
		
		/// <summary>
		/// Same rule as getPageXRangeOffset, applied to heights: Y_CU is the band's top and Y_1 its
		/// bottom.
		/// </summary>
		private int getPageYRangeOffset(int Y_CU, int Y_1)
		{
			int offset;
			
			if (!isPrinting)
			{
				offset = 0;
			}
			else if (System.Math.Abs(Y_1 - Y_CU) > pageSize.height - 2 * fieldSize.height)
			{
				offset = getPageYOffset(Y_CU);
			}
			else
			{
				int yInPage1 = Y_CU % pageSize.height;
				int yInPage2 = Y_1 % pageSize.height;
				int pageCount1 = Y_CU / pageSize.height;
				int pageCount2 = Y_1 / pageSize.height;
				
				bool yIsOk1 = isYInPrintableArea(yInPage1);
				bool yIsOk2 = isYInPrintableArea(yInPage2);
				
				if (yIsOk1 && yIsOk2 && pageCount1 == pageCount2)
				{
					offset = 0;
				}
				else if (pageCount1 < pageCount2)
				{
					offset = pageSize.height + fieldSize.height - yInPage1;
				}
				else
				{
					offset = fieldSize.height - yInPage1;
				}
			}
			return offset;
		}
		
		
		/// <summary> Checks if the vertex x coordinate value to satisfy printing with JPrintController</summary>
		/// <param name="x">x coordinate value within the page
		/// </param>
		private bool isXInPrintableArea(int x)
		{
			bool result;
			
			if (!isPrinting)
			{
				result = true;
			}
			else if (x < fieldSize.width || x > pageSize.width - fieldSize.width)
			{
				result = false;
			}
			else
			{
				result = true;
			}
			
			return result;
		}
		
		private bool isYInPrintableArea(int y)
		{
			bool result;
			
			if (!isPrinting)
			{
				result = true;
			}
			else if (y < fieldSize.height || y > pageSize.height - fieldSize.height)
			{
				result = false;
			}
			else
			{
				result = true;
			}
			
			return result;
		}
	}
}
