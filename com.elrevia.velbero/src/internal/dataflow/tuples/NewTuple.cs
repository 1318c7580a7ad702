/*
 * Models construction of an object with arguments. propagateValues refreshes every argument value
 * and then asks the enclosing basic block to update its values as it does for a call. It keeps a
 * result value that is already set, and builds a default object value of the constructed type only
 * when none exists. constrain is empty, so nothing is narrowed backward from the new object.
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
 * NewTuple
 *
 * This tuple class corresponds to the code NEW, which is used in
 * These correspond to the following representative Java source code:
 * constructed object allocation expressions with parameters
 */
public class NewTuple : VarArgsTuple
{
    /** Provide a mnemonic name for this tuple.
     * @return the name for this tuple
     */
    public override String mnemo()
    {
        return "NEW";
    }

    /**
     * Update the dataflow value and referenceResponseSet.
     */
    public override void propagateValues()
    {
        // Arguments are refreshed from the last one down to index 0, all before the block's call
        // update runs.
        int i = nOperands();
        while (--i >= 0)
        {
            updateOperandValue(i);
        }

        ((BasicBlock)basicBlock()).updateValuesForCall();
        // Read after the call update. A result that is already present is reused, so repeated
        // propagation does not replace it with a fresh default.
        AptValueDomain result = resultValue();
        if (result == null)
        {
            // The default object value uses the tuple's type reference for both type arguments.
            result = ObjectDomain.build(ObjectDomain.OC_VALUE, getTypeReference(), getTypeReference());
        }
        setResultValue(result);
    }

    /**
     * Record any restrictions on the range of the operands implied by
     * legal control flow to this Tuple, inverting the suboperation.
     * <p> Nothing to do here in the constructor case.
     *
     * @param value The value to transfer.
     * @param coll The ConstraintCollection to implement on.
     */
    [JavaFlags(0)]
    public override void constrain(AptValueDomain value, ConstraintCollection coll)
    {
    }

    /**
     * Get a numerical code for this class.
     * @return an integer, constant code for this class
     */
    public override int getCode()
    {
        return 29;
    }

    /** Build binary NewTuple.
     *
     * param operands the list of operand values
     * @param prevTuple the Tuple preceding this in basic block
     * @param associatedObject the corresponding AptExpression
     */
    public NewTuple(IVal[] operands, ITuple prevTuple, AptExpression associatedObject)
        : base(operands, prevTuple, associatedObject)
    {
    }

    /** Build NewTuple.
     *
     * @param operands the list of operand values
     * @param prevTuple the Tuple preceding this in basic block
     * @param associatedObject the corresponding AptAssertStatement
     */
    public NewTuple(IVal[] operands, ITuple prevTuple, AptAssertStatement associatedObject)
        : base(operands, 14, prevTuple, associatedObject)
    {
    }
}
