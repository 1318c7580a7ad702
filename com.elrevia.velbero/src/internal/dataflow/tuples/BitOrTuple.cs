/*
 * Computes the result range of an "or": bitwise for integral values and logical for booleans,
 * nullable forms included. The backward pass narrows each variable operand from a known result.
 * The narrowing rules are the duals of those for "and": bits clear in the result are clear in the
 * operand, and a false boolean result forces false.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
    /*
      Implements the BitOr (inclusive or) operator
    */
    public class BitOrTuple : ExprTuple
    {
        /// <summary>
        /// Value-type codes matched against getValueType() in the helper, and the build mode passed
        /// to IntegralDomain.build.
        /// </summary>
        private const int BooleanValueType = 13;
        private const int NullableValueType = 21;
        private const int BitwiseBuild = 2;

// ------------ public API

        public override string mnemo()
        {
            return "BOR";
        }

        public override void propagateValues()
        {
            AptValueDomain leftValue = updateOperandValue(0);
            AptValueDomain rightValue = updateOperandValue(1);

            if (voidValues())
            {
                return;
            }

            AptValueDomain newResult;
            // If both operands are variables and either hasSymbolicValue check holds, the result
            // is operand 0's value with no range arithmetic.
            if (operand(0) is IVar &&
                operand(1) is IVar &&
                (this.hasSymbolicValue(operand(0), 1) ||
                    hasSymbolicValue(operand(1), 0)))
            {
                newResult = operandValue(0);
            }
            else if (leftValue is AptIntegralDomain && rightValue is AptIntegralDomain)
            {
                newResult = ((AptIntegralDomain) leftValue).doBOR(
                                    (AptIntegralDomain) rightValue);
            } else if (leftValue is AptBooleanDomain && rightValue is AptBooleanDomain)
            {
                newResult = ((AptBooleanDomain) leftValue).doOR(
                                    (AptBooleanDomain) rightValue);
            } else if (leftValue is AptNullableDomain && rightValue is AptNullableDomain)
            {
                AptValueDomain valueDom1 = ((AptNullableDomain)
                                                    leftValue).getValueDomain();
                AptValueDomain valueDom2 = ((AptNullableDomain)
                                                rightValue).getValueDomain();
                // Nullable operands use doBOR when both inner domains are integral, and doOR
                // otherwise.
                if (valueDom1 is AptIntegralDomain && valueDom2 is AptIntegralDomain)
                {
                    newResult = ((AptNullableDomain) leftValue).doBOR(
                                    (AptNullableDomain) rightValue);
                } else {
                    newResult = ((AptNullableDomain) leftValue).doOR(
                                    (AptNullableDomain) rightValue);
                }
            } else {
                // Other domain pairings pass the left value through unchanged.
                newResult = leftValue;
            }

            this.setResultValue(newResult);
        }

        public override void constrain(AptValueDomain value, ConstraintCollection coll)
        {
            if (!this.goodResult())
            {
                return;
            }

            IVal leftOp = operand(0);
            AptValueDomain leftOpValue = operandValue(0);
            IVal rightOp = operand(1);
            AptValueDomain rightOpValue = operandValue(1);

            // Each variable operand is narrowed using the other's current value; both are narrowed
            // when both are variables.
            if (leftOp is IVar)
            {
                BitOrTuple.constrain(value, (IVar) leftOp,
                                        leftOpValue, rightOpValue, coll);
            }
            if (rightOp is IVar)
            {
                BitOrTuple.constrain(value, (IVar) rightOp,
                                        rightOpValue, leftOpValue, coll);
            }
        }

        private static void constrain(AptValueDomain value,
                                        IVar op0, // variable value to be computed
                                        AptValueDomain op0v, // current value of op0
                                        AptValueDomain op1v, // current value of op1 (the other operand)
                                        ConstraintCollection coll)
        {
            switch (op0.getValueType())
            {
                case 1: // integral types
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                    {
                        // No same-value-type check guards these casts here, so both values must
                        // already be integral domains.
                        AptIntegralDomain result = (AptIntegralDomain) value;
                        AptIntegralDomain vop0 = (AptIntegralDomain) op0v;
                        AptIntegralDomain vop1 = (AptIntegralDomain) op1v;

                        // only if op1 value is constant
                        if (vop1.getLowValue() == vop1.getHighValue())
                        {
                            long op1Bits = vop1.getLowValue();
                            // The low bound is the result's low bound with cleared bits wherever c
                            // has a bit that maxTypeValue() also has, because op0 need not supply
                            // them. The high bound is taken from the result unchanged.
                            long lowValue = result.getLowValue() &
                                    (op1Bits & vop0.maxTypeValue() ^ -1);
                            long highValue = result.getHighValue();
                            long onesBits = result.getOnesBitMask() &
                                            (op1Bits ^ -1);
                            long zeroBits = result.getZeroBitMask();
                            AptIntegralDomain newResult =
                                    IntegralDomain.build(op0.getValueType(), lowValue,
                                                        highValue, zeroBits,
                                                        onesBits, BitwiseBuild);
                            // The derived domain is intersected with op0's current value before
                            // constrainOperand records it.
                            ExprTuple.constrainOperand(op0, newResult.intersect(vop0), coll);
                        }
                        break;
                    }

                case BooleanValueType:
                    {
                        if (value.isConstant())
                        {
                            bool tmpValue = ((AptBooleanConstant) value).getValue();
                            // A false "or" means op0 is false, and a true result with the other
                            // operand constantly false means op0 is true. Either way op0 takes the
                            // result's value.
                            if (!tmpValue ||
                                op1v.isConstant() &&
                                !((AptBooleanConstant) op1v).getValue())
                            {
                                ExprTuple.constrainOperand(op0, value, coll);
                            }
                        }
                        break;
                    }

                case NullableValueType:
                    {
                        if (value.isConstant())
                        {
                            // The result and the other operand's value are both cast to
                            // NullableConstant here.
                            AptValueDomain valueDom1 = ((NullableConstant) value).getValueDomain();
                            AptValueDomain valueDom2 = op1v is NullableConstant ?
                                    ((NullableConstant) op1v).getValueDomain() : null;
                            // op0 takes the result's value in three cases: the result's inner
                            // value is false, the other's inner value is false, or the other has
                            // no inner domain while the result has one.
                            if ((valueDom1 is BooleanConstant &&
                                    !((BooleanConstant) valueDom1).getValue()) ||
                                    (valueDom2 is BooleanConstant &&
                                    !((BooleanConstant) valueDom2).getValue() ||
                                    (valueDom2 == null && valueDom1 != null && op1v is NullableConstant) ))
                            {
                                ExprTuple.constrainOperand(op0, value, coll);
                            }
                        }
                        break;
                    }
            }
        }

        public override int getCode()
        {
            return 13;
        }

        public BitOrTuple(IVal leftOperand, IVal rightOperand,
                    ITuple prevTuple, AptExpression associatedObject) :
                    base(prevTuple, associatedObject)
        {
            this.setupOperands(leftOperand, rightOperand);
        }
    }

} //namespace
