using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
    /// <summary>
    /// <p>Represents a bit-wise complementation of an integer value.</p>
    /// <para>
    /// Moved here from the <i>jast.datamodel.dataflow.tuples</i> package.
    /// </para>
    /// </summary>
    public class ComTuple : ExprTuple
    {
        /// <summary>
        /// Return the symbolic name of this tuple.
        /// </summary>
        public override System.String mnemo()
        {
            return "COM";
        }

        /// <summary>
        /// Apply a bit complementation upon the integral value of the operand.
        /// Cases when not applicable are assumed to yield void values.
        /// </summary>
        public override void  propagateValues()
        {
            // handle special cases of bad and undefined values
            AptValueDomain operandDomain = updateOperandValue(0);
            // voidValues has already stored a bad or empty result when the operand is undefined or
            // empty, so returning here keeps that result.
            if (voidValues())
                return ;
            // apply a COM operation
            AptValueDomain resultValue;
            // Complement is applied only to integral ranges; any other domain passes through
            // unchanged as the result.
            if (operandDomain is AptIntegralDomain)
            {
                resultValue = ((AptIntegralDomain) operandDomain).doCOM();
            }
            // it means a type mismatch and should never happen
            else
            {
                resultValue = operandDomain;
            }
            // memorize the resulted value
            setResultValue(resultValue);
        }

        /// <summary>
        /// Constrain individual operands, which this tuple represents, based
        /// on the assumption that this tuple yields the given result value.
        /// Depending on the given value the sets of individual input values can
        /// be narrowed to exactly those values that are necessary for the tuple
        /// to yield the requested result value. The individual constraints are
        /// placed onto the given set of constraints.
        /// </summary>
        public override void  constrain(AptValueDomain value, ConstraintCollection coll)
        {
            // Nothing is narrowed when this tuple has no result yet, or its result is undefined.
            if (!goodResult())
                return ;
            // Only an integral requested result can be inverted back onto the operand.
            if (!(value is AptIntegralDomain))
                return ;
            
            AptValueDomain operand_value;
            IVal operandVar = null;
            operandVar = operand(0);
            operand_value = operandValue(0);
            {
                // Only variables are narrowed; a constant operand is left as it is.
                if (operandVar is IVar)
                {
                    // The cast expects the operand's current value to be integral as well.
                    AptIntegralDomain dom = (AptIntegralDomain) operand_value;
                    AptIntegralDomain newv = (AptIntegralDomain) value;
                    // Only a single-value result is inverted; for a wider requested range the
                    // operand gets no constraint.
                    if (newv.getLowValue() == newv.getHighValue())
                    {
                        // Complement is its own inverse, since x ^ -1 equals ~x. A result of 5
                        // needs operand -6, and a result of -1 needs operand 0.
                        long x = newv.getLowValue() ^ - 1;
                        // The single point is intersected with the operand's current range, so the
                        // constraint can only narrow what the operand already holds.
                        AptIntegralDomain next = IntegralDomain.build(operandVar.getValueType(), x, x, x ^ - 1, x, 2);
                        constrainOperand((IVar) operandVar, ((AptValueDomain) next).intersect(dom), coll);
                    }
                }
            }
        }

        /// <summary>
        /// Return the unique numerical operation code identifying this tuple.
        /// </summary>
        public override int getCode()
        {
            return TupleTable.BITCOM;
        }

        /// <summary>
        /// Construct a tuple that will perform a bit complementation operation upon
        /// the given operand value (the assigned operand value can be either implicit
        /// - as temporary variables or constants, or can refer to other explicit
        /// variables). The result variable is created implicitly.
        /// </summary>
        public ComTuple(IVal operandVal, ITuple prevTuple, AptExpression associatedObject) : base(prevTuple, associatedObject)
        {
            setupOperand(operandVal);
        }
    }
}
