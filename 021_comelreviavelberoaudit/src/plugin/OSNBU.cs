/*
 * Reports every conditional (?:) expression it receives without looking at its operands; the
 * constructor's CONDITIONAL_EXPRESSION registration routes them here.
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
            message(expr, "AuditOSNBU.1", null);
        }
    }
}
