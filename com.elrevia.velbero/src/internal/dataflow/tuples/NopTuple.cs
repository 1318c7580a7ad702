/*
 * A placeholder instruction that sits in the flow graph but takes no part in it. It has no
 * operands, targets or result, and is never a control target. It never transfers control and does
 * nothing during propagation. Every query answers null or false, so code walking the graph passes
 * over it without effect.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples;

using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;

/*
 * NopTuple
 *
 * This tuple class corresponds to the code NOP, which is used as a place
 * holder for "lost" Tuples when the Tuple is being overwritten.
 * <p> This is not actually used at the time, but code has been reserved.
 * <p> These correspond to the following representative Java source code:
 * Nothing
 */
public class NopTuple : Tuple
{
    /**
     * Build a Tuple of type NopTuple.
     * @param prevTuple the Tuple preceding this in basic block
     * @param associatedObject the corresponding AptObject
     */
    public NopTuple(ITuple prevTuple, AptObject associatedObject)
        : base(prevTuple, associatedObject)
    {
    }

    /**
     * Get a numerical code for this class.
     * @return an integer, constant code for this class
     */
    public override int getCode()
    {
        // A fixed code that identifies this tuple class.
        return 67;
    }

    /**
     * Return a list of the addresses of the target instructions in the program.
     * @return an array of addresses of target Tuples
     */
    public override ITuple[] targets()
    {
        // Returns null, not an empty array, so callers that iterate targets must check for null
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
        // A null result variable means the tuple defines no variable, so nothing downstream can
        // read a value from it.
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
     * @return control transference status of this tuple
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
        return "NOP";
    }

    /**
     * Update the dataflow value and referenceResponseSet.
     * <p> Nothing to do
     */
    public override void propagateValues()
    {
    }
}
