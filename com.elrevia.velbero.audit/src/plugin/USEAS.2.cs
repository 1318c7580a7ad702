/*
 * Reports a cast that initializes a local variable of a non-built-in type when the declaration
 * sits in the then-branch of an if whose condition is an instanceof test on the same expression
 * and type. Casts outside such variable initializers are never checked.
 */
using System;
using AptClass=com.elrevia.velbero.apt.AptClass;
using AptMethod=com.elrevia.velbero.apt.AptMethod;
using AptVariable=com.elrevia.velbero.apt.AptVariable;
using AptExpression=com.elrevia.velbero.apt.AptExpression;
using AptCastExpression=com.elrevia.velbero.apt.AptCastExpression;
using AptIfStatement=com.elrevia.velbero.apt.AptIfStatement;
using AptInstanceofExpression=com.elrevia.velbero.apt.AptInstanceofExpression;
using AptType=com.elrevia.velbero.apt.AptType;
using AptObject=com.elrevia.velbero.apt.AptObject;
using AptScope=com.elrevia.velbero.apt.AptScope;
using AptCompoundStatement=com.elrevia.velbero.apt.AptCompoundStatement;
using AptUnaryExpression=com.elrevia.velbero.apt.AptUnaryExpression;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> 
	/// Cast after instanceof is redundant. 
	/// An audit rule for finding casts that follow instanceof checks.
	/// </summary>
	public class USEAS:AuditRule
	{
		public USEAS():base(VARIABLE)
		{
			//not much needed here
		}

		public override void  visitVariable(AptVariable var)
		{
			if (var.isLocalVariable() && !var.getType().isBuitlinType())
			{
				AptExpression init = var.getInitValue();
				if ((init is AptCastExpression))
				{
					AptCastExpression castExpr = (AptCastExpression) init;
					AptObject parent = var.getParent();
					AptObject grand = parent.getParent();
					// Climbing out of nested blocks lets a declaration in if (x instanceof T) { {
					// T t = (T) x; } } still reach the if, leaving parent as the outermost block.
					while (grand is AptCompoundStatement)
					{
						parent = grand;
						grand = parent.getParent();
					}
					// The else branch is excluded, since there the instanceof test failed.
					if (grand is AptIfStatement && parent == ((AptIfStatement) grand).getThenStatement())
					{
						AptExpression cond = ((AptIfStatement) grand).getCondition();
						if ((cond is AptInstanceofExpression))
						{
							AptInstanceofExpression instExpr = (AptInstanceofExpression) cond;
							// Both the tested expression and the type must equal the cast's, so a
							// test on another variable gives no message.
							if (instExpr.getExpression().Equals(castExpr.getOperand()) && instExpr.getCheckedType().Equals(castExpr.getType()))
								message(castExpr, "AuditUSEAS", null);
						}
					}
				}
			}
		}
	}
}
