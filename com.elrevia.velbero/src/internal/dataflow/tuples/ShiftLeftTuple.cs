/*
 * Models a left shift, with the left operand shifted by the right one. Going forward,
 * propagateValues shifts integral or nullable operand pairs and passes the left operand's value
 * through for any other pair. Going backward, constrain narrows only the left operand, and only
 * when the shift count is a single constant. It shifts the result's known zero-bit and one-bit
 * masks right by that count and keeps the operand's current bounds. It then intersects that domain
 * with the operand's current value. The shift count operand is never narrowed.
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
 * ShiftLeftTuple
 *
 * This tuple class corresponds to the code SL, which is used in
 * shift operator instructions. These correspond to the following
 * representative Java source code:
 * lvalue = left << rvalue
 */
public class ShiftLeftTuple : ExprTuple
{
    /** Provide a mnemonic name for this tuple.
     * @return the name for this tuple
     */
    public override String mnemo()
    {
        return "SL";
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
                doShiftLeft((AptIntegralDomain)operand1);
        else if (operand0 is AptNullableDomain && operand1 is AptNullableDomain)
            result = ((AptNullableDomain)operand0).
                doShiftLeft((AptNullableDomain)operand1);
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

        // Only a constant shift count lets bits of the result be mapped back to bits of the
        // operand. A count that is a range gives no constraint.
        if (value is AptIntegralDomain && op1v.isConstant())
        {
            AptIntegralDomain result = (AptIntegralDomain)value;
            // The cast expects the left operand's value to be integral whenever the result is.
            AptIntegralDomain current = (AptIntegralDomain)op0v;
            // Because the count is constant, its low value is the count itself. It is taken modulo
            // the operand's width, as in doShiftLeft.
            long op1 = ((AptIntegralDomain)op1v).getLowValue() % current.bitSize();
            // Bit k of the result came from bit k - count of the operand, so the masks move right
            // by the count. With count 2, a result ones mask of 1100 in binary gives an operand
            // ones mask of 0011. The masks are first cut to the type's width, so the sign
            // extension of a narrower type's mask moves no bits in from above. The bounds are not
            // derived from the result: the operand's current low and high are kept.
            AptIntegralDomain operand = IntegralDomain.build(result.getValueType(),
                                                              current.getLowValue(),
                                                              current.getHighValue(),
                                                              (result.getZeroBitMask() & result.typeValueMask()) >>> (int)op1,
                                                              (result.getOnesBitMask() & result.typeValueMask()) >>> (int)op1,
                                                              2);
            // Intersecting with the current value means the constraint can only narrow the
            // operand, never widen it.
            constrainOperand(op0, operand.intersect(current), coll);
        }
    }

    /**
     * Get a numerical code for this class.
     * @return an integer, constant code for this class
     */
    public override int getCode()
    {
        // A fixed code that identifies this tuple class.
        return 6;
    }

    /** Build this ShiftLeftTuple.
     *
     * @param leftOperand the left operand of the shift
     * @param rightOperand the right operand of the shift
     * @param prevTuple the Tuple preceding this in basic block
     * @param associatedObject the corresponding AptExpression
     */
    public ShiftLeftTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject)
        : base(prevTuple, associatedObject)
    {
        // The left operand becomes operand 0, the value shifted, and the right operand becomes
        // operand 1, the shift count.
        setupOperands(leftOperand, rightOperand);
    }
}
