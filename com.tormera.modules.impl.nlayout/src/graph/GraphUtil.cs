namespace com.tormera.modules.impl.nlayout.graph
{
	using com.tormera.modules.nlayout.graph;
	using com.tormera.modules.nlayout.graph.edge;
	using com.tormera.modules.nlayout.graph.info;
	using com.tormera.modules.nlayout.identification;
	using com.tormera.modules.nlayout.geometry;
	using com.tormera.modules.impl.nlayout.identification;
	using System;
	
	/// <summary> This abstract class has some common operations.</summary>
	/// <version>  AllClasses-alpha, 24/07/2001 12-17-14
	/// 
	/// </version>
	public abstract class GraphUtil
	{
		
		/// <returns> id or null
		/// 
		/// </returns>
		/// <param name="graphElement"> element to extract id from; or null
		/// 
		/// </param>
		public static GraphElementId getElementId(GraphElement graphElement)
		{
			return graphElement == null?null:graphElement.getId();
		}
		
		public static GraphElementId getElementId(GraphElementInfo graphElementInfo)
		{
			return graphElementInfo == null?null:graphElementInfo.getId();
		}
		
		/// <returns> element is non-null and has id
		/// 
		/// </returns>
		/// <param name="element"> element to test
		/// 
		/// </param>
		/// <param name="id"> id of element
		/// 
		/// </param>
		public static bool elementHasId(GraphElement element, GraphElementId id)
		{
			// Both the id and the element's id are assumed to implement Comparable; the cast
			// throws otherwise.
			return (element != null) && (id != null) && (((java.lang.Comparable) id).compareTo(element.getId()) == 0);
		}

		/// <returns> graphElement != null && graphElement instance Vertex
		/// 
		/// </returns>
		/// <param name="graphElement"> element to test
		/// 
		/// </param>
		public static bool isVertex(GraphElement graphElement)
		{
			return graphElement != null && graphElement is Vertex;
		}

		/// <returns> graphElement != null && graphElement instance of Edge.
		/// 
		/// </returns>
		public static bool isEdge(GraphElement graphElement)
		{
			return graphElement != null && graphElement is Edge;
		}
		
		/// <returns> graphElement != null && instance of SimpleEdge
		/// 
		/// </returns>
		public static bool isSimpleEdge(GraphElement graphElement)
		{
			return graphElement != null && graphElement is SimpleEdge;
		}
		
		/// <returns> graphElement != null && instance of SemiEdge
		/// 
		/// </returns>
		public static bool isSemiEdge(GraphElement graphElement)
		{
			return graphElement != null && graphElement is SemiEdge;
		}

		/// <returns> may be incident to a simple edge
		/// 
		/// </returns>
		public static bool mayBeIncidentToEdge(GraphElement graphElement)
		{
			return graphElement != null && (graphElement is SimpleEdge || graphElement is Vertex);
		}
		
		/// <returns> whether contains such an element
		/// 
		/// </returns>
		/// <param name="graphEements"> array to scan
		/// 
		/// </param>
		/// <param name="elementId"> the element's identifier
		/// 
		/// </param>
		public static bool arrayContainsGraphElement(java.util.ArrayList graphEements, GraphElementId elementId)
		{
			if (graphEements == null || elementId == null)
			{
				return false;
			}

			GraphElement element;
			
			for (int i = 0; i < graphEements.size(); i++)
			{
				element = (GraphElement) graphEements.get(i);
				// Unlike elementHasId, a null entry in the list causes a NullReferenceException
				// here.
				if (((java.lang.Comparable) element.getId()).compareTo(elementId) == 0)
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary> Method getNearestCommonPredecessor</summary>
		/// <returns> first and second == null then returns null
		/// 
		/// </returns>
		/// <param name="first"> the begin of the route
		/// 
		/// </param>
		/// <param name="second"> a destination
		/// 
		/// </param>
		public static Vertex getNearestCommonPredecessor(GraphElement first, GraphElement second)
		{
			if (first == null || second == null)
			{
				return null;
			}
			
			// For every ancestor of first, from nearest outward, the whole ancestor chain of
			// second is searched; the first match is therefore the common ancestor closest to
			// first. For chains of length m and n this is up to m*n comparisons.
			for (Vertex firstPred = first.getParent(); firstPred != null; firstPred = firstPred.getParent())
			{
				GraphElementId firstPredId = firstPred.getId();
				if (firstPredId == null)
				{
					// An ancestor without an id ends the search with null instead of skipping to
					// the next ancestor.
					return null;
				}
				for (Vertex secondPred = second.getParent(); secondPred != null; secondPred = secondPred.getParent())
				{
					if (((java.lang.Comparable) firstPredId).compareTo(secondPred.getId()) == 0)
					{
						return firstPred;
					}
				}
			}
			
			return null;
		}

		/// <summary> Detects updated end of the specified edge, then performs some predefined
		/// operations.
		/// 
		/// </summary>
		/// <returns> updatedEdge and updatedEndId are non-null and updatedEdge's end(s) are
		/// updated
		/// 
		/// </returns>
		/// <param name="updatedEdge"> the edge to update
		/// 
		/// </param>
		/// <param name="updatedEndId"> the id of updated end
		/// 
		/// </param>
		public static bool callAppropriateUpdate(EdgeImpl updatedEdge, GraphElementId updatedEndId)
		{
			if (updatedEdge == null || updatedEndId == null)
			{
				return false;
			}

			bool updatedStart = updatedEdge.startsWith(updatedEndId);
			bool updatedEnd = updatedEdge.endsWith(updatedEndId);

			// When the edge starts and ends at the same element, the whole body is recomputed
			// instead of adjusting either end.
			if (updatedStart && updatedEnd)
			{
				updatedEdge.calculateDefaultBody();
			}
			else if (updatedStart)
			{
				updatedEdge.updateStart();
				updatedEdge.positionLabels();
			}
			else if (updatedEnd)
			{
				updatedEdge.updateEnd();
				updatedEdge.positionLabels();
			}

			// False when the id matches neither end; in that case nothing on the edge is changed.
			return (updatedStart || updatedEnd);
		}
		
		/// <summary> Calls callAppropriateUpdate(EdgeImpl, GraphElementId)
		/// for each element in specified collection.
		/// 
		/// </summary>
		public static void callAppropriateUpdate(java.util.ArrayList updatedEdges, GraphElementId updatedEndId)
		{
			if (updatedEdges == null || updatedEndId == null)
			{
				return ;
			}

			for (int i = 0; i < updatedEdges.size(); i++)
			{
				// Each entry must be an EdgeImpl; any other type makes the cast throw.
				callAppropriateUpdate((EdgeImpl) updatedEdges.get(i), updatedEndId);
			}
		}

		/// <summary>
		/// Returns null when both iterators are null, and a list with simple edges first, then semi
		/// edges, otherwise. Ids not found may add whatever the owner returns for them.
		/// </summary>
		public static java.util.ArrayList getEdges(GraphImpl owner, java.util.Iterator simpleEdgeIds, java.util.Iterator semiEdgesIds)
		{
			if (owner == null)
			{
				return null;
			}

			java.util.ArrayList edges = null;
			
			// add simple edges to the collection
			if (simpleEdgeIds != null)
			{
				edges = new java.util.ArrayList();
				while (simpleEdgeIds.hasNext())
				{
					edges.add(owner.getSimpleEdge((GraphElementId) simpleEdgeIds.next()));
				}
			}
			
			// add semi edges to the collection
			if (semiEdgesIds != null)
			{
				if (edges == null)
				{
					edges = new java.util.ArrayList();
				}
				while (semiEdgesIds.hasNext())
				{
					edges.add(owner.getSemiEdge((GraphElementId) semiEdgesIds.next()));
				}
			}

			return edges;
		}

		/// <summary>
		/// Each id is looked up through getEdge, so simple and semi edges may be mixed in one
		/// iterator.
		/// </summary>
		public static java.util.ArrayList getEdges(GraphImpl owner, java.util.Iterator edgeIds)
		{
			if (owner == null || edgeIds == null)
			{
				return null;
			}

			java.util.ArrayList edges = null;
			
			// add edges to the collection
			edges = new java.util.ArrayList();
			while (edgeIds.hasNext())
			{
				edges.add(owner.getEdge((GraphElementId) edgeIds.next()));
			}
				
			return edges;
		}

		/// <summary>
		/// Copies only the vertices in generativeSet, all as top-level vertices, plus the simple
		/// edges whose both ends were copied. idsMap receives native id to copy id for every copied
		/// vertex and edge.
		/// </summary>
		public static Graph separateGraphAdditive(Graph nativeGraph, java.util.List generativeSet, java.util.Map idsMap)
		{
			if (nativeGraph == null || generativeSet == null || idsMap == null)
			{
				return null;
			}

			IdGenerator generator = new LongIdGenerator();

			// create a test graph
			Graph generativeGraph = new GraphImpl(generator.getWhiteId());
			generativeGraph.setIdGenerator(generator);

			// ******************  FORM VERTICES OF GENERATIVE GRAPH  ******************
			int genSize = generativeSet.size();
			for (int i = 0; i < genSize; i++)
			{
				GraphElement vertexGE = (GraphElement) generativeSet.get(i);
				if (vertexGE == null)
					continue;
				
				// Every non-null entry must be a Vertex; another element type makes the cast
				// throw.
				Vertex nativeVertex = (Vertex) vertexGE;
				
				Vertex generativeVertex = new VertexImpl(generator.getWhiteId());
				generativeVertex.scan(nativeVertex);
				generativeGraph.addVertex(generativeVertex);
				// Edge ends are resolved through this map below, so it must be filled before the
				// edge loop.
				idsMap.put(vertexGE.getId(), generativeVertex.getId());
			}
			
			// ******************  form semi edges of generative graph  *********************
			
// Because a semi edge is an element without body and graph, therefore we don't
// need to care on it. A semi edge has got no sence without graph end nodes points to.
			
			// ********************  form simple Edges of generative graph  *******************
			java.util.Iterator edgesIterator = nativeGraph.simpleEdges();
			
			while (edgesIterator.hasNext())
			{
				SimpleEdge nativeEdge = (SimpleEdge) edgesIterator.next();
				
				GraphElementId genStartEndId = (GraphElementId) idsMap.get(nativeEdge.getStart().getId());
				if (genStartEndId == null)
				{
					// An edge with an uncopied end is skipped and gets no idsMap entry.
					continue;
				}
				GraphElementId genEndEndId = (GraphElementId) idsMap.get(nativeEdge.getEnd().getId());
				if (genEndEndId == null)
				{
					continue;
				}

				SimpleEdgeBody body = nativeEdge.getBody();
				
				SimpleEdge generativeEdge = new SimpleEdgeImpl(generator.getWhiteId(), generativeGraph.getVertex(genStartEndId), generativeGraph.getVertex(genEndEndId), (body != null) ? body.getStructureCopy() : null);
				generativeGraph.addSimpleEdge(generativeEdge);
				idsMap.put(nativeEdge.getId(), generativeEdge.getId());
			}
			
			return generativeGraph;
		}

		/// <summary>
		/// Copies everything not excluded, keeping parent links. excludedSet is extended in place
		/// with the ids of vertices under excluded parents and of edges between two excluded ends.
		/// </summary>
		public static Graph separateGraphSubtractive(Graph nativeGraph, java.util.List excludedSet, java.util.Map idsMap)
		{
			if (nativeGraph == null || idsMap == null)
			{
				return null;
			}

			IdGenerator generator = new LongIdGenerator();

			// create a test graph
			Graph generativeGraph = new GraphImpl(generator.getWhiteId());
			generativeGraph.setIdGenerator(generator);
			// The graph id is mapped first so vertices whose parent is the native graph can find
			// the new graph as their parent.
			idsMap.put(nativeGraph.getId(), generativeGraph.getId());
			
			// ******************  FORM VERTICES OF generative GRAPH  ******************
			java.util.Iterator vertexIt = nativeGraph.vertices();
			java.util.ArrayList deferredVertices = new java.util.ArrayList();
			while (vertexIt.hasNext())
			{
				buildVertex((Vertex) vertexIt.next(), generativeGraph, excludedSet, idsMap, deferredVertices);
			}
			
			// Vertices whose parent is not yet copied are retried until the deferred list drains;
			// if a parent can never be built, this loop does not end.
			while (deferredVertices.size() != 0)
			{
				for (int n = 0; n < deferredVertices.size(); n++)
				{
					Vertex currV = (Vertex) deferredVertices.get(n);
					buildVertex(currV, generativeGraph, excludedSet, idsMap, deferredVertices);
				}
			}
			
			// ********************  form simple Edges of generative graph  *******************
			java.util.Iterator edgesIterator = nativeGraph.simpleEdges();
			
			while (edgesIterator.hasNext())
			{
				Edge nativeEdge = (Edge) edgesIterator.next();
				GraphElementId startId = nativeEdge.getStart().getId();
				GraphElementId endId = nativeEdge.getEnd().getId();

				// An edge between two excluded ends is added to excludedSet as well as skipped.
				if (ListUtil.contains(excludedSet, startId) && ListUtil.contains(excludedSet, endId))
				{
					ListUtil.add(excludedSet, nativeEdge.getId());
					continue;
				}
				
				if (ListUtil.contains(excludedSet, nativeEdge.getId()) || ListUtil.contains(excludedSet, startId) || ListUtil.contains(excludedSet, endId))
				{
					continue;
				}
				
				// Unlike the additive copy, the edge body is not copied; the edge gets a default
				// body.
				SimpleEdge generativeEdge = new SimpleEdgeImpl(generator.getWhiteId(), generativeGraph.getVertex((GraphElementId) idsMap.get(startId)), generativeGraph.getVertex((GraphElementId) idsMap.get(endId)));
				generativeGraph.addSimpleEdge(generativeEdge);
				idsMap.put(nativeEdge.getId(), generativeEdge.getId());
			}
			
			return generativeGraph;
		}

		private static void buildVertex(Vertex vertex, Graph generativeGraph, java.util.List excludedSet, java.util.Map idsMap, java.util.ArrayList deffered)
		{
			// ******************  FORM VERTICES OF generative GRAPH  ******************

			// test whether vertex is excelible
			if (ListUtil.contains(excludedSet, vertex.getId()))
			{
				return ;
			}

			// test whether vertex's parent is excelible
			GraphElementId nativeParentId = vertex.getParent().getId();

			// Exclusion spreads downward: a child of an excluded vertex is excluded too, so its
			// own children are excluded when they are visited later.
			if (ListUtil.contains(excludedSet, nativeParentId))
			{
				ListUtil.add(excludedSet, vertex.getId());
				ListUtil.remove(deffered, vertex);
				return ;
			}

			// if vertex is locatable in the generative graph then add it
			GraphElementId genParentId = (GraphElementId) idsMap.get(nativeParentId);
			// A null result means the parent is not copied yet, not that it is missing, so the
			// vertex is deferred for a later pass.
			Vertex genParent = generativeGraph.getVertex(genParentId);
			if (genParent == null)
			{
				if (!deffered.contains(vertex))
				{
					deffered.add(vertex);
				}
				return ;
			}

			// Ids come from the target graph's generator so they do not clash with ids already
			// used there.
			Vertex generativeVertex = new VertexImpl(generativeGraph.getIdGenerator().getWhiteId());
			generativeVertex.scan(vertex);
			generativeVertex.setParent(genParent);

			generativeGraph.addVertex(generativeVertex);
				
			// remeber the vertex ids and shapes relation
			idsMap.put(vertex.getId(), generativeVertex.getId());

			// remove built vertex from deffered
			ListUtil.remove(deffered, vertex);
		}
		
		/// <param name="elementsToMove">  an iterator over graph elements to translate
		/// 
		/// </param>
		/// <param name="moveVector"> the translation vector
		/// 
		/// </param>
		public static void applyParallelTranslation(java.util.Iterator elementsToMove, java.awt.Point moveVector)
		{
			if (elementsToMove == null || moveVector == null)
			{
				return ;
			}

			while (elementsToMove.hasNext())
			{
				GraphElement currElement = (GraphElement) elementsToMove.next();
				currElement.applyParallelTranslation(moveVector);
			}
			
			return ;
		}
		
		/// <summary> Wraps clone() in the Object class.
		/// 
		/// </summary>
		/// <returns> a clone of the object
		/// 
		/// </returns>
		public new virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		/// <returns> a string representation of the object
		/// 
		/// </returns>
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
