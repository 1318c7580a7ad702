/*
 * Reports a cast to long applied to int arithmetic whose value may overflow before the widening,
 * and offers an autofix that casts the left operand to long instead. visitCastExpression filters
 * by operand kind and by the int and long types, which isTypeInt and isTypeLong read after
 * unwrapping nullable types. It then asks the operand's value domain, obtained through
 * getAsIntegral, whether the value leaves bounds.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc.audit;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> An explicit conversion of an int value to a long value must not overflow.
	/// 
	/// <p>If int arithmetic includes statement or expression results that always fall within int range, these results can be 
	/// stored in int type. If the results may fall outside the int range, the types of these statements or expressions 
	/// must be explicitly widened to long before assigning to a long variable.</p>
	/// </summary>
	public class PIOBCL:com.elrevia.velbero.audit.impl.AuditRuleImpl
	{
		
		public PIOBCL():base(4098)
		{
		}

		/// <summary> Analyzes all unary casts
		/// 
		/// </summary>
		/// <param name="expr">a unary cast expression
		/// </param>
		public override void visitCastExpression(AptCastExpression expr)
		{
			PIOBCL this_Renamed = this;
			AptExpression operand = expr.getOperand();
			if (operand == null)
				return ;
			// Only operands of kinds 118, 119, 115 and 120 are examined. The autofix casts such an
			// operand to AptBinaryExpression, so all four are treated as binary.
			switch (((AptObject) operand).getKind())
			{
				
				case AptObject.ADD_EXPRESSION: 
				case AptObject.SUB_EXPRESSION: 
				case AptObject.MUL_EXPRESSION: 
				case AptObject.SL_EXPRESSION: 
					if (!this_Renamed.isTypeInt(operand.getType()) || !this_Renamed.isTypeLong(expr.getType()))
						return ;
					com.elrevia.velbero.dataflow.values.AptIntegralDomain domain = this_Renamed.getAsIntegral(operand.getDomain());
					// A domain that is not integral, or any getOutOfBounds result other than 2,
					// returns without a report.
					if (domain == null || domain.getOutOfBounds() != 2)
						return ;
					IAuditMessage autofix = message(operand, "AuditPIOBCL.1", null);
					if (autofix != null)
						RefactoringAutofixFactory.addCast(autofix, getAutoFixName(autofix), ((AptBinaryExpression) operand).getLeftOperand(), "long");
					
					break;
				
				default: 
					return ;
				
			}
		}
		
		private AptIntegralDomain getAsIntegral(AptValueDomain domain)
		{
			if (domain is AptNullableDomain)
				return ((AptNullableDomain) domain).nullableAsIntegral();
			return domain.asIntegral();
		}
		
		private bool isTypeLong(AptType type)
		{
			// A nullable type is replaced by its first template parameter, so a nullable long
			// passes like a plain long.
			if (type.isNullable())
				type = (AptType) type.getTemplateParameters()[0];
			switch (((AptObject) type).getKind())
			{
				
				case AptObject.LONG_TYPE: 
				case AptObject.ULONG_TYPE: 
					return true;
				
			}
			return false;
		}
		
		private bool isTypeInt(AptType type)
		{
			if (type.isNullable())
				type = (AptType) type.getTemplateParameters()[0];
			switch (((AptObject) type).getKind())
			{
				
				case AptObject.INT_TYPE: 
				case AptObject.UINT_TYPE: 
					return true;
				
			}
			return false;
		}
	}
}
