using System;
namespace com.tormera.modules.impl.nlayout.graph
{
	
	using GraphElementProcessor = com.tormera.modules.impl.nlayout.graph.processor.GraphElementProcessor;
	using GraphElementProcessorUser = com.tormera.modules.impl.nlayout.graph.processor.GraphElementProcessorUser;
	using SequenceTraverser = com.tormera.modules.impl.nlayout.graph.processor.SequenceTraverser;
	using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
	using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
	/// <summary>A register of the relationship between the vertices and clusters of a graph. The graph should
	/// be given as a hierarchical decomposition tree(all leaves are vertices and all not-leaves are clusters).
	/// </summary>
	public class Hierarchy
	{
		
		/// <summary>All nodes of the hierarchy, keyed by the identifier of their graph element.</summary>
		private java.util.HashMap roots;
		
		/// <summary>Creates an instance of Hierarchy given all the vertices.
		/// </summary>
		/// <param name="verticesArray">An array list of vertices given as hierarchical decomposition tree. 
		/// All vertices are leaves and all clusters are non-leaves. All clusters have the same depth.
		/// It could be null.
		/// </param>
		public Hierarchy(java.util.ArrayList verticesArray)
		{
			roots = new java.util.HashMap();
			if (verticesArray != null)
			{
				// The cast only reaches the iterator. Elements are processed in list order, which
				// decides the order of each parent's children.
				initHierarchy(((java.util.AbstractList) verticesArray).iterator());
			}
		}
		
		/// <summary>Creates an instance of Hierarchy given all the vertices.
		/// </summary>
		/// <param name="vertices">An iterator over vertices given as hierarchical decomposition tree. 
		/// All vertices are leaves and all clusters are non-leaves. All clusters have the same depth.
		/// It could be null.
		/// </param>
		public Hierarchy(java.util.Iterator vertices)
		{
			roots = new java.util.HashMap();
			// A null iterator is accepted here and initHierarchy ignores it, leaving the register
			// empty.
			initHierarchy(vertices);
		}
		
		/// <summary>Initialize the current instance of Hierarchy given all the graph elements.
		/// </summary>
		/// <param name="vertices">An iterator over vertices given as hierarchical decomposition tree. 
		/// All vertices are leaves and all clusters are non-leaves.
		/// It could be null.
		/// </param>
		public virtual void  initHierarchy(java.util.Iterator vertices)
		{
			if (vertices == null)
			{
				return ;
			}
			
			// The traverser writes straight into roots, so calling initHierarchy again merges the
			// new elements into the existing trees.
			SequenceTraverser hPSequenceTraverser = new _HPSequenceTraverser(this, vertices);
			
			// processing the result
			GraphElementProcessorUser.process(hPSequenceTraverser);
		}
		
		
		/// <summary>Gets an array list containing all descendants(direct and indirect children) of the parent
		/// given it's id, in postorder, followed by the parent itself.
		/// </summary>
		/// <param name="parentId">The identifier of the parent
		/// </param>
		/// <returns> An array list containing all descendants(direct and indirect children) of the parent and the parent. 
		/// It returns null when nonexisting parentId is given.
		/// </returns>
		public virtual java.util.ArrayList getSuccessors(GraphElementId parentId)
		{
			
			Hierarchy.Node parentNode = (Hierarchy.Node) roots.get(parentId);
			if (parentNode == null)
			{
				return null;
			}
			
			// The parent itself is included as the last element, so the list is never empty for a
			// registered id.
			return getSequence(parentNode.postorderEnumeration());
		}
		
		
		/// <summary>Gets an array list containing all direct children of the parent given it's id.
		/// </summary>
		/// <param name="parentId">The identifier of the parent.
		/// </param>
		/// <returns> An array list containing all direct children of the parent.. 
		/// If there were not any children, it returns an empty array list. It returns null when nonexisting parentId is given.
		/// </returns>
		public virtual java.util.ArrayList getDirectSuccessors(GraphElementId parentId)
		{
			
			Hierarchy.Node parentNode = (Hierarchy.Node) roots.get(parentId);
			if (parentNode == null)
			{
				return null;
			}
			
			// The children are returned in the order they were added during traversal.
			return getSequence(parentNode.children());
		}
		
