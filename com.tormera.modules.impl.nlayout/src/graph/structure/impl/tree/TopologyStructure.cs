using System;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.graph.structure.impl.tree
{
    /// <summary>
    /// To present structure of the hierarchy tree.
    /// </summary>
    /// @see com.tormera.modules.impl.nlayout.graph.structure.impl.tree.TreeNode 
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/structure/TreeStructure;")]
    public class TopologyStructure : com.tormera.modules.nlayout.graph.structure.TreeStructure
    {
        /// <summary>
        /// Stays null until setRootId is called; addNode never sets it, even for a node added with
        /// no parent.
        /// </summary>
        private GraphElementId rootId;
        /// <summary>
        /// Maps each node id to its TreeNode. Child lists hold ids only, so every lookup of a child
        /// goes through this map.
        /// </summary>
        private java.util.HashMap allNodes;

        public TopologyStructure()
        {
            this.rootId = null;
            this.allNodes = new java.util.HashMap();
        }

        /// <param name="nodeId">The ID of node which is to be added into the structure.</param>
        /// <param name="parentNodeId">one of the actual parents of the node.</param>
        /// <param name="bindEdgeId">The edge which binds sub node and parent node.</param>
        /// <p>
        /// The root of the tree is a node which has not a "bindEdge". Then, we add a node and set the bindEdge to "null"
        /// If this node is not the root of the tree(which should set the "rootId" in the TreeStructure seperatedly.)
        /// it has a parent and he must add "itself" as the bind edge into his parent's children list.
        /// </p>
        public virtual void addNode(GraphElementId nodeId, GraphElementId parentNodeId, GraphElementId bindEdgeId)
        {
            // Adding an id that is already present replaces its TreeNode, so the children of the
            // old entry are lost from the tree.
            TreeNode node = new TreeNode(nodeId, parentNodeId, bindEdgeId);
            this.allNodes.put(nodeId, node);
            // A parent must be added before its children. If the parent id is not in the map yet,
            // the child is stored but no parent lists it as a child.
            if (parentNodeId != null)
            {
                TreeNode parent = (TreeNode)this.allNodes.get(parentNodeId);
                if (parent != null)
                {
                    parent.addChild(nodeId);
                }
            }
        }

        public virtual void setRootId(GraphElementId rootId)
        {
            this.rootId = rootId;
        }

        public virtual GraphElementId getRootId()
        {
            return this.rootId;
        }

        /// <summary>
        /// If there is no such the parent node in the "TreeNode", return null.
        /// </summary>
        /// <param name="nodeId">a GraphElementId</param>
        /// <returns>parent's node Id if the nodeId is valid, or "null"</returns>
        public virtual GraphElementId getParentId(GraphElementId nodeId)
        {
            if (nodeId == null)
            {
                return null;
            }
            TreeNode node = (TreeNode)this.allNodes.get(nodeId);
            if (node == null)
            {
                return null;
            }
            return node.getParentId();
        }

        public virtual java.util.Iterator getChildrenIds(GraphElementId nodeId)
        {
            // Returns null rather than an empty iterator when the id is unknown, so callers must
            // check for null.
            TreeNode node = (TreeNode)this.allNodes.get(nodeId);
            return (node == null ? null : node.getChildrenIds());
        }

        /// <summary>
        /// Try find the bind edge which binds node and its parent!
        /// </summary>
        /// <returns>The Id of the Edge which binds the node and its parent, or "null" if there is no such a child node.</returns>
        public virtual GraphElementId getBindEdgeId(GraphElementId childId)
        {
            TreeNode node = (TreeNode)this.allNodes.get(childId);
            return (node == null ? null : node.getBindEdgeId());
        }

        /// <summary>
        /// Removes the node together with its whole subtree from this structure.
        /// </summary>
        public virtual java.util.ArrayList removeSubtreeWithNode(GraphElementId removedNodeId)
        {
            java.util.ArrayList deletedList = new java.util.ArrayList();
            TreeNode node = (TreeNode)this.allNodes.get(removedNodeId);
            if (node == null)
            {
                return deletedList;
            }
            // Only the descendants are removed here. The node itself stays in the map for now,
            // because its parent id is read from it on the next line.
            deletedList = removeSubtree(removedNodeId);
            //after the node is removed, reset the "children-parent" relation.
            TreeNode parentOfRemovedNode = (TreeNode)this.allNodes.get(node.getParentId());
            // A missing parent means either a root or a parent that was never added. rootId is
            // cleared only if the id matches it.
            if (parentOfRemovedNode != null)
            {
                parentOfRemovedNode.removeChild(removedNodeId);
            }
            else
            {
                //the node has no parent-node at all.
                //if it is the root, set the RootId as "null".
                if (removedNodeId.Equals(rootId))
                {
                    rootId = null;
                }
            }
            //remove the node from AllNodes structure.
            this.allNodes.remove(removedNodeId);
            // The descendants come first, in depth-first pre-order, and the removed node itself is
            // always last.
            deletedList.add(removedNodeId);
            return deletedList;
        }

        /// <summary>
        /// Removes the descendants only, not the node itself, and does not unlink the node from its
        /// parent. The returned list is in depth-first pre-order.
        /// </summary>
        public virtual java.util.ArrayList removeSubtree(GraphElementId removedNodeId)
        {
            //record all the node IDs in the subtree for removing them in this structure!
            java.util.ArrayList nodeIdList = new java.util.ArrayList();
            // The ids are collected first and removed afterwards, so the recursion can still look
            // up each descendant in the map.
            this.innerRemoveSubtree(nodeIdList, (TreeNode)this.allNodes.get(removedNodeId));
            java.util.Iterator itor = nodeIdList.iterator();
            while (itor.hasNext())
            {
                this.allNodes.remove(itor.next());
            }
            return nodeIdList;
        }

        private void innerRemoveSubtree(java.util.ArrayList nodeIdList, TreeNode node)
        {
            if (node != null)
            {
                java.util.Iterator itor = node.getChildrenIds();
                Object obj = null;
                while (itor.hasNext())
                {
                    obj = itor.next();
                    // Null entries in a child list are skipped. An id with no TreeNode is still
                    // recorded, but the walk does not go below it.
                    if (obj != null)
                    {
                        nodeIdList.add(obj);
                        this.innerRemoveSubtree(nodeIdList, (TreeNode)this.allNodes.get(obj));
                    }
                }
            }
        }

        public virtual bool isEmpty()
        {
            return (allNodes.size() == 0);
        }

        public virtual bool isLeaf(GraphElementId nodeId)
        {
            TreeNode node = (TreeNode)this.allNodes.get(nodeId);
            // An unknown id counts as a leaf.
            return (node == null ? true : node.isLeaf());
        }

        public virtual bool isRoot(GraphElementId nodeId)
        {
            // Throws if nodeId is null. While no root is set, this returns false for every id.
            return nodeId.Equals(this.rootId);
        }

        /// <summary>
        /// Shows the size of AllNodes.
        /// </summary>
        public override String ToString()
        {
            return new System.Text.StringBuilder().Append("size of tree structure = ").Append(this.allNodes.size()).ToString();
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public virtual System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            System.Object tempObject1;
            tempObject1 = base.MemberwiseClone();
            return tempObject1;
        }
    }
}
