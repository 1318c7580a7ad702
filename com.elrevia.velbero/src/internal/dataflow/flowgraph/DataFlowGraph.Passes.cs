using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.tuples;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	public partial class DataFlowGraph
	{
		/// <summary>
		/// Finds, for each local variable and parameter, the definitions reaching each block and
		/// groups its definitions into def-use webs, kept by variable index.
		/// </summary>
		private void computeReachingDefinitions()
		{
			Var[] vars = valueTable.getVariables();
			webs = new TupleSet[valueTable.getNumberOfVars()][];
			for (int i = 0; i < vars.Length; i++)
			{
				int kind = vars[i].getVariableKind();
				if (kind == IVar_Fields.LOCAL || kind == IVar_Fields.PARAMETER)
				{
					computeReachingDefinitionsForVar(vars[i]);
					webs[vars[i].getVarIndex()] = buildWebs(vars[i]);
				}
			}
		}

		/// <summary>
		/// Runs the block's tuples over its in values, which become its out values, then refreshes
		/// the constraints on its outgoing edges. Unreachable blocks are left alone. True when an
		/// out value differs from the previous pass.
		/// </summary>
		private bool computeOut(BasicBlock bb)
		{
			if (!bb.isReachable())
				return false;
			int n = bb.@out.Length;
			for (int i = 0; i < n; i++)
			{
				oldOut[i] = bb.@out[i];
				bb.@out[i] = bb.@in[i];
			}
			ITuple last = bb.getLastTuple();
			for (ITuple t = bb.getFirstTuple(); t != null; t = t.getNext())
			{
				try
				{
					((Tuple) t).propagateValues();
				}
				catch (java.lang.Exception e)
				{
					logError(e, t);
				}
				if (t == last)
					break;
			}
			bb.computeSpecialOut();
			bool changed = false;
			for (int i = 0; i < n; i++)
			{
				AptValueDomain before = oldOut[i], after = bb.@out[i];
				if (before == after)
					continue;
				if (before == null || after == null || !after.equalsValue(before))
					changed = true;
			}
			return changed;
		}
	}
}