		/// <summary>Returns an array list containing the user objects from all tree nodes from the given enumeration.
		/// This method is used internally only.
		/// </summary>
		/// <param name="resultEnumeration">A tree enumeration. If it is null, null is returned.
		/// </param>
		private java.util.ArrayList getSequence(java.util.Enumeration resultEnumeration)
		{
			// None of the shown callers pass null, so from them the result is always a list,
			// possibly empty.
			if (resultEnumeration == null)
			{
				return null;
			}
			
			java.util.ArrayList seq = new java.util.ArrayList();
			while (resultEnumeration.hasMoreElements())
			{
				seq.add(((Hierarchy.Node) resultEnumeration.nextElement()).getUserObject());
			}
			
			return seq;
		}
		
		/// <summary>Removes the subtree rooted at specified vertex from the hierarchy.
		/// </summary>
		/// <param name="vertexId">The identifier of the vertex
		/// </param>
		public virtual void  removeRootedSubtree(GraphElementId vertexId)
		{
			if (vertexId == null)
			{
				return ;
			}
			
			// An id that is not registered is ignored, so no exception is raised.
			Hierarchy.Node vertex = (Hierarchy.Node) roots.get(vertexId);
			if (vertex == null)
			{
				return ;
			}
			
			java.util.Enumeration postorderEnum = vertex.postorderEnumeration();
			while (postorderEnum.hasMoreElements())
			{
				Hierarchy.Node successorToBeRemoved = (Hierarchy.Node) postorderEnum.nextElement();
				Debug.logMe("\tremoving:::successor.id = " + ((GraphElement)successorToBeRemoved.getUserObject()).getId() + "\n", false);
				// Removal follows postorder, so descendants leave the register before their
				// ancestors and the given vertex goes last. The map entries are removed here, and
				// the given vertex is then taken off its parent's child list.
				bool removeResult = roots.remove(((GraphElement) successorToBeRemoved.getUserObject()).getId()) != null;
				Debug.logMe("\tremoving:::removeResult = " + (removeResult ? "true" : "false") + "\n", false);
			}
			GraphElementId parentId = GraphUtil.getElementId(((GraphElement) vertex.getUserObject()).getParent());
			Hierarchy.Node parentNode = (parentId == null) ? null : (Hierarchy.Node) roots.get(parentId);
			if (parentNode != null)
			{
				parentNode.remove(vertex);
			}
		}
		
		/// <summary>Gets an array list containing all leaves of all trees in the hierarchy.
		/// </summary>
		/// <returns> An array list containing all leaves of all trees in the hierarchy.
		/// </returns>
		public virtual java.util.ArrayList getLeaves()
		{
			java.util.ArrayList result = getSequence(new LeafPostorderEnumerator(this));
			return result;
		}
		
		/// <summary>Gets an array list containing all parents of all leaves in the hierarchy.
		/// </summary>
		/// <returns> An array list containing all leaves' parents of all trees in the hierarchy.
		/// </returns>
		public virtual java.util.ArrayList getLeavesParents()
		{
			java.util.ArrayList result = getSequence(new ParentOfLeafPostorderEnumerator(this));
			return result;
		}
		
		/// <summary>A node of a hierarchy tree holding a user object and its child nodes.</summary>
		public class Node
		{
			/// <summary>The enumeration returned for nodes that never had children.</summary>
			private static readonly java.util.Enumeration emptyEnumeration = new EmptyEnumeration();
			
			/// <summary>The user defined data for the node.
			/// The setter and getter methods operate on this object.
			/// </summary>
			private System.Object userObject;
			
			/// <summary>The child nodes of this node; null until the first child is added.
			/// </summary>
			private java.util.ArrayList childList;
			
			public Node(System.Object userObject)
			{
				this.userObject = null;
				childList = null;
				this.userObject = userObject;
			}
			
			public virtual void  add(Hierarchy.Node child)
			{
				
				if (childList == null)
				{
					childList = new java.util.ArrayList();
				}
				if (!childList.contains(child))
				{
					childList.add(child);
				}
			}
			
			public virtual void  remove(Hierarchy.Node child)
			{
				if (childList != null)
				{
					childList.remove(child);
				}
			}
			
			public virtual java.util.Enumeration  children()
			{
				// The shared empty enumeration is used while no child was ever added, which avoids
				// allocating an enumerator per leaf.
				return (childList == null) ? emptyEnumeration : new _BasicEnumeration(this);
			}
			
			public virtual java.util.Enumeration  postorderEnumeration()
			{
				return new PostorderEnumeration(this, this);
			}
			
