/*
 * Reports a reachable binary expression of one of six listed kinds whose right operand's data-flow
 * range overlaps 0 to size-1 but also goes past it. size is 64 when the expression's type has kind
 * 117 or 118, and 32 otherwise.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.audit.plugin
{
	
	public class MSCOR : AuditRule
	{
		public MSCOR()
			: base(2)
		{
		}

		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public override void  visitBinaryExpression(AptBinaryExpression expr)
		{
			if (!((AptObject) expr).isReachable())
				return ;
			
			switch (((AptObject) expr).getKind())
			{
				
					
				case 46:
				case 47:
				case 48:
				case 35:
				case 36:
				case 37:
					AptIntegralDomain rightDomain = expr.getRightOperand().getDomain().asIntegral();
					if (rightDomain != null)
					{
						int size = (((AptObject) ((AptExpression) expr).getType()).getKind() == 117 || ((AptObject) ((AptExpression) expr).getType()).getKind() == 118) ? 64 : 32;
						long hi = rightDomain.getHighValue();
						long lo = rightDomain.getLowValue();
						// The nested tests require overlap with 0..size-1, a range that is neither
						// the full Int64 span nor 255 or more wide, and at least one end outside.
						// For example, 0..40 with size 32 is reported, but 0..31 and 40..50 are
						// not.
						if (hi >= 0 && lo < size)
							if (hi != System.Int64.MaxValue || lo != System.Int64.MinValue)
								if (hi - lo < 255)
									if (hi >= size || lo < 0)
									{
										//Message properties
										message(expr, "AuditMSCOR.1", new System.Object[]{((AptExpression) expr).getType(), new java.lang.Integer(size), rightDomain});
									}
					}
					break;
				}
		}
	} // Audit - MSCOR
}
