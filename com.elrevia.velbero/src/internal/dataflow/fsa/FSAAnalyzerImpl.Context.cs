using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.flowgraph;

namespace com.elrevia.velbero.@internal.dataflow.fsa
{
	public partial class FSAAnalyzerImpl
	{
		public partial class MethodContext
		{
			/// <summary>
			/// Tracks the method's named variables (locals, parameters, fields and the result) over
			/// its blocks in list order, each with an empty entry state set; the result variable's
			/// exit states are collected for checkExit.
			/// </summary>
			public MethodContext(FSAAnalyzerImpl outer, DataFlowGraph dfa, FSA a)
			{
				this.outer = outer;
				java.util.ArrayList tracked = new java.util.ArrayList();
				Var[] all = dfa.valueTable.getVariables();
				for (int i = 0; i < all.Length; i++)
				{
					if (all[i] is UserVariable && all[i].getVariableKind() != IVar_Fields.EXTERNAL)
					{
						tracked.add(all[i]);
					}
				}
				vars = (Var[]) tracked.toArray(new Var[tracked.size()]);
				resVarIdx = tracked.indexOf(dfa.valueTable.getResultVar());
				resultSet = new StateSet();

				int count = 0;
				for (BasicBlock b = dfa.basicBlocks; b != null; b = b.getNextBlock())
				{
					count++;
				}
				blocks = new BasicBlock[count];
				in_ = new StateSet[count][];
				for (BasicBlock b = dfa.basicBlocks; b != null; b = b.getNextBlock())
				{
					blocks[b.getId()] = b;
					in_[b.getId()] = new StateSet[vars.Length];
					for (int j = 0; j < vars.Length; j++)
					{
						in_[b.getId()][j] = new StateSet();
					}
				}
				changes = new ChangeSet(this);
				asgs = new AssignmentInfo(this, vars, dfa.tuples, a);
			}
		}
	}
}
