/*
 * Checks every method named finalize. It reports AuditIFM.1 when the method takes parameters, and
 * AuditIFM.2 unless its last statement calls a method named finalize on a target of kind 142. It
 * reports AuditIFM.3 when that call is the only statement.
 */
using System;
namespace com.elrevia.velbero.audit.plugin
{
    using AptExpression = com.elrevia.velbero.apt.AptExpression;
    using AptStatement = com.elrevia.velbero.apt.AptStatement;
    using AptExpressionStatement = com.elrevia.velbero.apt.AptExpressionStatement;
    using AptMethod = com.elrevia.velbero.apt.AptMethod;
    using AptMethodCallExpression = com.elrevia.velbero.apt.AptMethodCallExpression;
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;

    public class IFM : AuditRuleImpl
    {
        public IFM() : base(4)
        {
        }
        public override void  visitMethod(AptMethod method)
        {
            if (((System.Object) method.getName()).Equals("finalize"))
            {
                AptStatement[] statements = method.getBody().getStatements();
                if (method.getParameters().Length > 0)
                    message(method, "AuditIFM.1", new Object[]{method});
                // An empty body skips the call search and falls through to AuditIFM.2.
                if (statements.Length != 0)
                {
                    AptStatement last = statements[statements.Length - 1];
                    if (last is AptExpressionStatement)
                    {
                        AptExpression expr = ((AptExpressionStatement) last).getExpression();
                        if (expr is AptMethodCallExpression)
                        {
                            AptMethodCallExpression call = (AptMethodCallExpression) expr;
                            AptMethod md = call.getMethod();
                            AptExpression trg = call.getTarget();
                            if (trg != null && ((com.elrevia.velbero.apt.AptObject)trg).getKind() == com.elrevia.velbero.apt.AptObject.SUPER_EXPRESSION && md != null && ((System.Object) md.getName()).Equals("finalize"))
                            {
                                if (statements.Length == 1)
                                    message(method, "AuditIFM.3", new Object[]{method});
                                // Returning here is the only way past AuditIFM.2, so a matching
                                // last call is never reported as missing.
                                return ;
                            }
                        }
                    }
                }
                message(method, "AuditIFM.2", new Object[]{method});
            }
        }
    }
}
