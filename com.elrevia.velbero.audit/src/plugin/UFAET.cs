/*
 * Reports enum types whose values are cast to an integer type inside one of seven expression kinds
 * when the enum carries no FlagsAttribute. visitCastExpression finds such casts and resolves the
 * enum's declaration. isFlagAttribute then searches that declaration's attributes and those of
 * each class part. The message is placed on the enum declaration, not on the cast.
 */
using System;
namespace com.elrevia.velbero.audit.plugin
{
	
	using AptAttribute = com.elrevia.velbero.apt.AptAttribute;
	using AptCastExpression = com.elrevia.velbero.apt.AptCastExpression;
	using AptClass = com.elrevia.velbero.apt.AptClass;
	using AptClassPart = com.elrevia.velbero.apt.AptClassPart;
	using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
	using AptObject = com.elrevia.velbero.apt.AptObject;
	using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;

	
	public class UFAET : AuditRuleImpl
	{
		public UFAET():base(2)
		{
		}
		private static bool isBitOperation(AptObject expr)
		{
			switch (expr.getKind())
			{
				
				case AptObject.BAND_EXPRESSION: case AptObject.BNOT_EXPRESSION: case AptObject.BOR_EXPRESSION: case AptObject.BXOR_EXPRESSION: case AptObject.ASSIGNMENT_BAND_EXPRESSION: case AptObject.ASSIGNMENT_BOR_EXPRESSION: case AptObject.ASSIGNMENT_BXOR_EXPRESSION: 
					return true;
				
				default: 
					return false;
				
			}
		}
		public override void  visitCastExpression(AptCastExpression expr)
		{
			UFAET uFAET = this;

			// The cast's parent, not the cast itself, must be one of the kinds isBitOperation
			// accepts.
			if (expr.getType().isIntegerType() && expr.getOperand().getType().isEnum() && isBitOperation(expr.getParent()))
			{
				AptDeclaration decl = expr.getOperand().getType().getReferencedDeclaration();
				if (decl != null && !uFAET.isFlagAttribute(decl))
					message(decl, "AuditUFAET.1", null);
			}
		}
		private bool isFlagAttribute(AptDeclaration decl)
		{
			UFAET uFAET = this;

			AptAttribute[] attrs = decl.getAttributes();
			for (int i = 0; i < attrs.Length; i++)
				if (uFAET.checkFlag(attrs[i]))
					return true;
			// Attributes on any part of a class declared in parts also count, and a null parts
			// array is skipped.
			if (decl is AptClass)
			{
				AptClassPart[] parts = ((AptClass) decl).getClassParts();
				if (parts != null)
				{
					for (int j = 0; j < parts.Length; j++)
					{
						attrs = parts[j].getAttributes();
						for (int i = 0; i < attrs.Length; i++)
							if (uFAET.checkFlag(attrs[i]))
								return true;
					}
				}
			}
			return false;
		}
		private bool checkFlag(AptAttribute attr)
		{
			// Compares only the attribute class's simple name, without its namespace.
			return (attr.getAttributeClass() != null && ("FlagsAttribute".Equals(attr.getAttributeClass().getName())));
		}
	}
}
