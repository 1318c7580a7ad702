/*
 * Flags binary expressions that mix operator families without parentheses. When a message is
 * issued, it attaches an auto-fix that wraps each binary operand in parentheses. The four helpers
 * classify an expression only when it has no parentheses of its own, so an operand the author
 * already parenthesized never counts as a mix.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
	public class MWAOP : AuditRule
	{
		public MWAOP() : base(2)
		{
		}

		public override void visitBinaryExpression(AptBinaryExpression ex)
		{
			int it = ex.getKind();
			AptExpression operand1 = ex.getLeftOperand();
			AptExpression operand2 = ex.getRightOperand();
			// A finding is any of these: a bitwise operator with a relational or shift operand, or
			// with a bitwise operand of a different operator; a logical operator, as judged by
			// Util.isLogicalOp, with a bitwise operand; a shift with an arithmetic operand; or an
			// arithmetic operator with a shift or bitwise operand. For example, a & b | c is
			// flagged, a & b & c is not, and a << b + c is flagged.
			if (isBitwise(ex) && (isRelational(operand1) || isRelational(operand2) || isShift(operand1) || isShift(operand2) || isBitwise(operand1) && operand1.getKind() != it || isBitwise(
				operand2) && operand2.getKind() != it) || (Util.isLogicalOp(ex) && (isBitwise(
				operand1) || isBitwise(operand2)) || (isShift(ex) && (isArithmetic(operand1) || isArithmetic(operand2)) || isArithmetic(
				ex) && (isShift(operand1) || isShift(operand2) || isBitwise(operand1) || isBitwise(operand2)))))
			{
				IAuditMessage msg = this.message(ex, "AuditMWAOP", null);
				if (msg != null)
				{
					ESAutoFix fix = new ESAutoFix(msg, AuditRule.getAutoFixName(msg));
					// Each side is wrapped whenever it is a binary expression, whichever side
					// caused the finding.
					if (operand1 is AptBinaryExpression)
					{
						// insert puts the opening bracket before the operand's position and
						// insertAfter puts the closing one after it, so the pair encloses the
						// operand's text.
						fix.insert(operand1.getPosition(), "(");
						fix.insertAfter(operand1.getPosition(), ")");
					}
					if (operand2 is AptBinaryExpression)
					{
						fix.insert(operand2.getPosition(), "(");
						fix.insertAfter(operand2.getPosition(), ")");
					}
				}
			}
		}

		/// <summary>
		/// Returns true only for an unparenthesized &amp;, ^ or |. The shift, relational and
		/// arithmetic helpers below follow the same pattern with their own operator sets.
		/// </summary>
		private static bool isBitwise(AptExpression e)
		{
			if (e.getNumberOfParentheses() == 0)
				switch (e.getKind())
			{
				
				case AptObject.BITWISE_AND:
				
				case AptObject.BITWISE_XOR:
				
				case AptObject.BITWISE_OR:
				return true;
				
				
				}
			return false;
		}

		private static bool isShift(AptExpression e)
		{
			if (e.getNumberOfParentheses() == 0)
				switch (e.getKind())
			{
				
				case AptObject.SHIFT_RIGHT:
				
				case AptObject.SHIFT_LEFT:
				
				case AptObject.SHIFT_RIGHT_UNSIGNED:
				return true;
				
				
				}
			return false;
		}

		private static bool isRelational(AptExpression e)
		{
			if (e.getNumberOfParentheses() == 0)
				switch (e.getKind())
			{
				
				case AptObject.MORE:
				
				case AptObject.LESS:
				
				case AptObject.MORE_EQUAL:
				
				case AptObject.LESS_EQUAL:
				
				case AptObject.EQUAL_TO:
				
				case AptObject.NOT_EQUAL_TO:
				return true;
				
				
				}
			return false;
		}

		private static bool isArithmetic(AptExpression e)
		{
			if (e.getNumberOfParentheses() == 0)
				switch (e.getKind())
			{
				
				case AptObject.PLUS:
				
				case AptObject.MINUS:
				
				case AptObject.MUL:
				
				case AptObject.DIV:
				
				case AptObject.MOD:
				return true;
				
				
				}
			return false;
		}
	}
}
