/*
 * Models a left shift. propagateValues shifts an integral left operand by an integral count and
 * otherwise passes the left value through. constrain narrows the left operand variable from a
 * required result when the shift count is a constant. The right operand is never constrained.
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
	
	public class ShiftLeftTuple : ExprTuple
	{
		override public System.String mnemo()
		{
			return "SL";
		}

		override public void  propagateValues()
		{
			AptValueDomain leftOperand = updateOperandValue(0);
			AptValueDomain rightOperand = updateOperandValue(1);
			if (voidValues())
				return ;
			AptValueDomain val;
			if ((leftOperand is AptIntegralDomain) && (rightOperand is AptIntegralDomain))
				val = ((AptIntegralDomain) leftOperand).doShiftLeft((AptIntegralDomain) rightOperand);
			else
				val = leftOperand;
			setResultValue(val);
		}
		
		
		override public void constrain(AptValueDomain value, ConstraintCollection coll)
		{
			if (goodResult() == false)
				return ;
			IVal operVal = operand(0);
			AptValueDomain operValue = operandValue(0);
			AptValueDomain rightSideValue = operandValue(1);
			if (operVal is IVar)
				constrainShiftedOperand(value, (IVar) operVal, operValue, rightSideValue, coll);
		}
		
		private static void  constrainShiftedOperand(AptValueDomain value, IVar op, AptValueDomain leftVal, AptValueDomain rVal, ConstraintCollection coll)
		{
			// Only integral results with a constant count are inverted. leftVal is cast to
			// integral without a check, so it must be integral whenever the result is.
			if ((value is AptIntegralDomain) && rVal.isConstant())
			{
				AptIntegralDomain valuei = (AptIntegralDomain) value;
				AptIntegralDomain mainDom = (AptIntegralDomain) leftVal;
				// For a constant, the low value is the shift count, taken modulo the operand's
				// width as in doShiftLeft.
				long shiftValue = ((AptIntegralDomain) rVal).getLowValue() % mainDom.bitSize();

				// The range is kept from the current left value, and only the bit masks are
				// recovered. The result masks are cut to the type width and shifted right as
				// unsigned, so no sign bits fill in. For a count of 3, a result ones mask of
				// binary 1000 gives an operand ones mask of 1.
				AptIntegralDomain tgt = IntegralDomain.build(valuei.getValueType(), 
                    mainDom.getLowValue(),
					mainDom.getHighValue(),
					(long) ((ulong) (valuei.getZeroBitMask() & valuei.typeValueMask()) >> (int) shiftValue), 
                    (long) ((ulong) (valuei.getOnesBitMask() & valuei.typeValueMask()) >> (int) shiftValue),
					3);
				constrainOperand(op, tgt.intersect(mainDom), coll);
			}
		}
		
		override public int getCode()
		{
			return 6;
		}

		public ShiftLeftTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject):base(prevTuple, associatedObject)
		{
			setupOperands(leftOperand, rightOperand);
		}
	}
}
#pragma warning restore 1591 
