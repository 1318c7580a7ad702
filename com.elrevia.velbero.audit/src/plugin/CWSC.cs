/*
 * Reports any class whose simple name matches a java.lang class that the running Java runtime can
 * load, passing the qualified name to the message.
 */
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.ms.vjsharp.cor;
using java.lang;

namespace com.elrevia.velbero.audit.plugin {
    public class CWSC : AuditRuleImpl {
        public CWSC() : base(4) { }

        public override void visitClass(AptClass type) {
            string name = type.getName();
            string str1;

            try {
                string str2 = new StringBuffer().append("java.lang.").append(name).ToString();
                // A class named String loads java.lang.String and is reported; a name with no
                // match throws ClassNotFoundException and leaves str1 null.
                java.lang.Class.forName(str2);
                str1 = str2;
            } catch (ClassNotFoundException ex) {
                str1 = (string) null;
            }

            if (str1 == null)
                return;

            this.message((AptObject) type, "AuditCWSC.1", new object[1] {
        (object) str1
      });
        }
    }
}
