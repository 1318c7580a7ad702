/*
 * Reports logical binary expressions whose direct operands are unparenthesized logical expressions
 * of a different operator kind. The autofix adds parentheses around only those operands.
 * isLogicalOp decides which kinds count, and getKind makes any operand that is not such an
 * expression look like a match.
 */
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
	public class MLOWP : AuditRuleImpl 
	{
		/**
*Constructor for the MLOWP object
*/
		public MLOWP() : base(2) 
		{
		}
		
		/**
* Check for binary operators which have operands that are not parenthesized and are logical
* operators with different precedence.
* 
* Current assumption is that the ternary operator does not count as a logical operator.
* 
* @param expr
*/
		public override void visitBinaryExpression(AptBinaryExpression expr)
		{
			MLOWP rule = this;
			// Non-logical operators, such as arithmetic on integers, are ignored.
			if (!rule.isLogicalOp(expr)) 
				return ;
			int cop = ((AptObject)expr).getKind();
			// Only one level of cast is removed, so a cast around a mixed expression is still
			// examined.
			AptExpression left = rule.skipCast(expr.getLeftOperand());
			AptExpression right = rule.skipCast(expr.getRightOperand());
			int leftKind = rule.getKind(cop, left);
			int rightKind = rule.getKind(cop, right);
			// Both operands match or are neutral, so nothing is mixed.
			if (leftKind == cop && rightKind == cop) 
				return ;
			IAuditMessage msg = rule.message(expr, "AuditMLOWP.1", null);
			if (msg != null) 
			{
				SafeArrayList list = new SafeArrayList();
				// Only mismatching operands are collected, e.g. for a && b || c the left side is
				// parenthesized and c is not.
				if (leftKind != cop) 
					list.add(left);
				if (rightKind != cop) 
					list.add(right);
				RefactoringAutofixFactory.addParentheses(msg, getAutoFixName(msg), (AptExpression[])list.toArray(new AptExpression[((int)list.size())]));
			}
		}

  		private AptExpression skipCast(AptExpression ex)
		{
			if (((AptObject)ex).getKind() == AptObject.IMPLICIT_CAST_EXPRESSION) 
				ex = ((AptUnaryExpression)((AptCastExpression)ex)).getOperand();
			return ex;
		}

		private bool isLogicalOp(AptExpression expr)
		{
			switch(((AptObject)expr).getKind()) 
			{
				// Kinds 130 and 131 always count as logical.
				case AptObject.LAND_EXPRESSION:
				case AptObject.LOR_EXPRESSION:
					return true;

				// Kinds 127 and 129 count only when the expression has boolean type.
				case AptObject.BAND_EXPRESSION:
				case AptObject.BOR_EXPRESSION:
					if (expr.getType().isBooleanType()) 
						return true;
					return false;

				default:
					return false;

			}
		}

		private int getKind(int cop, AptExpression operand)
		{
			MLOWP rule = this;
			// Only an unparenthesized logical operand reports its own kind; anything else returns
			// cop and so never triggers a report.
			if (operand.getNumberOfParentheses() == 0 && rule.isLogicalOp(operand)) 
				return ((AptObject)((AptBinaryExpression)operand)).getKind();
			return cop;
		}
	}
}
