/*
 * Models boolean negation. propagateValues inverts a boolean operand domain and falls back to the
 * default boolean domain for anything else. constrain passes a known boolean result back to the
 * operand variable as the opposite constant.
 */
#pragma warning disable 1591 

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	using System;
	using com.elrevia.velbero.@internal.dataflow.values;
	using com.elrevia.velbero.dataflow.values;
	using com.elrevia.velbero.dataflow.flowgraph;
	using com.elrevia.velbero.@internal.dataflow.flowgraph;
	
	public class NotTuple : ExprTuple
	{
		override public System.String mnemo()
		{
			return "NOT";
		}
		
		override public void  propagateValues()
		{
			AptValueDomain operandVal = updateOperandValue(0);
			if (voidValues())
				// nothing known
				return ;
			AptValueDomain result;
			// A non-boolean operand still yields a boolean result, whereas the arithmetic tuples
			// pass such an operand through.
			if (operandVal is AptBooleanDomain)
				result = ((AptBooleanDomain) operandVal).doNOT();
			else
				result = BooleanDomain.getDefault();
			setResultValue(result);
		}
		
		override public void constrain(AptValueDomain value, ConstraintCollection coll)
		{
			const bool trueValue = true;

			if (goodResult() == false)
				return ;
			
			// Actually, only known boolean values are considered
			if (!(value is AptBooleanConstant))
				return ;
			
			IVal operVal = operand(0);
			if (operVal is IVar)
			{
				bool val = ((AptBooleanConstant) value).getValue();
				// XOR with true flips the value: a result required to be true constrains the
				// operand to false, and a result of false constrains it to true.
				constrainOperand((IVar) operVal, BooleanConstant.forValue(val ^ trueValue), coll);
			}
		}
		
		override public int getCode()
		{
			return 24;
		}

		public NotTuple(IVal operandVal, ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject) : base(13, prevTuple, associatedObject)
		{
			setupOperand(operandVal);
		}
	}
}
#pragma warning restore 1591 
