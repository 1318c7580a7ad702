/*
 * A tuple with one operand and no result, no targets and no control transfer. Its propagateValues
 * only refreshes that operand's value, so the operand's domain is current for later use, while the
 * tuple itself produces nothing.
 */
#pragma warning disable 1591 

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	using System;
	using com.elrevia.velbero.@internal.dataflow.values;
	using com.elrevia.velbero.dataflow.values;
	using com.elrevia.velbero.dataflow.flowgraph;
	using com.elrevia.velbero.@internal.dataflow.flowgraph;
	using com.elrevia.velbero.apt;
	
	public class RequireTuple : Tuple
	{
		public RequireTuple(IVal operandVal, ITuple prevTuple, AptObject associatedObject) : base(prevTuple, associatedObject)
		{
			setupOperand(operandVal);
		}
		
		public override int getCode()
		{
			return 61;
		}
		
		public override ITuple[] targets()
		{
			return null;
		}

		public override ITuple getTarget(int targetNumber)
		{
			return null;
		}
		public override IVar result()
		{
			return null;
		}
		
		/// <summary>
		/// Always null, so no result domain is ever recorded for this tuple.
		/// </summary>
		public override AptValueDomain resultValue()
		{
			return null;
		}
		
		public override bool isTarget()
		{
			return false;
		}
		
		public override bool transfersControl()
		{
			return false;
		}
		
		override public System.String mnemo()
		{
			return "REQUIRE";
		}

		override public void  propagateValues()
		{
			updateOperandValue(0);
		}
	}
}
#pragma warning restore 1591 
