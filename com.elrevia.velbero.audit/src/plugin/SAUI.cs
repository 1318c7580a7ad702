/*
 * Reports reads of static non-final variables inside the initializers of static variables.
 * visitDeclaration hands each static variable's initializer to visitExpression. That method walks
 * every operand depth first and passes each variable access on to visitVariableAccessExpression.
 */
using System;




using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using AptVariable = com.elrevia.velbero.apt.AptVariable;
using AptExpression = com.elrevia.velbero.apt.AptExpression;

namespace com.elrevia.velbero.audit.plugin
{
	
	/// <summary> Rule for display an error when referencing a non-final static variable
	/// 
	/// </summary>
	public class SAUI:AuditRuleImpl
	{
		public SAUI():base(4)
		{
		}

		public override void  visitDeclaration(AptDeclaration field)
		{
			if (((AptObject) field).getKind() == AptObject.FIELD_DECLARATION && ((AptDeclaration) field).isStatic() == true)
			{
				// Need to visit initializer
				AptExpression init = ((AptVariable) field).getInitValue();
				if (init != null)
					visitExpression(init);
			}
		}

		public override void  visitExpression(AptExpression expr)
		{
			// The node is checked before its operands, so an access nested anywhere is still
			// reached, as in a + B.count * 2.
			if (expr is AptVariableAccessExpression)
				visitVariableAccessExpression((AptVariableAccessExpression) expr);
			AptExpression[] kids = expr.getOperands();
			for (int i = 0; i < kids.Length; i++)
				visitExpression(kids[i]);
		}

		public override void  visitVariableAccessExpression(AptVariableAccessExpression expr)
		{
			AptVariable var = expr.getVariable();
			// Final statics are skipped; only non-final static variables of variable kind raise
			// AuditSAUI.1.
			if (var != null && ((AptObject) var).getKind() == AptObject.FIELD_DECLARATION && ((AptDeclaration) var).isStatic() && ((AptDeclaration) var).isFinal() == false)
			{
				message(expr, "AuditSAUI.1", new System.Object[]{var});
			}
		}
	}
}
