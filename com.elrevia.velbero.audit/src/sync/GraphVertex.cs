/*
 * One lock in the acquisition graph, with its outgoing edges. next chains all vertices for the
 * analyzer, while pred, backEdge, breadthFirst and marker are scratch fields that DEADLOCK
 * overwrites in each search.
 */
using System;
using com.ms.vjsharp.cor;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.sync
{
	public class GraphVertex
	{
        [JavaFlags(0)]
        public GraphEdge edges;
        [JavaFlags(0)]
        public GraphVertex next;
        [JavaFlags(0)]
        public GraphVertex pred;
        [JavaFlags(0)]
        public GraphEdge backEdge;
        [JavaFlags(0)]
        public GraphVertex breadthFirst;
        [JavaFlags(0)]
        public int marker;

		public virtual void  addEdge(GraphVertex vertex, AptPosition expr, CallContext cc)
		{
			for (GraphEdge edge = edges; edge != null; edge = edge.next)
			{
				// An edge to the same lock from the same position is a duplicate and is dropped,
				// unless report-all-loops is on and the invocation contexts differ; positions are
				// compared by reference.
				if (edge.vertex == vertex && edge.expr == expr)
				{
					if (!LockAnalyzer.reportAllLoops || edge.callCtx.inv == cc.inv)
					{
						return ;
					}
				}
			}
			edges = new GraphEdge(vertex, expr, edges, cc);
		}

        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
        public virtual System.Object MemberwiseClone()
        {
            Object obj2 = ((Object)this);
            Object obj1 = com.ms.vjsharp.lang.ObjectImpl.clone(((System.Object)obj2));
            return base.MemberwiseClone();
        }

        [JavaFlags(4227073)]
        public override System.String ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(((Object)this));
        }
	}
}
