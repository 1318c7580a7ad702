/*
 * Represents a group of simple edges known only by their ids, valid only as a star: every branch
 * is present in the parent graph with both vertices set, and all branches share one start vertex.
 * The list of branch ids is the only state. The edges themselves are looked up in the parent
 * graph, both for validation and for bounds. For bounds, the nested BranchesBoundsCombiner
 * supplies the graph's edges for those ids to GraphElementProcessorUser.process. Painting,
 * scanning and translation do nothing for this element.
 */
using System;
using ArrayList = java.util.ArrayList;
using Iterator = java.util.Iterator;

namespace com.tormera.modules.impl.nlayout.graph
{
	using com.ms.vjsharp.cor;
	using Point = java.awt.Point;
	using Graphics = java.awt.Graphics;
	using Rectangle = java.awt.Rectangle;
	using CollectionUtil = com.tormera.modules.impl.nlayout.util.operation.CollectionUtil;
    using BoundsCombiner = com.tormera.modules.impl.nlayout.graph.processor.BoundsCombiner;
    using GraphElementProcessorUser = com.tormera.modules.impl.nlayout.graph.processor.GraphElementProcessorUser;
	using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
	using Graph = com.tormera.modules.nlayout.graph.Graph;
	using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
	using SimpleEdge = com.tormera.modules.nlayout.graph.SimpleEdge;
	using SuperEdge = com.tormera.modules.nlayout.graph.SuperEdge;
	using Vertex = com.tormera.modules.nlayout.graph.Vertex;

    /// <remarks>
    /// это Super ребро - группа SimpleEdges, имеющих общее начало,
    /// кроме того, возможно, у них совпадает конец
    /// </remarks>
    [JavaInterfaces("1;com/tormera/modules/nlayout/graph/SuperEdge;")]
    public  class SuperEdgeImpl:GraphElementImpl, SuperEdge
	{
		/// <summary>
		/// Ids of the branch edges; a null list means no branches, which isValid rejects and
		/// getCopy keeps as null.
		/// </summary>
		private ArrayList myBranchesIds = null;

		/// <summary> meth</summary>
        public SuperEdgeImpl(GraphElementId edgeId)
            : this(edgeId, null)
        {}

        /// <summary> meth</summary>
        public SuperEdgeImpl(GraphElementId edgeId, ArrayList branchesIds)
            : base(edgeId)
        {
            // The list is stored as given, not copied, so later changes made by the caller show up
            // here.
            myBranchesIds = branchesIds;
        }

        /// <summary> метод</summary>
        public virtual Iterator getBranchesIds()
        {
            // CollectionUtil.getIterator is handed the field directly, even when it is null.
            Iterator iterator = CollectionUtil.getIterator(myBranchesIds);

            return iterator;
        }

        /// <summary> метод</summary>
        public override bool isValid()
        {
            /* супер-ребро корректно, если его ветви образуют звезду
            это значит, что все SimpleEdges должны быть в графе, с одним общим началом */
            
            Graph graph = getParentGraph();
            // An edge without a branch list, or one not yet in a graph, is never valid.
            if (myBranchesIds == null || graph == null)
            {
                return false;
            }
            
            // An empty list skips the loop and counts as valid.
            int n = myBranchesIds.size();
            bool  ok = true;
            Vertex prevStartVertex = null;
            
            for (int i = 0; i < n; i++)
            {
                GraphElementId smImplId = (GraphElementId)myBranchesIds.get(i);
                // The cast requires each id to name a SimpleEdge; a null result fails isValidEnds
                // below.
                SimpleEdge smImpl = (SimpleEdge)graph.getEdge(smImplId);
                if (!isValidEnds(smImpl))
                {
                    ok = false;
                    break;
                }
                
                Vertex nextStartVertex = smImpl.getStartVertex();
                
                // The first branch fixes the common start, and later branches must match it by
                // Equals; for example, starts A, A, B fail at the third branch.
                if (prevStartVertex == null)
                {
                    prevStartVertex = nextStartVertex;
                }
                else if (!(nextStartVertex.Equals(prevStartVertex)))
                {
                    ok = false;
                    break;
                }
            }
            
            return ok;
        }

        /// <summary> метод</summary>
        private static bool isValidEnds(SimpleEdge smImpl)
        {
            // A branch counts only if it exists and has both vertices; the end vertices of
            // different branches need not match.
            return (!(smImpl == null || smImpl.getStartVertex() == null || smImpl.getEndVertex() == null));
        }

        /// <summary> метод</summary>
        public override Rectangle getBounds()
        {
            // Bounds are combined from the graph's edges for the branch ids, and the parent graph
            // must be a GraphImpl for this cast.
            GraphImpl graph = (GraphImpl)(getParentGraph());
			BoundsCombiner boundsCombiner = new SuperEdgeImpl.BranchesBoundsCombiner(this, graph);
            GraphElementProcessorUser.process(boundsCombiner);
            Rectangle result = (Rectangle) boundsCombiner.getResult();
            
            return result;
        }

        /// <summary> метод </summary>
        public override GraphElement getCopy()
        {

            ArrayList t = null;
            if (myBranchesIds != null)
            {
                t = new ArrayList();
                // Each non-null id is copied and null ids are dropped, so the copy may hold fewer
                // branches than the original.
                for (int i = 0; i < myBranchesIds.size(); i++)
                {
                    GraphElementId elementId = (GraphElementId)myBranchesIds.get(i);
                    if (elementId != null)
                    {
                        t.add(elementId.copy());
                    }
                }
            }
            // The copy reuses this element's id object itself.
            GraphElement copy = new SuperEdgeImpl(myId, t);
            return copy;
        }

        /// <summary> фиктивный метод</summary>
        public override void paint(Graphics g) {}

        /// <summary> фиктивный метод</summary>
        public override void scan(GraphElement elementToScan) {}

        /// <summary> фиктивный метод</summary>
        public override void applyParallelTranslation(Point moveVector) {}

        /// <summary> meth </summary>
        public override String ToString()
        {
            String result = "SuperEdgeImpl";
            return result;
        }

        /// <summary>
        /// Bounds combiner whose elements are the parent graph's edges for the enclosing super
        /// edge's branch ids.
        /// </summary>
        [JavaFlags(32)]
        [InnerAttribute]
        public class BranchesBoundsCombiner : BoundsCombiner
        {
            SuperEdgeImpl sed = null;
            [JavaFlags(16)]
            public readonly GraphImpl myGraph = null;

            /// <summary> метод</summary>
            public override Iterator elements()
            {
                // Reads the enclosing edge's branch list at the time of iteration, so it reflects
                // the list as it is then.
                Iterator edgeIterator = this.myGraph.getEdges(sed.myBranchesIds);
                return edgeIterator;
            }

            public BranchesBoundsCombiner(SuperEdgeImpl sed, GraphImpl graph)
            {
                this.sed = sed;
                myGraph = graph;
            }
        }
    }
}
