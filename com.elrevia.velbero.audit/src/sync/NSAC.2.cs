/*
 * Reports calls to methods of configured classes that are made outside any synchronized method or
 * synchronized-statement body. setParameters supplies the class names. visitMethodCallExpression
 * finds the unguarded calls and either reports them at once or, when uselockgraph is on, defers
 * them. analyzeModel then reports a deferred call only if the lock analysis marked its caller as
 * concurrent, so it depends on the closures having been built first.
 */
namespace com.elrevia.velbero.audit.sync {
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.core;
    using com.elrevia.velbero.core.plugin.audit;
    using com.elrevia.velbero.util;
    using java.lang;
    using java.io;
    using java.util;
    
    public class NSAC : AuditRule {
        
        #region Private Fields
        
        private const int KIND_CLASS_TARGET = 75;
        
        private const int KIND_ANONYMOUS_CLASS_TARGET = 76;
        
        /// <summary>
        /// Qualified names of the classes whose methods are expected to be called under a lock.
        /// </summary>
        private java.util.HashSet classNames;
        
        /// <summary>
        /// Unguarded calls that are held back until analyzeModel when useLockGraph is set.
        /// </summary>
        private SafeArrayList deferredCalls;
        
        private bool useLockGraph;
        #endregion
        #region Public Constructors
        
        public NSAC() : 
                base(6) {
            this.classNames = new java.util.HashSet();
            this.deferredCalls = new SafeArrayList();
        }
        #endregion
        #region Public Methods
        
        public override void analyzeModel(AptModel model) {
            if (this.useLockGraph) {
                // A deferred call is reported only when its caller has a descriptor that is marked
                // concurrent, meaning the caller was reached with no monitor held from some entry
                // point.
                for (int index = this.deferredCalls.size() - 1; index >= 0; index--) {
                    AptMethodCallExpression call = (AptMethodCallExpression)this.deferredCalls.get(index);
                    AptMethod caller = call.getDeclaringMethod();
                    if (caller != null) {
                        MethodDesc desc = (MethodDesc)caller.getAuditData(java.lang.Class.FromType(typeof(com.elrevia.velbero.audit.sync.MethodDesc)));
                        if (desc != null && desc.isConcurrent()) {
                            this.message(call, "AuditNSAC.2", null);
                        }
                    }
                }
            }
        }

        public override bool requiresResourceLockAnalysis() {
            return true;
        }
        
        /// <summary>
        /// Collects names from the ids of the classlist parameter and from each line of the file at
        /// classlistpath, keeping lines as they are. A read error is printed and stops reading, but
        /// names already read stay in the set. The finally block closes the reader even after a
        /// failure.
        /// </summary>
        public override void setParameters(IParameterRegistry registry) {
            IListParameter classList = (IListParameter)registry.getParameter("classlist", 5);
            IParameter[] parameters;
            int i;
            if (classList != null) {
                parameters = ((IParameterRegistry)classList).getParameters();
                for (i = 0; i < parameters.Length; i++) {
                    this.classNames.add(parameters[i].getId());
                }
            }
            string path = registry.getStringValue("classlistpath", (string)null);
            if (path != null && path.Length > 0) {
                java.io.BufferedReader reader = null;
                try {
                    reader = new java.io.BufferedReader(new java.io.FileReader(path));
                    string line;
                    while ((line = reader.readLine()) != null) {
                        this.classNames.add(line);
                    }
                } catch (java.io.IOException e) {
                    e.printStackTrace();
                } finally {
                    if (reader != null) {
                        try {
                            reader.close();
                        } catch (java.io.IOException closeError) {
                            closeError.printStackTrace();
                        }
                    }
                }
            }
            this.useLockGraph = registry.getBooleanValue("uselockgraph", false);
        }
        
        public override void visitMethodCallExpression(AptMethodCallExpression call) {
            AptMethod caller = call.getDeclaringMethod();
            // A synchronized caller counts as guarded throughout its body.
            if (caller != null && !caller.isSynchronized()) {
                AptMethod callee = (AptMethod)call.getReferencedDeclaration();
                if (callee != null && this.classNames.contains(callee.getDeclaringClass().getQualifiedName())) {
                    AptObject node = call;
                    AptObject child = node;
                    // Walks up the parents while keeping the previous node in child. The call
                    // counts as guarded only if it lies inside the body of an enclosing
                    // synchronized statement, not inside its lock expression.
                    for (; (node = node.getParent()) != null; child = node) {
                        if ((node is AptSynchronizedStatement) && (((AptSynchronizedStatement)node)).getBody() == child) {
                            return ;
                        }
                    }
                    AptObject target = call.getTarget();
                    // Calls whose target kind is 75 or 76 are never reported.
                    if (target != null && target.getKind() != KIND_CLASS_TARGET && target.getKind() != KIND_ANONYMOUS_CLASS_TARGET) {
                        if (this.useLockGraph) {
                            this.deferredCalls.add(call);
                        } else {
                            this.message(call, "AuditNSAC.1", null);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
