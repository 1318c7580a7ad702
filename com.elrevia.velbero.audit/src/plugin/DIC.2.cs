using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>Reports casts of an instanceof-checked expression, inside the
	/// then statement of the checking if, to a type the checked type is not
	/// assignable to.
	/// </summary>
	public class DIC : AuditRule
	{
        public DIC()
            : base(2)
        {
        }

        AptExpression checkExpr;
        AptType checkType;
        AptIfStatement ifStatement;
        /// <summary>
        /// Returns the if statement whose condition is the given expression,
        /// possibly parenthesized, or null in case not found.
        /// </summary>
        /// <param name="expr"></param>
        /// <returns></returns>
		private AptIfStatement isDIC(AptExpression expr)
		{
			AptObject cur = expr;
			AptObject next ;
			// Climbs past enclosing nodes of kind 56, handled here as parentheses, so a
			// parenthesized instanceof still counts as the if condition; an instanceof nested in a
			// larger condition yields null.
			while ((next = cur.getParent()) != null && next.getKind() == 56 )
				cur = next;
			if (next is AptIfStatement)
				return (AptIfStatement) next;
			return null;
		}

        public override void visitInstanceofExpression(AptInstanceofExpression iof)
        {
                // Only the latest instanceof that forms a whole if condition is remembered; each
                // new instanceof overwrites the state, and a non-matching one clears ifStatement.
                ifStatement = isDIC(iof);
                if (ifStatement != null)                
                {
                    checkType = iof.getCheckedType();
                    checkExpr = (AptExpression) iof.getExpression();
                }
		}

        public override void visitAssignmentExpression(AptAssignmentExpression asg)
		{
            // Assigning to the checked expression voids the check, so later casts of it are no
            // longer compared.
            if (asg.getLeftOperand().Equals(checkExpr))
				checkExpr = null;
		}

        public override void visitCastExpression(AptCastExpression expr)
        {
            AptObject current = expr;
            AptObject previous = current;
            // Searches for a cast exrpession of a checked expression that is inside
            // a then statement of a IF from binary instanceof.
            // If it does, then match the violation.
            for (; (current = current.getParent()) != null; previous = current)
            {
                if (ReferenceEquals(current, ifStatement) && ReferenceEquals(previous, ifStatement.getThenStatement())
                    && expr.getOperand().Equals(checkExpr))
                {
                    // The cast operand is the checked expression: report it if
                    // the checked type is not assignable to the cast type.
                    if (checkType != null && checkType.getKind() != 108 
                        && !checkType.isAssignableTo(expr.getType()))
                    {
                        IAuditMessage msg = message(expr, "AuditDIC.1", new object[] { expr.getType() });
                        if (msg != null)
                            message(msg, checkExpr, "AuditDIC.2", new object[] { checkType });
                    }
                    return;
                }
            }
		}
    }
}
