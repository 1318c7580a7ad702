/*
 * Reports each property of a visited class that has a setter but no getter, attaching message
 * AuditWOP.1 with the property as its argument.
 */
namespace com.elrevia.velbero.audit.plugin {
    using com.elrevia.velbero.apt;

    public class WOP : AuditRule {
        public WOP()
            : base(THREADS) {
        }
        public override void visitClass(AptClass type) {
            AptProperty[] props = type.getProperties();
            for (int i = 0; i < props.Length; i++) {
                if (props[i].getGetter() != null) continue;
                if (props[i].getSetter() == null) continue;
                this.message(props[i], "AuditWOP.1", new object[] { props[i] } );
            }
        }
    }
}
