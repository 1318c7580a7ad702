/*
 * Holds the per-method state of the lock analysis and walks the call graph from an entry point.
 * While the model is visited, callees, monitors, topLevelSyncBlocks and syncExprs are filled.
 * buildConcurrentClosure later explores calls breadth first and records each new CallContext in
 * the callee's proceededStates. Along the way it marks methods reached with no monitor held as
 * concurrent and adds lock-order edges from held monitors to callees' top-level monitors.
 */
namespace com.elrevia.velbero.audit.sync {
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.core;
    using com.elrevia.velbero.util;
    using java.lang;
    
    public class MethodDesc : AptAuditData {
        
        public AptMethod method;
        
        public CalleeDesc callees;
        
        public MethodDesc next;
        
        /// <summary>
        /// Call contexts in which this method was reached, newest first. RC reads this list to
        /// decide whether an unlocked access always runs under some caller's lock.
        /// </summary>
        public CallContext proceededStates;
        
        /// <summary>
        /// Vertex for synchronized statements whose lock expression refers to this method; created
        /// lazily by LockAnalyzer.visitSynchronizedStatement.
        /// </summary>
        public GraphVertex syncObject;
        
        public ClassDesc cls;
        
        public int attr;
        
        /// <summary>
        /// Monitors held at the point currently being visited, innermost on top; pushed for
        /// synchronized methods and blocks and popped through MonitorContext.
        /// </summary>
        public VertexList monitors;
        
        public VertexList topLevelSyncBlocks;
        
        public SafeArrayList syncExprs;
        
        public MethodDesc nextEntryPoint;
        public const int M_CONCURRENT = 262144;
        public const int M_ENTRY_POINT = 524288;
        private const int CALL_THROUGH_SUPER = 8;

        public override bool isConcurrent() {
            int a;
            if ((this.attr & MethodDesc.M_CONCURRENT) == 0) {
                a = 0;
            } else {
                a = 1;
            }
            return a != 0;
        }
        
        public sealed override bool isConstructor() {
            return this.method.isConstructor();
        }
        
        public MethodDesc(MethodDesc next, ClassDesc cls, AptMethod method) : 
                base() {
            this.next = next;
            this.cls = cls;
            this.method = method;
            this.monitors = new VertexList();
            this.topLevelSyncBlocks = new VertexList();
            this.syncExprs = new com.elrevia.velbero.util.SafeArrayList();
        }
        
        public override void addState(CallContext cc) {
            cc.next = this.proceededStates;
            this.proceededStates = cc;
        }
        
        /// <summary>
        /// Prepends the call edge. A call not made through super is also fanned out to each
        /// non-abstract overrider, so a virtual call is assumed to reach any override. If
        /// overrideAlienMethods is false, the fan-out applies only to callees whose class has
        /// sources.
        /// </summary>
        public override void addCallee(LockAnalyzer la, MethodDesc method, int attr, com.elrevia.velbero.apt.AptPosition callExpr, VertexList monitors) {
            CalleeDesc callee = new CalleeDesc(this.callees, this.cls, method, attr, callExpr, monitors);
            this.callees = callee;
            if ((attr & MethodDesc.CALL_THROUGH_SUPER) == 0) {
                // create fictitious callee descriptors for all overriders of alien methods (to avoid false negatives)
                if (LockAnalyzer.overrideAlienMethods || callee.method.method.getDeclaringClass().hasSources()) {
                    AptMethod[] overriders = callee.method.method.getOverriders();
                    for (int i = 0; i < overriders.Length; i++) {
                        if (!overriders[i].isAbstract()) {
                            this.callees = new CalleeDesc(this.callees, this.cls, la.getMethodDescriptor(overriders[i]), callee);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns true when an equal state is already recorded for this method, so the traversal
        /// does not expand it again.
        /// </summary>
        private bool _levelDeadlockCheck(CallContext state) {
            for (CallContext proceeded = this.proceededStates; proceeded != null; proceeded = proceeded.next) {
                if (proceeded.equalState(state)) {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Starts from a root callee for this method placed in the shared CallContext.entryPoint,
        /// then handles one call depth per pass, chaining each level through breadthFirst.
        /// </summary>
        public override void buildConcurrentClosure() {
            this.attr |= MethodDesc.M_CONCURRENT;
            CalleeDesc root = new CalleeDesc(this);
            CallContext.entryPoint.inv = root;
            CallContext level = CallContext.entryPoint;
            do {
                CallContext nextLevel = null;
                for (CallContext context = level; context != null; context = context.breadthFirst) {
                    MethodDesc desc = context.inv.method;
                    // With monitors held, a top-level block whose monitor is already held is
                    // reentrant and adds no edge; every other block gets an edge from the
                    // innermost held monitor. For held [A] and blocks [A, B], A is found and B is
                    // not, so only A→B is added, at position syncExprs[1].
                    if (context.monitors.Length != 0) {
                        if (desc.topLevelSyncBlocks != null) {
                            for (int blockIndex = desc.topLevelSyncBlocks.size() - 1; blockIndex >= 0; blockIndex--) {
                                int monitorIndex = context.monitors.Length - 1;
                                while (monitorIndex >= 0 && desc.topLevelSyncBlocks.get(blockIndex) != context.monitors[monitorIndex]) {
                                    monitorIndex--;
                                }
                                if (monitorIndex < 0) {
                                    context.monitors[context.monitors.Length - 1].addEdge(desc.topLevelSyncBlocks.get(blockIndex), (AptPosition)desc.syncExprs.get(blockIndex), context);
                                }
                            }
                        }
                    } else {
                        // Reached with no monitor held, so this method can run unguarded from the
                        // entry point.
                        desc.attr |= MethodDesc.M_CONCURRENT;
                    }
                    // Each callee becomes a candidate state for the next level; only states its
                    // method has not already seen are kept and recorded.
                    for (CalleeDesc callee = desc.callees; callee != null; callee = callee.next) {
                        CallContext state = new CallContext(context, nextLevel, callee);
                        if (!callee.method._levelDeadlockCheck(state)) {
                            callee.method.addState(state);
                            nextLevel = state;
                        }
                    }
                }
                // Clearing breadthFirst after each level frees these contexts to be linked into
                // later levels and later closures.
                CallContext following;
                for (; level != null; level = following) {
                    following = level.breadthFirst;
                    level.breadthFirst = null;
                }
                level = nextLevel;
            } while (level != null);
            // Detaches the root so the shared entryPoint context keeps no reference to this
            // closure.
            CallContext.entryPoint.inv = null;
        }
    }
}
