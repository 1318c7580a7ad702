/*
 * Represents a synchronization point with one operand; it has no targets or result and never
 * transfers control, so reachability simply flows to the next tuple. The mode flag given at
 * construction marks an entry point, which isEntry reports. On entry, propagateValues first has
 * the basic block update its values as for a call, then reads the operand.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	using System;
	public class SyncTuple : com.elrevia.velbero.@internal.dataflow.tuples.Tuple
	{
		private bool mode;

		public override int getCode()
		{
			return 46;
		}


		public override bool isTarget()
		{
			return false;
		}


		public override bool transfersControl()
		{
			return false;
		}


		public override com.elrevia.velbero.dataflow.flowgraph.ITuple[] targets()
		{
			return null;
		}


		public override com.elrevia.velbero.dataflow.flowgraph.ITuple getTarget(int targetNumber)
		{
			return null;
		}


		public override com.elrevia.velbero.dataflow.flowgraph.IVar result()
		{
			return null;
		}


		public override com.elrevia.velbero.dataflow.values.AptValueDomain resultValue()
		{
			return null;
		}


		public override string mnemo()
		{
			return "SYNC";
		}


		public override void  propagateValues()
		{
			// The block update runs before the operand read, so an entry tuple stores the
			// operand's value as it stands after that update.
			if (mode)
				((com.elrevia.velbero.@internal.dataflow.flowgraph.BasicBlock) basicBlock()).updateValuesForCall();
			updateOperandValue(0);
		}


		public override void  markReachableBlocks()
		{
			com.elrevia.velbero.dataflow.flowgraph.ITuple nextTuple = getNext();
            
			if (nextTuple != null)
				nextTuple.basicBlock().setAsReachable();
		}


		public virtual bool isEntry()
		{
			return mode;
		}


		public SyncTuple(com.elrevia.velbero.dataflow.flowgraph.IVal syncVal, bool modeVal, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptObject associatedObject) : base(prevTuple, associatedObject)
		{
			setupOperand(syncVal);
			this.mode = modeVal;
		}
	}
}
