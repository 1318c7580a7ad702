/*
 * A control transfer whose destinations are the tuples given at construction. It carries no value,
 * so propagateValues does nothing. markReachableBlocks marks the basic block of each non-null
 * target as reachable and then runs the base class marking, so reachability spreads through every
 * listed destination.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples;

using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;

/*
 * PGotoTuple
 *
 * This is a specialized control Tuple which is inserted by the CfgExtractor to
 * handle cases where a target is likely to be under-desired. An example might be
 * the true or false terminations of a "while" loop in which the generated Tuples
 * may be poorly situated in the sorted graph. Specifically, if the true termination
 * of a "while" loop is desired, the CfgExtractor will generate a GOTO to the
 * condition evaluation of the loop, since the backward branch is favored over the
 * forward branch. To get around this, such a target is enclosed in a LabelTuple,
 * and a PGotoTuple is inserted.
 * <p> PGotoTuples should only be generated from high-level transformations and nowhere
 * else.
 */
public class PGotoTuple : ControlTuple
{
    /** Provide a mnemonic name for this tuple.
     * @return the name for this tuple
     */
    public override String mnemo()
    {
        return "PGOTO";
    }

    /**
     * Update the value and referenceResponseSet.
     * <p> Nothing to do here
     */
    public override void propagateValues()
    {
    }

    /**
     * Mark the succesor targets as reachable.
     */
    public override void markReachableBlocks()
    {
        // targets() may return null, so it is checked before its length is read. Targets are then
        // fetched one at a time through getTarget.
        if (targets() != null)
        {
            for (int i = 0; i < targets().Length; i++)
            {
                ITuple tup = getTarget(i);
                // A null entry in the target list is skipped rather than marked.
                if (tup != null)
                {
                    tup.basicBlock().setAsReachable();
                }
            }
        }
        // Runs after the targets are marked, so the base class marking happens in addition to
        // this.
        base.markReachableBlocks();
    }

    /**
     * Get a numerical code for this class.
     * @return an integer, constant code for this class
     */
    public override int getCode()
    {
        return 47;
    }

    /** Build this PGotoTuple.
     *
     * @param targetTuples the addresses of the transfer points, returned by targets()
     * @param prevTuple the Tuple preceding this in basic block
     * @param assocObject the corresponding AptObject
     */
    public PGotoTuple(ITuple[] targetTuples, ITuple prevTuple, AptObject assocObject)
        : base(prevTuple, assocObject)
    {
        // The array passed in becomes the inherited target list, which targets() and getTarget
        // read.
        target = targetTuples;
    }
}
