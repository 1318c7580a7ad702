/*
 * Per-field audit data that links a field to its class and to a newest-first list of its recorded
 * accesses. Its sync-object vertex starts out null.
 */
namespace com.elrevia.velbero.audit.sync {
    using com.elrevia.velbero.apt;

    public class FieldDesc : AptAuditData {
        public FieldDesc next;
        public ClassDesc cls;
        public AptVariable field;
        public AccessDesc accesses;
        public GraphVertex syncObject;

        /// <summary>
        /// Prepends, so accesses lists the most recently added access first.
        /// </summary>
        public override void addAccessor(MethodDesc methodDesc, VertexList monitors, 
                                        int accAttr, AptPosition @ref) {
            accesses = new AccessDesc(methodDesc, monitors, accAttr, @ref, accesses);
        }

        public FieldDesc(FieldDesc next, ClassDesc cls, AptVariable field) {
            this.next   = next;
            this.cls    = cls;
            this.field  = field;
            syncObject  = null;
        }
    }
}
