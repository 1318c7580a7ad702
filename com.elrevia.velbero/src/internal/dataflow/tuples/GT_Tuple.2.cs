/*
 * Models the strict greater-than comparison. propagateValues derives a boolean result domain from
 * the operand domains, and constrain narrows variable operands once a branch fixes the result. It
 * mirrors GE_Tuple: the false case for op0 goes to LE_Tuple.constrainForLe, and the cases for op1
 * go to LT_Tuple.constrainForLt or GE_Tuple.constrainForGe with the operands swapped.
 * constrainForGt is the strict counterpart of constrainForGe, moving op0's lower bound just above
 * op1's low value, and GE_Tuple calls it for a false GE result on its second operand.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples {
    using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using AptExpression = com.elrevia.velbero.apt.AptExpression;
    using IVal = com.elrevia.velbero.dataflow.flowgraph.IVal;
    using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
    using ITempVariable = com.elrevia.velbero.dataflow.flowgraph.ITempVariable;
    using IVar = com.elrevia.velbero.dataflow.flowgraph.IVar;
    using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
    using AptFloatingPointDomain = com.elrevia.velbero.dataflow.values.AptFloatingPointDomain;
    using BooleanConstant = com.elrevia.velbero.@internal.dataflow.values.BooleanConstant;
    using BooleanDomain = com.elrevia.velbero.@internal.dataflow.values.BooleanDomain;
    using AptBooleanConstant = com.elrevia.velbero.dataflow.values.AptBooleanConstant;
    using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;
    using IntegralDomain = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain;
    using FloatingPointDomain = com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain;

    /// <summary>
    /// Dataflow tuple for 'GT' operator (Relational). Returns whether the first
    /// operand is greater than the second.
    /// </summary>
    public class GT_Tuple : ExprTuple {
        /// <summary>
        /// Returns the mnemonic for 'GT'.
        /// </summary>
        public override System.String mnemo() {
            return "GT";
        }

        /// <summary>
        /// Propagate the value.
        /// </summary>
        public override void propagateValues() {
            // Both operands are refreshed before voidValues is checked; when it holds, no result
            // value is set.
            AptValueDomain val0 = updateOperandValue(0);
            AptValueDomain val1 = updateOperandValue(1);
            if (voidValues()) {
                return;
            }
            AptValueDomain newResultValue;
            // When both operands are variables, the first is not of value type 10 or 11, and
            // hasSymbolicValue succeeds for either pairing, the result is fixed to false. This is
            // the opposite of GE_Tuple's shortcut under the same test.
            if (operand(0) is IVar && operand(1) is IVar 
                    && operand(0).getValueType() != 10
                    && operand(0).getValueType() != 11
                    && (hasSymbolicValue(operand(0), 1)
                        || hasSymbolicValue(operand(1), 0))) {
                newResultValue = BooleanConstant.forFalse();
            }
            else if ((((System.Object) val0 is AptIntegralDomain))
                    && (((System.Object) val1 is AptIntegralDomain))) {
                newResultValue = ((AptIntegralDomain) val0).doGT((AptIntegralDomain) val1);
            }
            else if ((((System.Object) val0 is AptFloatingPointDomain))
                    && (((System.Object) val1 is AptFloatingPointDomain))) {
                newResultValue = ((AptFloatingPointDomain) val0).doGT((AptFloatingPointDomain) val1);
            }
            else {
                newResultValue = BooleanDomain.getDefault();
            }
            setResultValue(newResultValue);
        }

        /// <summary>
        /// Constrain a relational operator.
        /// </summary>
        /// <param name="value">the known boolean value of the implicit result</param>
        /// <param name="coll">constraint collection to AND into</param>
        public override void constrain(AptValueDomain value, ConstraintCollection coll) {
            // Narrowing needs goodResult and a boolean constant for the assumed result; otherwise
            // coll is left untouched.
            if (!goodResult()) {
                return;
            }
            if (!((System.Object) value is AptBooleanConstant)) {
                return;
            }
            System.Boolean outcome = ((AptBooleanConstant) value).getValue();
            IVal op0 = operand(0);
            AptValueDomain op0v = operandValue(0);
            IVal op1 = operand(1);
            AptValueDomain op1v = operandValue(1);
            // True means op0 > op1 and false means op0 <= op1, and each case narrows op0 through
            // the matching helper.
            if ((((System.Object) op0 is IVar))) {
                if (outcome) {
                    constrainForGt((IVar) op0, op0v, op1v, coll);
                }
                else {
                    LE_Tuple.constrainForLe((IVar) op0, op0v, op1v, coll);
                }
            }
            // Seen from op1, true means op1 < op0 and false means op1 >= op0, so op1's value is
            // passed first.
            if ((((System.Object) op1 is IVar))) {
                if (outcome) {
                    LT_Tuple.constrainForLt((IVar) op1, op1v, op0v, coll);
                }
                else {
                    GE_Tuple.constrainForGe((IVar) op1, op1v, op0v, coll);
                }
            }
        }

        /// <summary>
        /// Constrain op0 under the assumption that op0 GT op1 holds.
        /// </summary>
        /// <param name="op0">first operand, a variable</param>
        /// <param name="op0v">value of op0</param>
        /// <param name="op1v">value of op1</param>
        /// <param name="coll">constraint collection to AND into</param>
        public static void constrainForGt(IVar op0, AptValueDomain op0v, AptValueDomain op1v, ConstraintCollection coll) {
            // A null domain on either side yields no constraint.
            if (op0v == null || op1v == null) {
                return;
            }
            // Value types 1 to 8 go down the integral path and 10 and 11 down the floating-point
            // path; other types add nothing.
            switch (op0.getValueType()) {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
                {
                    // The integral path runs only when both domains are integral. It intersects
                    // op0 with a range that starts one above op1's low value and ends at
                    // op1domain.maxTypeValue().
                    if ((((System.Object) op0v is AptIntegralDomain))
                            && (((System.Object) op1v is AptIntegralDomain))) {
                        AptIntegralDomain op0domain = (AptIntegralDomain) op0v;
                        AptIntegralDomain op1domain = (AptIntegralDomain) op1v;
                        System.Int64 idx0Min = op1domain.getLowValue();
                        // Adding one makes the bound strict. The step is skipped at Int64.MaxValue
                        // so the value cannot wrap to Int64.MinValue, and there the bound stays
                        // inclusive. Example: an op1 low of 10 gives a bound of 11, so an op0 of
                        // [0, 100] narrows to [11, 100].
                        if (idx0Min != System.Int64.MaxValue) idx0Min = idx0Min + 1;
                        System.Int64 idx0Max = op1domain.maxTypeValue();
                        ExprTuple.constrainOperand(op0, IntegralDomain.intersectRange(op0domain, idx0Min, idx0Max), coll);
                    }
                    break;
                }
            case 10:
            case 11:
                {
                    AptFloatingPointDomain op0domain = (AptFloatingPointDomain) op0v;
                    AptFloatingPointDomain op1domain = (AptFloatingPointDomain) op1v;
                    System.Double idx0Min = op1domain.getLowValue();
                    // Skipped at Double.MaxValue, where adding the shift would overflow to
                    // infinity, and at an infinite low.
                    if (idx0Min != System.Double.MaxValue && !System.Double.IsInfinity(idx0Min)) {
                        // The low bound is shifted up by |low| / 2e15, or by the smallest double
                        // when that is zero, instead of by 1. Example: a low
                        // of 4.0 becomes 4.0 + 2e-15.
                        System.Double more = System.Math.Abs(idx0Min) / 2e+15;
                        // more is zero when low is zero, or when low is so small in magnitude that
                        // the division underflows. Double.Epsilon, the smallest positive double,
                        // still moves the bound above low; for example, a low of 0.0 becomes
                        // Double.Epsilon.
                        if (more == 0) more = System.Double.Epsilon;
                        // For a normal low, the shift of about 5e-16 times |low| exceeds half the
                        // gap between adjacent doubles at that magnitude, so the sum rounds to a
                        // value strictly above low.
                        idx0Min = idx0Min + more;
                    }
                    // As in the integral path, the upper end of the range comes from
                    // op1domain.maxTypeValue().
                    System.Double idx0Max = op1domain.maxTypeValue();
                    ExprTuple.constrainOperand(op0, FloatingPointDomain.intersectRange(op0domain, idx0Min, idx0Max), coll);
                    break;
                }}
        }

        public override System.Int32 getCode() {
            return 11;
        }

        /// <summary>
        /// The left operand becomes operand 0 and the right one operand 1.
        /// </summary>
        public GT_Tuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject) 
                : base(13, prevTuple, associatedObject) {
            setupOperands(leftOperand, rightOperand);
        }
    }
}
