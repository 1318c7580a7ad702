/*
 * A control tuple that can jump to any of several targets. It computes no values. Marking
 * reachability sets the block of each non-null target as reachable and then runs the base class
 * marking.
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
	
	public class PGotoTuple : ControlTuple
	{
		override public System.String mnemo()
		{
			return "PGOTO";
		}

		override public void  propagateValues()
		{
		}
		
		override public void  markReachableBlocks()
		{
			// A null targets array skips the loop but still runs the base marking.
			if (targets() != null)
				for (int i = 0; i < targets().Length; i++)
				{
					ITuple targetTuple = getTarget(i);
					if (targetTuple != null)
						targetTuple.basicBlock().setAsReachable();
				}
			base.markReachableBlocks();
		}
		
		override public int getCode()
		{
			return 47;
		}

		public PGotoTuple(ITuple[] targetTuples, ITuple prevTuple, com.elrevia.velbero.apt.AptObject assocObject) : base(prevTuple, assocObject)
		{
			target = targetTuples;
		}
	}
}
#pragma warning restore 1591 
