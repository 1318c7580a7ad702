/*
 * An instruction with one operand and no result, no targets and no effect on control flow. Its
 * only work during propagation is to keep that operand's value current. Every other query answers
 * null or false, like a no-op.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples;

using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;

/*
 * RequireTuple
 *
 * This tuple class corresponds to the code REQUIRE, which is an internal
 * tuple that communicates information back to apt.
 */
public class RequireTuple : Tuple
{
    /**
     * Build a Tuple of type RequireTuple.
     * @param operandVal the value of the Object reference
     * @param prevTuple the Tuple preceding this in basic block
     * @param associatedObject the corresponding AptObject
     */
    public RequireTuple(IVal operandVal, ITuple prevTuple, AptObject associatedObject)
        : base(prevTuple, associatedObject)
    {
        // The single operand goes to index 0, which propagateValues refreshes.
        setupOperand(operandVal);
    }

    /**
     * Get a numerical code for this class.
     * @return an integer, constant code for this class
     */
    public override int getCode()
    {
        return 61;
    }

    /**
     * Return a list of the addresses of the target instructions in the program.
     * @return an array of addresses of target Tuples
     */
    public override ITuple[] targets()
    {
        // Returns null, not an empty array, so callers iterating targets must check for null
        // first.
        return null;
    }

    /**
     * Return the target of this Tuple.
     * <p> Will never be used.
     * @param targetNumber which target
     * @return the address of the target Tuple
     */
    public override ITuple getTarget(int targetNumber)
    {
        // Returns null for every targetNumber; the index is not checked.
        return null;
    }

    /**
     * Return a reference to the IVar for the result of this Tuple.
     * <p> This tuple produces no value.
     * @return always null, because this tuple produces no value
     */
    public override IVar result()
    {
        // No result variable is defined, so nothing downstream reads a value from this tuple.
        return null;
    }

    /**
     * Return the dataflow value for the result.
     * <p> No result value
     * @return always null, because there is no value
     */
    public override AptValueDomain resultValue()
    {
        // Callers reading resultValue must handle null here.
        return null;
    }

    /**
     * Return a value that tells if this is a target of control flow.
     * <p> never a target.
     * @return the target status of this tuple
     */
    public override bool isTarget()
    {
        // Never listed as a target, so no branch can jump to it.
        return false;
    }

    /**
     * Return a value that tells if control flow proceeds to the next statement.
     * <p> Does not transfer control.
     * @return control transferance status of this tuple
     */
    public override bool transfersControl()
    {
        // Returns false, so control always falls through to the next tuple.
        return false;
    }

    /** Provide a mnemonic name for this tuple.
     * @return the name for this tuple
     */
    public override String mnemo()
    {
        // The text name used when the tuple is printed.
        return "REQUIRE";
    }

    /**
     * Update the dataflow value and referenceResponseSet.
     */
    public override void propagateValues()
    {
        // The refreshed value is not stored as a result, since resultValue always answers null.
        updateOperandValue(0);
    }
}
