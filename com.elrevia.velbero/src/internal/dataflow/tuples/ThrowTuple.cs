/*
 * Represents a throw whose thrown value is the single operand and which has one target tuple.
 * propagateValues only refreshes that operand, and markReachableBlocks marks only the target's
 * block, never the following tuple, and nothing when the target is null.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	public class ThrowTuple : com.elrevia.velbero.@internal.dataflow.tuples.ControlTuple
	{
		public override string mnemo()
		{
			return "THROW";
		}


		public override void  propagateValues()
		{
			updateOperandValue(0);
		}
        

		public override void  markReachableBlocks()
		{
			com.elrevia.velbero.dataflow.flowgraph.ITuple target = getTarget(0);
            
			if (target != null)
				target.basicBlock().setAsReachable();
		}


		public override int getCode()
		{
			return 45;
		}

		public ThrowTuple(com.elrevia.velbero.dataflow.flowgraph.IVal exVal, com.elrevia.velbero.dataflow.flowgraph.ITuple targetTuple, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptObject associatedObject) : base(prevTuple, associatedObject)
		{
			setupOperand( exVal );
			this.target = new com.elrevia.velbero.dataflow.flowgraph.ITuple[1];
			this.target[0] = targetTuple;
		}
	}
}
