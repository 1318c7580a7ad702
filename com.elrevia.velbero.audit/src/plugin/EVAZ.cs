/*
 * Reports binary expressions whose computed value domain is zero, except those of kind 103.
 */
using java.lang;

namespace com.elrevia.velbero.audit.plugin
{
	using com.ms.vjsharp.cor;
	using AptBinaryExpression = com.elrevia.velbero.apt.AptBinaryExpression;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;

    [JavaFlags(32)]
	public class EVAZ : AuditRuleImpl
	{
		public EVAZ() : base(4098)
		{
		}

		public override void visitBinaryExpression(AptBinaryExpression expr)
		{
			// Unreachable expressions are skipped, so dead code never yields this message.
			if (expr.isReachable())
			{
				AptValueDomain resultDomain = expr.getDomain();
				if (resultDomain != null && Util.isZero(resultDomain) && expr.getKind() != com.elrevia.velbero.apt.AptObject.ASSIGNMENT_EXPRESSION)
				{
					message(expr, "AuditEVAZ.1", null);
				}
			}
		}
    }
}
