/*
 * Uses data-flow value ranges to report reachable binary expressions of the listed kinds. A report
 * is made when the right operand's whole range lies below zero or at or above the bit width.
 */
using com.ms.vjsharp;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.core.plugin.audit;
using java.lang;


namespace com.elrevia.velbero.audit.plugin
{
	public class SCOR : AuditRule
	{
		public SCOR() : base(2)
		{
		}

		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}

		public override void visitBinaryExpression(AptBinaryExpression expr)
		{
			if (!expr.isReachable())
			{
				return;
			}
			switch (expr.getKind())
			{
				case '.':
				case '/':
				case '0':
				case '#':
				case '$':
				case '%':
				{
					AptIntegralDomain rightDomain = expr.getRightOperand().getDomain().asIntegral();
					if (rightDomain != null)
					{
						// The width is 64 for result types of the two kinds tested, and 32
						// otherwise. Example: with width 32, a right range of 32 to 40 is
						// reported, while -5 to 3 is not, since part of it lies inside the range.
						int bits = (expr.getType().getKind() == ((int)'u') || expr.getType().getKind() == ((int)'v')) 
							? 64 : 32;
						long high = rightDomain.getHighValue();
						long low = rightDomain.getLowValue();
						if (high < 0 || low >= bits)
						{
							message(expr, "AuditSCOR.1", new object[]
							{
								expr.getType(),
								new Integer(bits),
								rightDomain
							});
						}
					}
					break;
				}
			}
		}
	}
}
