/*
 * Reports integer casts that can drop significant bits of their operand. It compares the data-flow
 * value domains of the operand and the cast result. The method returns early in several cases: the
 * cast is unreachable, not narrowing, has no integral domain, has ranges that cannot overlap, or
 * has an operand range that fits the target type. Otherwise it compares the bits the operand may
 * hold, truncated to each type's width. If the two truncations differ, it reports the lost bits.
 */
using System;

using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.util;
using com.elrevia.velbero.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.core.misc.audit;
using com.ms.vjsharp;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin {
	/**
	 * AuditRuleImpl
	 * 
	 * @version	1.0
	 */
	public class MDL : AuditRuleImpl 
	{
		/**
*Constructor for the MDL object
*/
		public MDL() : base(4098) 
		{
		}
		
		/**
* Handler for cast expressions which checks the data flow information to determine if an
* integer cast may drop significant bits of its operand.
* @param expr
*/
		public override void visitCastExpression(AptCastExpression expr)
		{
			if (!((AptObject)expr).isReachable()) 
				return ;
			MDL rule = this;
			AptExpression operandExpr = expr.getOperand();
			AptType operandType = operandExpr.getType();
			AptType castType = ((AptExpression)expr).getType();
			// The cast type must be assignable to the operand type, so widening casts, such as int
			// to long, return here.
			if (!castType.isIntegerType() || !castType.isAssignableTo(operandType)) 
				return ;
			// getAsIntegral unwraps nullable domains first, so boxed integers are checked too.
			AptIntegralDomain castDomain = rule.getAsIntegral(((AptExpression)expr).getDomain());
			AptIntegralDomain operandDomain = rule.getAsIntegral(operandExpr.getDomain());
			if (castDomain == null || operandDomain == null) 
				return ;
			if (castDomain.getZeroBitMask() == - 1L && operandDomain.getZeroBitMask() != - 1L) 
				return ;
			// A differing ones mask, or ranges that do not overlap at all, ends the check without
			// a report.
			if (castDomain.getOnesBitMask() != operandDomain.getOnesBitMask() || operandDomain.getHighValue() < castDomain.getLowValue() || operandDomain.getLowValue() > castDomain.getHighValue()) 
				return ;
			// If the operand's whole range lies inside the target type's range, nothing can be
			// lost.
			if (operandDomain.getLowValue() >= castDomain.minTypeValue() && operandDomain.getHighValue() <= castDomain.maxTypeValue()) 
				return ;
			// Inverting the zero mask gives the bits that may be set, e.g. a zero mask with only
			// the low eight bits clear yields 0xFF.
			long requiredMask = operandDomain.getZeroBitMask() ^ - 1L;
			if (((AptObject)castType).getKind() == AptObject.BYTE_TYPE && requiredMask == 65535L) 
				return ;
			if (requiredMask != - 1L) 
			{
				// Each pair of shifts truncates the mask to a type's width. For a 32-bit operand,
				// a 16-bit cast and mask 0x1FFFF, the operand side stays 0x1FFFF while the cast
				// side becomes 0xFFFF, so the message is issued.
				int operandTypeShift = 64 - operandDomain.bitSize();
				int castTypeShift = 64 - castDomain.bitSize();
				if ((long)((ulong)(requiredMask << operandTypeShift) >> operandTypeShift) != (long)((ulong)(requiredMask << castTypeShift) >> castTypeShift)) 
					rule.message(expr, "AuditMDL.1", new Object[]{
						new java.lang.Long(requiredMask)
					});
			}
		}

		private AptIntegralDomain getAsIntegral(AptValueDomain domain)
		{
			if (domain is AptNullableDomain) 
				return ((AptNullableDomain)((AptValueDomain)domain)).nullableAsIntegral();
			return domain.asIntegral();
		}
	}
}
