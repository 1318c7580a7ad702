/*
 * Jumps to the LabelTuple it is given, with or without a returned value. Both constructors build a
 * one-element target array holding that label, and only the first also sets up an operand.
 * propagateValues refreshes the operand only when one exists. Reachability marking sets the
 * label's block as reachable.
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
	
	public class ReturnTuple : ControlTuple
	{
		override public System.String mnemo()
		{
			return "RETURN";
		}

		override public void  propagateValues()
		{
			if (firstOperand != null)
				updateOperandValue(0);
		}
		
		override public void  markReachableBlocks()
		{
			// Unlike PGotoTuple, this does not call base.markReachableBlocks.
			ITuple targetTuple = getTarget(0);
			if (targetTuple != null)
				targetTuple.basicBlock().setAsReachable();
		}
		
		override public int getCode()
		{
			return 43;
		}

        public ReturnTuple(IVal retVal, ITuple prevTuple, AptObject associatedObject, LabelTuple exitLabel):base(prevTuple, associatedObject)
		{
			setupOperand(retVal);
            target = new ITuple[1];
            target[0] = exitLabel;
		}

        public ReturnTuple(ITuple prevTuple, AptObject associatedObject, LabelTuple exitLabel):base(prevTuple, associatedObject)
        {
            target = new ITuple[1];
            target[0] = exitLabel;
        }

    }
}
#pragma warning restore 1591 
