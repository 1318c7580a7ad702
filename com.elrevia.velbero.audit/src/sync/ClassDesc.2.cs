/*
 * Per-class audit data holding newest-first linked lists of the class's method and field
 * descriptors. It also holds two lock-graph vertices, created by the given LockAnalyzer, for the
 * class-level monitors.
 */
namespace com.elrevia.velbero.audit.sync {
    using com.elrevia.velbero.apt;

    public class ClassDesc : AptAuditData {
        public MethodDesc methods;
        public FieldDesc fields;
        public AptClass cls;
        public GraphVertex classMonitor;      // synchronized(XXX.class)
        public GraphVertex metaclassMonitor;  // synchronized(Class.getClass()) 

        public ClassDesc(LockAnalyzer la, AptClass cls) {
            this.cls = cls;
            classMonitor = la.createVertex();
            metaclassMonitor = la.createVertex();
        }
        /// <summary>
        /// Prepends a new descriptor and returns it, so the list runs in reverse order of addition.
        /// </summary>
        public override MethodDesc addMethod(AptMethod mth) { 
            return methods = new MethodDesc(methods, this, mth);
        }

        public override FieldDesc addField(AptVariable key) {
            return fields = new FieldDesc(fields, this, key);
        }
    }
}
