/*
 * Reports binary expressions of kind 42 whose right operand has a data-flow domain that
 * Util.isZero accepts.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.parserCommon;

namespace com.elrevia.velbero.audit.plugin
{
	public class DBZ : AuditRule
	{
		public DBZ():base(2)
		{
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public override void  visitBinaryExpression(AptBinaryExpression expr)
		{
            // The domain is fetched for every binary expression before the kind is checked; a null
            // domain is skipped and nothing is reported.
            AptValueDomain dod = expr.getRightOperand().getDomain();
            if (dod != null)
            {
                if (Util.isZero(dod) && expr.getKind() == 42)
                {
                    message(expr, "AuditDBZ.1", (object[]) null);
                }
            }
		}
	}
}