			public virtual bool isLeaf()
			{
				// A node counts as a leaf both before any child is added and when its list is
				// empty.
				return childList == null || childList.size() == 0;
			}
			
			public virtual System.Object getUserObject()
			{
				return userObject;
			}
			
			public virtual void  setUserObject(System.Object userObject)
			{
				this.userObject = userObject;
			}
			
			
			/// <summary>A postorder enumeration of the subtree rooted at a node: the subtrees of
			/// the children come first, the root node comes last.
			/// Used by getSuccessors() and removeRootedSubtree().
			/// </summary>
			public sealed class PostorderEnumeration : java.util.Enumeration
			{
				private Node node;
				private java.util.Enumeration child;
				private java.util.Enumeration subtree;
				private Hierarchy.Node enclosingInstance;
				
				public PostorderEnumeration(Hierarchy.Node enclosingInstance, Node rootNode)
				{
					this.enclosingInstance = enclosingInstance;
					this.node = rootNode;
					child = node.children();
					// Starting with an empty subtree makes the first nextElement() go straight to
					// the first child.
					subtree = Node.emptyEnumeration;
				}
				
				/// <summary>Tests if there are any more elements in the enumaration.
				/// </summary>
				/// <returns> True if there are more elements.
				/// </returns>
				public bool hasMoreElements()
				{
					// The root is returned last. After that node is null, and the enumeration
					// reports no more elements.
					return node != null;
				}
				
				/// <summary>Gets the next one in the enumeration.
				/// </summary>
				/// <returns> The next element in the enumeration.
				/// </returns>
				public System.Object nextElement()
				{
					// The order is: drain the current child's subtree, then start the next child's
					// subtree, then return the root. For root A with children B (which has child
					// C) and D, this yields C, B, D, A.
					System.Object retval;
					if (subtree.hasMoreElements())
					{
						retval = subtree.nextElement();
					}
					else if (child.hasMoreElements())
					{
						// Each child gets its own nested enumeration. The first element it returns
						// is that child's deepest first descendant.
						subtree = new PostorderEnumeration(enclosingInstance, (Hierarchy.Node) child.nextElement());
						retval = subtree.nextElement();
					}
					else
					{
						retval = node;
						node = null;
					}
					return retval;
				}
			}
			
			/// <summary>An enumeration without any elements.</summary>
			public class EmptyEnumeration : java.util.Enumeration
			{
				public virtual bool hasMoreElements()
				{
					return false;
				}
				
				public virtual System.Object nextElement()
				{
					return null;
				}
				
				public EmptyEnumeration()
				{
				}
			}
			
			/// <summary>An enumeration of the direct children of a node.</summary>
			public class _BasicEnumeration : java.util.Enumeration
			{
				private int count;
				
				private Node enclosingInstance;
				
				public virtual bool hasMoreElements()
				{
					// The list size is read on every call, so children added during enumeration
					// are also returned.
					return count < enclosingInstance.childList.size();
				}
				
				public virtual System.Object nextElement()
				{
					return enclosingInstance.childList.get(count++);
				}
				
				public _BasicEnumeration(Node enclosingInstance)
				{
					this.enclosingInstance = enclosingInstance;
					count = 0;
				}
			}
		}
		
		
		/// <summary>Build a simple graph hierarchy 
		/// Processor class for converting graph data structure to a register like structure.
		/// The process stores every element and its parent in a hash map keyed by element id,
		/// and adds each element's node to the node of its parent.
		/// </summary>
		public class _HPSequenceTraverser : SequenceTraverser
		{
			private Hierarchy enclosingInstance;
			public readonly java.util.Iterator vertices;
			
			public override void  doAction(GraphElement graphElement)
			{
				GraphElementId graphElementId = graphElement.getId();
				GraphElement parentGraphElement = graphElement.getParent();
				GraphElementId parentGraphElementId = GraphUtil.getElementId(parentGraphElement);
				
				// NODE:
				Hierarchy.Node node = (Hierarchy.Node) enclosingInstance.roots.get(graphElementId);
				if (node == null)
				{
					node = new Hierarchy.Node(graphElement);
					enclosingInstance.roots.put(graphElementId, node);
				}
				
				// PARENT:
				if (parentGraphElementId != null)
				{
					Hierarchy.Node parentNode = (Hierarchy.Node) enclosingInstance.roots.get(parentGraphElementId);
					// A parent seen before its own element gets a node now. When the parent's
					// element is processed later, that node is reused.
					if (parentNode == null)
					{
						parentNode = new Hierarchy.Node(parentGraphElement);
						enclosingInstance.roots.put(parentGraphElementId, parentNode);
					}
					// The child is appended only if it is not already listed under its parent.
					parentNode.add(node);
				}
			}
			
