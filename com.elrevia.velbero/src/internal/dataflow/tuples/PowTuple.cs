/*
 * Computes exponentiation of a left and a right operand going forward only. When both operand
 * values are floating-point, the result comes from doPOW on the left one. Otherwise the left
 * operand's value is taken as the result. constrain is empty, so a known result never narrows
 * either operand.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples;

using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.ms.vjsharp.cor;

/*
 * PowTuple
 * <p> This tuple class provides the "pow" opcode, used in
 * < p>
 * These correspond to the following representative Java source code:
 * lvalue = left ** right
 */
public class PowTuple : ExprTuple
{
    /** Provide a mnemonic name for this tuple.
     * @return the name for this tuple
     */
    public override String mnemo()
    {
        return "Pow";
    }

    /**
     * Update the resultValue and referenceResponseSet.
     */
    public override void propagateValues()
    {
        AptValueDomain operand0 = updateOperandValue(0);
        // Both operands are refreshed before voidValues is checked, so neither is left stale on
        // the early return.
        AptValueDomain operand1 = updateOperandValue(1);
        if (voidValues())
            return;
        AptValueDomain result;
        // Both operands must be floating-point. A mixed pair, such as an integral left and a
        // floating-point right, takes the fallback branch.
        if (operand0 is AptFloatingPointDomain && operand1 is AptFloatingPointDomain)
            result = ((AptFloatingPointDomain)operand0).doPOW((AptFloatingPointDomain)operand1);
        else  // unsupported types
            result = operand0; // this is not the right thing but we don't do the right thing anywhere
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
    }

    /**
     * Get a numerical code for this class.
     * @return an integer, constant code for this class
     */
    public override int getCode()
    {
        return 64;
    }

    /** Build this PowTuple.
     *
     * @param leftOperand the left operand of the powom
     * @param rightOperand the right operand of the powom
     * @param prevTuple the Tuple preceding this in basic block
     * @param associatedObject the corresponding AptExpression
     */
    public PowTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject)
        : base(prevTuple, associatedObject)
    {
        // The left operand becomes operand 0 and the right operand becomes operand 1, the order
        // propagateValues reads them in.
        setupOperands(leftOperand, rightOperand);
    }
}
