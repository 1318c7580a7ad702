/*
 * Computes the result range of an "and": bitwise for integral operands and logical for booleans,
 * including their nullable forms. It also narrows the operands backward from a known result.
 * propagateValues picks the combining operation from the operand domain types. The public
 * constrain hands each variable operand, with the other operand's value, to a static helper. The
 * helper narrows integral variables only when the other operand is a single value, and boolean or
 * nullable variables only when the result or the other operand forces their value.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
    /*
      Implements the AND (logic and, plus bitwise) operator
    */

    public class BitAndTuple : ExprTuple
    {
        /// <summary>
        /// Value-type codes matched against getValueType() in the helper; BitwiseBuild is passed to
        /// IntegralDomain.build as its last argument.
        /// </summary>
        private const int BooleanValueType = 13;
        private const int NullableValueType = 21;
        private const int BitwiseBuild = 2;

// ------------ public API

        public override string mnemo()
        {
            return "BAND";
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
            // When both operands are variables and either hasSymbolicValue check holds, the result
            // is simply operand 0's value and no range arithmetic is done.
            if (operand(0) is IVar &&
                operand(1) is IVar &&
                (hasSymbolicValue(operand(0), 1) ||
                    hasSymbolicValue(operand(1), 0)))
            {
                newResult = operandValue(0);
            }
            else if (leftValue is AptIntegralDomain && rightValue is AptIntegralDomain)
            {
                newResult = ((AptIntegralDomain) leftValue).doBAND(
                                    (AptIntegralDomain) rightValue);
            } else if (leftValue is AptBooleanDomain && rightValue is AptBooleanDomain)
            {
                newResult = ((AptBooleanDomain) leftValue).doAND(
                                    (AptBooleanDomain) rightValue);
            } else if (leftValue is AptNullableDomain && rightValue is AptNullableDomain)
            {
                // Nullable operands are combined bitwise when both inner domains are integral, and
                // logically otherwise.
                AptValueDomain valueDom1 = ((AptNullableDomain)
                                                    leftValue).getValueDomain();
                AptValueDomain valueDom2 = ((AptNullableDomain)
                                                rightValue).getValueDomain();
                if (valueDom1 is AptIntegralDomain && valueDom2 is AptIntegralDomain)
                {
                    newResult = ((AptNullableDomain) leftValue).doBAND(
                                    (AptNullableDomain) rightValue);
                } else {
                    newResult = ((AptNullableDomain) leftValue).doAND(
                                    (AptNullableDomain) rightValue);
                }
            } else {
                // Any other pairing of domains passes the left value through unchanged.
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

            // Each operand that is a variable is narrowed in turn, with the other operand's
            // current value as the known side. Non-variable operands are left alone.
            if (leftOp is IVar)
            {
                BitAndTuple.constrain(value, (IVar) leftOp,
                                        leftOpValue, rightOpValue, coll);
            }
            if (rightOp is IVar)
            {
                BitAndTuple.constrain(value, (IVar) rightOp,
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
                        // we can do any constraining only if the other operand type
                        // is the same as this one
                        if (op1v.getValueType() != op0v.getValueType())
                        {
                            break;
                        }
                        AptIntegralDomain result = (AptIntegralDomain) value;
                        AptIntegralDomain vop0 = (AptIntegralDomain) op0v;
                        AptIntegralDomain vop1 = (AptIntegralDomain) op1v;

                        // only if op1 value is constant
                        if (vop1.getLowValue() == vop1.getHighValue())
                        {
                            long op1Bits = vop1.getLowValue();
                            // The bounds are the result's bounds OR-ed with the bits of
                            // minTypeValue() and maxTypeValue() that lie where c has zeros. In
                            // those positions the result says nothing about op0.
                            long lowValue = result.getLowValue() |
                                    ~op1Bits & vop0.minTypeValue();
                            long highValue = result.getHighValue() |
                                    ~op1Bits & vop0.maxTypeValue();
                            long onesBits = result.getOnesBitMask();
                            long zeroBits = result.getZeroBitMask() & op1Bits;
                            AptIntegralDomain newResult =
                                    IntegralDomain.build(op0.getValueType(), lowValue,
                                                        highValue, zeroBits,
                                                        onesBits, BitwiseBuild);
                            // The derived domain is intersected with op0's current value before
                            // constrainOperand records it in coll.
                            ExprTuple.constrainOperand(op0, newResult.intersect(vop0), coll);
                        }
                        break;
                    }

                case BooleanValueType:
                    {
                        if (value.isConstant())
                        {
                            bool tmpValue = ((AptBooleanConstant) value).getValue();
                            // A true "and" means op0 is true, and a false result with the other
                            // operand constantly true means op0 is false. In both cases op0 takes
                            // the result's value; otherwise nothing is recorded.
                            if (tmpValue ||
                                op1v.isConstant() &&
                                ((AptBooleanConstant) op1v).getValue())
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
                            // The result is cast to NullableConstant, so it must be one here; the
                            // other operand's inner value is used only when it is a NullableConstant.
                            AptValueDomain valueDom1 = ((NullableConstant) value).getValueDomain();
                            AptValueDomain valueDom2 = op1v is NullableConstant ?
                                    ((NullableConstant) op1v).getValueDomain() : null;
                            // op0 takes the result's value when the result's inner value is true
                            // or the other operand's inner value is true.
                            if ( (valueDom1 is BooleanConstant &&
                                    ((BooleanConstant) valueDom1).getValue()) ||
                                    (valueDom2 is BooleanConstant &&
                                    ((BooleanConstant) valueDom2).getValue()) )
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
            return 12;
        }

// ------------ public constructors

        public BitAndTuple(IVal leftOperand, IVal rightOperand,
                    ITuple prevTuple, AptExpression associatedObject) :
                    base(prevTuple, associatedObject)
        {
            this.setupOperands(leftOperand, rightOperand);
        }
    }

} //namespace
