/*
 * Models unary plus, which leaves a value unchanged: propagateValues copies the operand's domain
 * to the result, and constrain hands any constraint on the result straight to the operand when it
 * is a variable.
 */
using com.ms.vjsharp.lang;
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	public class UplTuple : ExprTuple
	{
		public override String mnemo()
		{
			return "UPL";
		}

		public override void propagateValues()
		{
			AptValueDomain operandVal = updateOperandValue(0);
			if (voidValues())
				return ;
			
			// Unary plus is the identity here, so the result is the operand's own domain with no
			// conversion.
			AptValueDomain resultv = operandVal;
			setResultValue(resultv);
		}
		
		public override void constrain(AptValueDomain value, ConstraintCollection coll)
		{
			if (!goodResult())
				return ;
			IVal op = operand(0);
			if (op is IVar)
				constrainOperand((IVar) op, value, coll);
		}
		
		public override int getCode()
		{
			return 21;
		}
		
		public UplTuple(IVal operandVal, ITuple prevTuple, AptExpression associatedObject):
			base(prevTuple, associatedObject)
		{
			setupOperand(operandVal);
		}
	}
}
