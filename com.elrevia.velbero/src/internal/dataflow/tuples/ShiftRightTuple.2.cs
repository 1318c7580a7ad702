/*
 * Models a right shift. propagateValues shifts an integral left operand by an integral count and
 * otherwise passes the left value through. constrain rebuilds the widest left operand range that
 * shifts down to the required result, but only when the count is a constant and is not negative.
 * The right operand is never constrained.
 */
#pragma warning disable 1591 

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	using System;
	using com.elrevia.velbero.@internal.dataflow.values;
	using com.elrevia.velbero.dataflow.values;
	using com.elrevia.velbero.dataflow.flowgraph;
	using com.elrevia.velbero.@internal.dataflow.flowgraph;
	using com.elrevia.velbero.@internal.dataflow.values.PNCTable;
	
	public class ShiftRightTuple : ExprTuple
	{
		override public System.String mnemo()
		{
			return "SR";
		}

		override public void  propagateValues()
		{
			AptValueDomain leftOperand = updateOperandValue(0);
			AptValueDomain rightOperand = updateOperandValue(1);
			if (voidValues())
				return ;
			AptValueDomain val;
			if ((leftOperand is AptIntegralDomain) && (rightOperand is AptIntegralDomain))
				val = ((AptIntegralDomain) leftOperand).doShiftRight((AptIntegralDomain) rightOperand);
			else
				val = leftOperand;
			setResultValue(val);
		}
		
		
		override public void constrain(AptValueDomain value, ConstraintCollection coll)
		{
			if (goodResult() == false)
				return ;
			IVal operVal = operand(0);
			AptValueDomain leftOper = operandValue(0);
			AptValueDomain rOper = operandValue(1);
			if (operVal is IVar)
				constrainShiftedOperand(value, (IVar) operVal, leftOper, rOper, coll);
		}
		
		private static void  constrainShiftedOperand(AptValueDomain value, IVar op, AptValueDomain leftVal, AptValueDomain rVal, ConstraintCollection coll)
		{
			// leftVal is cast to integral without a check, so it must be integral whenever the
			// result is.
			if ((value is AptIntegralDomain) && rVal.isConstant())
			{
				AptIntegralDomain valuei = (AptIntegralDomain) value;
				AptIntegralDomain mainDom = (AptIntegralDomain) leftVal;
				long shiftValue = ((AptIntegralDomain) rVal).getLowValue();
                // can't propagate a potentially negative value through this
                // operator
                if (shiftValue >= 0)
                {
                    // The count is taken modulo the operand's width, as in doShiftRight.
                    shiftValue %= mainDom.bitSize();
                    // A result value r can only come from a value between r << s and r << s with
                    // its low s bits set. For a count of 2 and a result of 3..5, the bounds are 12
                    // and 20 | 3 = 23. The masks move left by the same count, and the whole domain
                    // is then intersected with the current left value.
                    AptIntegralDomain tgt = IntegralDomain.build(valuei.getValueType(), 
                        valuei.getLowValue() << (int) shiftValue,
                        (valuei.getHighValue() << (int) shiftValue) | ((1L << (int) shiftValue) - 1),
                        valuei.getZeroBitMask() << (int) shiftValue, 
                        valuei.getOnesBitMask() << (int) shiftValue, 
                        3);
                    constrainOperand(op, tgt.intersect(mainDom), coll);
                }
			}
		}
		
		override public int getCode()
		{
			return 7;
		}

		public ShiftRightTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject):base(prevTuple, associatedObject)
        {
			setupOperands(leftOperand, rightOperand);
		}
	}
}
#pragma warning restore 1591 
