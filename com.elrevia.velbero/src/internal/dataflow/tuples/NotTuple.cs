/*
 * Models logical not for a single operand. propagateValues flips a boolean or nullable operand
 * value. For any other domain it uses the default boolean domain, because the result of a not is
 * boolean whatever the operand is. constrain works backward: when the result is known to be a
 * boolean constant, it narrows the operand variable to the opposite constant. Any other known
 * result narrows nothing.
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
 * NotTuple
 *
 * This tuple class corresponds to the code NOT, which is used in
 * logical "not" expressions. These correspond to the following
 * representative Java source code:
 * expr = !value
 */
public class NotTuple : ExprTuple
{
    /** Provide a mnemonic name for this tuple.
     * @return the name for this tuple
     */
    public override String mnemo()
    {
        return "NOT";
    }

    /**
     * Update the target value and referenceResponseSet.
     */
    public override void propagateValues()
    {
        AptValueDomain value = updateOperandValue(0);
        if (voidValues())
            return;
        AptValueDomain result;
        // The result's domain follows the operand's domain only for boolean and nullable operands.
        if (value is AptBooleanDomain)
            result = ((AptBooleanDomain)value).doNOT();
        else if (value is AptNullableDomain)
            result = ((AptNullableDomain)value).doNOT();
        else
            result = BooleanDomain.getDefault();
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
        // trueValue is always true, so the XOR below flips the constant. A result known to be
        // false narrows the operand to true, and a result known to be true narrows it to false.
        bool trueValue = true;
        if (!goodResult())
            return;
        // Only an exact boolean constant narrows the operand. A result that may be either true or
        // false gives no information.
        if (!(value is AptBooleanConstant))
            return;
        IVal op0 = operand(0);
        if (op0 is IVar)
        {
            bool theValue = ((AptBooleanConstant)value).getValue();
            // For the source !x known to be true, x is constrained to the constant false.
            constrainOperand((IVar)op0, BooleanConstant.forValue(theValue ^ trueValue), coll);
        }
    }

    /**
     * Get a numerical code for this class.
     * @return an integer, constant code for this class
     */
    public override int getCode()
    {
        return 24;
    }

    /** Build this NotTuple.
     *
     * @param operandVal the value of the (single) operand of the instruction
     * @param prevTuple the Tuple preceding this in basic block
     * @param associatedObject the corresponding AptExpression
     */
    public NotTuple(IVal operandVal, ITuple prevTuple, AptExpression associatedObject)
        : base(13, prevTuple, associatedObject)
    {
        setupOperand(operandVal);
    }
}
