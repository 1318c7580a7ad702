/*
 * A Graph, and so also a Vertex, built around an entry vertex. addNode supplies a vertex, its
 * parent and the edge that binds them in one call, and getParentId and getBindEdge read those back
 * by GraphElementId. The other queries walk the same structure: children, siblings to the left and
 * right, outermost children, leaf and root tests and depth.
 */
namespace com.tormera.modules.nlayout.graph
{
	public interface Tree : com.tormera.modules.nlayout.graph.Graph, com.tormera.modules.nlayout.graph.Vertex, com.tormera.modules.nlayout.graph.GraphElement
	{
		com.tormera.modules.nlayout.graph.Vertex getEntryVertex();
		com.tormera.modules.nlayout.identification.GraphElementId getEntryVertexId();
		void setEntryVertex(com.tormera.modules.nlayout.graph.Vertex newEntryVertex);
		void addNode(com.tormera.modules.nlayout.graph.Vertex vertex, com.tormera.modules.nlayout.graph.Vertex parent, com.tormera.modules.nlayout.graph.Edge bindEdge);
		com.tormera.modules.nlayout.identification.GraphElementId getParentId(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		java.util.Iterator getChildrenIds(com.tormera.modules.nlayout.identification.GraphElementId vertexId);
		com.tormera.modules.nlayout.graph.Edge getBindEdge(com.tormera.modules.nlayout.identification.GraphElementId childId);
		bool isLeaf(com.tormera.modules.nlayout.identification.GraphElementId nodeId);
		bool isRoot(com.tormera.modules.nlayout.identification.GraphElementId nodeId);
		com.tormera.modules.nlayout.identification.GraphElementId getLeftBrotherId(com.tormera.modules.nlayout.identification.GraphElementId nodeId);
		com.tormera.modules.nlayout.identification.GraphElementId getRightBrotherId(com.tormera.modules.nlayout.identification.GraphElementId nodeId);
		com.tormera.modules.nlayout.identification.GraphElementId getRightMostChildId(com.tormera.modules.nlayout.identification.GraphElementId nodeId);
		com.tormera.modules.nlayout.identification.GraphElementId getLeftMostChildId(com.tormera.modules.nlayout.identification.GraphElementId nodeId);
		int getDepth();
		/// <summary>
		/// getDepth has a whole-tree form and one measured from localRootId.
		/// </summary>
		int getDepth(com.tormera.modules.nlayout.identification.GraphElementId localRootId);
		/// <summary>
		/// Both removal methods take removedChildId and report through a bool.
		/// </summary>
		bool removeSubtreeWithNode(com.tormera.modules.nlayout.identification.GraphElementId removedChildId);
		bool removeSubtree(com.tormera.modules.nlayout.identification.GraphElementId removedChildId);
	}
}
