/*
 * Computes the value of an array allocation. It refreshes every operand, narrows the length domain
 * from the first operand's value when that value is integral, and builds an object domain for the
 * tuple's type that carries the length domain. constrain is empty, so a known result never narrows
 * the operands.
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
	
	public class NewArrayTuple : VarArgsTuple
	{
		override public System.String mnemo()
		{
			return "NEWARR";
		}

		override public void propagateValues()
		{
			AptIntegralDomain lengthDom = IntegralDomain.defaultDomainForArrayIndex();
			int len = nOperands();
			if (len != 0)
			{
				AptValueDomain ValueDom = null;
				// The loop counts down, so after it ValueDom holds operand 0's value; with three
				// operands the updates run for 2, then 1, then 0.
				while ((-- len) >= 0)
					ValueDom = updateOperandValue(len);
				// A non-integral value leaves the default array index domain as the length.
				if (ValueDom is AptIntegralDomain)
					lengthDom = (AptIntegralDomain) ((AptIntegralDomain) ValueDom).intersect(IntegralDomain.defaultDomainForArrayIndex());
			}
			if (voidValues())
				return ;
			ObjectDomain od = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(10, getTypeReference(), getTypeReference(), lengthDom);
			setResultValue(od);
		}
		
		override public void constrain(AptValueDomain value, ConstraintCollection coll)
		{
		}
		
		override public int getCode()
		{
			return 30;
		}

        public NewArrayTuple(IVal[] operands, ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject):base(operands, prevTuple, associatedObject)
		{
		}
	}
}
#pragma warning restore 1591 
