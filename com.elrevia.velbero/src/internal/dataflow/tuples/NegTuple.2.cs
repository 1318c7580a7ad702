/*
 * Models arithmetic negation of one operand for the dataflow pass. propagateValues reads the
 * operand's domain and negates it when it is integral or floating point, and passes any other
 * domain through unchanged. constrain works backwards from a required result to narrow the operand
 * variable. Both methods return early, on void values or a bad result, so nothing is set or
 * constrained in those cases.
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
	
	public class NegTuple : ExprTuple
	{
		override public System.String mnemo()
		{
			return "NEG";
		}

		override public void  propagateValues()
		{
			AptValueDomain operandValueDom = updateOperandValue(0);
			// Returns before setResultValue, so whatever result value was set before stays in
			// place.
			if (voidValues())
				return ;
			AptValueDomain val;
			if (operandValueDom is AptIntegralDomain)
				val = ((AptIntegralDomain) operandValueDom).doNEG();
			else if (operandValueDom is AptFloatingPointDomain)
				val = ((AptFloatingPointDomain) operandValueDom).doNEG();
			else
				val = operandValueDom;
			setResultValue(val);
		}
		
		override public void constrain(AptValueDomain value, ConstraintCollection coll)
		{
			if (goodResult() == false)
				return ;
			IVal operVal = operand(0);
			if (operVal is IVar)
			{
				AptValueDomain operValue = operandValue(0);
				
				// Negation is its own inverse, so the operand must be the negated required result,
				// intersected with what is already known about the operand. The integral branch
				// casts the operand value without a type check, so it relies on the operand being
				// integral whenever the result is.
				if (value is AptIntegralDomain)
				{
					AptIntegralDomain negValue = ((AptIntegralDomain) value).doNEG();
					AptIntegralDomain intersectedVal = (AptIntegralDomain) operValue;
					constrainOperand((IVar) operVal, negValue.intersect(intersectedVal), coll);
				}
				else if (value is AptFloatingPointDomain)
				{
					AptFloatingPointDomain negfValue = ((AptFloatingPointDomain) value).doNEG();
					if (operValue is AptFloatingPointDomain)
					{
						AptFloatingPointDomain intersectedVal = (AptFloatingPointDomain) operValue;
						constrainOperand((IVar) operVal, negfValue.intersect(intersectedVal), coll);
					}
				}
			}
		}
		
		override public int getCode()
		{
			return 22;
		}

		public NegTuple(IVal operandVal, ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject) : base(prevTuple, associatedObject)
		{
			setupOperand(operandVal);
		}
	}
}
#pragma warning restore 1591 
