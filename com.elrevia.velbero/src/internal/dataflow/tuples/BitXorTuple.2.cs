/*
 * Models a bitwise or logical XOR in the dataflow graph. propagateValues refreshes both operand
 * values and combines them by domain kind into the result value. constrain then inverts the
 * operation: because var ^ other equals the result, a variable operand equals other ^ result
 * whenever both of those are single values. Each variable operand is solved separately with the
 * other operand as the known side.
 */
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	public class BitXorTuple : ExprTuple
	{
		public override System.String mnemo()
		{
			return "BXOR";
		}
		public override void  propagateValues()
		{
			AptValueDomain left, right;
			
			left = updateOperandValue(0);
			right = updateOperandValue(1);
			
			if (voidValues())
				return ;
			
			AptValueDomain resDom;
			// When both operands are variables tied symbolically by hasSymbolicValue, the result
			// is built from the left type with zero bounds and masks under SubType.TYPE instead of
			// combining domains; mismatched domain kinds fall back to the left value.
			if (operand(0) is IVar && operand(1) is IVar && (hasSymbolicValue(operand(0), 1) || hasSymbolicValue(operand(1), 0)))
				resDom = IntegralDomain.build(left.getValueType(), 0, 0, 0, 0, SubType.TYPE);
			else if (left is AptIntegralDomain && right is AptIntegralDomain)
				resDom = ((AptIntegralDomain) left).doBXOR((AptIntegralDomain) right);
			else if (left is AptBooleanDomain && right is AptBooleanDomain)
				resDom = ((AptBooleanDomain) left).doXOR((AptBooleanDomain) right);
			else
				resDom = left;
			
			setResultValue(resDom);
		}
		
		/*package*/
		[JavaFlags(0)]
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			// No operand is narrowed unless goodResult() accepts the current result.
			if (!goodResult())
				return ;
			
			IVal left = operand(0);
			AptValueDomain leftValue = operandValue(0);
			IVal right = operand(1);
			AptValueDomain rightValue = operandValue(1);
			
			if (left is IVar)
				constrain(value, (IVar) left, leftValue, rightValue, coll);
			if (right is IVar)
				constrain(value, (IVar) right, rightValue, leftValue, coll);
		}
		
		private static void  constrain(AptValueDomain resValue, IVar var, AptValueDomain varValue, AptValueDomain otherValue, ConstraintCollection coll)
		{
			
			// Any missing domain means there is nothing to solve from, so no constraint is added.
			if (otherValue == null || varValue == null || resValue == null)
				return ;
			
			switch (var.getValueType())
			{
				
				case com.elrevia.velbero.dataflow.flowgraph.IVal.INT: 
				case com.elrevia.velbero.dataflow.flowgraph.IVal.CHAR: 
				case com.elrevia.velbero.dataflow.flowgraph.IVal.SHORT: 
				case com.elrevia.velbero.dataflow.flowgraph.IVal.BYTE: 
				case com.elrevia.velbero.dataflow.flowgraph.IVal.LONG:  
					AptIntegralDomain constantValue = (AptIntegralDomain) resValue;
					AptIntegralDomain varIntValue = (AptIntegralDomain) varValue;
					AptIntegralDomain otherIntValue = (AptIntegralDomain) otherValue;
					
					// Solving needs both the other operand and the result to be single values; a
					// range on either side yields no constraint.
					if (otherIntValue.getLowValue() == otherIntValue.getHighValue() && constantValue.getLowValue() == constantValue.getHighValue())
					{
						// XOR undoes itself, so the variable's value is other ^ result. Example:
						// other 6, result 3 gives 6 ^ 3 = 5.
						long value = otherIntValue.getLowValue() ^ constantValue.getLowValue();
						// An exact value: low and high equal value, the zero mask is every bit not
						// set in value, and the ones mask is value itself.
						AptIntegralDomain dom = IntegralDomain.build(var.getValueType(), value, value, value ^ (long) (- 1), value, com.elrevia.velbero.dataflow.values.ValueDomain.MASK);
						constrainOperand(var, dom.intersect(varIntValue), coll);
					}
					break;
				
				case com.elrevia.velbero.dataflow.flowgraph.IVal.BOOLEAN: 
					if (resValue.isConstant() && otherValue.isConstant())
					{
						// Boolean XOR inverts the same way. Example: result true and other true
						// give false for the variable.
						bool value = ((AptBooleanConstant) resValue).getValue() ^ ((AptBooleanConstant) otherValue).getValue();
						constrainOperand(var, BooleanConstant.forValue(value), coll);
					}
					break;
				}
		}
		
		public override int getCode()
		{
			return 14;
		}
		public BitXorTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject):base(prevTuple, associatedObject)
		{
			setupOperands(leftOperand, rightOperand);
		}
	}
}
