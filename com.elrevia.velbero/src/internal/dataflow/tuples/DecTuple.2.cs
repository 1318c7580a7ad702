using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
    /// <summary>
    /// <p>Represents a decrement of a numeric value.</p>
    /// <para>
    /// Moved here from <i>jast.datamodel.dataflow.tuples</i> package.
    /// </para>
    /// </summary>
    public class DecTuple : ExprTuple
    {
        public override System.String mnemo()
        {
            return "DEC";
        }

        /// <summary>
        /// Apply a decrement operation upon a numeric value of the operand.
        /// Cases when not applicable are assumed to yield void values.
        /// </summary>
        public override void  propagateValues()
        {
            // handle special cases of bad and undefined values
            AptValueDomain operandDomain = updateOperandValue(0);
            // voidValues has already stored a bad or empty result when the operand is undefined or
            // empty.
            if (voidValues())
                return ;
            // apply a DEC operation
            AptValueDomain resultValue;
            // either with or without overflows
            if (operandDomain is AptIntegralDomain)
            {
                // Integral and floating-point ranges decrement separately. Any other domain passes
                // through unchanged.
                resultValue = ((AptIntegralDomain) operandDomain).doDEC();
            }
            else if (operandDomain is AptFloatingPointDomain)
            {
                resultValue = ((AptFloatingPointDomain) operandDomain).doDEC();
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
            if (!goodResult())
                return ;
            
            IVal operandVar = null;
            operandVar = operand(0);
            // Only variables are narrowed; constants and other values keep their ranges.
            if (operandVar is IVar)
            {
                // the following is absolutely correct both for short and float cases
                // given that all incoming arguments are constants, which leads to performing
                // a primitive mathematical operation, and given that all incoming vars are
                // variables, which yiels an incremental node (this works due to associativity, commutativity,
                // and distributivity of the underlying arithmetic operations
                
                AptValueDomain operand_value;
                operand_value = operandValue(0);
                // Increment undoes decrement. A result required in [3, 9] needs an operand in [4,
                // 10], which is then intersected with what the operand may already hold.
                if (value is AptIntegralDomain)
                {
                    AptIntegralDomain newv = ((AptIntegralDomain) value).doINC();
                    AptIntegralDomain cp = (AptIntegralDomain) operand_value;
                    constrainOperand((IVar) operandVar, ((AptValueDomain) newv).intersect(cp), coll);
                }
                else if (value is AptFloatingPointDomain)
                {
                    // A floating-point requested value takes the same step, and the operand value
                    // must be floating point too.
                    AptFloatingPointDomain newv = ((AptFloatingPointDomain) value).doINC();
                    AptFloatingPointDomain cp = (AptFloatingPointDomain) operand_value;
                    constrainOperand((IVar) operandVar, ((AptValueDomain) newv).intersect(cp), coll);
                }
            }
        }

        /// <summary>
        /// Return the unique numerical operation code identifying this tuple.
        /// </summary>
        public override int getCode()
        {
            return TupleTable.DEC;
        }

        /// <summary>
        /// Constructs a tuple that will perform a decrement operation upon the input operand.
        /// The application of the tuple will be prepended to the given tuple. The associated
        /// object will be associated with this tuple as well. The associated object can be
        /// used later to retrieve type information.
        /// </summary>
        public DecTuple(IVal operandVal, ITuple prevTuple, AptExpression associatedObject) : base(prevTuple, associatedObject)
        {
            setupOperand(operandVal);
        }
    }
}
