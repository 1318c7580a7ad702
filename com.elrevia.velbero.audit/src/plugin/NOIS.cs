/*
 * Reports the condition of an if statement with key AuditNOIS.1 when that condition has kind 149;
 * the condition is then read as a unary expression and its operand inspected. An if with an else
 * branch is always reported. Without an else, only operands of certain kinds are reported and all
 * others are left alone.
 */
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>
	/// <p>
	/// Looks for 'if' statements whose condition is a negation.
	/// A warning is issued when the negated 'if' statement has an 'else' branch,
	/// or when the negated expression is a comparison.
	/// </p>
	/// <h2>How to fix it</h2>
	/// Remove the negation by inverting the comparison or by swapping the branches.
	/// Example: 
	///if (!(x == null)) {  => Warning
	///   System.out.println("N");
	///}
	/// 
	/// <h2>Parameters</h2>
	///  There are no specific parameters for this rule.
	///  
	/// <h2><a name="AuditMessage">Audit messages</a></h2>
	/// <table border="0" cols="2" width="95%">
	///   <tr bgcolor="#CCCCFF" class="TableHeadingColor">
	///     <td width="10%"><b>Message key</b></td>
	///     <td width="60%"><b>When reported</b></td>
	///   </tr>
	///   <tr>
	///     <td><strong>AuditNOIS.1</strong></td>
	///     <td>The condition of an 'if' statement is a negation.</td>
	///   </tr>
	/// </table>
	/// </summary>
	public class NOIS : AuditRuleImpl
	{
		///  
		///      Constructor.
		///      
		public NOIS() : base(1)
		{
		}

		public override void visitIfStatement(AptIfStatement stmt)
		{
			AptExpression cond = stmt.getCondition();
			// Only kind 149 conditions go on, and the cast to AptUnaryExpression below relies on
			// this test.
			if (cond.getKind() != AptObject.LNOT_EXPRESSION)
				return;
			AptExpression operand = ((AptUnaryExpression)stmt.getCondition()).getOperand();
			int kind = operand.getKind();
			// Without an else branch the warning is kept only for operand kinds 135 or 134 whose
			// translated kind is -1, or for kinds 126, 125, 133 and 132; every other operand
			// returns without a message. Example: kind 135 with translated kind 5 fails both inner
			// tests, then hits the switch default and returns.
			if (stmt.getElseStatement() == null) {
				if (kind != AptObject.NE_EXPRESSION || operand.getTranslatedKind() != -1) {
					if (kind != AptObject.EQ_EXPRESSION || operand.getTranslatedKind() != -1) {
						switch (kind) {
						case AptObject.GT_EXPRESSION:
						case AptObject.LT_EXPRESSION:
						case AptObject.GE_EXPRESSION:
						case AptObject.LE_EXPRESSION:
							break;
						default:
							return;
						}
					}
				}
			}
			message(cond,  "AuditNOIS.1", null);
		}
	}
}
