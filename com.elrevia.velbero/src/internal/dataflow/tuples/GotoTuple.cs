/*
 * Represents an unconditional jump: it computes no values, and its one target, set by the
 * constructor, is the only block it marks reachable.
 */
using System;
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
	using AptObject = com.elrevia.velbero.apt.AptObject;
	
	public class GotoTuple:ControlTuple
	{
		override public System.String mnemo()
		{
			return "GOTO";
		}
		override public void  propagateValues()
		{
		}
		
		override public void  markReachableBlocks()
		{
			// A null target marks no block as reachable.
			ITuple t = getTarget(0);
			if (t != null)
			{
				t.basicBlock().setAsReachable();
			}
		}
		
		
		override public int getCode()
		{
			return 44;
		}
		
		public GotoTuple(ITuple targetTuple, ITuple prevTuple, AptObject assocObject):base(prevTuple, assocObject)
		{
			target = new ITuple[1];
			target[0] = targetTuple;
		}
	}
}
