/*
 * Computes arithmetic negation for one operand, in both directions of the analysis.
 * propagateValues refreshes the operand, negates it according to its domain kind and stores the
 * result. Integral, floating-point and nullable domains are negated; any other domain passes
 * through unchanged. constrain works backward: from a value the result is known to hold, it
 * negates that value again and intersects it with the operand's current range, narrowing the
 * operand variable. Both directions stop early, on void values going forward and on a result that
 * is not good going back.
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
 * NegTuple
 *
 * This tuple class corresponds to the code NEG, which is used in
 * These correspond to the following representative Java source code:
 * expr = - value
 */
public class NegTuple : ExprTuple
{
    /** Provide a mnemonic name for this tuple.
     * @return the name for this tuple
     */
    public override String mnemo()
    {
        return "NEG";
    }

    /**
     * Update the resultValue and referenceResponseSet.
     */
    public override void propagateValues()
    {
        // The operand must be refreshed before voidValues is checked, so the check sees the
        // operand's current state.
        AptValueDomain operandValue = updateOperandValue(0);
        if (voidValues())
            return;
        AptValueDomain result;
        // The result's domain kind follows the operand's domain kind. Any kind not listed here
        // yields the operand value itself as the result.
        if (operandValue is AptIntegralDomain)
            result = ((AptIntegralDomain)operandValue).doNEG();
        else if (operandValue is AptFloatingPointDomain)
            result = ((AptFloatingPointDomain)operandValue).doNEG();
        else if (operandValue is AptNullableDomain)
            result = ((AptNullableDomain)operandValue).doNEG();
        else
            result = operandValue; // unsupported types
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
        // Only a variable operand can carry a constraint, so a constant operand is left untouched.
        if (op0 is IVar)
        {
            AptValueDomain op0v = operandValue(0);

            // Negation is its own inverse, so negating the known result gives the operand's range.
            // For example, a result known to be in [3, 10] gives [-10, -3] through doNEG, which is
            // then intersected with what the operand already held.
            if (value is AptIntegralDomain)
            {
                // Invert suboperation, and store for transfer back
                AptIntegralDomain dom = ((AptIntegralDomain)value).doNEG();
                // Intersect resulting range with operand value
                AptIntegralDomain ldom = (AptIntegralDomain)op0v;
                // In this branch the operand value is cast to integral without a check, so it must
                // be integral whenever the result is.
                constrainOperand((IVar)op0, dom.intersect(ldom), coll);
            }
            else if (value is AptFloatingPointDomain)
            {
                AptFloatingPointDomain dom = ((AptFloatingPointDomain)value).doNEG();

                // The floating-point branch narrows the operand only when its value is
                // floating-point too; otherwise nothing is recorded.
                if (op0v is AptFloatingPointDomain)
                {
                    AptFloatingPointDomain ldom = (AptFloatingPointDomain)op0v;
                    constrainOperand((IVar)op0, dom.intersect(ldom), coll);
                }
            }
        }
    }

    /**
     * Get a numerical code for this class.
     * @return an integer, constant code for this class
     */
    public override int getCode()
    {
        return 22;
    }

    /** Build this NegTuple.
     *
     * @param operandVal the value of the (single) operand of the instruction
     * @param prevTuple the Tuple preceding this in basic block
     * @param associatedObject the corresponding AptExpression
     */
    public NegTuple(IVal operandVal, ITuple prevTuple, AptExpression associatedObject) : base(prevTuple, associatedObject)
    {
        // Registers the single operand at index 0, which both propagateValues and constrain read.
        setupOperand(operandVal);
    }
}
