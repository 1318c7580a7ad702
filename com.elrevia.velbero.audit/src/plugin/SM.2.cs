/*
 * Reports a synchronized method that Util.isReadWriteMethod does not accept, unless any method it
 * overrides is also synchronized, passing the method itself as the message argument.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
    public class SM : AuditRule {
        public SM() : base(4) {
        }

        public override void visitMethod(AptMethod method) {
            if (method.isSynchronized() && !Util.isReadWriteMethod(method)) {
                AptMethod[] overridden = method.getOverridden();
                for (int i = 0; i < overridden.Length; ++i) {
                    if (overridden[i].isSynchronized())
                        return;
                }
                message(method, "AuditSM.1", new object[] { method });
            }
        }
    }
}
