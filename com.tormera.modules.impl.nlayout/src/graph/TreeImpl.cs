namespace com.tormera.modules.impl.nlayout.graph
{
	
	
	/// <summary>
	/// A graph whose vertices and edges are also kept in a tree structure that records the root,
	/// the parents, the ordered children and the binding edges. The public addVertex and addEdge
	/// methods refuse input, so nodes enter only through addNode.
	/// </summary>
	public class TreeImpl
		: com.tormera.modules.impl.nlayout.graph.GraphImpl
		, com.tormera.modules.nlayout.graph.Tree
	{
		/// <summary>structure model binded to this tree</summary>
		private com.tormera.modules.nlayout.graph.structure.TreeStructure structure;
		/// <summary>Sets id and entry vertex.</summary>
		public TreeImpl(com.tormera.modules.nlayout.identification.GraphElementId id, com.tormera.modules.nlayout.graph.Vertex entryVertex) : this(id)
		{
			// The structure must already exist, since it is created in the chained constructor.
			// The entry vertex is added with no parent and no edge, then recorded as root.
			addNode(entryVertex, (com.tormera.modules.nlayout.graph.Vertex) null, (com.tormera.modules.nlayout.graph.Edge) null);
			structure.setRootId(((com.tormera.modules.nlayout.graph.GraphElement) entryVertex).getId());
		}
		
		/// <summary>Sets id.</summary>
		public TreeImpl(com.tormera.modules.nlayout.identification.GraphElementId id) : base(id)
		{
			structure = new com.tormera.modules.impl.nlayout.graph.structure.impl.tree.TopologyStructure();
		}
		
		/// <summary>Gets vertex that is root of the tree.</summary>
		/// <returns> </returns>
		public virtual com.tormera.modules.nlayout.graph.Vertex getEntryVertex()
		{
			// Returns null while no root is set. Otherwise returns the vertex stored under the
			// root id.
			com.tormera.modules.nlayout.identification.GraphElementId rootId = structure.getRootId();
			com.tormera.modules.nlayout.graph.Vertex root;
			if (rootId == null)
			{
				root = null;
			}
			else
			{
				root = base.getVertex(structure.getRootId());
			}
			return root;
		}
		
		/// <summary>Gets id of vertex that is root of the tree.</summary>
		public virtual com.tormera.modules.nlayout.identification.GraphElementId getEntryVertexId()
		{
			com.tormera.modules.nlayout.identification.GraphElementId rootId = structure.getRootId();
			return rootId;
		}
		
		/// <summary>Sets new root node of the tree.</summary>
		/// <param name="newEntryVertex"> new root node of the tree
		/// </param>
		public virtual void  setEntryVertex(com.tormera.modules.nlayout.graph.Vertex newEntryVertex)
		{
			// A null vertex, or a vertex whose id is not in this graph, leaves the root unchanged
			// without any signal.
			if (newEntryVertex == null)
			{
				return;
			}
			com.tormera.modules.nlayout.identification.GraphElementId newRootId = ((com.tormera.modules.nlayout.graph.GraphElement) newEntryVertex).getId();
			if (base.containsVertex(newRootId))
			{
				structure.setRootId(newRootId);
			}
		}
		
		/// <summary>Returns an empty string.</summary>
		public override string ToString()
		{
			string b = "";
			return b;
		}
		
		/// <summary>Does not call superclass method, return false.</summary>
		/// <param name="vertexId"> id of vertex that goes into the graph
		/// @returns   true if adding vertex was done without fail
		/// </param>
		public virtual bool addVertex(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
		{
			// Always false and nothing is added. Vertices must go through addNode so that the tree
			// structure stays in step with the graph.
			bool b = false;
			return b;
		}
		
		/// <summary>Does not call superclass method, return false.</summary>
		/// <param name="vertex"> vertex that goes into the graph
		/// @returns   true if adding vertex was done without fail
		/// </param>
		public override bool addVertex(com.tormera.modules.nlayout.graph.Vertex vertex)
		{
			bool b = false;
			return b;
		}
		
		/// <summary>Does not call superclass method, return false.</summary>
		/// <param name="edgeId"> id of edge that goes into the graph
		/// @returns   true if adding edge was done without fail
		/// </param>
		public virtual bool addEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId)
		{
			bool b = false;
			return b;
		}
		
		/// <summary>Does not call superclass method, return false.</summary>
		/// <param name="edge"> edge that goes into the graph
		/// @returns   true if adding edge was done without fail
		/// </param>
		public override bool addEdge(com.tormera.modules.nlayout.graph.Edge edge)
		{
			bool b = false;
			return b;
		}
		
		/// <summary>Adds new node to tree.</summary>
		/// <param name="vertex"> future node of tree
		/// </param>
		/// <param name="parent"> node that will be parent for vertex
		/// </param>
		/// <param name="bindEdge"> edge that will bind new node with parent
		/// </param>
		public virtual void  addNode(com.tormera.modules.nlayout.graph.Vertex vertex, com.tormera.modules.nlayout.graph.Vertex parent, com.tormera.modules.nlayout.graph.Edge bindEdge)
		{
			// A null vertex is ignored.
			if (vertex == null)
			{
			}
			else
			{
				// The vertex's parent value is read before base.addVertex and written back
				// afterwards. The vertex therefore ends up with the same parent value it had
				// before it was inserted.
				com.tormera.modules.nlayout.graph.Vertex b = ((com.tormera.modules.nlayout.graph.GraphElement) vertex).getParent();
				base.addVertex(vertex);
				((com.tormera.modules.nlayout.graph.GraphElement) vertex).setParent(b);
				// A null bindEdge is allowed, which is how the root is added. The structure then
				// records a null parent id and a null edge id.
				if (bindEdge != null)
				{
					base.addEdge(bindEdge);
				}
				com.tormera.modules.nlayout.identification.GraphElementId c = null;
				if (parent != null)
				{
					c = ((com.tormera.modules.nlayout.graph.GraphElement) parent).getId();
				}
				com.tormera.modules.nlayout.identification.GraphElementId d = null;
				if (bindEdge != null)
				{
					d = ((com.tormera.modules.nlayout.graph.GraphElement) bindEdge).getId();
				}
				structure.addNode(((com.tormera.modules.nlayout.graph.GraphElement) vertex).getId(), c, d);
			}
		}
		
		/// <summary>Gets id of node, that is parent of specified element.</summary>
		/// <param name="vertexId"> may be neither null nor inexistent vertexId
		/// </param>
		/// <returns> if vertexId is null or vertexId is root id, return
		/// null; else return id of node, that is parent of specified element
		/// </returns>
		public virtual com.tormera.modules.nlayout.identification.GraphElementId getParentId(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
		{
			// Passes straight to the structure, so null and unknown ids behave as the structure
			// decides.
			com.tormera.modules.nlayout.identification.GraphElementId parentId = structure.getParentId(vertexId);
			return parentId;
		}
		
		/// <summary>Gets node, that is parent of specified element.</summary>
		/// <param name="vertexId"> may be neither null nor inexistent vertexId
		/// </param>
		/// <returns> if vertexId is null or vertexId is root id, return
		/// null; else return node, that is parent of specified element
		/// </returns>
		public virtual com.tormera.modules.nlayout.graph.Vertex getParent(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
		{
			// Returns null for the root, when the structure reports no parent.
			com.tormera.modules.nlayout.identification.GraphElementId b = structure.getParentId(vertexId);
			com.tormera.modules.nlayout.graph.Vertex c;
			if (b == null)
			{
				c = null;
			}
			else
			{
				c = base.getVertex(b);
			}
			return c;
		}
		
		/// <summary>Gets iterator on ids of sons of specified vertex.</summary>
		/// <param name="vertexId"> may be neither null nor inexistent vertexId
		/// </param>
		/// <returns> all sons ids of specified vertex
		/// </returns>
		public virtual java.util.Iterator getChildrenIds(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
		{
			java.util.Iterator childrenIds = structure.getChildrenIds(vertexId);
			return childrenIds;
		}
		
		/// <summary>Gets collection of vertex sons of specified vertex.</summary>
		/// <param name="vertexId"> may be neither null nor inexistent vertexId
		/// </param>
		/// <returns> if vertexId is null, return null; else return all
		/// sons vertex of specified vertex
		/// </returns>
		public override java.util.ArrayList getChildren(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
		{
			// Returns null for a null id. Child ids that have no vertex in this graph are left out
			// of the result.
			java.util.ArrayList children;
			java.util.Iterator childrenIds;
			com.tormera.modules.nlayout.graph.Vertex child;
			if (vertexId == null)
			{
				return null;
			}
			children = new java.util.ArrayList();
			childrenIds = structure.getChildrenIds(vertexId);
			while (childrenIds.hasNext())
			{
				child = base.getVertex((com.tormera.modules.nlayout.identification.GraphElementId) childrenIds.next());
				if (child != null)
				{
					children.@add(child);
				}
			}
			return children;
		}
		
		/// <summary>Gets edge from specified son of node to the parent of this node.</summary>
		/// <param name="childId"> any node from tree (except null and root)
		/// </param>
		/// <returns> if childId is null or is root or child is not exist in tree,
		/// return null, else return edge that binds specified node to its
		/// parent node.
		/// </returns>
		public virtual com.tormera.modules.nlayout.graph.Edge getBindEdge(com.tormera.modules.nlayout.identification.GraphElementId childId)
		{
			// Returns null for a null id, or when the structure holds no binding edge for the
			// node, as with the root.
			com.tormera.modules.nlayout.identification.GraphElementId b;
			com.tormera.modules.nlayout.graph.Edge c;
			if (childId == null)
			{
				c = null;
			}
			else
			{
				b = structure.getBindEdgeId(childId);
				if (b == null)
				{
					c = null;
				}
				else
				{
					c = base.getEdge(b);
				}
			}
			return c;
		}
		
		/// <summary>Tells if node is leaf.</summary>
		/// <param name="nodeId">may be neither null nor inexistent id
		/// </param>
		/// <returns> true if node is leaf, else return false
		/// </returns>
		public virtual bool isLeaf(com.tormera.modules.nlayout.identification.GraphElementId nodeId)
		{
			bool leaf = structure.isLeaf(nodeId);
			return leaf;
		}
		
		/// <summary>Tells if node is root.</summary>
		/// <param name="nodeId">may be neither null nor inexistent id
		/// </param>
		/// <returns> true if node is root, else return false
		/// </returns>
		public virtual bool isRoot(com.tormera.modules.nlayout.identification.GraphElementId nodeId)
		{
			bool root = structure.isRoot(nodeId);
			return root;
		}
		
		/// <summary>Gets left brother of specified node.</summary>
		/// <param name="nodeId">may be neither null nor inexistent id
		/// </param>
		/// <returns> node, that is directed left to specified node.
		/// </returns>
		public virtual com.tormera.modules.nlayout.identification.GraphElementId getLeftBrotherId(com.tormera.modules.nlayout.identification.GraphElementId nodeId)
		{
			// Returns null for the root, for the first child its parent yields, and when the node
			// is not found among its parent's children. Ids are matched with compareTo, not by
			// reference.
			com.tormera.modules.nlayout.identification.GraphElementId parentId = structure.getParentId(nodeId);
			java.util.Iterator siblings;
			com.tormera.modules.nlayout.identification.GraphElementId previous, current;
			if (parentId == null)
			{
				return null;
			}
			siblings = structure.getChildrenIds(parentId);
			previous = null;
			while (siblings.hasNext())
			{
				current = (com.tormera.modules.nlayout.identification.GraphElementId) siblings.next();
				if (com.ms.vjsharp.util.Utilities.callCompareTo((java.lang.Comparable) current, nodeId) == 0)
				{
					return previous;
				}
				previous = current;
			}
			return null;
		}
		
		/// <summary>Gets right brother of specified node.</summary>
		/// <param name="nodeId">may be neither null nor inexistent id
		/// </param>
		/// <returns> node, that is directed right to specified node.
		/// </returns>
		public virtual com.tormera.modules.nlayout.identification.GraphElementId getRightBrotherId(com.tormera.modules.nlayout.identification.GraphElementId nodeId)
		{
			com.tormera.modules.nlayout.identification.GraphElementId parentId = structure.getParentId(nodeId);
			java.util.Iterator siblings;
			com.tormera.modules.nlayout.identification.GraphElementId result;
			if (parentId == null)
			{
				result = null;
			}
			else
			{
				siblings = structure.getChildrenIds(parentId);
				result = null;
				while (siblings.hasNext())
				{
					if (com.ms.vjsharp.util.Utilities.callCompareTo((java.lang.Comparable) siblings.next(), nodeId) == 0)
					{
						if (siblings.hasNext())
						{
							result = (com.tormera.modules.nlayout.identification.GraphElementId) siblings.next();
						}
						break;
					}
				}
			}
			return result;
		}
		
		/// <summary>Gets right most childId of specified node.</summary>
		/// <param name="nodeId">may be neither null nor inexistent id
		/// </param>
		/// <returns> node, that is directed right to the all sons specified node.
		/// </returns>
		public virtual com.tormera.modules.nlayout.identification.GraphElementId getRightMostChildId(com.tormera.modules.nlayout.identification.GraphElementId nodeId)
		{
			// Returns the first id the children iterator yields, or null for a null id or a node
			// with no children.
			java.util.Iterator childrenIds;
			com.tormera.modules.nlayout.identification.GraphElementId result;
			if (nodeId == null)
			{
				result = null;
			}
			else
			{
				childrenIds = structure.getChildrenIds(nodeId);
				if (childrenIds.hasNext())
				{
					result = (com.tormera.modules.nlayout.identification.GraphElementId) childrenIds.next();
				}
				else
				{
					result = null;
				}
			}
			return result;
		}
		
		/// <summary>Gets left most childId of specified node.</summary>
		/// <param name="nodeId">may be neither null nor inexistent id
		/// </param>
		/// <returns> node, that is directed left to the all sons specified node.
		/// </returns>
		public virtual com.tormera.modules.nlayout.identification.GraphElementId getLeftMostChildId(com.tormera.modules.nlayout.identification.GraphElementId nodeId)
		{
			// Returns the last id the children iterator yields, found by walking the whole
			// iterator. It is null for a null id or a node with no children.
			java.util.Iterator childrenIds;
			object last;
			com.tormera.modules.nlayout.identification.GraphElementId result;
			if (nodeId == null)
			{
				result = null;
			}
			else
			{
				childrenIds = structure.getChildrenIds(nodeId);
				last = null;
				while (childrenIds.hasNext())
				{
					last = childrenIds.next();
				}
				result = (com.tormera.modules.nlayout.identification.GraphElementId) last;
			}
			return result;
		}
		
		/// <summary>Tells if topology structure of this tree is empty.</summary>
		/// <returns> true if topology structure of this tree is empty
		/// </returns>
		public override bool isEmpty()
		{
			bool empty = structure.isEmpty();
			return empty;
		}
		
		/// <summary>Gets tree depth.</summary>
		/// <returns> tree depth with respect to formal tree root
		/// </returns>
		public virtual int getDepth()
		{
			// Returns 0 for an empty tree. Otherwise depth counts levels, so a lone root has depth
			// 1.
			int b;
			if (structure.isEmpty())
			{
				b = 0;
			}
			else
			{
				b = getDepth(structure.getRootId());
			}
			return b;
		}
		
		/// <summary>Gets depth from specified node to the most remote node, that
		/// belongs to subtree of specified node.</summary>
		/// <param name="localRootId"> concidered as a local root id, may be neither null nor
		/// inexistent id
		/// </param>
		/// <returns> depth from specified node to most distant node included to
		/// its subtree.
		/// </returns>
		public virtual int getDepth(com.tormera.modules.nlayout.identification.GraphElementId localRootId)
		{
			java.util.Iterator b;
			int c, d;
			// A leaf counts as 1, and each inner node counts as 1 plus its deepest child. A root
			// with one child, which has one child, gives 3. The recursion goes as deep as the
			// subtree.
			if (structure.isLeaf(localRootId))
			{
				d = 1;
			}
			else
			{
				b = structure.getChildrenIds(localRootId);
				c = 0;
				while (b.hasNext())
				{
					c = java.lang.Math.max(c, getDepth((com.tormera.modules.nlayout.identification.GraphElementId) b.next()));
				}
				d = c + 1;
			}
			return d;
		}
		
		/// <summary>Removes specified child as a node and all what belong to his
		/// subtree including the edge that binds it with parent.</summary>
		/// <param name="removedChildId"> id of node that is going to be removed including
		/// subtree
		/// </param>
		/// <returns> true if removing was done successfully, else
		/// return false
		/// </returns>
		public virtual bool removeSubtreeWithNode(com.tormera.modules.nlayout.identification.GraphElementId removedChildId)
		{
			// Returns false for a null id. The structure decides which ids are removed, and each
			// of them is then deleted from the graph along with its incident edges.
			bool success = true;
			java.util.ArrayList removedIds;
			bool deleted;
			int i;
			if (removedChildId == null)
			{
				return false;
			}
			removedIds = structure.removeSubtreeWithNode(removedChildId);
			for (i = 0; i < removedIds.size(); i++)
			{
				// Every id is deleted even after a failure. The result is true only if all
				// deletions succeeded, and also when the structure reports no ids.
				deleted = base.deleteStar((com.tormera.modules.nlayout.identification.GraphElementId) removedIds.@get(i));
				success = success && deleted;
			}
			return success;
		}
		
		/// <summary>Removes specified child as a node and all what belong to his
		/// subtree.</summary>
		/// <param name="removedChildId"> id of node that is going to be removed including
		/// subtree
		/// </param>
		/// <returns> true if removing was done successfully, else
		/// return false
		/// </returns>
		public virtual bool removeSubtree(com.tormera.modules.nlayout.identification.GraphElementId removedChildId)
		{
			bool success = true;
			java.util.ArrayList removedIds;
			bool deleted;
			int i;
			if (removedChildId == null)
			{
				return false;
			}
			// Same as removeSubtreeWithNode, except that the structure's removeSubtree chooses
			// which ids are returned for deletion.
			removedIds = structure.removeSubtree(removedChildId);
			for (i = 0; i < removedIds.size(); i++)
			{
				deleted = base.deleteStar((com.tormera.modules.nlayout.identification.GraphElementId) removedIds.@get(i));
				success = success && deleted;
			}
			return success;
		}
	}
}
