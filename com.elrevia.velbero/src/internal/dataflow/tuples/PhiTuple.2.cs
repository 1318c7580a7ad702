/*
 * Merges values arriving from several predecessor blocks. propagateValues starts from an empty
 * domain of the tuple's type and joins in each operand's value, reading operand i with shovel set
 * to predecessor i. constrain only checks the result and narrows nothing.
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
	
	public class PhiTuple : VarArgsTuple
	{
		override public System.String mnemo()
		{
			return "PHI";
		}

		override public void  propagateValues()
		{
			int operLen = operands().Length;
            AptValueDomain phityVal = com.elrevia.velbero.@internal.dataflow.values.ValueDomain.getEmpty(backEndType(), getTypeReference());
			IBasicBlock[] preds = shovel.getPredecessors();
			for (int i = 0; i < operLen; i++)
			{
				AptValueDomain updatedValue;
				if (i < preds.Length)
				{
					// this works to make sure that "my" block is the right pred
					IBasicBlock saveIt = shovel;
					shovel = preds[i];
					updatedValue = updateOperandValue(i);
					shovel = saveIt;
				}
				else
					updatedValue = updateOperandValue(i);
				
				// The operand is still refreshed, but a temporary whose source tuple lies in an
				// unreachable block adds nothing to the join. If every operand is skipped, the
				// result stays the empty domain.
				if (operand(i) is TempVariable)
				{
					TempVariable opvr = (TempVariable) operand(i);
					if (opvr.sourceTuple().basicBlock().isReachable() == false)
						continue;
				}
				phityVal = phityVal.join(updatedValue);
			}
			setResultValue(phityVal);
		}
		
		override public void constrain(AptValueDomain value, ConstraintCollection coll)
		{
			if (goodResult() == false)
				return ;
		}
		
		override public int getCode()
		{
			return 50;
		}

        public PhiTuple(IVal[] operands, ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject):base(operands, prevTuple, associatedObject)
        {
        }
	}
}
#pragma warning restore 1591 
