/*
 * Builds the control flow graph of one AptMethod. The constructor translates the body into a
 * linked tuple list backed by a ValueTable, collapses redundant labels, refines the exception
 * area, cuts the tuples into basic blocks, links successors and predecessors, and numbers the
 * blocks 0 upward in list order. Block boundaries depend on which tuples are targets after label
 * cleanup, and predecessor links depend on finished blocks, so this order matters.
 */
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.tuples;
using com.elrevia.velbero.apt;
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	public class ControlFlowGraph : com.elrevia.velbero.dataflow.flowgraph.IControlFlowGraph
	{
		public MethodExceptionHandlingArea exceptions;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public com.elrevia.velbero.dataflow.flowgraph.IJavaLoop[] loops;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public BasicBlock basicBlocks;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public ITuple tuples;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public ValueTable valueTable;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public com.elrevia.velbero.apt.AptMethod method;
		
		public virtual com.elrevia.velbero.dataflow.flowgraph.IBasicBlock getBasicBlockList()
		{
			return basicBlocks;
		}
		
		public virtual ITuple getTupleList()
		{
			return tuples;
		}
		
		public virtual com.elrevia.velbero.dataflow.flowgraph.IValueTable getValueTable()
		{
			return valueTable;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public ControlFlowGraph(AptMethod method)
		{
			AptStatement body = method.getBody();
			this.method = method;
			valueTable = new ValueTable(method);
			exceptions = new MethodExceptionHandlingArea(method);
			this.tuples = APT_Stmt_Translator.translateMethodBody(body, valueTable, this);
			removeRedundantLabels();
			((ExceptionHandlingArea) exceptions).refineArea();
			ComputeBasicBlocks();
			createPredeccessors();
			int id = 0;
			for (BasicBlock b = basicBlocks; b != null; b = b.getNextBlock())
			{
				b.id = id;
				id++;
			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(18)]
		private bool propagateLabelsAndDeleteDummyLabel()
		{
			bool hasModifiedFlowgraph = false;
			
			for (ITuple t = tuples; t != null; t = t.getNext())
			{
				if (t.getCode() == 44)
				{
					ITuple next = t.getNext();
					// A tuple with code 44 and no Apt object is dropped when its target label
					// redirects to the very next tuple. A true result makes removeRedundantLabels
					// rechain and scan again until nothing changes.
					if (t.getAptObject() == null && ((LabelTuple) t.getTarget(0)).getRedirection() == next)
					{
						t.removeFromList();
						t = next;
						hasModifiedFlowgraph = true;
					}
				}
			}
			return hasModifiedFlowgraph;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(18)]
		private void  chainLabels()
		{
			// Every label in a run of adjacent labels redirects to the first label of the run,
			// e.g. L1 L2 x L3 sends L1 and L2 to L1 and L3 to itself.
			LabelTuple beginOfLabelChain = null;
			for (ITuple t = tuples; t != null; t = t.getNext())
			{
				if (t is LabelTuple)
				{
					LabelTuple lt = (LabelTuple) t;
					if (beginOfLabelChain == null)
						beginOfLabelChain = lt;
					lt.setRedirection(beginOfLabelChain);
				}
				else
				{
					beginOfLabelChain = null;
				}
			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(18)]
		private void propagateLabels()
		{
			for (ITuple t = tuples; t != null; t = t.getNext())
			{
				ITuple[] targets = t.targets();
				if (targets != null)
				{
					for (int target_i = 0; target_i < targets.Length; target_i++)
					{
						// Each jump target is treated as a LabelTuple and replaced by its chain
						// head, which is marked as used.
						ITuple redirection = ((LabelTuple) targets[target_i]).getRedirection();
						if (redirection != null)
						{
							((Tuple) redirection).setAsUsed();
							targets[target_i] = redirection;
						}
					}
				}
			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(18)]
		private ITuple removeLabels(ITuple label)
		{
			ITuple retVal = label;
			// Labels redirected elsewhere are unlinked until a non-label or a chain head is
			// reached, and the first surviving tuple is returned.
			while (retVal != null && retVal is LabelTuple && ((LabelTuple) retVal).getRedirection() != retVal)
			{
				ITuple t = retVal;
				retVal = retVal.getNext();
				t.removeFromList();
			}
			return retVal;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(18)]
		private void  removeRedundantLabels()
		{
			do 
			{
				chainLabels();
			}
			while (propagateLabelsAndDeleteDummyLabel());
			// Replace all references to unused labels with their
			// redirected labels
			propagateLabels();
			
			if (loops != null)
			{
				for (int i = 0; i < loops.Length; i++)
					((JavaLoop) loops[i]).refine();
			}
			
			this.tuples = removeLabels(this.tuples);
			ITuple t = tuples;
			while (t != null)
			{
				ITuple next = removeLabels(t.getNext());
				int code = t.getCode();
				// When t has code 44, 43 or 45 and the next tuple has code 44, that next tuple is
				// removed and t is checked again against its new successor instead of advancing.
				if ((code == 44 || code == 43 || code == 45) && (next != null) && (next.getCode() == 44))
				{
					next.removeFromList();
					continue;
				}
				t = next;
			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(18)]
		private void  ComputeBasicBlocks()
		{
			ITuple t;
			BasicBlock lastBlock = null;
			for (t = tuples; t != null; )
			{
				BasicBlock currentBlock = new BasicBlock((Tuple) t, lastBlock, this);
				lastBlock = currentBlock;
				if (basicBlocks == null)
					basicBlocks = currentBlock;
				t = t.getNext();
				// A block ends before the next target tuple or right after a tuple that transfers
				// control, so the tuple after a jump always starts a new block.
				while ((t != null) && !t.isTarget())
				{
					ITuple lastTuple = t;
					currentBlock.appendTuple();
					t = t.getNext();
					
					if (lastTuple.transfersControl())
						break;
				}
			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(18)]
		private void  createPredeccessors()
		{
			for (BasicBlock block = basicBlocks; block != null; block = block.getNextBlock())
			{
				ITuple lastTuple = block.getLastTuple();
				ITuple[] targets = lastTuple.targets();
				ITuple follower = null;
				// Assume that PGOTO IS executed.
				if ((!lastTuple.transfersControl()) || (lastTuple is PGotoTuple) || (lastTuple is AssumeTuple) || (lastTuple is RequireTuple))
				{
					follower = lastTuple.getNext();
				}
				block.addSuccessors(targets, follower);
			}
			// The predecessor passes run only after every block's successors are set, each as a
			// separate pass over the whole list.
			for (BasicBlock block = basicBlocks; block != null; block = block.getNextBlock())
			{
				block.createPredeccessors();
			}
			for (BasicBlock block = basicBlocks; block != null; block = block.getNextBlock())
			{
				block.addToPredeccessors();
			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual void  print(java.io.PrintStream out_Renamed)
		{
			// Tuples are renumbered 0 to n - 1 in list order first, so printed ids match the
			// current list.
			enumerateTuples();
			printTuples(out_Renamed);
			printBasicBlocks(out_Renamed);
			if (loops != null)
			{
				for (int i = 0; i < loops.Length; i++)
				{
					loops[i].print(out_Renamed);
				}
			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int enumerateTuples()
		{
			int i = 0;
			for (ITuple t = tuples; t != null; t = t.getNext())
			{
				((Tuple) t).setTupleId(i++);
			}
			return i;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  printTuples(java.io.PrintStream out_Renamed)
		{
			for (ITuple t = tuples; t != null; t = t.getNext())
			{
				t.print(out_Renamed);
			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  printBasicBlocks(java.io.PrintStream out_Renamed)
		{
			for (BasicBlock block = basicBlocks; block != null; block = block.getNextBlock())
				block.print(out_Renamed);
		}
		
		public virtual com.elrevia.velbero.dataflow.flowgraph.IJavaLoop[] getLoops()
		{
			return loops;
		}
		
		public virtual com.elrevia.velbero.apt.AptMethod getMethod()
		{
			return method;
		}
	}
}
