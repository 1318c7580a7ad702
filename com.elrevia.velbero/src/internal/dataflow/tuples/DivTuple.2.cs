using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.flowgraph;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
    /// <summary>
    /// <p>Represents two operators: regular (i.e., floating point) and integral divisionS of numeric
    /// values. The difference is only felt at runtime, where an integer division can possibly throw
    /// a division-by-zero exception while a floating point should not throw any exception.</p>
    /// <para>
    /// Moved here from the <i>jast.datamodel.dataflow.tuples</i> package.
    /// </para>
    /// </summary>
    public class DivTuple : ExprTuple
    {
        /// <summary>
        /// Return the symbolic name of this tuple.
        /// </summary>
        public override System.String mnemo()
        {
            return "DIV";
        }

        /// <summary>
        /// Apply a division operation upon the result values. Operands involved can be
        /// both either of the same kind or of different kind. By the definition operand
        /// type safety in Sapphire can be violated only in one case -- use of longs in
        /// arithmetic operations. Keeping in mind that the base types of integers in Java are
        /// kind of blured (i.e., operands are widdened if target type of assignment requires
        /// it, we can relex and expect to see AptIntegralDomain or AptFloatingPointDomain operand.
        /// </summary>
        public override void  propagateValues()
        {
            // make sure that values exist and are complete
            AptValueDomain leftOperandDomain;
            // Both operands are updated before voidValues, so the check sees both current values.
            AptValueDomain rightOperandDomain;
            leftOperandDomain = updateOperandValue(0);
            rightOperandDomain = updateOperandValue(1);
            // An undefined operand makes the result the bad domain. An empty operand makes it the
            // empty domain of this tuple's type.
            if (voidValues())
                return ;
            
            // determine what kind of a division to perform (with or without overflows)
            // both operands must be of either of one of two integer base type
            AptValueDomain resultValue;
            // Only like kinds are divided; mixed integral and floating-point operands fall to the
            // last branch.
            if (leftOperandDomain is AptIntegralDomain && rightOperandDomain is AptIntegralDomain)
            {
                resultValue = ((AptIntegralDomain) leftOperandDomain).doDIV((AptIntegralDomain) rightOperandDomain);
            }
            else if (leftOperandDomain is AptFloatingPointDomain && rightOperandDomain is AptFloatingPointDomain)
            {
                resultValue = ((AptFloatingPointDomain) leftOperandDomain).doDIV((AptFloatingPointDomain) rightOperandDomain);
            }
            // type mismatch -- should never happen
            else
            {
                // On a mismatch the quotient is not known, so the result is the bad domain, as in
                // ModTuple.
                resultValue = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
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
            // Division adds no constraints; both operands keep their current ranges whatever
            // result is requested.
            if (!goodResult())
                return ;
        }

        /// <summary>
        /// Return the unique numerical operation code identifying this tuple.
        /// </summary>
        public override int getCode()
        {
            return TupleTable.DIV;
        }

        /// <summary>
        /// Constructs a tuple that represents division of the values of the given operands. The
        /// specific operator is determined automatically, depending on the type of the operands.
        /// The application of the tuple will be prepended to the given tuple. The associated
        /// object will be associated with this tuple as well.
        /// </summary>
        /// <param name="leftOperand">the left operand of the operator</param>
        /// <param name="rightOperand">the right operand of the operator</param>
        /// <param name="prevTuple">the previous tuple, to which the application of this tuple will be prepended</param>
        /// <param name="associatedObject">the object associated with this tuple</param>
        public DivTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject) : base(prevTuple, associatedObject)
        {
            // Left is operand 0 (the dividend) and right is operand 1 (the divisor);
            // propagateValues reads them in this order.
            setupOperands(leftOperand, rightOperand);
        }
    }
}
