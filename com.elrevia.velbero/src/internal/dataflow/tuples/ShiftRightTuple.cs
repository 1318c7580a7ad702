/*
 * Models a right shift, with the left operand shifted by the right one. Going forward,
 * propagateValues shifts integral or nullable operand pairs and passes the left operand's value
 * through for any other pair. Going backward, constrain narrows the left operand only when the
 * shift count is a single non-negative constant. It shifts the result's bounds and bit masks left
 * by the count, fills the bits shifted out into the high bound, and intersects with the operand's
 * current value. The shift count operand is never narrowed.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples;

using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.ms.vjsharp.cor;

/*
 * ShiftRightTuple
 *
 * This tuple class corresponds to the code SR, which is used in
 * shift operator instructions. These correspond to the following
 * representative Java source code:
 * lvalue = left >> rvalue
 */
public class ShiftRightTuple : ExprTuple
{
    /** Provide a mnemonic name for this tuple.
     * @return the name for this tuple
     */
    public override String mnemo()
    {
        return "SR";
    }

    /**
     * Update the resultValue and referenceResponseSet.
     */
    public override void propagateValues()
    {
        AptValueDomain operand0 = updateOperandValue(0);
        AptValueDomain operand1 = updateOperandValue(1);
        if (voidValues())
            return;
        AptValueDomain result;
        // Both operands must share a domain kind. A mixed pair takes the fallback branch, which
        // keeps the left operand's value.
        if (operand0 is AptIntegralDomain && operand1 is AptIntegralDomain)
            result = ((AptIntegralDomain)operand0).
                doShiftRight((AptIntegralDomain)operand1);
        else if (operand0 is AptNullableDomain && operand1 is AptNullableDomain)
            result = ((AptNullableDomain)operand0).
                doShiftRight((AptNullableDomain)operand1);
        else
            result = operand0; // unsupported types
        setResultValue(result);
    }

    /**
     * Record any restrictions on the range of the operands implied by
     * legal control flow to this Tuple, inverting the suboperation.
     *
     * @param value The value to transfer.
     * @param coll The ConstraintCollection to implement on.
     */
    [JavaFlags(0)]
    public override void constrain(AptValueDomain value, ConstraintCollection coll)
    {
        if (!goodResult())
            return;

        IVal op0 = operand(0);
        // Only a variable left operand can be narrowed, so a constant left operand is left
        // untouched.
        if (op0 is IVar)
        {
            AptValueDomain op0v = operandValue(0);
            AptValueDomain op1v = operandValue(1);

            // Both operand values are passed in, but only op0 can be narrowed.
            constrain1(value, (IVar)op0, op0v, op1v, coll);
        }
    }

    private static void constrain1(AptValueDomain value, IVar op0, AptValueDomain op0v,
                                    AptValueDomain op1v, ConstraintCollection coll)
    {

        // Only a constant shift count lets the result's range be mapped back onto the operand. A
        // count that is a range gives no constraint.
        if (value is AptIntegralDomain && op1v.isConstant())
        {
            AptIntegralDomain result = (AptIntegralDomain)value;
            AptIntegralDomain current = (AptIntegralDomain)op0v;
            // Because the count is constant, its low value is the count itself.
            long op1 = ((AptIntegralDomain)op1v).getLowValue();
            // A negative constant count produces no constraint at all.
            if (op1 >= 0)
            {
                // The count is taken modulo the operand's width, as in doShiftRight, so an int
                // shifted by 40 is shifted by 8.
                op1 %= current.bitSize();
                // The low bound is the result's low shifted back, and the high bound also sets
                // every bit the shift discarded. With count 2 and a result in [3, 5], the low is 3
                // << 2 = 12 and the high is (5 << 2) | 3 = 23. Every value in [12, 23] shifted
                // right by 2 lands in [3, 5]. The masks move left by the same count.
                AptIntegralDomain operand = IntegralDomain.build(result.getValueType(),
                                                                  result.getLowValue() << (int)op1,
                                                                  (result.getHighValue() << (int)op1) |
                                                                  ((1L << (int)op1) - 1),
                                                                  result.getZeroBitMask() << (int)op1,
                                                                  result.getOnesBitMask() << (int)op1,
                                                                  2);
                // Intersecting with the current value means the constraint can only narrow the
                // operand, never widen it.
                constrainOperand(op0, operand.intersect(current), coll);
            }
        }
    }

    /**
     * Get a numerical code for this class.
     * @return an integer, constant code for this class
     */
    public override int getCode()
    {
        // A fixed code that identifies this tuple class.
        return 7;
    }

    /** Build this ShiftRightTuple.
     *
     * @param leftOperand the left operand of the shift
     * @param rightOperand the right operand of the shift
     * @param prevTuple the Tuple preceding this in basic block
     * @param associatedObject the corresponding AptExpression
     */
    public ShiftRightTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject)
        : base(prevTuple, associatedObject)
    {
        // The left operand becomes operand 0, the value shifted, and the right operand becomes
        // operand 1, the shift count.
        setupOperands(leftOperand, rightOperand);
    }
}
