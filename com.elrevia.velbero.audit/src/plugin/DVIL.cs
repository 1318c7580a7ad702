/*
 * Reports variables declared inside nested blocks. For each variable it walks the parents up to
 * the enclosing method and reports once on the first ancestor whose kind is one of four listed
 * values; for-loop initializer variables are skipped.
 */
using System;
using System.Security;
using System.Xml.Serialization;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.ms.vjsharp.util.zip;
using System.Runtime.CompilerServices;

namespace com.elrevia.velbero.audit.plugin
{
    using AptMethod = com.elrevia.velbero.apt.AptMethod;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using AptVariable = com.elrevia.velbero.apt.AptVariable;
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
    public class DVIL : com.elrevia.velbero.audit.impl.AuditRuleImpl
    {
        public DVIL() : base(4)
        {
        }
        public override void visitVariable(AptVariable var)
        {
            // exclude for loop initializer
            if (Util.isForInit(var))
                return;
            // The walk stops at the first method ancestor, so nodes outside the method are not
            // examined.
            for (AptObject node = var.getParent(); node != null && node is AptMethod == false; node = node.getParent())
            {
                int k = node.getKind();
                if (k == 10 || k == 3 || k == 24 || k == 28)
                {
                    this.message(var, "AuditDVIL.1", new Object[] { var });
                    break;
                }
            }
        }
    }
}
