/*
 * Reports a class that has java.lang.Cloneable among its ancestors but where findMethod, called
 * with false, finds no clone() method. The message carries the class itself.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.audit.plugin{
    using AptClass = com.elrevia.velbero.apt.AptClass;

    public class DCFC : AuditRuleImpl {
        
        public DCFC(): base(4){}

        
        public override void  visitClass(AptClass decl) {
            AptClass[] all = decl.getAncestors();
            for (int i = 0; i < all.Length; i++)
                if ("java.lang.Cloneable".Equals(((AptDeclaration) all[i]).getQualifiedName())) {
                    if (decl.findMethod("clone()", false) == null) 
					message(decl, "AuditDCFC.1", new Object[]{decl});

                    // Stopping at the first matching ancestor keeps a class that reaches Cloneable
                    // through several ancestors to at most one message.
                    break;
                }
        }
    }
}
