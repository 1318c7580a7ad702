/*
 * Enforces which side of a comparison a constant belongs on. In mode 0, a constant left operand
 * against a non-constant right one is reported, as in 5 == x. Mode 1 reports the mirror case, as
 * in x == 5. Comparisons where both or neither operand is constant are never reported.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
	
	public class PCSS:com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		private const int RIGHT_SIDE = 0;
		private const int LEFT_SIDE = 1;
		private int mode; // 1 = left side, 0 = right side

		public PCSS() : base(2)
		{
		}

		public override void visitBinaryExpression(AptBinaryExpression expr)
		{
PCSS this_Renamed = this;
			if (!this_Renamed.isComparation(((com.elrevia.velbero.apt.AptObject) expr).getKind()))
				return ;

			AptExpression left = expr.getLeftOperand();
			AptExpression right = expr.getRightOperand();

			if (mode == 1 && this_Renamed.invalidReplacing(right, left) || mode == 0 && this_Renamed.invalidReplacing(left, right))
				message(expr, "AuditPCSS.1", null);
		}
		
		public override void setParameters(com.elrevia.velbero.core.IParameterRegistry registry)
		{
			// Reads Side from the analyzer's registry, not from the argument. When Side is absent,
			// mode keeps its default of 0.
			com.elrevia.velbero.core.IEnumParameter param = (com.elrevia.velbero.core.IEnumParameter) getAnalyzer().getParameterRegistry().getParameter("Side", 4);
			if (param != null)
				this.mode = param.getOrdinalValue();
		}
		
		/// <summary>
		/// Only these six binary kinds count as comparisons.
		/// </summary>
		private bool isComparation(int id)
		{
			switch (id)
			{
				
				case AptObject.LT_EXPRESSION:
				case AptObject.GT_EXPRESSION:
				case AptObject.LE_EXPRESSION:
				case AptObject.GE_EXPRESSION:
				case AptObject.EQ_EXPRESSION:
				case AptObject.NE_EXPRESSION: 
					return true;
				
			}
			return false;
		}
	
		private bool invalidReplacing(AptExpression left, AptExpression right)
		{
			return left.isConstant() && !right.isConstant(); // right side is not constant
		}
	}
}
