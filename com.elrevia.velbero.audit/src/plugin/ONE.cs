/*
 * Flags binary expressions whose operands' computed value domains make the operation pointless:
 * adding or subtracting a value known to be zero, multiplying or dividing by a value known to be
 * one, a remainder that always returns its left operand, and assigning a field to itself.
 * visitBinaryExpression hands each expression and its two operands to checkBinaryOperation, which
 * switches on the expression kind. Each plain operator shares its case with its
 * compound-assignment kind.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.audit.plugin
{


    /// <summary>
    /// Expression is always 0, redundant or has no effect
    /// </summary>
    public class ONE : AuditRuleImpl
    {
        public ONE() : base(EXPRESSION_GRP | DATAFLOW_REQ)
        {
        }

        private void checkBinaryOperation(AptExpression expr,
                                          AptExpression left,
                                          AptExpression right)
        {
            AptValueDomain exprDomain = expr.getDomain();
            AptValueDomain leftDomain = left.getDomain();
            AptValueDomain rightDomain = right.getDomain();

            // Returns before any operand test when the whole result is known to be zero; a null
            // exprDomain lets the checks continue.
            if (exprDomain != null && Util.isZero(exprDomain))
                return;

            // Only operands whose zero or one value comes from the computed domain are reported;
            // an operand written as a literal turns the whole check off.
            if (left.isConstant() || right.isConstant())
                return; // Константные выражения игнорируются

            switch (expr.getKind())
            {
                case AptObject.ADD_EXPRESSION:
                case AptObject.ASSIGNMENT_ADD_EXPRESSION:
                    {
                        // The second argument names the zero operand: 2 when the left domain is
                        // not zero, else 1, so for a+b with only b known to be zero it is 2. A
                        // string concatenation is no addition.
                        if (!expr.getType().isString() && (Util.isZero(leftDomain) || Util.isZero(rightDomain)))
                            message(expr, "AuditONE.1",
                                    new Object[]{new java.lang.Integer(AptObject.ADD_EXPRESSION),
                                    new java.lang.Integer(!Util.isZero(leftDomain) ? 2 : 1)});
                        break;
                    }
                case AptObject.SUB_EXPRESSION:
                case AptObject.ASSIGNMENT_SUB_EXPRESSION:
                    {
                        if (Util.isZero(rightDomain))
                            message(expr, "AuditONE.1",
                                    new Object[] { new java.lang.Integer(AptObject.SUB_EXPRESSION) });
                        break;
                    }
                case AptObject.MUL_EXPRESSION:
                case AptObject.ASSIGNMENT_MUL_EXPRESSION:
                    {
                        if (Util.isOne(leftDomain) || Util.isOne(rightDomain))
                            message(expr, "AuditONE.1", 
                                    new Object[] {new java.lang.Integer(AptObject.MUL_EXPRESSION),
                                    new java.lang.Integer(!Util.isOne(leftDomain) ? 2 : 1)});
                        break;
                    }
                case AptObject.DIV_EXPRESSION:
                case AptObject.INT_DIV_EXPRESSION:
                case AptObject.ASSIGNMENT_DIV_EXPRESSION:
                    {
                        // Only the right operand matters here: dividing by a one is reported,
                        // while a one on the left is not.
                        if (Util.isOne(rightDomain))
                            message(expr, "AuditONE.1", 
                                    new Object[] { new java.lang.Integer(AptObject.DIV_EXPRESSION) });
                        break;
                    }
                case AptObject.MOD_EXPRESSION:
                case AptObject.ASSIGNMENT_MOD_EXPRESSION:
                    {
                        // Non-integral operands yield null, so floating-point remainders are never
                        // examined.
                        AptIntegralDomain leftInegral = getIntegralDomain(leftDomain);
                        AptIntegralDomain rightInegral = getIntegralDomain(rightDomain);
                        if (leftInegral != null && rightInegral != null &&
                            !leftInegral.isEmpty() && !rightInegral.isEmpty())
                        {
                            // && binds tighter than ||, giving two cases where left % right always
                            // equals left. Positive divisor: left in [0,5], right in [10,20]
                            // passes 5 < 10 and 0 > -10. Negative divisor: left in [-3,3], right
                            // in [-20,-10] passes both -3 > -10 tests.
                            if (rightInegral.getLowValue() > 0 &&
                                leftInegral.getHighValue() < rightInegral.getLowValue() &&
                                leftInegral.getLowValue() > -rightInegral.getLowValue() ||
                                rightInegral.getHighValue() < 0 &&
                                -leftInegral.getHighValue() > rightInegral.getHighValue() &&
                                leftInegral.getLowValue() > rightInegral.getHighValue())
                            {
                                message(expr, "AuditONE.1", new Object[] { leftInegral, rightInegral });
                            }
                        }
                        break;
                    }
                case AptObject.ASSIGNMENT_EXPRESSION:
                    {
                        AptVariable v = left.getReferencedVariable();
                        // A self-assignment is reported only when both sides reference the same
                        // variable and both sides pass isThisReference.
                        if (v != null && right.getReferencedVariable() == v &&
                            isThisReference(left) && isThisReference(right))
                        {
                            message(expr, "AuditONE.2", new Object[] { v.getName() });
                        }
                        break;
                    }
            }
        }


        /// <summary>
        /// Unwraps a nullable domain that may hold a value to its inner domain, then returns the
        /// integral domain. It returns null when the value is not integral or when the nullable
        /// domain can never be non-null.
        /// </summary>
        private AptIntegralDomain getIntegralDomain(AptValueDomain val)
        {
            if (val is AptNullableDomain && ((AptNullableDomain)val).mayBeNonNull())
                val = ((AptNullableDomain)val).getValueDomain();
            if (val is AptIntegralDomain)
                return (AptIntegralDomain)val;
            return null;
        }

        /// <summary>
        /// True for a variable access on the current object: no qualifier, or this/base.
        /// </summary>
        private bool isThisReference(AptExpression expr)
        {
            if (!(expr is AptVariableAccessExpression))
                return false;
            AptExpression reference = ((AptVariableAccessExpression)expr).getReference();
            return reference == null || reference is AptSelfExpression;
        }

        public override void visitBinaryExpression(AptBinaryExpression expr)
        {
            checkBinaryOperation(expr, expr.getLeftOperand(), expr.getRightOperand());
        }
    }
}
