/*
 * Computes the range of a product and, once that range is known, narrows each variable operand by
 * dividing it by the other operand when the other is a constant. propagateValues dispatches on the
 * domain kind both operands share. The public constrain calls the private static overload once per
 * variable operand, with the operands' roles swapped, so the same division logic serves both
 * sides.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
    using System;
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.dataflow.flowgraph;
    using com.elrevia.velbero.dataflow.values;
    using com.elrevia.velbero.@internal.dataflow.flowgraph;
    using com.elrevia.velbero.@internal.dataflow.values;

    public class MulTuple : ExprTuple
    {

        public override System.String mnemo()
        {
            return "MUL";
        }

        public override void propagateValues()
        {
            AptValueDomain op0v = updateOperandValue(0);
            AptValueDomain op1v = updateOperandValue(1);
            if (voidValues())
                return;
            // Mismatched or unhandled kinds pass the left operand's domain through as the result.
            AptValueDomain rv;
            if (op0v is AptIntegralDomain && op1v is AptIntegralDomain)
                rv = ((AptIntegralDomain)op0v).doMUL((AptIntegralDomain)op1v);
            else if (op0v is AptFloatingPointDomain && op1v is AptFloatingPointDomain)
                rv = ((AptFloatingPointDomain)op0v).doMUL((AptFloatingPointDomain)op1v);
            else if (op0v is AptArrayDomain && op1v is AptArrayDomain)
                rv = ((AptArrayDomain)op0v).doMUL((AptArrayDomain)op1v);
            else if (op0v is AptNullableDomain && op1v is AptNullableDomain)
                rv = ((AptNullableDomain)op0v).doMUL((AptNullableDomain)op1v);
            else
                rv = op0v;
            setResultValue(rv);
        }

        public override void constrain(AptValueDomain value, ConstraintCollection coll)
        {
            if (!goodResult())
                return;
            IVal op0 = operand(0), op1 = operand(1);
            AptValueDomain op0v = operandValue(0), op1v = operandValue(1);
            if (op0 is IVar)
                constrain(value, (IVar)op0, op0v, op1v, coll);
            // For op1 the arguments are swapped, so op1 becomes the operand being narrowed and op0
            // the divisor.
            if (op1 is IVar)
                constrain(value, (IVar)op1, op1v, op0v, coll);
        }
        private static void constrain(AptValueDomain value, IVar op0, AptValueDomain op0v, AptValueDomain op1v, ConstraintCollection coll)
        {
            // The result's domain kind picks the branch, and both operand domains are then cast to
            // that same kind.
            if (value is AptIntegralDomain)
            {
                // Division is used only when the other operand is a single constant; a range
                // divisor gives no constraint.
                if (op1v.isConstant())
                {
                    AptIntegralDomain corv = (AptIntegralDomain)value;
                    AptIntegralDomain druv = (AptIntegralDomain)op0v;
                    AptIntegralDomain druop1v = (AptIntegralDomain)op1v;
                    // Undoes the multiplication. A product in [6,12] with the other operand
                    // constant at 3 gives [2,4], which is then intersected with the operand's
                    // current range.
                    AptIntegralDomain rvDoDivRes = corv.doDIV(druop1v);
                    constrainOperand(op0, rvDoDivRes.intersect(druv), coll);
                }
            }
            else if (value is AptFloatingPointDomain)
            {
                if (op1v.isConstant())
                {
                    AptFloatingPointDomain corv = (AptFloatingPointDomain)value;
                    AptFloatingPointDomain druv = (AptFloatingPointDomain)op0v;
                    AptFloatingPointDomain druop1v = (AptFloatingPointDomain)op1v;
                    // Same inversion for floating point: a product of 7.5 with a constant 2.5
                    // narrows the operand to 3.0 within its current range.
                    AptFloatingPointDomain rvDoDivRes = corv.doDIV(druop1v);
                    constrainOperand(op0, rvDoDivRes.intersect(druv), coll);
                }
            }
            else if (value is AptNullableDomain)
            {
                if (op1v.isConstant())
                {
                    AptNullableDomain corv = (AptNullableDomain)value;
                    AptNullableDomain druv = (AptNullableDomain)op0v;
                    AptNullableDomain druop1v = (AptNullableDomain)op1v;
                    // For nullable domains doDIV returns a general AptValueDomain, and its
                    // intersection with the operand's nullable domain becomes the constraint.
                    AptValueDomain rvDoDivRes = corv.doDIV(druop1v);

                    constrainOperand(op0, rvDoDivRes.intersect(druv), coll);
                }
            }
        }
        public override int getCode()
        {
            return 1;
        }

        /// <summary> Constructor for a new <code>MulTuple</code>.
        /// </summary>
        /// <param name="leftOperand">the left operand value.
        /// </param>
        /// <param name="rightOperand">the right operand value.
        /// </param>
        /// <param name="prevTuple">the tuple that immediately precedes this Tuple in the tuple-vector.
        /// </param>
        /// <param name="associatedObject">the APT Expression node</param>
        public MulTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject)
            : base(prevTuple, associatedObject)
        {
            setupOperands(leftOperand, rightOperand);
        }
    }
}
