/*
 * Uses data-flow domains to report an integer cast whose target is narrower than the operand's
 * possible bits. The check compares the integral domains of the cast result and of its operand. It
 * returns early when their masks disagree, when their ranges don't overlap, or when the operand
 * range already fits the target type. Otherwise it compares the operand's possible-bit mask after
 * cutting it to each type's width.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow.values;
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.plugin
{

	public class MDL : AuditRule
	{
		
		public MDL()
			: base(2)
		{
		}
		
		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}
		
		public override void  visitCastExpression(AptCastExpression expr)
		{
			//Cannot cast from a null domain
			if (!((AptObject) expr).isReachable())
				return ;
			
			AptExpression operand = expr.getOperand();
			AptType opType = operand.getType();
			AptType castType = expr.getType();
			// Only casts to an integer type that is assignable to the operand's type are examined.
			if (castType.isIntegerType() && castType.isAssignableTo(opType))
			{
				AptIntegralDomain castDomain = expr.getDomain().asIntegral();
				AptIntegralDomain opDomain = operand.getDomain().asIntegral();
				if (castDomain != null && opDomain != null)
				{
					if (castDomain.getZeroBitMask() == - 1)
						if (opDomain == null || opDomain.getZeroBitMask() != - 1)
							return ;
					if (castDomain.getOnesBitMask() != opDomain.getOnesBitMask())
						return ;
					if (opDomain.getHighValue() < castDomain.getLowValue() || opDomain.getLowValue() > castDomain.getHighValue())
						return ;
					// An operand range within the target type's min and max loses no value, so
					// nothing is reported.
					if (opDomain.getLowValue() >= castDomain.minTypeValue() && opDomain.getHighValue() <= castDomain.maxTypeValue())
						return ;
					
					// bitMask is the complement of the operand's zero-bit mask; for example, a
					// zero mask of ~0xFF gives 0xFF.
					long bitMask = (opDomain.getZeroBitMask()) ^ - 1;
					
					if (((AptObject) castType).getKind() == 110 && bitMask == 0xFFFF)
						return ;
					if (bitMask != - 1)
					{
						// A left shift and then a logical right shift by 64 minus the bit size
						// keeps only the low bits of each width. For example, 0x1FF stays 0x1FF at
						// 32 bits but becomes 0xFF at 8 bits, so a message is issued.
						int shift = 64 - opDomain.bitSize();
						int shift2 = 64 - castDomain.bitSize();
						if (((long) (((ulong) (bitMask << shift)) >> shift)) != ((long) (((ulong) (bitMask << shift2)) >> shift2)))
						{
							message(expr, "AuditMDL.1", new System.Object[]{new java.lang.Long(bitMask)});
						}
					}
				}
			}
		}
	} // Audit - MDL
}
