/*
 * Reports abstract classes that are not interfaces when their methods and their fields both pass
 * ACD.containsDeclaration with the flag values 1024 and 49. Methods declared by the root object
 * class are dropped first, so inherited object members never count toward the method test.
 */
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;
using java.lang;

namespace com.elrevia.velbero.audit.plugin {
    public class CSI : AuditRuleImpl {
        public CSI() : base(4) { }

        public override void visitClass(AptClass type) {
            if (!type.isInterface() && type.isAbstract()) {
                SafeArrayList safeArrayList = new SafeArrayList();
                AptMethod[] aptMethods = type.getAllMethods();

                    for (int index = 0; index < aptMethods.Length; ++index)
                        if (!aptMethods[index].getDeclaringClass().isObject())
                            safeArrayList.add((object) aptMethods[index]);

                // The filtered list is copied into a typed AptMethod array; the fields from
                // getAllFields are passed unfiltered.
                AptMethod[] methods = (AptMethod[]) ((AptMethod[]) safeArrayList.toArray(new AptMethod[safeArrayList.size()]));

                    if (ACD.containsDeclaration(methods, 1024, true) && ACD.containsDeclaration(type.getAllFields(), 49, true))
                        this.message((AptObject) type, "AuditCSI.1", new object[1] { (object) type});
                
            }
        }
    }
}
