/*
 * A placeholder tuple that does nothing during analysis: it has no targets, no result variable and
 * no result value, is not a jump target, does not transfer control, and its propagateValues is
 * empty.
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
	
	public class NopTuple : Tuple
	{
		public NopTuple(ITuple prevTuple, AptObject associatedObject) : base(prevTuple, associatedObject)
		{
		}
		
		public override int getCode()
		{
			return 64;
		}
		
		public override ITuple[] targets()
		{
			return null;
		}

		/// <summary>
		/// Returns null for every target number, matching targets() being null.
		/// </summary>
		public override ITuple getTarget(int targetNumber)
		{
			return null;
		}
		public override IVar result()
		{
			return null;
		}
		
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
			return "NOP";
		}

		override public void propagateValues()
		{
		}
	}
}
#pragma warning restore 1591 
