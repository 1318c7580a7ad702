/*
 * Flags shift expressions whose shift count, as computed by dataflow, is out of range for the
 * result type. For each shift or shift-assignment, the right operand's domain is turned into an
 * integral range. That range is compared against 64 bits for long and ulong, nullable forms
 * included, and against 32 bits for any other type.
 */
using System;



using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
using AptNullableDomain = com.elrevia.velbero.dataflow.values.AptNullableDomain;
using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
using AptType = com.elrevia.velbero.apt.AptType;
using AptBinaryExpression = com.elrevia.velbero.apt.AptBinaryExpression;

namespace com.elrevia.velbero.audit.plugin
{

    /// <summary> Rule for the shift ops where the level of shifting can exceed the variable precision</summary>
    public class SCOR:AuditRuleImpl
    {
		public SCOR():base(4098)
		{
		}
		
		public override void  visitBinaryExpression(AptBinaryExpression expr)
		{
			if (!((AptObject) expr).isReachable())
				return ;

			switch (((AptObject) expr).getKind())
			{
				case AptObject.SR_EXPRESSION: 
				case AptObject.SL_EXPRESSION: 
				case AptObject.BSR_EXPRESSION: 
				case AptObject.ASSIGNMENT_SR_EXPRESSION: 
				case AptObject.ASSIGNMENT_SL_EXPRESSION: 
				case AptObject.ASSIGNMENT_BSR_EXPRESSION: 
					AptIntegralDomain rhs = getAsIntegral(expr.getRightOperand().getDomain());
					if (rhs != null && !((AptValueDomain) rhs).isEmpty())
					{
						int bits = isTypeLong(expr.getType()) ? 64 : 32;
						long high = rhs.getHighValue();
						long low = rhs.getLowValue();
						// Only a range lying wholly outside 0 to bits-1 is reported: for an int
						// shift, [32, 40] has low 32 >= 32 and is flagged, while [-1, 5] has high
						// 5 and low -1 and is not.
						if (high < 0 || low >= bits)
						{
							message(expr, "AuditSCOR.1", new System.Object[]{expr.getType(), new java.lang.Integer(bits), rhs});
						}
					}
					break;
			}
		}

		private AptIntegralDomain getAsIntegral(AptValueDomain domain)
		{
			// Nullable domains need nullableAsIntegral, and other domains use asIntegral; the
			// caller skips a null result.
			if (domain is AptNullableDomain)
				return ((AptNullableDomain) domain).nullableAsIntegral();
			return domain.asIntegral();
		}
		
		private bool isTypeLong(AptType type)
		{
			// A nullable type is replaced by its first template parameter, so long? counts as 64
			// bits.
			if (type.isNullable())
				type = (AptType) type.getTemplateParameters()[0];
			switch (((AptObject) type).getKind())
			{
				case AptObject.LONG_TYPE: 
				case AptObject.ULONG_TYPE: 
					return true;
				
				default: 
				    return false;
                    
			}
		}
	}
}
