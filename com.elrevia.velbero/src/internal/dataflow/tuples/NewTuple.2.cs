/*
 * Computes the value of an object creation. propagateValues refreshes each operand, lets the
 * enclosing basic block update values as for a call, and then keeps any result value already set.
 * It builds a fresh object domain of the tuple's type only when resultValue() is still null. The
 * second constructor takes an assert statement and passes an extra code to the base.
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
	using com.elrevia.velbero.apt;
	
	public class NewTuple : VarArgsTuple
	{
		override public System.String mnemo()
		{
			return "NEW";
		}

		override public void propagateValues()
		{
			int nops = nOperands();
			while ((-- nops) >= 0)
				updateOperandValue(nops);
			((BasicBlock) this.basicBlock()).updateValuesForCall();
			
			AptValueDomain vdom = resultValue();
			if (vdom == null)
				vdom = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(10, getTypeReference(), getTypeReference());
			
			setResultValue(vdom);
		}
		
		override public void constrain(AptValueDomain value, ConstraintCollection coll)
		{
		}
		
		override public int getCode()
		{
			return 29;
		}

        public NewTuple(IVal[] operands, ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject):base(operands, prevTuple, associatedObject)
		{
		}

		public NewTuple(IVal[] operands, ITuple prevTuple, com.elrevia.velbero.apt.AptAssertStatement associatedObject) : base(operands, 14, prevTuple, associatedObject)
		{
		}
	}
}
#pragma warning restore 1591 
