/*
 * Models a bitwise or logical OR in the dataflow graph. propagateValues refreshes both operand
 * values and then combines them by domain kind into the result value. constrain then works
 * backwards from a result value to narrow any operand that is a variable, using the other
 * operand's value as the known side. For integral types this backward step needs the other operand
 * to be a single value; for booleans it relies on a false OR forcing both sides false.
 */
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	public class BitOrTuple : ExprTuple
	{
		public override System.String mnemo()
		{
			return "BOR";
		}
		public override void  propagateValues()
		{
			AptValueDomain left, right;
			
			left = updateOperandValue(0);
			right = updateOperandValue(1);
			
			// Returns early when voidValues() is true, so setResultValue is never reached and no
			// result is set on that pass.
			if (voidValues())
				return ;
			
			AptValueDomain resDom;
			// If both operands are variables and hasSymbolicValue ties either one to the other,
			// the two domains are not combined and the left one is reused. Operand domains that
			// are mixed, or neither both integral nor both boolean, also fall back to the left
			// value.
			if (operand(0) is IVar && operand(1) is IVar && (hasSymbolicValue(operand(0), 1) || hasSymbolicValue(operand(1), 0)))
				resDom = operandValue(0); // Too hard
			else if (left is AptIntegralDomain && right is AptIntegralDomain)
				resDom = ((AptIntegralDomain) left).doBOR((AptIntegralDomain) right);
			else if (left is AptBooleanDomain && right is AptBooleanDomain)
				resDom = ((AptBooleanDomain) left).doOR((AptBooleanDomain) right);
			else
				resDom = left;
			
			setResultValue(resDom);
		}
		
		/*package*/
		[JavaFlags(0)]
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			// Nothing is narrowed unless goodResult() accepts the current result.
			if (!goodResult())
				return ;
			
			IVal left = operand(0);
			AptValueDomain leftValue = operandValue(0);
			IVal right = operand(1);
			AptValueDomain rightValue = operandValue(1);
			
			// Each variable operand is narrowed on its own, with the other operand's domain as the
			// known side; an operand that is not a variable gets no constraint.
			if (left is IVar)
				constrain(value, (IVar) left, leftValue, rightValue, coll);
			if (right is IVar)
				constrain(value, (IVar) right, rightValue, leftValue, coll);
		}
		
		private static void constrain(AptValueDomain resValue, IVar var, AptValueDomain varValue, AptValueDomain otherValue, ConstraintCollection coll)
		{
			switch (var.getValueType())
			{
				
				case com.elrevia.velbero.dataflow.flowgraph.IVal.INT:
				case com.elrevia.velbero.dataflow.flowgraph.IVal.CHAR:
				case com.elrevia.velbero.dataflow.flowgraph.IVal.SHORT:
				case com.elrevia.velbero.dataflow.flowgraph.IVal.BYTE:
				case com.elrevia.velbero.dataflow.flowgraph.IVal.LONG: 
					AptIntegralDomain constantValue = (AptIntegralDomain) resValue;
					AptIntegralDomain varAptValue = (AptIntegralDomain) varValue;
					AptIntegralDomain otherAptValue = (AptIntegralDomain) otherValue;
					
					// Backward narrowing happens only when the other operand is exactly one value
					// (low equals high); otherwise no constraint is added for this variable.
					if (otherAptValue.getLowValue() == otherAptValue.getHighValue())
					{
						long otherLong = otherAptValue.getLowValue();
						long otLong = constantValue.getLowValue();
						// Precedence makes this result & ~(other & max): bits the constant
						// supplies are dropped from the lower bound. Example: other 15, result 31
						// gives 31 & ~15 = 16.
						long lowValue = otLong & (otherLong & varAptValue.maxTypeValue() ^ (long) (- 1));
						long highValue = constantValue.getHighValue();
						// Ones in the result that the constant cannot explain; with result ones
						// mask 31 and other 15 this is 31 & ~15 = 16.
						long dontCare = constantValue.getOnesBitMask() & (otherLong ^ (long) (- 1));
						// A bit that is zero after OR was zero in both inputs, so the result's
						// zero mask carries over to the variable unchanged.
						long certainlyZero = constantValue.getZeroBitMask();
						AptIntegralDomain dom = IntegralDomain.build(var.getValueType(), lowValue, highValue, certainlyZero, dontCare, com.elrevia.velbero.dataflow.values.ValueDomain.MASK);
						// Intersecting with the variable's current domain keeps what was already
						// known and only narrows it.
						constrainOperand(var, dom.intersect(varAptValue), coll);
					}
					break;
				
				case com.elrevia.velbero.dataflow.flowgraph.IVal.BOOLEAN: 
					// OR is false only when both sides are false, and when the other side is false
					// the variable equals the result; in both cases the variable takes the result
					// value.
					if (resValue.isConstant() &&
						(((AptBooleanConstant) resValue).getValue() == false ||
						(otherValue.isConstant() && ((AptBooleanConstant) otherValue).getValue() == false)))
					{
						constrainOperand(var, resValue, coll);
					}
					break;
				}
		}
		
		public override int getCode()
		{
			return 13;
		}
		public BitOrTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject):base(prevTuple, associatedObject)
		{
			setupOperands(leftOperand, rightOperand);
		}
	}
}
