/*
 * Reports reachable instanceof, binary and assignment expressions whose dataflow value is always
 * one non-zero constant, even though the model doesn't mark the expression itself as constant.
 */
using java.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.audit.plugin
{
	[JavaFlags(32)]
	public class EVC : com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		public EVC():base(4098)
		{
		}

        public override void visitInstanceofExpression(AptInstanceofExpression expr)
        {
            EVC _plugin = this;
            _plugin.checkExpressionValue(expr);
        }

        public override void visitBinaryExpression(AptBinaryExpression expr)
        {
            EVC _plugin = this;
            _plugin.checkExpressionValue(expr);
        }

        public override void visitAssignmentExpression(AptAssignmentExpression expr)
        {
            EVC _plugin = this;
            if (expr.getKind() != AptObject.ASSIGNMENT_EXPRESSION)
                _plugin.checkExpressionValue(expr);
        }

        [JavaFlags(18)]
        private void checkExpressionValue(AptExpression expr)
        {
            if (expr.isReachable())
            {
                AptValueDomain resultDomain = expr.getDomain();
                // Zero results are excluded here; EVAZ reports those for binary expressions. The
                // isConstant test keeps expressions the model already treats as constant from
                // being reported.
                if (resultDomain != null && !Util.isZero(resultDomain) && resultDomain.isConstant() && !expr.isConstant())
                {
                    message(expr, "AuditEVC.1", null);
                }
            }
        }
    }
}
