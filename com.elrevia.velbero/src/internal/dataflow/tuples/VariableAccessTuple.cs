/*
 * Models a read of a variable that neither defines a result variable nor transfers control. During
 * propagation it snapshots the variable's current value from its basic block into currentValue and tags that
 * domain with the reading expression as its symbolic value. For a by-reference pass, it then
 * resets the block's current value for the variable to its default domain. resultValue returns the
 * snapshot.
 */
using com.ms.vjsharp.lang;
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	public class VariableAccessTuple : Tuple
	{
		public override bool isTarget()
		{
			return false;
		}

		public override String mnemo()
		{
			return "VAR";
		}

		public override void propagateValues()
		{
			// The snapshot is taken before any reset below, so the result reflects the value at
			// the point of the read.
			currentValue = getResultValue();
			AptObject aptObj = getAptObject();
			if (aptObj is AptExpression)
			{
				AptExpression expr = (AptExpression) aptObj;
				((ValueDomain) currentValue).setSymbolicValue(expr);
				// Passing by reference discards what is known about the variable for the rest of
				// the block, replacing it with its default domain.
				if (expr.isPassedByRef())
				{
					((BasicBlock) block).setCurrentValue(var, ((Var) var).defaultDomain());
				}
			}
		}
		
		/// <summary>
		/// Does nothing, so a constraint on a plain read never narrows the variable through this
		/// node.
		/// </summary>
		public virtual void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
		}
		
		public override IVar result()
		{
			return null;
		}
		
		public override AptValueDomain resultValue()
		{
			return currentValue;
		}
		
		public override bool transfersControl()
		{
			return false;
		}
		
		public override ITuple[] targets()
		{
			return null;
		}
		
		public override ITuple getTarget(int targetNumber)
		{
			return null;
		}
		
		
		/// <summary>
		/// Holds the value captured by the last propagateValues run; null until it has run.
		/// </summary>
		private AptValueDomain currentValue;
		private IVar var;
		
		/// <summary> Obtain the value of a var stored in the resulting domain. Used during the
		/// dataflow propagation process and also during any dataflow value propagation
		/// after the analysis to obtain values produced by the analysis. This method
		/// should be used instead of fetching the value from the resulting domain.
		/// </summary>
		public AptValueDomain getResultValue()
		{
			// Reads live from the block, so the answer follows later block updates, unlike the
			// snapshot in currentValue.
			return ((BasicBlock) block).getCurrentValue(var);
		}

		public override int getCode()
		{
			return 62;
		}

		public VariableAccessTuple(IVar var, ITuple prevTuple, AptExpression associatedObject):
			base(prevTuple, associatedObject)
		{
			this.var = var;
		}
	}
}
