/*
 * Merges the values that reach a join point along several control paths into one result.
 * propagateValues starts from the empty domain for the tuple's back-end type and type reference.
 * It joins each operand's value into that domain, skipping temporaries whose defining tuple lies
 * in a block not yet marked reachable. So block reachability decides which paths count, and a path
 * later marked reachable contributes only on a later propagation. constrain narrows nothing.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples;


using System;

using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.ms.vjsharp.cor;
using VALDOM = com.elrevia.velbero.@internal.dataflow.values.ValueDomain;

/**
 * PhiTuple
 * <p> Provides function selection for Single Assignment form.
 * <p> When branches join in the CfgExtractor, a value needs to be
 * generated depending on which control path is taken. PhiTuples select the
 * appropriate value for a join. PhiTuples are described in <P>
 *  Appel, Andrew W. 'Modern Compiler Implementation'. 1998,
 * Cambridge University Press. ISBN 0-521-58275-2 (paperback),
 * 0-521-58390-X (hardback)
 * <p> This tuple class corresponds to the code PHI, which is used in binary
 * operator instructions. These correspond to the following representative
 * Java source code:
 * <pre>
int result
if (cond) {
    result = 5;
} else {
    result = 3;
}
 * </pre>
 * <p> Since a join is being performed, there needs to be a selection
 * on which value to pass on. The 'Phi' function selects which value
 * from various paths to use. In this case,
 * <code>result = Phi(5, 3);</code>.
 */
public class PhiTuple : VarArgsTuple
{
    /* Public interface of this class ****************************/

    /** Provide a mnemonic name for this tuple.
     * @return the name for this tuple
     */
    public override String mnemo()
    {
        return "PHI";
    }

    /**
     * Update the resultValue and referenceResponseSet.
     */
    public override void propagateValues()
    {
        int opndNum = operands().Length;
        // Empty is the starting point for the join, so the result covers exactly the operands that
        // are joined. For Phi(5, 3) the result covers both 5 and 3. If every operand is skipped,
        // the result stays empty.
        AptValueDomain result = VALDOM.getEmpty(backEndType(), getTypeReference());
        for (int i = 0; i < opndNum; i++)
        {
            // get the operand
            AptValueDomain avd = updateOperandValue(i);
            // fold this back into the operand's value and the current operands value
            if (operand(i) is TempVariable)
            {
                // don't join values reaching phi through unreachable path 
                TempVariable tmpVar = (TempVariable)operand(i);
                // Only a TempVariable operand is traced back to its source tuple. Any other
                // operand is always joined.
                if (!tmpVar.sourceTuple().basicBlock().isReachable())
                    continue;
            }            
            // Each join widens the result, so the order of the operands does not matter.
            result = result.join(avd);
        }
        setResultValue(result);
    }

    /**
     * Record any restrictions on the range of the operands implied by
     * legal control flow to this Tuple, inverting the suboperation.
     * <p> Can't derive anything from a join.
     *
     * @param value The value to transfer.
     * @param coll The ConstraintCollection to implement on.
     */
    [JavaFlags(0)]
    public override void constrain(AptValueDomain value, ConstraintCollection coll)
    {
        // Only goodResult is checked. No constraint is recorded for any operand, whatever the
        // result.
        if (!goodResult())
            return;
    }

    /**
     * Get a numerical code for this class.
     * @return an integer, constant code for this class
     */
    public override int getCode()
    {
        return 50;
    }

    /**
     * Build a PhiTuple.
     *
     * @param operands the list of operand values
     * @param prevTuple the Tuple preceding this in basic block
     * @param associatedObject the corresponding AptExpression
     */
    public PhiTuple(IVal[] operands, ITuple prevTuple, AptExpression associatedObject) :
        base(operands, prevTuple, associatedObject)
    {
    }

}

/* End of PhiTuple.cs */
