/*
 * Models subtraction. propagateValues reads both operands and returns a domain with bounds and
 * masks all zero when both operands are variables and hasSymbolicValue holds for either pairing.
 * Otherwise it subtracts integral or floating point domains, and it passes the left value through
 * for mixed kinds. constrain works backwards from a required result to narrow only the left
 * operand variable.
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
	
	public class SubTuple : ExprTuple
	{
		override public System.String mnemo()
		{
			return "SUB";
		}

		override public void propagateValues()
		{
			AptValueDomain leftOperand = updateOperandValue(0);
			AptValueDomain rightOperand = updateOperandValue(1);
			if (voidValues())
				return ;
			AptValueDomain val;
			// This check comes first, so a symbolic match wins even over two known integral
			// domains. The built domain has low, high and both masks set to 0, with the type taken
			// from the left operand's value.
			if (operand(0) is IVar && operand(1) is IVar
				&& (hasSymbolicValue(operand(0), 1) || hasSymbolicValue(operand(1), 0)))
				val = IntegralDomain.build(leftOperand.getValueType(), 0, 0, 0, 0, 2);
			else if ((leftOperand is AptIntegralDomain) && (rightOperand is AptIntegralDomain))
				val = ((AptIntegralDomain) leftOperand).doSUB((AptIntegralDomain) rightOperand);
			else if ((leftOperand is AptFloatingPointDomain) && (rightOperand is AptFloatingPointDomain))
				val = ((AptFloatingPointDomain) leftOperand).doSUB((AptFloatingPointDomain) rightOperand);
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
				constrainLeftOperand(value, (IVar) operVal, operValue, rightSideValue, coll);
		}
		
		private static void  constrainLeftOperand(AptValueDomain value, IVar op1, AptValueDomain operValue, AptValueDomain operValue2, ConstraintCollection coll)
		{
			if (value is AptIntegralDomain)
			{
				// The left side equals the result plus the right side, so a constant right side
				// lets doADD recover the left side. For example, a result of 3..7 with a right
				// side of 2 gives 5..9, which is then intersected with the current left value.
				if (operValue2.isConstant())
				{
					AptIntegralDomain valued = (AptIntegralDomain) value;
					AptIntegralDomain mainValue = (AptIntegralDomain) operValue;
					AptIntegralDomain sideValue = (AptIntegralDomain) operValue2;
					AptIntegralDomain tgt = valued.doADD(sideValue);
					constrainOperand(op1, tgt.intersect(mainValue), coll);
				}
			}
			else if (value is AptFloatingPointDomain)
			{
				// The floating point case is inverted the same way. In both cases a non-constant
				// right side leaves the left operand alone.
				if (operValue2.isConstant())
				{
					AptFloatingPointDomain valued = (AptFloatingPointDomain) value;
					AptFloatingPointDomain mainValue = (AptFloatingPointDomain) operValue;
					AptFloatingPointDomain sideValue = (AptFloatingPointDomain) operValue2;
					AptFloatingPointDomain tgt = valued.doADD(sideValue);
					constrainOperand(op1, tgt.intersect(mainValue), coll);
				}
			}
		}
		
		override public int getCode()
		{
			return 5;
		}

		public SubTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject):base(prevTuple, associatedObject)
		{
			setupOperands(leftOperand, rightOperand);
		}
	}
}
#pragma warning restore 1591 
