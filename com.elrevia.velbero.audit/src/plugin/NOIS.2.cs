/*
 * Reports an if statement whose condition is a negation, either when the statement has an else
 * branch or when the negated operand is a comparison.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
	public class NOIS : AuditRule
	{
		public NOIS() : base(1)
		{
		}

		public override void visitIfStatement(AptIfStatement stmt)
		{
			AptExpression cond = stmt.getCondition();
			if (cond.getKind() == AptObject.COND_NOT)
			{
				int kind = ((AptUnaryExpression) stmt.getCondition()).getOperand().getKind();
				// For example, if (!(a < b)) is reported even without an else, while if (!done) is
				// reported only when it has an else.
				if (stmt.getElseStatement() != null || kind == AptObject.NOT_EQUAL_TO || kind == AptObject.EQUAL_TO
					 || kind == AptObject.MORE || kind == AptObject.LESS || kind == AptObject.MORE_EQUAL
					 || kind == AptObject.LESS_EQUAL)
					this.message(cond, "AuditNOIS.1", null);
			}
		}
	}
}
