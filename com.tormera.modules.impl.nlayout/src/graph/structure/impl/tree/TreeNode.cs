using System;
using com.tormera.modules;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.graph.structure.impl.tree
{
    /// <summary>
    /// One entry of the hierarchy tree. It holds its own id, its parent's id, the edge to that
    /// parent, and the ids of its children, not the child nodes themselves.
    /// </summary>
    public class TreeNode
    {
        private GraphElementId selfId;
        private GraphElementId parentId;
        private GraphElementId bindEdgeId;
        private java.util.ArrayList childs;

        /// <param name="id">Can't be null.</param>
        /// <param name="parentId">the id of the parent node.</param>
        /// <param name="bindEdgeId">For the root node,set the bindEdgeId with null, Others MUST specify it and be certain of it!</param>
        public TreeNode(GraphElementId id, GraphElementId parentId, GraphElementId bindEdgeId)
        {
            // Children keep the order they were added in. Duplicates are not checked, so adding
            // the same id twice lists it twice.
            this.childs = new java.util.ArrayList();
            this.selfId = id;
            this.parentId = parentId;
            this.bindEdgeId = bindEdgeId;
        }

        public virtual GraphElementId getId()
        {
            return this.selfId;
        }

        public virtual GraphElementId getParentId()
        {
            return this.parentId;
        }

        /// <returns>return the id of the edge which bind this node to its parent.If the node has no edge to its parent,
        /// for example, the root node, return the null!
        /// </returns>
        public virtual GraphElementId getBindEdgeId()
        {
            return this.bindEdgeId;
        }

        /// <summary>
        /// This is a live iterator over the internal list. Adding or removing children while
        /// iterating makes it fail.
        /// </summary>
        public virtual java.util.Iterator getChildrenIds()
        {
            return this.childs.iterator();
        }

        public virtual void addChild(GraphElementId childId)
        {
            this.childs.add(childId);
        }

        public virtual bool removeChild(GraphElementId childId)
        {
            // Returns whether anything was removed.
            return com.tormera.modules.nlayout.geometry.ListUtil.remove(this.childs, childId);
        }

        /// <summary>
        /// Clears only this node's own list. Any descendants stay in whatever structure holds them.
        /// </summary>
        public virtual void devastateChildren()
        {
            this.childs.clear();
        }

        public virtual bool isLeaf()
        {
            return (this.childs.size() == 0);
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public virtual System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            System.Object tempObject2;
            tempObject2 = base.MemberwiseClone();
            return tempObject2;
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override System.String ToString()
        {
            System.String tempString2;
            tempString2 = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            return tempString2;
        }
    }
}
