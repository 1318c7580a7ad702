namespace com.elrevia.velbero.audit.sync {
    using com.elrevia.velbero.apt;
    
    public class GraphVertex {
        public GraphEdge edges;    // lock is entered inside critical region started by 'expr' 
        public GraphVertex next;   // link in list of all vertices (used in analyzeModel())
        public GraphVertex pred;   // predecessor in search graph (used in analyzeModel())
        public GraphEdge backEdge; // back edge in search graph (used in analyzeModel())
        public GraphVertex breadthFirst; // linear list of nodes to be visited during breadth first search
        public int marker; // number of the search that last reached this node
   
        /// <summary>
        /// Edges are deduplicated by target vertex and source position. With reportAllLoops, a
        /// different calling invocation still adds a separate edge.
        /// </summary>
        public virtual void addEdge(GraphVertex vertex, AptPosition expr, CallContext cc) {
            for (GraphEdge edge = edges; edge != null; edge = edge.next) {
                if (edge.vertex == vertex && edge.expr == expr) { 
                    if (!LockAnalyzer.reportAllLoops || edge.callCtx.inv == cc.inv) { 
                        // for given start context, all loops reachable from the same expression are equivalent
                        return; // already exists
                    }
                }
            }
            edges = new GraphEdge(vertex, expr, edges, cc);
        }
    }
}
