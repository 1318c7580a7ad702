namespace com.tormera.modules.impl.nlayout.graph.structure.impl.pithy
{
	using System;
	using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
	using Vertex = com.tormera.modules.nlayout.graph.Vertex;
	using SimpleEdge = com.tormera.modules.nlayout.graph.SimpleEdge;
	using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
	using SemiEdge = com.tormera.modules.nlayout.graph.SemiEdge;
	using Edge = com.tormera.modules.nlayout.graph.Edge;
	using CollectionUtil = com.tormera.modules.impl.nlayout.util.operation.CollectionUtil;
	/// <summary> PithyStructure is an implementation of GraphStructure.
	/// It keeps vertices and edges and maintains adjacency relations</summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/structure/GraphStructure;")]
	public class PithyStructure:com.tormera.modules.nlayout.graph.structure.GraphStructure
	{
		/// <summary>
		/// Edges are keyed by their id; adding an edge with an id already present replaces the
		/// stored edge without undoing the adjacency recorded for the earlier one.
		/// </summary>
		private java.util.HashMap edgesMap;
		/// <summary>
		/// Maps a vertex id to its PithyVertex wrapper, which holds the adjacency lists; a Vertex
		/// itself is never stored here directly.
		/// </summary>
		private java.util.HashMap verticesMap;
		
		/// <summary> Constructs a graph structure.</summary>
		public PithyStructure()
		{
			edgesMap = new java.util.HashMap();
			verticesMap = new java.util.HashMap();
		}
		/// <summary> Adds a vertex to this structure.
		/// 
		/// </summary>
		/// <param name="vertex"> "
		/// +"The vertex to be added.</param>
		/// <returns> boolean
		/// returns true if the vertex has been added
		/// returns false if the vertex has not been added (e.g. it is null)
		/// </returns>
		public virtual bool  addVertex(Vertex vertex)
		{
			PithyStructure enclosing_instance = this;
			// already exists
			GraphElementId vertexId = GraphUtil.getElementId(vertex);
			// A vertex without an id cannot be keyed, so it is refused before anything is stored.
			if (vertexId == null)
			{
				return false;
			}
			
			PithyVertex pv = enclosing_instance.privateGetVertex(vertexId);
			// Adding a vertex whose id is already present keeps the existing wrapper and its
			// adjacency lists, so a re-add does not lose edges.
			if (pv == null)
			{
				pv = new PithyVertex(vertex);
				verticesMap.put(vertexId, pv);
			}
			
			// check if it is a node in a hierarchical structure
			// and the parent vertex is already in the structure
			GraphElementId pvertexId = GraphUtil.getElementId(((GraphElement) vertex.getParent()));
			// The child is registered only if the parent is already in the structure; a parent
			// added later does not pick up children added before it.
			PithyVertex pPv = enclosing_instance.privateGetVertex(pvertexId);
			if (pPv != null)
			{
				//is in the structure;
				pPv.addChild(vertex);
			}
			
			return true;
		}
		/// <summary> Adds a  simple edge, one having exactly one start and one end.
		/// 
		/// </summary>
		/// <param name="edge"> "
		/// +"The edge to be added.
		/// Should not be null.
		/// If there is no id, the edge will not be added.</param>
		/// <returns> boolean
		/// returns true if the edge has been added
		/// returns false if the edge has not been added (e.g. it is null, no id)
		/// </returns>
		public virtual bool  addEdge(SimpleEdge edge)
		{
			PithyStructure enclosing_instance = this;
			// Only the edge and its id are checked; a null start or end vertex makes the lookups
			// below throw.
			if (edge == null || edge.getId() == null)
			{
				return false;
			}
			
			// save edge
			edgesMap.put(edge.getId(), edge);
			
			// get vertices
			PithyVertex v1 = enclosing_instance.privateGetVertex(edge.getStartVertex().getId());
			PithyVertex v2 = enclosing_instance.privateGetVertex(edge.getEndVertex().getId());
			
			// if a vertex is not in the structure, add it
			if (v1 == null)
			{
				// Endpoints missing from the structure are added on the fly, so an edge never
				// refers to a vertex absent from verticesMap, unless the endpoint has no id and
				// addVertex refuses it.
				this.addVertex(edge.getStartVertex());
				// get it again
				v1 = enclosing_instance.privateGetVertex(edge.getStartVertex().getId());
			}
			if (v2 == null)
			{
				this.addVertex(edge.getEndVertex());
				// get it again
				v2 = enclosing_instance.privateGetVertex(edge.getEndVertex().getId());
			}
			
			// add incident edges, take into account direction
			if (edge.getDirection())
			{
				// forward
				v1.addOutgoingEdge(edge);
				v2.addIncomingEdge(edge);
			}
			else
			{
				// backward
				v1.addIncomingEdge(edge);
				v2.addOutgoingEdge(edge);
			}
			
			// add incident vertices
			v1.addIncidentVertex(v2);
			// Both ends record each other, so a self-loop adds the vertex to its own incident list
			// once; deleteStar skips that entry when cleaning up.
			v2.addIncidentVertex(v1);
			return true;
		}
		/// <summary> </summary>
		/// <param name="id"> "
		/// +"PithyStructure's id of the vertex.</param>
		/// <returns> the Pithyvertex if such a vertex is in PithyStructure.
		/// </returns>
		private PithyVertex privateGetVertex(GraphElementId id)
		{
			return (PithyVertex) verticesMap.get(id);
		}
		/// <summary> Gets a vertex by an id.</summary>
		/// <param name="id"> "
		/// +"The key to find the vertex.</param>
		/// <returns> Vertex the vertex which is associated with the key
		/// (null if there is no key)
		/// </returns>
		public virtual Vertex getVertex(GraphElementId id)
		{
			PithyStructure enclosing_instance = this;
			if (id == null)
			{
				return null;
			}
			
			PithyVertex pv = enclosing_instance.privateGetVertex(id);
			return (pv != null)?pv.getVertex():null;
		}
		/// <summary> Gets any Vertex.</summary>
		/// <returns> Vertex the vertex
		/// </returns>
		public virtual Vertex getVertex()
		{
			if (isEmpty())
			{
				return null;
			}
			else
			{
				// Returns whichever vertex the hash map iterates first, so the choice is arbitrary
				// and may change as the map changes.
				return getVertex((GraphElementId) verticesMap.keySet().iterator().next());
			}
		}
		/// <summary> Gets an edge by an id.</summary>
		/// <param name="id"> "
		/// +"The key to find the edge.</param>
		/// <returns> Edge the edge which is associated with the key
		/// (null if there is no key)
		/// </returns>
		public virtual SimpleEdge getEdge(GraphElementId id)
		{
			if (id == null)
			{
				return null;
			}
			
			return (SimpleEdge) edgesMap.get(id);
		}
		/// <summary> Gets all incident edges of a vertex.
		/// 
		/// </summary>
		/// <param name="vertexId"> The id of the vertex the edges are incident to
		/// Should not be null.</param>
		/// <returns> the list of incident edges
		/// </returns>
		public virtual java.util.ArrayList getIncidentEdges(GraphElementId vertexId)
		{
			PithyStructure enclosing_instance = this;
			if (vertexId == null)
			{
				return CollectionUtil.EMPTY_LIST;
			}
			
			PithyVertex vertex = enclosing_instance.privateGetVertex(vertexId);
			return vertex != null?vertex.getIncidentEdges():CollectionUtil.EMPTY_LIST;
		}
		/// <summary> Gets all incoming edges of a vertex.
		/// 
		/// </summary>
		/// <param name="vertexId"> The id of the vertex the edges are incident to
		/// Should not be null.</param>
		/// <returns> the list of incoming edges
		/// </returns>
		public virtual java.util.ArrayList getIncomingEdges(GraphElementId vertexId)
		{
			PithyStructure enclosing_instance = this;
			if (vertexId == null)
			{
				return CollectionUtil.EMPTY_LIST;
			}
			
			PithyVertex vertex = enclosing_instance.privateGetVertex(vertexId);
			return vertex != null?vertex.getIncomingEdges():CollectionUtil.EMPTY_LIST;
		}
		/// <summary> Gets all outgoing edges of a vertex.
		/// 
		/// </summary>
		/// <param name="vertexId"> The id of the vertex the edges are incident to
		/// Should not be null.</param>
		/// <returns> the list of outgoing edges
		/// </returns>
		public virtual java.util.ArrayList getOutgoingEdges(GraphElementId vertexId)
		{
			PithyStructure enclosing_instance = this;
			if (vertexId == null)
			{
				return CollectionUtil.EMPTY_LIST;
			}
			
			PithyVertex vertex = enclosing_instance.privateGetVertex(vertexId);
			return vertex != null?vertex.getOutgoingEdges():CollectionUtil.EMPTY_LIST;
		}
		
		
		/// <summary> Gets children of a vertex.
		/// 
		/// </summary>
		/// <param name="vertexId"> The id of the vertex children we are looking for
		/// Should not be null.</param>
		/// <returns> the list of children
		/// </returns>
		public virtual java.util.ArrayList getChildren(GraphElementId vertexId)
		{
			PithyStructure enclosing_instance = this;
			if (vertexId == null)
			{
				return CollectionUtil.EMPTY_LIST;
			}
			
			PithyVertex vertex = enclosing_instance.privateGetVertex(vertexId);
			return vertex != null?vertex.getChildren():CollectionUtil.EMPTY_LIST;
		}
		
		
		/// <summary> Gets all vertices incident with a vertex.
		/// 
		/// </summary>
		/// <param name="vertexId"> The vertex we are looking incident vertices for
		/// Should not be null.</param>
		/// <returns> the list of incident vertices
		/// </returns>
		public virtual java.util.ArrayList getIncidentVertices(GraphElementId vertexId)
		{
			PithyStructure enclosing_instance = this;
			if (vertexId == null)
			{
				return CollectionUtil.EMPTY_LIST;
			}
			PithyVertex vertex = enclosing_instance.privateGetVertex(vertexId);
			
			if (vertex != null)
			{
				// The wrappers are unwrapped into a new list, so callers see Vertex objects and
				// changing the result does not touch the structure.
				java.util.ArrayList pithyIncidentVertices = vertex.getIncidentVertices();
				
				if (pithyIncidentVertices == null)
				{
					return CollectionUtil.EMPTY_LIST;
				}
				else
				{
					java.util.ArrayList incidentVertices = new java.util.ArrayList();
					java.util.Iterator it = pithyIncidentVertices.iterator();
					while (it.hasNext())
					{
						incidentVertices.add(((PithyVertex) it.next()).getVertex());
					}
					return incidentVertices;
				}
			}
			else
			{
				return CollectionUtil.EMPTY_LIST;
			}
		}
		/// <summary> Deletes a vertex and all edges incident with it from the structure.
		/// 
		/// </summary>
		/// <param name="vertexId"> The id of the vertex to be deleted.</param>
		/// <returns> true if the given vertex was in the structure
		/// and hence has been deleted
		/// and        false otherwise
		/// </returns>
		public virtual bool  deleteStar(GraphElementId vertexId)
		{
			PithyStructure enclosing_instance = this;
			if (vertexId == null)
			{
				return false;
			}
			
			
			PithyVertex vertex = enclosing_instance.privateGetVertex(vertexId);
			if (vertex == null)
			{
				return false;
			}
			
			
			bool res = true;
			bool res1 = true;
			
			// remove children info
			PithyVertex parentV = enclosing_instance.privateGetVertex(GraphUtil.getElementId((GraphElement) vertex.getVertex().getParent()));
			if (parentV != null)
			{
				parentV.removeChild(vertex.getVertex());
			}
			
			// remove edges
			java.util.ArrayList edges = getIncidentEdges(vertexId);
			java.util.Iterator it = edges.iterator();
			while (it.hasNext())
			{
				res1 = deleteEdge(((SimpleEdge) it.next()).getId());
				// The result stays true only if every incident edge was fully removed from both
				// ends and from the edge map.
				res = (res && res1);
			}
			
			// clean up references
			it = vertex.getIncidentVertices().iterator();
			while (it.hasNext())
			{
				PithyVertex v = (PithyVertex) it.next();
				if (!v.Equals(vertex))
				{
					v.removeIncidentVertex(vertex);
				}
			}
			
			// deletes vertex
			bool contains = (verticesMap.remove(vertexId) != null);
			res = (res && contains);
			
			
			return res;
		}
		/// <summary> Deletes an edge from the graph structure.
		/// 
		/// </summary>
		/// <param name="edgeId"> The id of the edge to be deleted.</param>
		/// <returns> true if the edge has been found and deleted.
		/// false otherwise.
		/// </returns>
		public virtual bool  deleteEdge(GraphElementId edgeId)
		{
			PithyStructure enclosing_instance = this;
			if (edgeId == null)
			{
				return false;
			}
			
			
			SimpleEdge edge = (SimpleEdge) edgesMap.get(edgeId);
			if (edge == null)
			{
				return false;
			}
			
			
			bool res = true;
			
			// remove references
			PithyVertex start = enclosing_instance.privateGetVertex(edge.getStartVertex().getId());
			PithyVertex end = enclosing_instance.privateGetVertex(edge.getEndVertex().getId());
			if (start != null)
			{
				// The removal mirrors addEdge: the same direction flag picks the list on each end,
				// so both ends lose the edge from the list it was put in.
				if (edge.getDirection())
				{
					start.removeOutgoingEdge(edge);
				}
				else
				{
					start.removeIncomingEdge(edge);
				}
			}
			else
			{
				res = false;
			}
			if (end != null)
			{
				if (edge.getDirection())
				{
					end.removeIncomingEdge(edge);
				}
				else
				{
					end.removeOutgoingEdge(edge);
				}
			}
			else
			{
				res = false;
			}
			
			// The incident-vertex links between the two ends are kept only while other parallel edges
			// still join them.
			if (start != null && end != null && !privateIsJoined(start, edge.getStartVertex().getId(), edge.getEndVertex().getId()))
			{
				start.removeIncidentVertex(end);
				end.removeIncidentVertex(start);
			}
			bool contains = (edgesMap.remove(edgeId) != null);
			res = (res && contains);
			
			return res;
		}
		/// <summary> Checks if an edge incident to the given vertex still joins the two ids.</summary>
		private bool privateIsJoined(PithyVertex vertex, GraphElementId startId, GraphElementId endId)
		{
			java.util.Iterator it = vertex.getIncidentEdges().iterator();
			while (it.hasNext())
			{
				SimpleEdge e = (SimpleEdge) it.next();
				GraphElementId s = e.getStartVertex().getId();
				GraphElementId t = e.getEndVertex().getId();
				if ((s.Equals(startId) && t.Equals(endId)) || (s.Equals(endId) && t.Equals(startId)))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary> Deletes an element (edge or vertex) from the graph structure.
		/// 
		/// </summary>
		/// <param name="elementId"> The id of an element to be deleted.</param>
		/// <returns> true if the element has been found and deleted.
		/// false otherwise.
		/// </returns>
		public virtual bool  deleteElement(GraphElementId elementId)
		{
			if (elementId == null)
			{
				return false;
			}
			else if (verticesMap.containsKey(elementId))
			{
				return deleteStar(elementId);
			}
			else if (edgesMap.containsKey(elementId))
			{
				return deleteEdge(elementId);
			}
			else
			{
				return false;
			}
		}
		/// <summary> Verifies if the graph structure is empty.
		/// 
		/// </summary>
		/// <returns> true if the graph structure is empty.
		/// false otherwise.
		/// </returns>
		public virtual bool  isEmpty()
		{
			// Emptiness depends only on vertices; a structure with edges but no vertices still
			// counts as empty.
			return getVerticesAmount() == 0;
		}
		/// <summary> Returns amount of vertices in the structure.
		/// 
		/// </summary>
		/// <returns> amount of vertices in the structure.</returns>
		public virtual int getVerticesAmount()
		{
			return verticesMap.size();
		}
		/// <summary> Returns amount of edges in the structure.
		/// 
		/// </summary>
		/// <returns> amount of edges in the structure.</returns>
		public virtual int getEdgesAmount()
		{
			return edgesMap.size();
		}
		/// <summary> Returns id of vertices in the structure.
		/// 
		/// </summary>
		/// <returns> an Iterator of ids of vertices in the structure.</returns>
		public virtual java.util.Iterator verticesIds()
		{
			return verticesMap.keySet().iterator();
		}
		/// <summary> Returns an iterator of vertices of the structure.
		/// 
		/// </summary>
		/// <returns> an Iterator of vertices.</returns>
		public virtual java.util.Iterator vertices()
		{
			return new ANON_PithyVertexIterator(this);
		}
		
		/// <summary>
		/// Iterator over the wrapped vertices that hands out the Vertex objects; remove does
		/// nothing, so the structure cannot be changed through it.
		/// </summary>
		[com.ms.vjsharp.cor.InnerAttribute]
		[com.ms.vjsharp.cor.JavaFlags(32)]
		[com.ms.vjsharp.cor.JavaInterfaces("1;java/util/Iterator;")]
		public class ANON_PithyVertexIterator : java.util.Iterator 
		{
			private java.util.Iterator it;
			private PithyStructure outer_pithyStructure;
			public virtual bool hasNext()
			{
				return it.hasNext();
			}
			public virtual object next()
			{
				return ((PithyVertex) it.next()).getVertex();
			}
			public virtual void  remove()
			{
			}
			public ANON_PithyVertexIterator(PithyStructure enclosing_instance)
			{
				this.outer_pithyStructure = enclosing_instance;
				it = outer_pithyStructure.verticesMap.values().iterator();
			}
			
			/// <summary> Create and return a copy of this object.
			/// 
			/// </summary>
			/// <returns> a clone of this instance.
			/// </returns>
			/// <throws>  CloneNotSupportedException </throws>
			/// <summary> if the object's class does not support the Cloneable interface.
			/// All arrays are considered to implement the Cloneable interface.
			/// </summary>
			
			[com.ms.vjsharp.cor.JavaFlags(4227076)]
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public new virtual object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				System.Object tempObject;
				tempObject = base.MemberwiseClone();
				return tempObject;
			}
			
			/// <summary> Return a string representation of the object.  Every subclass should
			/// override this method to provide a meaningful description of an instance
			/// of the subclass for debugging and diagnostic purposes.
			/// 
			/// </summary>
			/// <returns> a string representation of the instance.
			/// </returns>
			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override System.String ToString()
			{
				System.String tempString;
				tempString = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
				return tempString;
			}
		}
		/// <summary> Returns an iterator of ids of edges of the structure.
		/// 
		/// </summary>
		/// <returns> an Iterator of ids of edges.</returns>
		public virtual java.util.Iterator edgesIds()
		{
			return edgesMap.keySet().iterator();
		}
		/// <summary> Returns an iterator of edges of the structure.
		/// 
		/// </summary>
		/// <returns> an Iterator of edges.</returns>
		public virtual java.util.Iterator edges()
		{
			return edgesMap.values().iterator();
		}
		/// <summary> Checks if the vertex is in the structure.
		/// 
		/// </summary>
		/// <param name="vertexId"> The id of the vertex to be checked.</param>
		/// <returns> true if the structure contains the vertex.
		/// false otherwise.
		/// </returns>
		public virtual bool  containsVertex(GraphElementId vertexId)
		{
			return verticesMap.keySet().contains(vertexId);
		}
		/// <summary> Checks if the vertex is in the structure.
		/// 
		/// </summary>
		/// <param name="edgeId"> The id of the edge to be checked.</param>
		/// <returns> true if the structure contains the edge .
		/// false otherwise.
		/// </returns>
		public virtual bool  containsEdge(GraphElementId edgeId)
		{
			return edgesMap.keySet().contains(edgeId);
		}
		/// <summary> Returns a string representation of the structure.</summary>
		public override System.String ToString()
		{
			System.String res = "";
			return res;
		}
		
		
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public new virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			System.Object tempObject;
			tempObject = base.MemberwiseClone();
			return tempObject;
		}
		/// <summary> Paints all elements of the structure on the given Graphics
		/// 
		/// </summary>
		/// <param name="g"> graphics to make a print on.</param>
		/// <seealso cref="VertexImpl.paint(java.awt.Graphics)">
		/// </seealso>
		/// <seealso cref="EdgeImpl.paint(java.awt.Graphics)">
		/// </seealso>
		
		public virtual void  paint(java.awt.Graphics g)
		{
			// Vertices are painted before edges, so edges are drawn over the vertices; both casts
			// fail for elements of other types.
			java.util.Iterator it = verticesIds();
			while (it.hasNext())
			{
				((VertexImpl) getVertex((GraphElementId) it.next())).paint(g);
			}
			
			it = edgesIds();
			while (it.hasNext())
			{
				((EdgeImpl) getEdge((GraphElementId) it.next())).paint(g);
			}
		}
	}
}
