/*
 * Reports abstract methods that override concrete ones. For each abstract method it scans the
 * whole overridden closure and gathers every non-abstract ancestor method as a sub-message under a
 * single message on the abstract method.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.audit.plugin
{


    /// <summary>
    /// Overridden abstract method
    /// </summary>
    public class ONAMAM : AuditRuleImpl
    {
        public ONAMAM() : base(DECLARATION_GRP)
        {
        }

        public override void visitMethod(AptMethod method)
        {
            IAuditMessage msg = null;
            if (method.isAbstract())
            {
                AptMethod[] ovr = method.getOverriddenClosure();
                for (int i = 0; i < ovr.Length; i++)
                    if (!ovr[i].isAbstract())
                    {
                        // The top-level message is created only when the first concrete ancestor
                        // is found, so a method with no concrete ancestor produces nothing and one
                        // report carries them all.
                        if (msg == null)
                            msg = message(method, "AuditONAMAM.1", new Object[] { method });
                        message(msg, ovr[i], "AuditONAMAM.2", new Object[] { ovr[i] });
                    }
            }
        }
    }
}
