/*
 * Reports each field of kind 306 that is static, final and not private, when its declaring type is
 * a class. The field itself is the message argument.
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
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;

	public class DCI : AuditRuleImpl {
        public DCI(): base(4) {}

        public override void  visitVariable(AptVariable field) {
            // Other variable kinds, and variables with no declaring class, return early, before
            // getDeclaringClass is dereferenced below.
            if ((field.getKind() != AptObject.FIELD_DECLARATION) || (field.getDeclaringClass() == null))
                return ;
            
			if (field.getDeclaringClass().isClass() && !field.isPrivate() && field.isStatic() && field.isFinal()) 
                message(field, "AuditDCI.1", new Object[]{field});
        }
    }
}