			public override System.Object getResult()
			{
				return enclosingInstance.roots;
			}
			
			public override java.util.Iterator elements()
			{
				return vertices;
			}
			
			public _HPSequenceTraverser(Hierarchy enclosingInstance, java.util.Iterator vertices)
			{
				this.enclosingInstance = enclosingInstance;
				this.vertices = vertices;
			}
		}
		
		
		/// <summary>An enumeration of all leaves in the hierarchy register
		/// </summary>
		public class LeafPostorderEnumerator : java.util.Enumeration
		{
			/// <summary>
			/// This call also advances to the next leaf, so it must be called exactly once before
			/// each nextElement(). A second call skips a leaf, and nextElement() alone returns the
			/// same leaf again. getSequence keeps this one-to-one pairing.
			/// </summary>
			public virtual bool hasMoreElements()
			{
				prepare();
				return firstNextLeaf != null;
			}
			
			/// <summary>
			/// This does not advance. It returns the leaf found by the last hasMoreElements() call,
			/// or null if none was found.
			/// </summary>
			public virtual System.Object nextElement()
			{
				return firstNextLeaf;
			}
			
			/// <summary>
			/// This scans the register in HashMap order, not tree postorder. Leaves come out in no
			/// defined order across trees.
			/// </summary>
			private void  prepare()
			{
				if (mainRootsEnum == null)
				{
					return ;
				}
				firstNextLeaf = null;
				// The scan stops at the first leaf found, so each call consumes only the nodes up
				// to and including that leaf.
				while (mainRootsEnum.hasNext() &&
					firstNextLeaf == null)
				{
					Hierarchy.Node nextElem = (Hierarchy.Node) mainRootsEnum.next();
					if (nextElem.isLeaf())
					{
						firstNextLeaf = nextElem;
					}
				}
			}
			
			private java.util.Iterator mainRootsEnum;
			private Hierarchy.Node firstNextLeaf;
			
			private Hierarchy enclosingInstance;
			
			public LeafPostorderEnumerator(Hierarchy enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
				// The iterator covers every node in the register, clusters and vertices alike.
				// Changing roots while this enumeration is in use breaks the iteration.
				mainRootsEnum = enclosingInstance.roots.values().iterator();
				firstNextLeaf = null;
			}
		}
		
		/// <summary>An enumeration of all trees' leaves parents in the register
		/// </summary>
		public class ParentOfLeafPostorderEnumerator : java.util.Enumeration
		{
			/// <summary>
			/// As in LeafPostorderEnumerator, this call advances the scan. Call it once per
			/// nextElement().
			/// </summary>
			public virtual bool hasMoreElements()
			{
				prepare();
				return firstNextLeaf != null;
			}
			
			public virtual System.Object nextElement()
			{
				return firstNextLeaf;
			}
			
			private void  prepare()
			{
				if (mainRootsEnum == null)
				{
					return ;
				}
				// Each register node is visited once. The break below stops checking children
				// after the first leaf, so a cluster with several leaf children is reported only
				// once.
				firstNextLeaf = null;
				while (mainRootsEnum.hasNext() &&
					firstNextLeaf == null)
				{
					Hierarchy.Node nextElem = (Hierarchy.Node) mainRootsEnum.next();
					java.util.Enumeration nextElemChildren = nextElem.children();
					while (nextElemChildren.hasMoreElements())
					{
						Hierarchy.Node nodeCandidate = (Hierarchy.Node) nextElemChildren.nextElement();
						if (nodeCandidate.isLeaf())
						{
							// The node reported is the parent itself, not its leaf child.
							firstNextLeaf = nextElem;
							break;
						}
					}
				}
			}
			
			private java.util.Iterator mainRootsEnum;
			private Hierarchy.Node firstNextLeaf;
			
			private Hierarchy enclosingInstance;
			
			public ParentOfLeafPostorderEnumerator(Hierarchy enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
				mainRootsEnum = enclosingInstance.roots.values().iterator();
				firstNextLeaf = null;
			}
		}
	}
}
