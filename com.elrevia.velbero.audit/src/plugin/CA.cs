/*
 * Reports an assignment whose left or right operand contains another assignment, and reads the
 * "Strict" setting through setParameters before any visit. Each visit first checks the enclosing
 * expressions, so a nested assignment is judged by the outer one. It then searches both operands
 * recursively with workExpression and reports at most once per visited assignment.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
namespace com.elrevia.velbero.audit.plugin
{
/// <summary> This rule detects embedded assignments within an expression. In some obscure cases,
/// embedded assignments may actually produce unexpected runtime results.
/// <p>
/// Assignments with the embedded plus operators (such as <code>++</code> and <code>+=</code>,
/// if the <code>strict</code> parameter is set) are reported.
/// 
/// </summary>
/// <seealso cref="AuditRule">
/// </seealso>
	public class CA : AuditRuleImpl
	{
		/// <summary> The strict parameter detects embedded assignments using extended operators
		/// such as <code>+=</code> and <code>*=</code>.
		/// </summary>
		private bool strict;
		
		/// <summary> Default constructor.</summary>
		public CA() : base(2)
		{
		}
		
		public override void  setParameters(IParameterRegistry registry)
		{
			// Defaults to false when the registry holds no "Strict" value, which lets chains of
			// simple assignments pass.
			strict = registry.getBooleanValue("Strict", false);
		}
		
		public override void  visitAssignmentExpression(AptAssignmentExpression expr)
		{
			CA rule = this;
			{
				AptObject ast = expr;
				
				// The walk stops at the first parent that is not an expression. If any enclosing
				// expression has the kind that isSimpleAssignment tests, that outer assignment
				// does the check, so this one returns to avoid a second report.
				while (ast.getParent() is AptExpression)
				{
					ast = ast.getParent();
					
					if (ast.getKind() == AptObject.ASSIGNMENT_EXPRESSION)
					{
						return ;
					}
				}
			}
			
			if (!rule.workExpression(expr.getLeftOperand()) || !rule.workExpression(expr.getRightOperand()))
			{
				rule.message(expr, "AuditCA.1", null);
			}
		}
		
		/// <summary> Returns false if the expression contains a nested assignment.</summary>
		private bool  workExpression(AptExpression expr)
		{
			CA rule = this;
			
			if ((System.Object) expr == null)
			{
				return true;
			}
			
			switch (expr.getKind())
			{
				
				// These kinds are accepted without searching their operands.
				case AptObject.ARRAY_ACCESS_EXPRESSION: 
				case AptObject.METHOD_CALL_EXPRESSION: 
				case AptObject.ARRAY_CREATION_EXPRESSION: 
				case AptObject.OBJECT_CREATION_EXPRESSION: 
					return true;
				
				
				
				case AptObject.ASSIGNMENT_EXPRESSION: 
				case AptObject.ASSIGNMENT_ADD_EXPRESSION: 
				case AptObject.ASSIGNMENT_BAND_EXPRESSION: 
				case AptObject.ASSIGNMENT_BOR_EXPRESSION: 
				case AptObject.ASSIGNMENT_BSR_EXPRESSION: 
				case AptObject.ASSIGNMENT_BXOR_EXPRESSION: 
				case AptObject.ASSIGNMENT_DIV_EXPRESSION: 
				case AptObject.ASSIGNMENT_MOD_EXPRESSION: 
				case AptObject.ASSIGNMENT_MUL_EXPRESSION: 
				case AptObject.ASSIGNMENT_SL_EXPRESSION: 
				case AptObject.ASSIGNMENT_SR_EXPRESSION: 
				case AptObject.ASSIGNMENT_SUB_EXPRESSION: 
					
					// For a = b = c, the inner b = c and its parent both have the simple kind, so
					// with strict off it passes and its operands are still searched. With strict
					// on, every kind listed here counts as nested. Any non-simple kind in this
					// list always counts as nested.
					if (rule.strict || !rule.isSimpleAssignment(expr) || !rule.isSimpleAssignment(expr.getParent()))
					{
						return false;
					}
					break;
				
				// These kinds count as nested whatever strict says.
				case AptObject.PRE_DEC_EXPRESSION: 
				case AptObject.PRE_INC_EXPRESSION: 
				case AptObject.POST_DEC_EXPRESSION: 
				case AptObject.POST_INC_EXPRESSION: 
					
					return false;
				}
			
			// Any other kind passes only if every operand passes, which makes the search cover the
			// whole subtree.
			AptExpression[] operands = expr.getOperands();
			
			for (int i = 0; i < operands.Length; i++)
			{
				if (!rule.workExpression(operands[i]))
				{
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary> Returns true if the AST node is a simple assignment expression.</summary>
		private bool  isSimpleAssignment(AptObject ast)
		{
			return ast.getKind() == AptObject.ASSIGNMENT_EXPRESSION;
		}
	}
}
