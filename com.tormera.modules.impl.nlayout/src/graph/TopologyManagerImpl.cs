/*
 * Splits a graph into connected components and builds spanning forests and trees over it, all by
 * recursive depth-first search. Each search works against a HashMap that keys every vertex id of
 * the graph to Boolean FALSE and flips an id to TRUE when it is reached. The component and forest
 * methods repeatedly scan that map for an id still FALSE and start a new search there, until none
 * is left. The component methods return what was reached as a GraphSubsetImpl, as lists of ids, or
 * only as the starting ids. The tree methods put the start vertex into a TreeImpl and add a copy
 * of each later vertex under the vertex it was reached from. The hierarchical forest picks each
 * start vertex by its count of incoming or outgoing simple edges, and follows hierarchical edges
 * before the others.
 */
namespace com.tormera.modules.impl.nlayout.graph
{
	
	
	public class TopologyManagerImpl
		: com.tormera.modules.nlayout.graph.TopologyManager
	{
		public TopologyManagerImpl()
		{
		}
		
		/// <summary>
		/// Returns null for a null graph, otherwise one GraphSubsetImpl per connected component.
		/// Each findUncheckedVertexId call rescans the map from its first key, so a graph of n
		/// isolated vertices makes n scans of up to n keys each.
		/// </summary>
		public virtual java.util.ArrayList getConnectedComponents(com.tormera.modules.nlayout.graph.Graph graph)
		{
			java.util.ArrayList components;
			java.util.HashMap visited;
			java.util.Iterator ids;
			com.tormera.modules.nlayout.identification.GraphElementId startId;
			com.tormera.modules.nlayout.graph.GraphSubset component;
			java.util.ArrayList result;
			if (graph == null)
			{
				result = null;
			}
			else
			{
				components = new java.util.ArrayList();
				// Every vertex id must be a key before any search starts, because the searches
				// unbox visited.get(id) for each id they reach and expect a Boolean there.
				visited = new java.util.HashMap();
				ids = graph.verticesIds();
				while (ids.hasNext())
				{
					visited.put(ids.next(), java.lang.Boolean.FALSE);
				}
				startId = findUncheckedVertexId(visited);
				while (startId != null)
				{
					component = new GraphSubsetImpl();
					// collectComponent marks ids TRUE as it goes, so the next
					// findUncheckedVertexId call returns a vertex from a different component, or
					// null.
					collectComponent(graph, startId, visited, component);
					components.@add(component);
					startId = findUncheckedVertexId(visited);
				}
				result = components;
			}
			return result;
		}
		
		/// <summary>
		/// Uses the same loop as getConnectedComponents, but each component becomes a list of
		/// vertex ids in the order the search first reaches them.
		/// </summary>
		public virtual java.util.ArrayList getConnectedComponentsVertexContents(com.tormera.modules.nlayout.graph.Graph graph)
		{
			java.util.ArrayList components = new java.util.ArrayList();
			java.util.HashMap visited = new java.util.HashMap();
			java.util.Iterator ids = graph.verticesIds();
			while (ids.hasNext())
			{
				visited.put(ids.next(), java.lang.Boolean.FALSE);
			}
			com.tormera.modules.nlayout.identification.GraphElementId startId = findUncheckedVertexId(visited);
			java.util.ArrayList component;
			while (startId != null)
			{
				component = new java.util.ArrayList();
				collectComponentVertexIds(graph, startId, visited, component);
				components.@add(component);
				startId = findUncheckedVertexId(visited);
			}
			return components;
		}
		
		/// <summary>
		/// Returns only the first id found for each component, and markComponent flips the rest of
		/// that component so later scans skip it. Example: for an edge A–B and a lone vertex C, the
		/// result holds one id of {A, B} and C.
		/// </summary>
		public virtual java.util.ArrayList getConnectedComponentsRoots(com.tormera.modules.nlayout.graph.Graph graph)
		{
			java.util.ArrayList roots = new java.util.ArrayList();
			java.util.HashMap visited = new java.util.HashMap();
			java.util.Iterator ids = graph.verticesIds();
			while (ids.hasNext())
			{
				visited.put(ids.next(), java.lang.Boolean.FALSE);
			}
			com.tormera.modules.nlayout.identification.GraphElementId startId = findUncheckedVertexId(visited);
			while (startId != null)
			{
				roots.@add(startId);
				markComponent(graph, startId, visited);
				startId = findUncheckedVertexId(visited);
			}
			return roots;
		}
		
		/// <summary>Does a depth-first search as the main step in determining a connected
		/// component.</summary>
		private void markComponent(com.tormera.modules.nlayout.graph.Graph graph, com.tormera.modules.nlayout.identification.GraphElementId vertexId, java.util.HashMap visited)
		{
			// This TRUE check ends the recursion on cycles. In a triangle A–B–C, the search from A
			// reaches C through B and then meets A again, already marked.
			if (((java.lang.Boolean) visited.@get(vertexId)).booleanValue())
			{
				return;
			}
			visited.put(vertexId, java.lang.Boolean.TRUE);
			java.util.ArrayList neighbours = graph.getIncidentVertices(vertexId);
			for (int i = 0; i < neighbours.size(); i++)
			{
				markComponent(graph, ((com.tormera.modules.nlayout.graph.Vertex) neighbours.@get(i)).getId(), visited);
			}
		}
		
		private void collectComponentVertexIds(com.tormera.modules.nlayout.graph.Graph graph, com.tormera.modules.nlayout.identification.GraphElementId vertexId, java.util.HashMap visited, java.util.ArrayList component)
		{
			if (((java.lang.Boolean) visited.@get(vertexId)).booleanValue())
			{
				return;
			}
			visited.put(vertexId, java.lang.Boolean.TRUE);
			java.util.ArrayList neighbours = graph.getIncidentVertices(vertexId);
			// The id is appended only when it is first marked, so the list holds no duplicates and
			// follows preorder.
			component.@add(vertexId);
			for (int i = 0; i < neighbours.size(); i++)
			{
				collectComponentVertexIds(graph, ((com.tormera.modules.nlayout.graph.Vertex) neighbours.@get(i)).getId(), visited, component);
			}
		}
		
		private void collectComponent(com.tormera.modules.nlayout.graph.Graph graph, com.tormera.modules.nlayout.identification.GraphElementId vertexId, java.util.HashMap visited, com.tormera.modules.nlayout.graph.GraphSubset component)
		{
			if (((java.lang.Boolean) visited.@get(vertexId)).booleanValue())
			{
				return;
			}
			visited.put(vertexId, java.lang.Boolean.TRUE);
			java.util.ArrayList neighbours = graph.getIncidentVertices(vertexId);
			// The vertex is added once, but addAllTo gets every incident simple edge of each
			// vertex. An edge joining two vertices of the component is therefore passed twice,
			// once from each end.
			component.addTo((com.tormera.modules.nlayout.graph.GraphElement) graph.getVertex(vertexId), (sbyte) 1);
			component.addAllTo(graph.getIncidentSimpleEdges(vertexId), (sbyte) 2);
			for (int i = 0; i < neighbours.size(); i++)
			{
				collectComponent(graph, ((com.tormera.modules.nlayout.graph.Vertex) neighbours.@get(i)).getId(), visited, component);
			}
		}
		
		/// <summary>Helping method to get at least one unchecked vertex in the map.</summary>
		private com.tormera.modules.nlayout.identification.GraphElementId findUncheckedVertexId(java.util.HashMap visited)
		{
			// Returns the first FALSE entry in HashMap iteration order, so the graph's own vertex
			// order does not decide which vertex starts a component. Returns null once every
			// vertex is visited.
			java.util.Iterator keys = visited.keySet().iterator();
			com.tormera.modules.nlayout.identification.GraphElementId id;
			while (keys.hasNext())
			{
				id = (com.tormera.modules.nlayout.identification.GraphElementId) keys.next();
				if (!((java.lang.Boolean) visited.@get(id)).booleanValue())
				{
					return id;
				}
			}
			return null;
		}
		
		public virtual com.tormera.modules.nlayout.graph.Forest getSpanningTopologyForest(com.tormera.modules.nlayout.graph.Graph graph)
		{
			com.tormera.modules.nlayout.graph.Forest forest = new ForestImpl();
			// A graph with no vertices yields an empty forest without building the map.
			long verticesAmount = graph.getVerticesAmount();
			java.util.HashMap visited;
			com.tormera.modules.nlayout.identification.GraphElementId rootId;
			com.tormera.modules.nlayout.graph.Vertex root;
			com.tormera.modules.nlayout.graph.Tree tree;
			if (verticesAmount == 0L)
			{
				return forest;
			}
			visited = createVisitedMap(graph);
			rootId = findUncheckedKey(visited);
			while (rootId != null)
			{
				// The root is the graph's own vertex object, not a copy, while buildSpanningTree
				// adds copies for every other node.
				root = graph.getVertex(rootId);
				tree = new TreeImpl((com.tormera.modules.nlayout.identification.GraphElementId) null, root);
				// buildSpanningTree marks only the neighbours it adds, so the root must be marked
				// here. Otherwise an edge leading back to it would add it again as a child.
				visited.put(root.getId(), java.lang.Boolean.TRUE);
				buildSpanningTree(graph, root, visited, tree);
				forest.addTree(tree);
				rootId = findUncheckedKey(visited);
			}
			return forest;
		}
		
		/// <summary>
		/// Same scan as findUncheckedVertexId; the key is cast only once an unvisited one is found.
		/// </summary>
		private com.tormera.modules.nlayout.identification.GraphElementId findUncheckedKey(java.util.HashMap visited)
		{
			java.util.Iterator keys = visited.keySet().iterator();
			object key;
			while (keys.hasNext())
			{
				key = keys.next();
				if (!((java.lang.Boolean) visited.@get(key)).booleanValue())
				{
					return (com.tormera.modules.nlayout.identification.GraphElementId) key;
				}
			}
			return null;
		}
		
		/// <summary>Does a depth-first search as the main step in building a
		/// spanning forest of graph. On each step vertex will be inserted
		/// in hash map.</summary>
		private void buildSpanningTree(com.tormera.modules.nlayout.graph.Graph graph, com.tormera.modules.nlayout.graph.Vertex vertex, java.util.HashMap visited, com.tormera.modules.nlayout.graph.Tree tree)
		{
			// Walks the incident simple edges in list order, attaching each endpoint not yet
			// visited as a child of vertex and descending into it before trying the next edge.
			// Example: for a path A–B–C with a chord A–C, if A–B comes before A–C in A's list, the
			// tree is the chain A, B, C rather than C directly under A.
			java.util.ArrayList edges = graph.getIncidentSimpleEdges(vertex.getId());
			for (int i = 0; i < edges.size(); i++)
			{
				com.tormera.modules.nlayout.graph.SimpleEdge edge = (com.tormera.modules.nlayout.graph.SimpleEdge) edges.@get(i);
				if (edge == null)
				{
					continue;
				}
				com.tormera.modules.nlayout.graph.Vertex neighbour = (com.tormera.modules.nlayout.graph.Vertex) edge.getAnotherEndPoint(vertex.getId());
				if (((java.lang.Boolean) visited.@get(neighbour.getId())).booleanValue())
				{
					continue;
				}
				// The copy carries id, position, size and data. The parent given to tree.addNode
				// is the graph vertex, but TreeImpl.addNode uses only its id, which matches the
				// copy already in the tree.
				com.tormera.modules.nlayout.graph.Vertex copy = new VertexImpl(neighbour.getId());
				copy.setPosition(neighbour.getX(), neighbour.getY());
				copy.setSize(neighbour.getWidth(), neighbour.getHeight());
				copy.setData(neighbour.getData());
				tree.addNode(copy, vertex, (com.tormera.modules.nlayout.graph.SimpleEdge) edge.getCopy());
				// Marking before recursing keeps any other edge into this neighbour, including one
				// met deeper in the recursion, from adding it a second time.
				visited.put(neighbour.getId(), java.lang.Boolean.TRUE);
				// Recursion continues on the original graph vertex, so its incident edges are read
				// from graph and not from the copy.
				buildSpanningTree(graph, neighbour, visited, tree);
			}
		}
		
		public virtual com.tormera.modules.nlayout.graph.Tree getSpanningTree(com.tormera.modules.nlayout.graph.Graph graph, com.tormera.modules.nlayout.identification.GraphElementId rootId)
		{
			com.tormera.modules.nlayout.graph.Vertex root = graph.getVertex(rootId);
			com.tormera.modules.nlayout.graph.Tree tree;
			java.util.HashMap visited;
			java.util.Iterator ids;
			// An id with no vertex in graph gives null and no tree.
			if (root == null)
			{
				return null;
			}
			tree = new TreeImpl((com.tormera.modules.nlayout.identification.GraphElementId) null, root);
			visited = new java.util.HashMap();
			ids = graph.verticesIds();
			while (ids.hasNext())
			{
				visited.put(graph.getVertex((com.tormera.modules.nlayout.identification.GraphElementId) ids.next()).getId(), java.lang.Boolean.FALSE);
			}
			// Only vertices reachable from rootId end up in the tree; the rest stay FALSE and are
			// left out.
			visited.put(rootId, java.lang.Boolean.TRUE);
			buildSpanningTree(graph, root, visited, tree);
			return tree;
		}
		
		private java.util.HashMap createVisitedMap(com.tormera.modules.nlayout.graph.Graph graph)
		{
			java.util.HashMap visited = new java.util.HashMap();
			java.util.Iterator ids = graph.verticesIds();
			while (ids.hasNext())
			{
				visited.put(graph.getVertex((com.tormera.modules.nlayout.identification.GraphElementId) ids.next()).getId(), java.lang.Boolean.FALSE);
			}
			return visited;
		}
		
		public virtual com.tormera.modules.nlayout.graph.Forest getSpanningHierarchicalForest(com.tormera.modules.nlayout.graph.Graph graph, bool inverseHierarchy)
		{
			com.tormera.modules.nlayout.graph.Forest forest = new ForestImpl();
			java.util.HashMap visited, edgeCounts;
			com.tormera.modules.nlayout.graph.Tree tree;
			com.tormera.modules.nlayout.graph.Vertex root;
			if (graph.isEmpty())
			{
				return forest;
			}
			visited = createVisitedMap(graph);
			// Holds each vertex's edge count once it is computed, so later root searches reuse it
			// instead of querying graph again.
			edgeCounts = new java.util.HashMap();
			root = findHierarchyRoot(graph, visited, edgeCounts, inverseHierarchy);
			while (root != null)
			{
				tree = new TreeImpl((com.tormera.modules.nlayout.identification.GraphElementId) null, root);
				visited.put(root.getId(), java.lang.Boolean.TRUE);
				buildHierarchicalTree(graph, root, tree, visited, inverseHierarchy);
				forest.addTree(tree);
				root = findHierarchyRoot(graph, visited, edgeCounts, inverseHierarchy);
			}
			return forest;
		}
		
		private com.tormera.modules.nlayout.graph.Vertex findHierarchyRoot(com.tormera.modules.nlayout.graph.Graph graph, java.util.HashMap visited, java.util.HashMap edgeCounts, bool inverseHierarchy)
		{
			java.util.Iterator keys = visited.keySet().iterator();
			com.tormera.modules.nlayout.identification.GraphElementId bestId = null;
			// Starting at int.MinValue lets any unvisited vertex win, even one with zero edges, so
			// null comes back only when every vertex is visited.
			int bestCount = int.MinValue;
			com.tormera.modules.nlayout.identification.GraphElementId id;
			object count;
			int countValue;
			while (keys.hasNext())
			{
				id = (com.tormera.modules.nlayout.identification.GraphElementId) keys.next();
				if (((java.lang.Boolean) visited.@get(id)).booleanValue())
				{
					continue;
				}
				// The count covers all simple edges of the vertex in the whole graph, including
				// edges to vertices already placed in earlier trees.
				count = edgeCounts.@get(id);
				if (count == null)
				{
					if (inverseHierarchy)
					{
						count = new java.lang.Integer(graph.getOutgoingSimpleEdges(id).size());
					}
					else
					{
						count = new java.lang.Integer(graph.getIncomingSimpleEdges(id).size());
					}
					edgeCounts.put(id, count);
				}
				countValue = ((java.lang.Integer) count).intValue();
				// The strict comparison keeps the first vertex met in iteration order on a tie.
				// Example: counts A=3, B=1, C=3, met in that order, choose A.
				if (countValue > bestCount)
				{
					bestCount = countValue;
					bestId = id;
				}
			}
			if (bestId == null)
			{
				return null;
			}
			return graph.getVertex(bestId);
		}
		
		private void buildHierarchicalTree(com.tormera.modules.nlayout.graph.Graph graph, com.tormera.modules.nlayout.graph.Vertex vertex, com.tormera.modules.nlayout.graph.Tree tree, java.util.HashMap visited, bool inverseHierarchy)
		{
			com.tormera.modules.nlayout.identification.GraphElementId vertexId = vertex.getId();
			java.util.ArrayList edges = graph.getIncidentSimpleEdges(vertexId);
			com.tormera.modules.nlayout.graph.SimpleEdge edge;
			com.tormera.modules.nlayout.graph.Vertex neighbour, copy;
			java.util.ArrayList otherEdges = null;
			for (int i = 0; i < edges.size(); i++)
			{
				edge = (com.tormera.modules.nlayout.graph.SimpleEdge) edges.@get(i);
				if (edge == null)
				{
					continue;
				}
				// Hierarchical edges are followed at once, so their whole subtrees are built
				// before any non-hierarchical edge of this vertex is tried. Other edges are only
				// collected here.
				if (edge.isHierarchical())
				{
					neighbour = (com.tormera.modules.nlayout.graph.Vertex) edge.getAnotherEndPoint(vertex.getId());
					if (((java.lang.Boolean) visited.@get(neighbour.getId())).booleanValue())
					{
						continue;
					}
					copy = new VertexImpl(neighbour.getId());
					copy.setPosition(neighbour.getX(), neighbour.getY());
					copy.setSize(neighbour.getWidth(), neighbour.getHeight());
					copy.setData(neighbour.getData());
					tree.addNode(copy, vertex, (com.tormera.modules.nlayout.graph.SimpleEdge) edge.getCopy());
					visited.put(neighbour.getId(), java.lang.Boolean.TRUE);
					buildHierarchicalTree(graph, neighbour, tree, visited, inverseHierarchy);
				}
				else
				{
					if (otherEdges == null)
					{
						otherEdges = new java.util.ArrayList();
					}
					otherEdges.@add(edge);
				}
			}
			// In this second pass, a non-hierarchical edge attaches a neighbour only if no earlier
			// branch, including those deeper in the hierarchical subtrees, has already claimed it.
			if (otherEdges != null)
			{
				for (int i = 0; i < otherEdges.size(); i++)
				{
					edge = (com.tormera.modules.nlayout.graph.SimpleEdge) otherEdges.@get(i);
					if (edge == null)
					{
						continue;
					}
					neighbour = (com.tormera.modules.nlayout.graph.Vertex) edge.getAnotherEndPoint(vertex.getId());
					if (((java.lang.Boolean) visited.@get(neighbour.getId())).booleanValue())
					{
						continue;
					}
					copy = new VertexImpl(neighbour.getId());
					copy.setPosition(neighbour.getX(), neighbour.getY());
					copy.setSize(neighbour.getWidth(), neighbour.getHeight());
					copy.setData(neighbour.getData());
					tree.addNode(copy, vertex, (com.tormera.modules.nlayout.graph.SimpleEdge) edge.getCopy());
					visited.put(neighbour.getId(), java.lang.Boolean.TRUE);
					buildHierarchicalTree(graph, neighbour, tree, visited, inverseHierarchy);
				}
			}
		}
	}
}
