/*
 * Models a multi-way branch whose operand and target arrays run in parallel. Slot 0 holds the
 * switch expression and the default target, which starts as the end tuple; each later slot pairs a
 * case value with its label, appended by pushCase. propagateValues refreshes every slot's value,
 * and computeConstraints then gives each case block a constraint derived from its case value.
 * markReachableBlocks uses the switch value's range and bit masks to decide which case blocks can
 * be entered.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	public class SwitchTuple : com.elrevia.velbero.@internal.dataflow.tuples.ControlTuple
	{
		public override string mnemo()
		{
			return "SWITCH";
		}


		/// <summary>
		/// Refreshes the switch value and every case value, so operandValueArray covers all slots read by
		/// computeConstraints and markReachableBlocks.
		/// </summary>
		public override void  propagateValues()
		{
			for (int i = 0; i < operandArray.Length; i++) {
				updateOperandValue(i);
			}
		}
		

		/// <summary>
		/// Constraints apply only when the switch expression has value kind 1 and is treated as a
		/// variable. Variable kind 1 is constrained through the expression tuple that produced it,
		/// kinds 2 and 3 directly by variable index, and other kinds add nothing.
		/// </summary>
		public override void  computeConstraints(com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintTable table)
		{
			com.elrevia.velbero.dataflow.flowgraph.IVal op0 = operand(0);
            
			if (op0.getValueKind() == 1)
			{
				com.elrevia.velbero.dataflow.flowgraph.IVar var = (com.elrevia.velbero.dataflow.flowgraph.IVar) op0;
				int kind = var.getVariableKind();
				int operands = this.operands().Length;
                
				if (kind == 1)
				{
					com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple et = (com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple) ((com.elrevia.velbero.dataflow.flowgraph.ITempVariable) var).sourceTuple();
                
					for (int i = 1; i < operands; i++) {
						// A case that shares the default's target is skipped: that block is also
						// entered by values matching no case, so tying it to one case value would
						// be wrong.
						if (getTarget(i) == getTarget(0))
							continue; 
                    
						com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection c = new com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection();
                    
						// A fresh collection per case keeps each block's constraints separate; the
						// source expression turns the case value into constraints on its own
						// operands, as SubTuple.constrain does.
						et.constrain(operandValue(i), c);
						table.include(getTarget(i).basicBlock(), c);
					}
				}
				else if (kind == 2 || kind == 3)
				{
					int varIndex = ((com.elrevia.velbero.@internal.dataflow.flowgraph.Var) var).getVarIndex();
                
					for (int i = 1; i < operands; i++) {
						if (getTarget(i) == getTarget(0))
							continue; 
                    
						table.include(getTarget(i).basicBlock(), varIndex, operandValue(i));
					}
				}
			}
		}


		/// <summary>
		/// Grows target and operandArray by one element each and appends the label and case value at the new
		/// last index, so the n-th pushed case lands in slot n. The copy makes each push linear in
		/// the number of cases. Both arrays must have equal length, which the constructor ensures
		/// by starting each with one element.
		/// </summary>
		public virtual void  pushCase(com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple label, com.elrevia.velbero.dataflow.flowgraph.IVal expr)
		{
			int oldSize = target.Length;
			com.elrevia.velbero.dataflow.flowgraph.ITuple[] newTarget = new com.elrevia.velbero.dataflow.flowgraph.ITuple[oldSize + 1];
			com.elrevia.velbero.dataflow.flowgraph.IVal[] newArg = new com.elrevia.velbero.dataflow.flowgraph.IVal[oldSize + 1];
            
			for (int i = 0; i < oldSize; i++) {
				newTarget[i] = target[i];
				newArg[i] = operandArray[i];
			}
            
			newTarget[oldSize] = label;
			newArg[oldSize] = expr;
            
			target = newTarget;
			operandArray = newArg;
		}


		/// <summary>
		/// Replaces the end tuple in slot 0 with the default label; only this call makes hasDefault
		/// return true.
		/// </summary>
		public virtual void  setDefaultLabel(com.elrevia.velbero.@internal.dataflow.tuples.LabelTuple theDefaultLabel)
		{
			target[0] = theDefaultLabel;
			hasDefaultLabel = true;
		}
        

		public virtual com.elrevia.velbero.dataflow.flowgraph.ITuple defaultLabel()
		{
			return target[0];
		}


		public virtual bool hasDefault()
		{
			return hasDefaultLabel;
		}
        

		/// <summary>
		/// The default target is always marked first; if its block is missing, the method logs and
		/// returns before any case is examined.
		/// </summary>
		public override void  markReachableBlocks()
		{
			if (getTarget(0).basicBlock() == null)
			{
				if (com.elrevia.velbero.util.ErrorLog.debug)
					com.elrevia.velbero.util.ErrorLog.log(1, "getTarget(0).basicBlock() is null\n" + printBrief());
				return ; 
			}
			getTarget(0).basicBlock().setAsReachable();

			com.elrevia.velbero.dataflow.values.AptValueDomain dvalue = operandValue(0);
            
			if (dvalue is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
			{
				com.elrevia.velbero.dataflow.values.AptIntegralDomain value = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) dvalue;
            
				for (int i = 1; i < targets().Length; i++) {
					dvalue = operandValue(i);
					if (getTarget(i).basicBlock() != null)
					{
                    
						if (dvalue is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
						{
							com.elrevia.velbero.dataflow.values.AptIntegralDomain index = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) dvalue;
                    
							// A case is marked only when its range overlaps the switch value's
							// range and no bit is set both in one side's ones mask and in the
							// other side's zero mask. For example, a switch value in [0, 3] and a
							// case value of 5 fail the second comparison (3 >= 5 is false), so
							// that case block stays unmarked.
							if (value.getLowValue() <= index.getHighValue() && value.getHighValue() >= index.getLowValue() && (value.getOnesBitMask() & index.getZeroBitMask()) == 0 && (index.getOnesBitMask() & value.getZeroBitMask()) == 0)
							{
								getTarget(i).basicBlock().setAsReachable();
							}
						}
						else
						{
							// A case value without an integral domain cannot be ruled out, so its
							// block is marked.
							getTarget(i).basicBlock().setAsReachable();
						}
					}
					else
						com.elrevia.velbero.util.ErrorLog.log(1, "getTarget(0).basicBlock() is null\n" + printBrief());
				}
			}
			else
			{
				// Without an integral switch value, every existing case block is marked.
				for (int i = 1; i < targets().Length; i++) {
					if (getTarget(i).basicBlock() != null)
						getTarget(i).basicBlock().setAsReachable();
				}
			}
		}
        


		public override int getCode()
		{
			return 42;
		}

		/// <summary>
		/// Set only by setDefaultLabel; until then, slot 0 of target holds the end tuple given to
		/// the constructor.
		/// </summary>
		private bool hasDefaultLabel;


		/// <summary>
		/// Starts with one operand and one target, so slot 0 of both arrays belongs to the switch
		/// itself and pushCase can grow them together.
		/// </summary>
		public SwitchTuple(com.elrevia.velbero.dataflow.flowgraph.IVal expr, com.elrevia.velbero.dataflow.flowgraph.ITuple end, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptObject associatedObject) : base(prevTuple, associatedObject)
		{
            setupOperand( expr );
			this.target = new com.elrevia.velbero.dataflow.flowgraph.ITuple[1];
			this.target[0] = end;
			this.hasDefaultLabel = false;
		}
	}
}
