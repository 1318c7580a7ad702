/*
 * A method exit, with or without a return value. Both constructors make the exit label the only
 * target, so every return leads to that one exit node. propagateValues refreshes the return value
 * only when there is one. markReachableBlocks marks only the exit label's block as reachable and
 * does not call the base class marking.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples;

using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;

/*
 * ReturnTuple
 *
 * This tuple class corresponds to the code RET, which is the method exit.
 * Source code will have RET in return statements and in methods falling off
 * the end.  These correspond to the following representative Java source
 * code:
 * <p> <code>return expr</code>
 * <p>
 * This class derives the dataflow result for this instruction based on
 * the abstact implementation, and on the values of the assigned operand(s).
 * The abstract algorithm data used will be that of the encapsulating block,
 * so no types or weight computation should be done here.
 */
public class ReturnTuple : ControlTuple
{
    /** Provide a mnemonic name for this tuple.
     * @return the name for this tuple
     */
    public override String mnemo()
    {
        // The text name used when the tuple is printed.
        return "RETURN";
    }

    /**
     * Update the value and referenceResponseSet.
     * <p> This is probably the only ControlTuple that has anything to do here,
     * since it is allowed to have operands.
     */
    public override void propagateValues()
    {
        // The operand is refreshed only when operandArray is not null. The constructor without a return
        // value never calls setupOperand.
        if (operandArray != null)
        {
            updateOperandValue(0);
        }
    }

    /**
     * Mark the succesor targets as reachable.
     */
    public override void markReachableBlocks()
    {
        // Only target 0 is consulted, since both constructors create a one-element target list.
        ITuple tup = getTarget(0);
        // A null target is skipped, so nothing is marked in that case.
        if (tup != null)
        {
            tup.basicBlock().setAsReachable();
        }
    }


    /**
     * Get a numerical code for this class.
     * @return an integer, constant code for this class
     */
    public override int getCode()
    {
        // A fixed code that identifies this tuple class.
        return 43;
    }

    /**
     * Build this ReturnTuple.
     *
     * @param retVal the value of the return point
     * @param prevTuple the Tuple preceding this in basic block
     * @param associatedObject the corresponding AptObject
     * @param exitLabel node for the virtual exit point (nonnull), which is target
     * unless return is separated from exit.
     */
    public ReturnTuple(IVal retVal, ITuple prevTuple, AptObject associatedObject, LabelTuple exitLabel)
        : base(prevTuple, associatedObject)
    {
        // The return value becomes operand 0, which propagateValues refreshes.
        setupOperand(retVal);
        // The target list always has exactly one entry, the exit label passed in.
        target = new ITuple[1];
        target[0] = exitLabel;
    }

    /** Build Tuple with no operand.
     *
     * @param prevTuple the Tuple preceding this in basic block
     * @param associatedObject the corresponding AptObject
     * @param exitLabel node for the virtual exit point (nonnull), which is target
     * unless return is separated from exit.
     */
    public ReturnTuple(ITuple prevTuple, AptObject associatedObject, LabelTuple exitLabel)
        : base(prevTuple, associatedObject)
    {
        // Same single-target setup, but no operand is registered for this form.
        target = new ITuple[1];
        target[0] = exitLabel;
    }
}
