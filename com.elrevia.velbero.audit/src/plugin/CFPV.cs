/*
 * Reports a binary expression of either of two kinds when at least one operand's result type is a
 * floating type. The type may be floating directly or be the first template parameter of a
 * nullable type.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
namespace com.elrevia.velbero.audit.plugin
{
/// <summary> This rule detects discouraged use of the equality and inequality operators on float/double types.
/// </summary>
/// <seealso cref="AuditRule">
/// </seealso>
	public class CFPV : AuditRuleImpl
	{
		/// <summary> Default constructor.</summary>
		public CFPV() : base(2)
		{
		}
		
		public override void  visitBinaryExpression(AptBinaryExpression expr)
		{
			if (expr.getKind() == AptObject.EQ_EXPRESSION || expr.getKind() == AptObject.NE_EXPRESSION)
			{
				if (isFloatType(expr.getLeftOperand()) || isFloatType(expr.getRightOperand()))
				{
					message(expr, "AuditCFPV.1", null);
				}
			}
		}
		
		/// <summary> Returns true if the expression result type is a floating type.</summary>
		private bool  isFloatType(AptExpression expr)
		{
			CFPV rule = this;
			AptType type = expr.getType();
			
			if (rule.isFloatType(type))
			{
				return true;
			}
			
			// A nullable over a floating type is flagged like the plain type, while other
			// nullables are not.
			if (type.isNullable())
			{
				type = (AptType) (System.Object) type.getTemplateParameters()[0];
				return rule.isFloatType(type);
			}
			
			return false;
		}
		
		/// <summary> Returns true if the AST node is a floating type.</summary>
		private bool  isFloatType(AptType type)
		{
			// Only these two type kinds count as floating.
			return type.getKind() == AptObject.FLOAT_TYPE || type.getKind() == AptObject.DOUBLE_TYPE;
		}
	}
}
