/*
 * Models array allocation, either with dimension operands or as a constant array whose element
 * values are given at construction. propagateValues refreshes every dimension operand and takes
 * the length range joined from all of them, clipped to the array index domain. It then builds an
 * array object value of the tuple's type with that length and, for several operands, each
 * dimension's own length clipped the same way. When isConstant is set it builds an
 * ArrayObjectConstant that also holds the stored values. Each stored value's low bound is then
 * added as an element. constrain records nothing, so operands are never narrowed backward from the
 * array.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples;

using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.ms.vjsharp.cor;

/**
 * NewArrayTuple
 *
 * This tuple class corresponds to the code NEWARR, which is used in
 * Java array allocations expressions. These correspond to the following
 * representative Java source code:
 * element = new type[size0][size1]...;
 * <p> Also supports constant Array creation.
 */
public class NewArrayTuple : VarArgsTuple
{
    /** The values. */
    private AptValueDomain[] values;

    /** Flag for determining if constant array creation. */
    private bool isConstant;

    /** Provide a mnemonic name for this tuple.
     * @return the name for this tuple
     */
    public override String mnemo()
    {
        return "NEWARR";
    }

    /**
     * Update the resultValue and referenceResponseSet.
     */
    public override void propagateValues()
    {
        // This default length range is used when there are no operands or when operand 0 is not
        // integral.
        AptIntegralDomain dim = IntegralDomain.defaultDomainForArrayIndex();
        AptIntegralDomain[] lengths = null;
        int nopnds = nOperands();
        if (nopnds != 0)
        {
            AptValueDomain operandValue = null;
            int i = nopnds;
            if (nopnds > 1)
                lengths = new AptIntegralDomain[nopnds];
            // Operands are walked from the last one down to index 0 and joined into the one
            // length the array keeps (new int[2, 4] gives 2..4), and each is kept as its
            // dimension's length (2 and 4), intersected with the index domain, so each index is
            // held to its own dimension.
            while (--i >= 0)
            {
                AptValueDomain size = updateOperandValue(i);
                operandValue = operandValue == null ? size : operandValue.join(size);
                if (lengths != null)
                    lengths[i] = size is AptIntegralDomain ? (AptIntegralDomain)((AptIntegralDomain)size).intersect(IntegralDomain.defaultDomainForArrayIndex()) : IntegralDomain.defaultDomainForArrayIndex();
            }
            if (operandValue is AptIntegralDomain)
                dim = (AptIntegralDomain)((AptIntegralDomain)operandValue).intersect(IntegralDomain.defaultDomainForArrayIndex());
        }
        // This check runs only after every operand has been refreshed, so no operand is left stale
        // when the method returns early.
        if (voidValues())
            return;

        // Both variants pass the same length range dim. Only the constant variant also receives
        // the values array.
        ArrayDomain result =
            !isConstant
            ? new ArrayDomain(ObjectDomain.OC_VALUE, getTypeReference(), getTypeReference(), dim)
            : new ArrayObjectConstant(getTypeReference(), dim, values);
        result.dimensionLengths = lengths;

        // The values array is null for arrays with variable bounds, and then no elements are
        // added.
        if (values != null)
        {
            for (int i = 0; i < values.Length; i++)
            {
                // Each value is cast to integral and only its low bound is added. For a value held
                // as the range [2, 4], the element recorded is 2.
                result.addElement(((AptIntegralDomain)values[i]).getLowValue());
            }
        }
        setResultValue(result);
    }

    /**
     * Record any restrictions on the range of the operands implied by
     * legal control flow to this Tuple, inverting the suboperation.
     * <p> Not implemented for now.
     *
     * @param value The value to transfer.
     * @param coll The ConstraintCollection to implement on.
     */
    [JavaFlags(0)]
    public override void constrain(AptValueDomain value, ConstraintCollection coll)
    {
        //"can't do anything for the moment"
    }

    /**
     * Get a numerical code for this class.
     * @return an integer, constant code for this class
     */
    public override int getCode()
    {
        return 30;
    }

    /** Build this NewArrayTuple.
     *
     * @param operands the list of operand values
     * @param prevTuple the Tuple preceding this in basic block
     * @param associatedObject the corresponding AptExpression
     * @param values values of the array, if not variable bounds
     * @param isConstant whether or not array is constant
     */
    public NewArrayTuple(IVal[] operands, ITuple prevTuple, AptExpression associatedObject, AptValueDomain[] values, bool isConstant)
        : base(operands, prevTuple, associatedObject)
    {
        // Both fields are fixed here and only read by propagateValues.
        this.values = values;
        this.isConstant = isConstant;
    }
}
