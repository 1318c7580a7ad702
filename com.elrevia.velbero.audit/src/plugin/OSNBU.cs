/*
 * Reports every conditional (?:) expression it receives without looking at its operands, but a
 * C# ??, which has no written condition; the constructor's CONDITIONAL_EXPRESSION registration
 * routes them here.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
    /// <summary>
    /// Operator :? not usefull
    /// </summary>
    public class OSNBU : AuditRuleImpl
    {
        public OSNBU() : base(EXPRESSION_GRP)
        {
        }

        public override void visitConditionalExpression(AptConditionalExpression expr)
        {
            // A C# a ?? b comes with no written condition (a bad expression): it is no ?:.
            if (((AptObject) expr.getTestExpression()).getKind() == AptObject.BAD_EXPRESSION)
                return;
            message(expr, "AuditOSNBU.1", null);
        }
    }
}
