using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.plugin
{
	public class PCSS:com.elrevia.velbero.audit.plugin.AuditRule
	{
		private int side;
		public PCSS():base(2)
		{
		}
		
		public override void  visitBinaryExpression(AptBinaryExpression expr)
		{
			if (isComparison(((AptObject) expr).getKind()))
			{
				AptExpression left = expr.getLeftOperand();
				AptExpression right = expr.getRightOperand();
				
				// Side 1 reports a constant on the right and side 0 reports one on the left. When
				// both sides are constant, nothing is reported.
				if ((side == 1 && isConstVar(right, left)) || (side == 0 && isConstVar(left, right)))
					message(expr, "AuditPCSS.1", null);
			}
		}
		
		/// <summary>
		/// Called by the analyzer loading the rule, before visit methods are called.
		/// This can be overridden to read and discover the parameters' values.
		/// </summary>
		/// <param name="registry">The parameter registry.</param>
		public override void  setParameters(IParameterRegistry registry)
		{
			// If there is no "Side" parameter, side keeps its default of 0.
			IEnumParameter enumParameter = (IEnumParameter) getAnalyzer().getParameterRegistry().getParameter("Side", 4);
			if (enumParameter != null)
				side = enumParameter.getOrdinalValue();
		}
		
		/// <summary>
		/// Tests whether a kind is a comparison operator.
		/// </summary>
		/// <param name="kind">The kind to test.</param>
		/// <returns>Returns <code>true</code> iff the kind is a comparison operator.</returns>
		private bool isComparison(int kind)
		{
			switch (kind)
			{
				
				// These six operator kinds are treated as the comparison operators.
				case 51:  // fall through
				case 52:  // fall through
				case 58:  // fall through
				case 59:  // fall through
				case 60:  // fall through
				case 61: 
					return true;
				}
			return false;
		}
		
		private bool isConstVar(AptExpression left, AptExpression right)
		{
			return left.isConstant() && !(right.isConstant());
		}
	} //class PCSS
	
} //namespace
