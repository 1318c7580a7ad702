/*
 * Flags explicit narrowing casts whose result, by the integral domains that data-flow analysis
 * gives the operand and the cast, can differ from the operand's value. Requesting that analysis is
 * what makes those domains available here.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> DowncastingLoss
	/// </summary>
	public class DL : AuditRule
	{
        public DL()
            : base(2)
        {
        }

        public override bool requiresDataFlowAnalysis()
		{
			return true;
		}

        public override void visitCastExpression(AptCastExpression expr)
        {
            // Unreachable code and implicit casts are never reported.
            if (!expr.isReachable() || expr.isImplicitCast())
                return;
            // A widening cast, such as int to long, fails this test and returns. A narrowing one,
            // such as long to int, goes on.
            if (!expr.getType().isAssignableTo(expr.getOperand().getType()))
                return;
            AptIntegralDomain expdomain = expr.getDomain().asIntegral();
            AptIntegralDomain opdomain = expr.getOperand().getDomain().asIntegral();
            // A null domain means the value is not integral, and nothing is reported. Otherwise
            // one of three mismatches reports: the result's zero-bit mask is -1 while the
            // operand's is not; the ones-bit masks differ; or the operand's range lies wholly
            // outside the result's.
            if (expdomain != null && opdomain != null)
                if (expdomain.getZeroBitMask() == -1L && 
                    opdomain.getZeroBitMask() != -1L)
                    message(expr, "AuditDL.1", null);
                else if (expdomain.getOnesBitMask() != opdomain.getOnesBitMask()
                        || opdomain.getHighValue() < expdomain.getLowValue()
                        || opdomain.getLowValue() > expdomain.getHighValue())
                    message(expr, "AuditDL.1", null);
		}
    }
}
