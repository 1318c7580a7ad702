/*
 * Declares a tree keyed by GraphElementId. Each node is added with a parent id and the id of the
 * edge that binds it, and the tree answers root, parent, children, leaf and emptiness queries and
 * removes subtrees.
 */
using System;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.nlayout.graph.structure
{
	public interface TreeStructure
	{
		void addNode(GraphElementId nodeId, GraphElementId parentNodeId, GraphElementId bindEdgeId);
		void setRootId(GraphElementId rootId);
		GraphElementId getRootId();
		GraphElementId getParentId(GraphElementId nodeId);
		java.util.Iterator getChildrenIds(GraphElementId nodeId);
		GraphElementId getBindEdgeId(GraphElementId childId);
		java.util.ArrayList removeSubtreeWithNode(GraphElementId removedNodeId);
		java.util.ArrayList removeSubtree(GraphElementId removedNodeId);
		bool isEmpty();
		bool isLeaf(GraphElementId nodeId);
		bool isRoot(GraphElementId nodeId);
	}
}
