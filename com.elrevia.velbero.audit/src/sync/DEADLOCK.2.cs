/*
 * Finds cycles in the lock graph, where an edge means one lock is entered while another is held,
 * and reports each cycle as a possible deadlock. analyzeModel searches level by level from every
 * vertex and reports each loop back to the start whose edges were not already reported together.
 * reportEdge tags each edge of the cycle with the report number and adds a message for every call
 * on the edge's context chain.
 */
namespace com.elrevia.velbero.audit.sync {
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.core.plugin.audit;

    public class DEADLOCK : AuditRule {
        public DEADLOCK() : base(THREADS) {
        }
        public override bool requiresResourceLockAnalysis() {
            return true;
        }
        /// <summary>
        /// These are static fields on LockAnalyzer, so they must be set before any search reads
        /// them.
        /// </summary>
        public override void setParameters(com.elrevia.velbero.core.IParameterRegistry registry) {
            LockAnalyzer.reportAllLoops     = registry.getBooleanValue("report-all-loops", false);
            LockAnalyzer.allPublicReentrant = registry.getBooleanValue("all-public-reentrant", false);
            LockAnalyzer.overrideAlienMethods = registry.getBooleanValue("override-alien-methods", false);
        }

        void reportEdge(GraphEdge edge, int cycle, IAuditMessage mainMessage) { 
            // Tags the edge with bit cycle & 63; for example, cycle 3 sets bit 3 (value 8).
            edge.mask |= 1L << (cycle & 63);
            IAuditMessage msg = this.message(mainMessage, edge.expr, "AuditDEADLOCK.2",
                                             new object[]{ new java.lang.Integer(cycle) });
            // Walks caller contexts until it reaches one with no invocation, such as a root
            // context.
            for (CallContext cc = edge.callCtx; cc.inv != null; cc = cc.up) { 
                this.message(msg, cc.inv.callExpr, "AuditDEADLOCK.3",
                             new object[]{ new java.lang.Integer(cycle),  cc.inv.method.method });
            }
        }
        public override void analyzeModel(AptModel model) {
            int report = 0;
            // mark grows for each start vertex, so markers left by earlier searches never equal it
            // and those vertices count as unvisited.
            int mark = 1;
            for (GraphVertex vertex = LockAnalyzer.instance.getVertices(); 
                vertex != null; // for each vertex 
                vertex = vertex.next, mark++)
            { 
                vertex.breadthFirst = null;
                vertex.marker = mark;
                bool foundLoop = false;
                GraphVertex next = vertex;
                do {  
                    GraphVertex nextBreadthFirst = null;
                    for (GraphVertex curr = next; curr != null; curr = curr.breadthFirst) {
                        for (GraphEdge edge = curr.edges; edge != null; edge = edge.next) { 
                            GraphVertex toVertex = edge.vertex;
                            if (toVertex == vertex) { // found loop
                                // ANDs the masks along the path back to the start. A nonzero
                                // result means an earlier report already tagged every edge of this
                                // loop, so the loop is not reported again.
                                long mask = edge.mask;
                                GraphVertex g = curr;
                                while (g != vertex) {
                                    mask &= g.backEdge.mask;
                                    g = g.pred;
                                }      
                                foundLoop = true;                              
                                if (mask == 0) { 
                                    report += 1;
                                    IAuditMessage msg = this.message(edge.expr, "AuditDEADLOCK.1",
                                                                    new object[]{ new java.lang.Integer(report) });
                                    reportEdge(edge, report, msg);
                                    g = curr;
                                    while (g != vertex) { 
                                        this.reportEdge(g.backEdge, report, msg);
                                        g = g.pred;
                                    }
                                }
                            } else { 
                                // On the first visit in this search, the code records the
                                // predecessor and the edge used, then pushes the vertex onto the
                                // next level's list.
                                if (toVertex.marker != mark) {
                                    toVertex.pred = curr;
                                    toVertex.marker = mark;
                                    toVertex.breadthFirst = nextBreadthFirst;
                                    nextBreadthFirst = toVertex;
                                    toVertex.backEdge = edge;
                                }
                            }
                        }
                    }
                    // Stops after the level in which a loop was found, unless reportAllLoops asks
                    // to keep going.
                    next = nextBreadthFirst;
                } while (next != null && (!foundLoop || LockAnalyzer.reportAllLoops));
            }
        }
    }
}
