/*
 * Computes the range of a remainder expression and, when the remainder and the divisor are both
 * constants, narrows the dividend's low bits. propagateValues dispatches on the domain kind the
 * two operands share. constrain hands only the left operand to constrain1, which asks
 * makeIntegralConstraint for a bit-mask domain and intersects it with the dividend's current
 * domain.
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

    public class ModTuple : ExprTuple
    {

        public override System.String mnemo()
        {
            return "MOD";
        }

        public override void propagateValues()
        {
            AptValueDomain op0v = updateOperandValue(0);
            AptValueDomain op1v = updateOperandValue(1);
            if (voidValues())
                return;
            // Mismatched or unhandled operand kinds give BadDomain, unlike the comparison tuples,
            // which fall back to a default boolean.
            AptValueDomain rv;
            if (op0v is AptIntegralDomain && op1v is AptIntegralDomain)
                rv = ((AptIntegralDomain)op0v).doMOD((AptIntegralDomain)op1v);
            else if (op0v is AptFloatingPointDomain && op1v is AptFloatingPointDomain)
                rv = ((AptFloatingPointDomain)op0v).doMOD((AptFloatingPointDomain)op1v);
            else if (op0v is AptNullableDomain && op1v is AptNullableDomain)
                rv = ((AptNullableDomain)op0v).doMOD((AptNullableDomain)op1v);
            else
                rv = BadDomain.get();
            setResultValue(rv);
        }

        public override void constrain(AptValueDomain value, ConstraintCollection coll)
        {
            if (!goodResult())
                return;
            IVal op0 = operand(0);
            AptValueDomain op0v = operandValue(0), op1v = operandValue(1);
            // The divisor is never narrowed; only a variable dividend receives a constraint.
            if (op0 is IVar)
                constrain1(value, (IVar)op0, op0v, op1v, coll);
        }

        private static void constrain1(AptValueDomain value, IVar op0, AptValueDomain op0v, AptValueDomain op1v, ConstraintCollection coll)
        {
            if (value is AptIntegralDomain)
            {
                // Both the divisor and the remainder must be single constants, because the mask
                // below is built from one divisor value and one remainder's bits.
                if (op1v.isConstant() && value.isConstant())
                {
                    AptValueDomain rvIntersectRes = makeIntegralConstraint((AptIntegralDomain)value, (AptIntegralDomain)op0v, (AptIntegralDomain)op1v);
                    // A null result means no mask could be derived, and the dividend is left as it
                    // is.
                    if (rvIntersectRes != null)
                        constrainOperand(op0, rvIntersectRes.intersect(op0v), coll);
                }
            }
            else if (value is NullableDomain)
            {
            }
        }

        private static AptValueDomain makeIntegralConstraint(AptIntegralDomain res, AptIntegralDomain op0, AptIntegralDomain op1)
        {
            // if op1 is power of two then Mod may be expressible as a mask constraint

            long op1val = op1.getLowValue();
            // x & (x - 1) clears the lowest set bit, so it is zero only for zero and powers of
            // two. For example, 8 & 7 is 0, while 12 & 11 is 8.
            if ((op1val & (op1val - 1)) == 0)
            { // is power of two or zero
                // For a power of two p, the result's masks limited to the bits of p - 1 are OR-ed
                // into op0's masks (the zero-bit mask after inverting the result's), while op0's
                // low and high values are kept. For example, p = 8 gives p - 1 = 7, so the lowest
                // three bits are taken from the remainder.
                return com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(res.getValueType(), op0.getLowValue(), op0.getHighValue(), op0.getZeroBitMask() | ((res.getZeroBitMask() ^ -1) & (op1val - 1)), op0.getOnesBitMask() | (res.getOnesBitMask() & (op1val - 1)), 2);
            }

            return null;
        }

        public override int getCode()
        {
            return 3;
        }

        /// <summary> Constructor for a new <code>ModTuple</code>.
        /// </summary>
        /// <param name="leftOperand">the left operand value.
        /// </param>
        /// <param name="rightOperand">the right operand value.
        /// </param>
        /// <param name="prevTuple">the tuple that immediately precedes this Tuple in the tuple-vector.
        /// </param>
        /// <param name="associatedObject">the APT Expression node</param>
        public ModTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject)
            : base(prevTuple, associatedObject)
        {
            setupOperands(leftOperand, rightOperand);
        }
    }
}
