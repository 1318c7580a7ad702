/*
 * One edge of the lock graph, running from the vertex whose list holds it to vertex, found at expr
 * in context callCtx. Its mask starts empty and collects deadlock report bits.
 */
namespace com.elrevia.velbero.audit.sync {
    using com.elrevia.velbero.apt;

    public class GraphEdge {
        public GraphEdge next;
        public AptPosition expr;
        public GraphVertex vertex;
        public CallContext callCtx;
        public long mask;

        public GraphEdge(GraphVertex vertex, AptPosition expr, GraphEdge sibling, 
                        CallContext cc) {
            this.next     = sibling;
            this.callCtx  = cc;
            this.mask     = 0;
            this.expr     = expr;
            this.vertex   = vertex;
        }
    }
}
