using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
    public class UCD : com.elrevia.velbero.audit.impl.AuditRuleImpl {
        public UCD() : base(4) {
        }

        public override void visitClass(AptClass type) {
            // A class declared static has no constructor and cannot be instantiated.
            if (type.isInterface() || type is AptEnum || (type.getDeclaredModifiers() & 16) != 0)
                return;
            // countConstants is -1 for any non-static member, so the sum is positive only when no
            // member is instance-level and at least one list is not empty.
            bool constantsOnly = countConstants(type.getFields()) + countConstants(type.getMethods()) > 0;
            if (constantsOnly) {
                AptMethod[] constructors = type.getConstructors();
                if (constructors.Length == 0 && !type.isStruct()) { 
                    // With no explicit constructor, the implicit public one lets the class be
                    // instantiated (a struct's cannot be declared private).
                    message(type, "AuditUCD.1", new object[] { type });
                }
                for (int i = 0; i < constructors.Length; ++i) {
                    // Every non-private constructor is reported on its own.
                    if (!constructors[i].isPrivate()) {
                        message(constructors[i], "AuditUCD.2", new object[] { type });
                    }
                }
            }
        }
        
        private int countConstants(AptDeclaration[] decls) {
            if (decls.Length == 0)
                return 0;
            for (int i = 0; i < decls.Length; ++i) {
                if (!decls[i].isStatic())
                    return -1;
            }
            return 1;
        }
    }
}
