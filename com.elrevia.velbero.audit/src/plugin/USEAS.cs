/*
 * Reports an explicit cast whose operand was just tested by an instanceof condition for the same
 * type, when the cast sits in the then-branch of that if. Three visitor hooks pick candidate
 * casts: a returned cast of a variable access, a cast assigned to a non-builtin local, and a cast
 * that initializes a non-builtin local. All three pass the cast and the node that holds it to
 * check, which finds the enclosing if and compares the condition with the cast.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
public class USEAS : AuditRuleImpl
{   
	public USEAS()
		: base(ALL_GRP)
	{
	}
	

	public override void visitReturnStatement(AptReturnStatement ret)
	{
        AptExpression expr = ret.getReturnExpression();
        if (expr is AptCastExpression) {
            AptCastExpression cast = (AptCastExpression)expr;
            // A cast expression is a unary expression, so its operand is read through the unary
            // interface.
            AptExpression opnd = ((AptUnaryExpression)cast).getOperand();
            if (!cast.isImplicitCast()
                    && opnd is AptVariableAccessExpression)
                check(cast, expr);
        }
    }

    /// <summary>
    /// Only assignments to local variables of non-builtin type count, so a cast stored into a field
    /// is never reported.
    /// </summary>
    public override void visitAssignmentExpression(AptAssignmentExpression expr)
    {
        AptExpression leftOpnd = ((AptBinaryExpression)expr).getLeftOperand();
        AptExpression rightOpnd = ((AptBinaryExpression)expr).getRightOperand();
        if (rightOpnd is AptCastExpression
                && leftOpnd is AptVariableAccessExpression) {
            AptCastExpression cast = (AptCastExpression)rightOpnd;
            AptVariable var = ((AptVariableAccessExpression)leftOpnd)
                    .getVariable();
            if (!cast.isImplicitCast() && var.isLocalVariable()
                    && !var.getType().isBuitlinType())
                check(cast, expr);
        }
    }

    public override void visitVariable(AptVariable var)
    {
        if (var.isLocalVariable() && !var.getType().isBuitlinType()) {
            AptExpression init = var.getInitValue();
            if (init is AptCastExpression)
                check((AptCastExpression)init, var);
        }
    }

    /// <summary>
    /// o is the node that holds the cast. The loop climbs past any chain of compound statements, so
    /// a cast in `if (x is T) { { y = (T)x; } }` is still matched.
    /// </summary>
    private void check(AptCastExpression cast, AptObject o)
    {
        AptObject top = o.getParent();
        AptObject upper = top.getParent();
        while (upper is AptCompoundStatement) {
            top = upper;
            upper = top.getParent();
        }
        // Reference identity with the then-statement keeps casts in the else-branch from matching.
        if (upper is AptIfStatement
            && (object)top == (object)((AptIfStatement)upper).getThenStatement()) {
            AptExpression cond = ((AptIfStatement)upper).getCondition();
            if (cond is AptInstanceofExpression) {
                AptInstanceofExpression instanceofExpr 
                    = (AptInstanceofExpression)cond;
                // Both the tested expression and the tested type must equal the cast's operand and
                // target type, as compared by Equals.
                if (instanceofExpr.getExpression().Equals(
                        ((AptUnaryExpression)cast).getOperand())) {
                    if (instanceofExpr.getCheckedType().Equals(
                            ((AptExpression)cast).getType())) {
                        message(cast, "AuditUSEAS", null);
                    }
                }
            }
        }
    }
}
}
