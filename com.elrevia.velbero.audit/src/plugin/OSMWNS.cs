/*
 * Reports synchronized methods that have overriders not declared synchronized, attaching each such
 * overrider as a sub-message under one message on the synchronized method.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.audit.plugin
{


    /// <summary>
    ///A synchronized method overrides an unsynchronized method
    /// </summary>
    public class OSMWNS : AuditRuleImpl
    {
        public OSMWNS() : base(DECLARATION_GRP)
        {
        }

        public override void visitMethod(AptMethod method)
        {
            if (method.isSynchronized())
            {
                AptMethod[] overridder = method.getOverriders();
                IAuditMessage mes = null;

                for (int i = 0; i < overridder.Length; i++)
                    if (!overridder[i].isSynchronized())
                    {
                        // message may return null. The check below then drops the sub-message, and
                        // the next unsynchronized overrider tries again to create the top-level
                        // message.
                        if (mes == null)
                            mes = message(method, "AuditOSMWNS.1", new Object[] { method });
                        if (mes != null)
                            message(mes, overridder[i], "AuditOSMWNS.2", new Object[] { overridder[i] });
                    }
            }
        }
    }
}
