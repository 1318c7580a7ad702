/*
 * Builds a method's control-flow graph in its constructor. Statements are translated into a linked
 * list of tuples, and redundant jumps and labels are removed. The list is then cut into blocks at
 * jump targets and after control transfers, and successor and predecessor links are added. Labels
 * are merged through redirection: each run of adjacent labels points at its first label, jumps are
 * retargeted to that leader, and the other labels are unlinked. The exception area is refined
 * after this cleanup and before blocks exist, and block ids are assigned last, in list order from
 * 0.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.tuples;
using System.Text;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	
	
	public class ControlFlowGraph : IControlFlowGraph
	{
		private IJavaLoop[] myLoopsArray;
		
		/// <returns> the list of basic blocks.
		/// 
		/// </returns>
		public virtual IBasicBlock getBasicBlockList()
		{
			return basicBlocks;
		}
		/// <returns> the list of tuples.
		/// 
		/// </returns>
		public virtual ITuple getTupleList()
		{
			return tuples;
		}
		/// <returns> the value table associated with the CFG.
		/// </returns>
		public virtual IValueTable getValueTable()
		{
			return valueTable;
		}
		public MethodExceptionHandlingArea exceptions;
		
		/// <summary> constructor -- takes a method and creates a control flow table for it.
		/// 
		/// </summary>
		/// <param name="method">The method to be analysed</param>
		public ControlFlowGraph(AptMethod method)
		{
			var this_ = this;
			
			var body = method.getBody();
			this.method = method;
			valueTable = new ValueTable(method);
			exceptions = new MethodExceptionHandlingArea(method);
			// The translator receives this graph, so any setLoopsArray call it makes happens
			// before removeUnusedTuples reads the loops.
			tuples = com.elrevia.velbero.@internal.dataflow.flowgraph.APT_Stmt_Translator.translateMethodBody(body, valueTable, this);
			this_.removeUnusedTuples();
			exceptions.refineArea();
			this_.buildBasicBlocks();
			this_.buildLinks();
			
			// Ids follow list order after linking, e.g. three blocks get 0, 1 and 2.
			int blockId = 0;
			for (var curBlock = basicBlocks; curBlock != null; curBlock = curBlock.getNextBlock())
			{
				curBlock.id = blockId++;
			}
		}
		
		/// <summary> removeVoidGotos() removes all gotos that dont carry assosiated information
		/// and whose target is the textual successor.
		/// </summary>
		private bool removeVoidGotos()
		{
			bool retVal = false;
			for (var curTuple = tuples; curTuple != null; curTuple = curTuple.getNext())
			{
				// A code-44 tuple is unlinked when it has no attached AptObject and the leader of
				// its target label is the very next tuple.
				if (curTuple.getCode() == 44)
				{
					var voidGoto = curTuple.getNext();
					if (curTuple.getAptObject() == null && ((LabelTuple) curTuple.getTarget(0)).getRedirection() == voidGoto)
					{
						curTuple.removeFromList();
						// Setting curTuple to voidGoto makes the loop resume at the tuple after
						// it.
						curTuple = voidGoto;
						retVal = true;
					}
				}
			}
			// Returning true makes removeUnusedTuples recompute leaders, since unlinking a tuple
			// can make two label runs adjacent.
			return retVal;
		}
		/// <summary> markLeaders escalates labels that are linked successively, to gurantee that there is at least one
		/// non LabelTuple in every basic block and that all jumps can be adjusted.
		/// 
		/// setRedirection will implicitly set redirection of every label leading into this, as the successors 'first'
		/// won't change.
		/// 
		/// </summary>
		private void  markLeaders()
		{
			LabelTuple immediatePredecessor = null;
			for (var curTuple = tuples; curTuple != null; curTuple = curTuple.getNext())
			{
				// For L1 L2 x L3 the redirections are L1 to L1, L2 to L1 and L3 to L3, because any
				// non-label ends a run.
				if (curTuple is LabelTuple)
				{
					var curLabelTuple = (LabelTuple) curTuple;
					if (immediatePredecessor == null)
					{
						immediatePredecessor = curLabelTuple;
					}
					curLabelTuple.setRedirection(immediatePredecessor);
				}
				else
				{
					immediatePredecessor = null;
				}
			}
		}
		
		/// <summary> Mark used labels sets redirects all targets to the tuple they redirect to and then marks them as used,
		/// so they won't be removed by removeUnused labels.
		/// </summary>
		private void  markUsedLabels()
		{
			for (var curTuple = tuples; curTuple != null; curTuple = curTuple.getNext())
			{
				var targets = curTuple.targets();
				if (targets != null)
				{
					for (int idx = 0; idx < targets.Length; ++idx)
					{
						// Every target is cast to LabelTuple. Afterwards jumps point only at run
						// leaders, and those leaders are marked used.
						var redirection = ((LabelTuple) targets[idx]).getRedirection();
						if (redirection != null)
						{
							((Tuple) redirection).setAsUsed();
							targets[idx] = redirection;
						}
					}
				}
			}
		}
		
		/// <summary> Unused tuples is a lot more tricky than one might think at first, because any label that isn't targetted by a
		/// jump still is contained in an exception table entry. We therefore do not delete those labels.
		/// </summary>
		private ITuple removeUnusedLabels(ITuple tp)
		{
			var curVal = tp;
			// A label whose redirection is not itself is a non-leader and is unlinked. The walk
			// stops at the first leader label or non-label and returns it, or returns null at the
			// list end. Leaders stay even when no jump uses them.
			while (curVal != null && curVal is LabelTuple && ((LabelTuple) curVal).getRedirection() != curVal)
			{
				var next = curVal;
				curVal = curVal.getNext();
				next.removeFromList();
			}
			return curVal;
		}
		/// <summary> NOTE: After call, tuple ids are not valid anymore
		/// choreographs removal of unused labels and voids gotos.
		/// </summary>
		private void  removeUnusedTuples()
		{
			var my = this;
			// markLeaders reruns after every pass that removed something, so leaders are always
			// fresh when removeVoidGotos checks redirections.
			do 
			{
				my.markLeaders();
			}
			while (my.removeVoidGotos());
			
			my.markUsedLabels();
			var loopsArray = getLoops();
			if (loopsArray != null)
			{
				// Loops are refined after jump targets point at leaders and before the non-leader
				// labels leave the list.
				for (int l = 0; l < loopsArray.Length; l++)
				{
					((JavaLoop) loopsArray[l]).refine();
				}
			}
			// The head is cleaned separately because the loop below cleans only the tuples after
			// curTuple.
			tuples = (ITuple) my.removeUnusedLabels(tuples);
			for (var curTuple = tuples; curTuple != null; )
			{
				var newVal = my.removeUnusedLabels(curTuple.getNext());
				var op = curTuple.getCode();
				// When a code 43, 44 or 45 tuple is followed, after label removal, by a code-44
				// tuple, that follower is unlinked. The same curTuple is then checked again, so a
				// run of such followers is removed one at a time.
				if (op == 44 || op == 43 || op == 45)
				{
					if (newVal != null && newVal.getCode() == 44)
					{
						newVal.removeFromList();
						continue;
					}
				}
				curTuple = (ITuple) newVal;
			}
		}
		
		/// <summary> builds a list of basic blocks out of a list of tuples
		/// </summary>
		private void  buildBasicBlocks()
		{
			BasicBlock prev = null;
			for (var curTuple = tuples; curTuple != null; )
			{
				// The first tuple always opens the block, even when it is a target or transfers
				// control, so every block has at least one tuple.
				var cur = new BasicBlock((Tuple) curTuple, prev, this);
				if (basicBlocks == null)
				{
					basicBlocks = cur;
				}
				curTuple = curTuple.getNext();
				// A jump target starts a new block. A tuple that transfers control is taken in and
				// then ends the current block.
				while (curTuple != null && !curTuple.isTarget())
				{
					var t = curTuple;
					cur.appendTuple();
					
					curTuple = curTuple.getNext();
					if (t.transfersControl())
						break;
				}
				prev = cur;
			}
		}
		
		
		/// <summary> builds links between basic blocks, needs a list of basic blocks as input
		/// </summary>
		private void  buildLinks()
		{
			for (var curBlock = basicBlocks; curBlock != null; curBlock = curBlock.getNextBlock())
			{
				var last = curBlock.getLastTuple();
				var target = last.targets();
				ITuple next = null;
				// Fall-through to the next tuple is added only when the last tuple does not
				// transfer control, or when it is a PGotoTuple, AssumeTuple or RequireTuple.
				if (!last.transfersControl() || last is PGotoTuple || last is AssumeTuple || last is RequireTuple)
				{
					next = last.getNext();
				}
				curBlock.addSuccessors(target, next);
			}
			// Successors of every block are set before any predecessor work. createPredeccessors
			// runs on all blocks before addToPredeccessors runs on any.
			for (var curBlock = basicBlocks; curBlock != null; curBlock = curBlock.getNextBlock())
			{
				curBlock.createPredeccessors();
			}
			for (var curBlock = basicBlocks; curBlock != null; curBlock = curBlock.getNextBlock())
			{
				curBlock.addToPredeccessors();
			}
		}
		
		public virtual System.String printBrief()
		{
			// Tuple ids are renumbered first because removeUnusedTuples leaves them invalid.
			enumerateTuples();
			
			var aBuffer = new StringBuilder();
			aBuffer.Append(printTuples());
			aBuffer.Append(printBasicBlocks());
			var l = getLoops();
			if (l != null)
			{
				for (int p = 0; p < l.Length; p++)
				{
					aBuffer.Append(l[p].printBrief());
				}
			}
			return aBuffer.ToString();
		}
		/// <summary> enumerateTuples enumerates tuples so that printBrief() is redundance-free between different instances</summary>
		public int enumerateTuples()
		{
			// Returns the tuple count, and ids run from 0 to count-1 in list order.
			var retVal = 0;
			for (var curTuple = tuples; curTuple != null; curTuple = curTuple.getNext())
			{
				((Tuple) curTuple).setTupleId(retVal);
				++retVal;
			}
			return retVal;
		}
		
		public virtual System.String printTuples()
		{
			var aBuffer = new StringBuilder();
			for (var curTuple = tuples; curTuple != null; curTuple = curTuple.getNext())
			{
				aBuffer.Append(curTuple.printBrief());
			}
			return aBuffer.ToString();
		}
		public virtual System.String printBasicBlocks()
		{
			var aBuffer = new StringBuilder();
			for (var curBlock = basicBlocks; curBlock != null; curBlock = curBlock.getNextBlock())
			{
				aBuffer.Append(curBlock.printBrief());
			}
			return aBuffer.ToString();
		}
		
		public virtual IJavaLoop[] getLoops()
		{
			return myLoopsArray;
		}
		
		public virtual AptMethod getMethod()
		{
			return method;
		}
		public BasicBlock basicBlocks;
		/// <summary> The list of tuples in this control flow graph.</summary>
		public ITuple tuples;
		/// <summary> The value table associated with this control flow graph.
		/// </summary>
		public ValueTable valueTable;
		
		public AptMethod method;
		
		public virtual void  setLoopsArray(IJavaLoop[] loopsArray)
		{
			// Loops set after construction are printed but not refined, since refine is called
			// only from removeUnusedTuples.
			myLoopsArray = loopsArray;
		}
	}
}
