/*
 * Runs a method's data flow analyses over the basic blocks inherited from ControlFlowGraph. Each
 * pass is an iterative fixpoint over the block list chained by getNextBlock.
 * doLocalDataflowAnalysis fixes the order: mark temporaries, find dead assignments, propagate
 * copies, then propagate value domains; loops are checked for endless iteration only when value
 * propagation did not give up. Later passes compute reaching definitions, always-made calls, side
 * effects, uninitialized member use and switch fall-through, and cleanup drops per-block scratch
 * state. Results are stored as bits or arrays on the analyzed method and its declarations, not
 * returned.
 */
using System;
using System.Text;

using com.ms.vjsharp.cor;
using Generic=System.Collections.Generic;
using com.elrevia.velbero.dataflow;using com.elrevia.velbero.dataflow.values;using com.elrevia.velbero.dataflow.flowgraph;using com.elrevia.velbero.apt;using com.elrevia.velbero.util;using com.elrevia.velbero.@internal.dataflow.values;using com.elrevia.velbero.@internal.dataflow.tuples;using com.elrevia.velbero.@internal.apt;using com.elrevia.velbero.@internal.dataflow.flowgraph;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph{
	/// <summary>
	/// Data flow graph.
	/// <p>
	/// </summary>
	/// <see cref="com.elrevia.velbero.dataflow.flowgraph.IDataFlowGraph"/>
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/IDataFlowGraph;")]
	public partial class DataFlowGraph:ControlFlowGraph, IDataFlowGraph{
		/// <summary>
		/// Result of the doValuePropagation call in doLocalDataflowAnalysis2, read by
		/// doLocalDataflowAnalysis3; it stays false if step 3 runs before step 2, and then loop
		/// detection is skipped.
		/// </summary>
		private bool lastVPres = false;
		/// <summary>
		/// One slot per variable, allocated lazily by doValuePropagation and released by cleanup.
		/// </summary>
		private AptValueDomain[] oldOut;
		/// <summary>
		/// Number of special variables in the value table, set in the constructor; variables at
		/// array positions below it start value propagation with their default domain in every
		/// block.
		/// </summary>
		private int lastBuiltin;
		private TupleSet[][] webs = null;
		/// <summary>
		/// Set when value propagation first reaches its give-up threshold; reaching the threshold
		/// again while it is set aborts the pass.
		/// </summary>
		private bool abortLoopIteration;
		/// <summary>
		/// Makes the local data flow analysis.
		/// </summary>
		/// <see cref="com.elrevia.velbero.dataflow.flowgraph.IDataFlowGraph.doLocalDataflowAnalysis()"/>
		virtual public void  doLocalDataflowAnalysis()
{
			DataFlowGraph self = this;
			self.markUsedTemporaries();
			doDeadAssignmentDetection();
			doCopyPropagation();
			// After an aborted propagation the domains are incomplete and the method has already
			// been flagged, so loop checks are skipped.
			if (self.doValuePropagation())
				detectForeverLoops();
			computeReachingDefinitions();
			detectAlwaysExecutedCalls();
			self.checkForImmediateSideEffects();
			self.computeUninitializedDataAccess();
			self.findFallThroughSwitchGroups();
			self.setupResultValueEstimation();
			// Must come last, since the passes above read the per-block sets it releases.
			self.cleanup();
		}

		/// <summary>
		/// First of three steps that split most of doLocalDataflowAnalysis; they must run as 1, 2,
		/// 3 because step 3 reads the flag step 2 stores. Together they skip the always-executed
		/// call and switch fall-through passes.
		/// </summary>
		virtual public void doLocalDataflowAnalysis1() {
			DataFlowGraph self=this;
			self.markUsedTemporaries();
			doDeadAssignmentDetection();
			doCopyPropagation();
		}

		virtual public void doLocalDataflowAnalysis2() {
			DataFlowGraph self=this;
			lastVPres = self.doValuePropagation();
			self.setupResultValueEstimation();
		}

		virtual public void doLocalDataflowAnalysis3() {
			DataFlowGraph self=this;
			if (lastVPres)
				detectForeverLoops();
			computeReachingDefinitions();
			self.checkForImmediateSideEffects();
			self.computeUninitializedDataAccess();
			self.cleanup();
		}


		/// <summary>
		/// Flags a switch group with bit 4096 when its first block is entered both from the switch
		/// dispatch and by falling straight through from the previous block. For each non-empty
		/// block, the parents of its first tuple's AST object are climbed to the enclosing switch
		/// group. Predecessors ending in a code-42 tuple (cast to SwitchTuple) supply the switch
		/// statement. Any other predecessor whose next tuple is this block's first tuple, and whose
		/// last tuple is not code 44, counts as falling through.
		/// </summary>
		private void  findFallThroughSwitchGroups(){
			DataFlowGraph self=this;
			
			for (BasicBlock block = basicBlocks; block != null; block=block.getNextBlock())
			{
				// Blocks made only of code-40 and code-44 tuples are skipped.
				if (self.isEmptyBlock(block))
				{
					continue;
				}
				ITuple first = block.getFirstTuple();
				AptObject switch_ = first.getAptObject();
				// Climbs the parent chain; a block outside any switch group reaches null and is
				// skipped.
				while (switch_ != null && !(switch_ is AptSwitchGroup))
					switch_ = switch_.getParent();
				if (switch_ == null)
				{
					continue;
				}
				AptSwitchGroupImpl sg = (AptSwitchGroupImpl) switch_;
				IBasicBlock[] preds = block.getPredecessors();
				bool hasFallsOnPred = false;
				AptObject switchStmt = null;
				if (preds != null)
				{
					for (int i = 0; i < preds.Length; i++)
					{
						ITuple predLast = preds[i].getLastTuple();
						ITuple predNext = predLast.getNext();
						if (predLast.getCode() == 42)
						{
							// A code-42 predecessor that reaches this block through its first
							// target and has no default does not count as the dispatch, so it
							// falls through to the adjacency test below.
							if (predLast.getTarget(0) != first || ((SwitchTuple) predLast).hasDefault())
							{
								switchStmt = predLast.getAptObject();
								continue;
							}
						}
						if (predNext == first && predLast.getCode() != 44)
						{
							hasFallsOnPred = true;
						}
					}
					if (switchStmt != null)
					{
						// Both conditions are required, and isInSwitch confirms that the block's
						// first real tuple belongs to this switch statement.
						if (hasFallsOnPred && self.isInSwitch(switchStmt, block))
						{
							sg.setBits(4096);
						}
					}
				}
			}
		}


		/// <summary>
		/// Gives true only when the block opens with a code-40 tuple and the tuple after it has
		/// switchStmt among its AST ancestors; any other opening tuple, or no following tuple,
		/// gives false.
		/// </summary>
		private bool isInSwitch(AptObject switchStmt,IBasicBlock block){
			if (block.getFirstTuple().getCode() == 40)
			{
				ITuple startTuple = block.getFirstTuple().getNext();
				if (startTuple == null)
				{
					return false;
				}
				for (AptObject obj = startTuple.getAptObject(); obj != null; obj = obj.getParent())
				{
					if (obj == switchStmt)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A block is empty when every tuple up to and including its last has code 40 or 44; the
		/// first other code gives false. A null first tuple also gives true.
		/// </summary>
		private bool isEmptyBlock(IBasicBlock block){
			ITuple lastTuple = block.getLastTuple();
			for (ITuple tt = block.getFirstTuple(); tt != null; tt = tt.getNext())
			{
				switch (tt.getCode())
				{
					
					case 40: 
					case 44: 
						if (tt != lastTuple)
						{
							continue;
						}
						return true;
					
					default: 
						return false;
					
				}
			}
			return true;
		}
		
		
		private void  setupResultValueEstimation(){
			UserVariable result = valueTable.getResultVar();
			if (result == null)
				return ;
		}
		
		/// <summary>
		/// Clears oldOut, which the next value propagation reallocates, and lets each block release
		/// its per-analysis state.
		/// </summary>
		private void  cleanup(){
			oldOut = null;
			for (BasicBlock tmp = basicBlocks; tmp != null; tmp = tmp.getNextBlock())
				tmp.cleanup();
		}

		/// <summary>
		/// Backward fixpoint over each block's vdef bit sets: IN becomes the union of the
		/// successors' IN, minus the block's own definitions, plus its own uses. After convergence
		/// the entry block's IN holds variables that can be read on some path before any write.
		/// Member variables found there get bit 16 on their declaration, and member variables
		/// defined in any block get bit 8192.
		/// </summary>
		private void computeUninitializedDataAccess(){
			if (basicBlocks == null)
				return ;
			for (BasicBlock bb = basicBlocks; bb != null; bb = bb.getNextBlock())
				bb.initForUninitializedDetection();
			bool changed = true;
			while (changed)
			{
				changed = false;
				for (BasicBlock bb = basicBlocks; bb != null; bb = bb.getNextBlock())
				{
					IBasicBlock[] succs = bb.getSuccessors();
					// Compute the new IN value
					object oldIn = bb.vdefIn.MemberwiseClone();
					// XOR with itself clears the set, so IN is rebuilt from scratch each round.
					bb.vdefIn.xor(bb.vdefIn);
					if (succs != null)
					{
						for (int i = 0; i != succs.Length; i++)
						{
							BasicBlock succ = (BasicBlock) succs[i];
							bb.vdefIn.or(succ.vdefIn);
						}
					}
					// OR then XOR with gen removes the gen bits: IN {1,2} with gen {2,3} becomes
					// {1,2,3}, then {1}.
					bb.vdefIn.or(bb.vdefGen);
					bb.vdefIn.xor(bb.vdefGen);
					bb.vdefIn.or(bb.vdefUse);
					if (!bb.vdefIn.Equals(oldIn))
					{
						changed = true;
					}
				}
			}
			Var[] vars = valueTable.getVariables();
			java.util.BitSet defined = new java.util.BitSet(vars.Length);
			for (BasicBlock bb = basicBlocks; bb != null; bb = bb.getNextBlock())
			{
				defined.or(bb.vdefGen);
			}
			// basicBlocks is the entry block, so its IN is what can be read uninitialized on entry
			// to the method.
			java.util.BitSet udSet = basicBlocks.vdefIn;
			for (int i = 0; i < vars.Length; i++)
			{
				if (vars[i] is MemberVariable)
				{
					MemberVariable memVar = (MemberVariable) vars[i];
					int index = vars[i].getVarIndex();
					if (udSet.get(index))
					{
						((AptVariableImpl) memVar.var).setBits(16);
					}
					if (defined.get(index))
					{
						((AptVariableImpl) memVar.var).setBits(8192);
					}
				}
			}
		}
		
		/// <summary>
		/// Sets bit 128 on the method as soon as a reachable block holds an expression tuple whose
		/// result variable is of kind 1, 6 or 7; the first hit ends the whole scan.
		/// </summary>
		private void  checkForImmediateSideEffects(){
			for (BasicBlock blk = basicBlocks; blk != null; blk = blk.getNextBlock())
			{
				if (blk.isReachable())
				{
					ITuple first = blk.getFirstTuple();
					ITuple tt;
					// Walks from the first tuple through the last inclusive, so each block is
					// assumed to hold at least one tuple.
					do 
					{
						tt = first;
						first = tt.getNext();
						
						if (tt is ExprTuple)
						{
							IVar result = tt.result();
							int k = result.getVariableKind();
							if (k == 6 || k == 7 || k == 1)
							{
								((AptObjectImpl) method).setBits(128);
								return ;				// No need to look further
							}
						}
					}
					while (tt != blk.getLastTuple());
				}
			}
		}
		
		/// <summary>
		/// Fills each block's methGen with the non-null declarations targeted by its call and new
		/// tuples.
		/// </summary>
		private void  computeLocallyMadeCalls(){
			for (BasicBlock blk = basicBlocks; blk != null; blk = blk.getNextBlock())
			{
				ITuple first = blk.getFirstTuple();
				ITuple tt;
				blk.methGen = new java.util.HashSet();
				do 
				{
					tt = first;
					first = tt.getNext();
					
					if (tt is CallTuple || tt is NewTuple)
					{
						AptDeclaration mm = ((VarArgsTuple) tt).getCalledDeclaration();
						if (mm != null)
							blk.methGen.add(mm);
					}
				}
				while (tt != blk.getLastTuple());
				// methOut starts as the same set object as methGen; detectAlwaysExecutedCalls
				// assigns fresh sets instead of changing it in place.
				blk.methOut = blk.methGen;
			}
		}
		
		/// <summary>
		/// Finds a list of methods that are always called.
		/// </summary>
		/// <see cref="com.elrevia.velbero.dataflow.flowgraph.IDataFlowGraph.detectAlwaysExecutedCalls()"/>
		virtual public void  detectAlwaysExecutedCalls(){
			// Since equal is true, the XOR below reduces to "the new set differs from methOut".
			bool equal = true;
			DataFlowGraph self=this;
			self.computeLocallyMadeCalls();
			bool changed = true;
			// Forward must-analysis: a block's out set is the intersection of its predecessors'
			// outs plus its own calls. For example, preds {a,b} and {b,c} with gen {d} give {b,d}.
			// Blocks without predecessors keep methGen; an unreachable predecessor, which no path
			// runs through, is left out.
			while (changed)
			{
				changed = false;
				for (BasicBlock blk = basicBlocks; blk != null; blk = blk.getNextBlock())
				{
					IBasicBlock[] preds = blk.getPredecessors();
					if (preds != null)
						preds = System.Array.FindAll(preds, pred => pred.isReachable());
					if (preds != null && preds.Length != 0)
					{
						java.util.HashSet inset = new java.util.HashSet(((BasicBlock) preds[0]).methOut);
						for (int i = 1; i != preds.Length; i++)
						{
							BasicBlock pred = (BasicBlock) preds[i];
							// An empty predecessor set empties the intersection, and later
							// predecessors cannot refill it.
							if (pred.methOut.size() == 0)
							{
								inset.clear();
							}
							else
							{
								java.util.Iterator it = inset.iterator();
								while (it.hasNext())
								{
									Object element = it.next();
									if (!pred.methOut.contains(element))
										it.remove();
								}
							}
						}
						// An empty intersection leaves just a copy of the block's own calls.
						if (inset.size() == 0)
						{
							inset = new java.util.HashSet(blk.methGen);
						}
						else
						{
							java.util.Iterator it = blk.methGen.iterator();
							while (it.hasNext())
								inset.add(it.next());
						}
						changed = changed || inset.Equals(blk.methOut) ^ equal;
						blk.methOut = inset;
					}
				}
			}
			// Now, compute the set of methods that are always called, by returning
			// blocks.
			java.util.HashSet always = null;
			// The result is the intersection of methOut over blocks that end in a return tuple or
			// whose getNext is null. The first such block seeds it.
			for (BasicBlock blk = basicBlocks; blk != null; blk = blk.getNextBlock())
			{
				if (blk.getLastTuple() is ReturnTuple || blk.getNext() == null)
				{
					if (always == null)
					{
						always = new java.util.HashSet(blk.methOut);
					}
					else if (blk.methOut.size() == 0)
					{
						always.clear();
					}
					else
					{
						java.util.Iterator it = always.iterator();
						while (it.hasNext())
						{
							Object element = it.next();
							if (blk.methOut.contains(element) == false)
								it.remove();
						}
					}
				}
			}
			if (method is AptMethodImpl)
			{
				// With no such exit block, always stays null and the method gets an empty array.
				AptMethod[] calledMethods = always == null ? new AptMethod[0] : (AptMethod[]) always.toArray(new AptMethod[always.size()]);
				((AptMethodImpl) method).setAlwaysCalledMethods(calledMethods);
			}
		}
		
		private void  computeReachingDefinitionsForVar(Var v){
			// First, we initialize the variables
			for (BasicBlock blk = basicBlocks; blk != null; blk = blk.getNextBlock())
				blk.initForReachingDefinitionsAnalysis(v);
			bool changed;
			do 
			{
				changed = false;
				for (BasicBlock blk = basicBlocks; blk != null; blk = blk.getNextBlock())
				{
					IBasicBlock[] preds = blk.getPredecessors();
					blk.defIn.clear();
					if (preds != null)
					{
						for (int i = 0; i != preds.Length; i++)
						{
							BasicBlock pred = (BasicBlock) preds[i];
							// We only have to consider the definition that occured at the very
							// last tuple.
							if (pred.defGen.isEmpty())
							{
								// No local definition, just "pass thru".
								blk.defIn.insert(pred.defOut);
							}
							else
							{
								blk.defIn.insert(pred.defGen);
							}
						}
					}
					// If there's a local gen, it automatically kills anything incoming.
					if (blk.defGen.isEmpty())
						changed |= blk.defOut.insert(blk.defIn);
				}
			}
			while (changed);
		}

		private TupleSet[] buildWebs(Var v) {
			// First, enumerate the number of definitions.
			int numDefinitions = 0;
			for (ITuple t = tuples; t != null; t = t.getNext())
			{
				if (t.result() == v)
				{
					numDefinitions++;
				}
			}
			ExprTuple[] definitions = new ExprTuple[numDefinitions];
			int k = 0;
			for (ITuple t = tuples; t != null; t = t.getNext())
			{
				if (t.result() == v)
				{
					definitions[k++] = (ExprTuple) t;
				}
			}
			TupleWebs tupleWebs = new TupleWebs(definitions);
			for (BasicBlock blk = basicBlocks; blk != null; blk = blk.getNextBlock())
			{
				blk.gatherWebsInformation(tupleWebs, v);
			}
			return tupleWebs.extract();
		}
		

		/// <summary>
		/// Detects the dead assignments on the graph.
		/// </summary>
		/// <see cref="com.elrevia.velbero.dataflow.flowgraph.IDataFlowGraph.doDeadAssignmentDetection()"/>
		virtual public void  doDeadAssignmentDetection(){
			// Backward liveness. Each block first computes its local sets. Then a block's varOut
			// becomes the union, over successors, of their varIn and of their varOut minus varGen,
			// repeated until no varOut changes. Finally, a variable generated in a block that is
			// neither live on exit nor used within the block marks its generating tuple unused;
			// every other generated variable marks its tuple used.
			for (BasicBlock blk = basicBlocks; blk != null; blk = blk.getNextBlock())
			{
				blk.doLocalDeadAssignmentDetection();
			}
			bool changed;
			int numberOfVars = valueTable.getNumberOfVars();
			do 
			{
				changed = false;
				for (BasicBlock blk = basicBlocks; blk != null; blk = blk.getNextBlock())
				{
					java.util.BitSet newOut = new java.util.BitSet(numberOfVars);
					IBasicBlock[] s = blk.getSuccessors();
					if (s != null)
					{
						for (int i = 0; i < s.Length; i++)
						{
							BasicBlock succ = (BasicBlock) s[i];
							newOut.or(succ.varIn);
							if (succ.varOut != null)
							{
								// Works on a copy so the successor's varOut is not changed; the OR
								// then XOR below removes the successor's own definitions.
								java.util.BitSet rest = (java.util.BitSet) succ.varOut.MemberwiseClone();
								rest.or(succ.varGen);
								rest.xor(succ.varGen);
								newOut.or(rest);
							}
						}
					}
					// varOut is null before the first pass, so every block counts as changed at
					// least once.
					if (blk.varOut == null || !newOut.Equals(blk.varOut))
					{
						changed = true;
						blk.varOut = newOut;
					}
				}
			}
			while (changed);
			// An out or ref parameter is read by the caller after the method ends.
			java.util.BitSet passedOut = new java.util.BitSet(numberOfVars);
			Var[] vars = valueTable.getVariables();
			for (int i = 0; i < vars.Length; i++)
			{
				if (vars[i] is ParameterVariable && (((UserVariable) vars[i]).var.isOutParameter() || ((UserVariable) vars[i]).var.isRefParameter()))
				{
					passedOut.set(vars[i].getVarIndex());
				}
			}
			// All tuples generating an unused variable are marked as unused,
			// unless the tuple is an assignment marked as "result".
			for (BasicBlock blk = basicBlocks; blk != null; blk = blk.getNextBlock())
			{
				for (int i = 0; i < numberOfVars; i++)
				{
					if (blk.varGen.get(i))
					{
						if ((blk.varOut == null || !blk.varOut.get(i)) && !passedOut.get(i))
						{
							if (!blk.usedHere.get(i))
							{
								// A dead assignment tuple is not marked unused, and the continue
								// also skips setAsUsed, so it gets neither mark here.
								if (!(blk.genTuple[i] is AssignmentTuple))
								{
									blk.genTuple[i].setAsUnused();
								}
								continue;
							}
						}
						blk.genTuple[i].setAsUsed();
					}
				}
			}
		}
		
		
		/// <summary>
		/// Makes the copy propagation on the graph.
		/// </summary>
		/// <see cref="com.elrevia.velbero.dataflow.flowgraph.IDataFlowGraph.doCopyPropagation()"/>
		virtual public void  doCopyPropagation(){
			// Forward must-analysis over copying assignments, one bit per entry in copyings. A
			// block's new set is the intersection of its predecessors' asgOut sets; a block with no
			// predecessors gets an empty set. asgOut is then (in minus kill) plus gen. Once no set
			// changes, each block runs its own propagation.
			DataFlowGraph self=this;
			ExprTuple[] copyings = self.findCopyingTuples();
			// Initialize all the variables of the BasicBlocks
			for (BasicBlock blk = basicBlocks; blk != null; blk = blk.getNextBlock())
				blk.initForCopyPropagation(copyings);
			// Now, compute the "asgOut" and make the propagation
			bool changed;
			int numCopyings = copyings.Length;
			do 
			{
				changed = false;
				for (BasicBlock blk = basicBlocks; blk != null; blk = blk.getNextBlock())
				{
					java.util.BitSet inset = new java.util.BitSet(numCopyings);
					IBasicBlock[] preds = blk.getPredecessors();
					if (preds != null)
					{
						for (int i = 0; i < preds.Length; i++)
						{
							BasicBlock pred = (BasicBlock) preds[i];
							if (i == 0)
								inset.or(pred.asgOut);
							else
								inset.and(pred.asgOut);
						}
					}
					
					// asgOut is recomputed only when asgIn changes, so an unchanged block costs
					// nothing on later passes.
					if (!inset.Equals(blk.asgIn))
					{
						changed = true;
						blk.asgIn = inset;
						blk.asgOut = new java.util.BitSet(numCopyings);
						blk.asgOut.or(inset);
						// OR then XOR with asgKill removes the killed copies before asgGen is
						// added.
						blk.asgOut.or(blk.asgKill);
						blk.asgOut.xor(blk.asgKill);
						blk.asgOut.or(blk.asgGen);
					}
				}
			}
			while (changed);
			// Ok, all the asigOut are computed, so we can do the copy propagation
			for (BasicBlock blk = basicBlocks; blk != null; blk = blk.getNextBlock())
				blk.doLocalCopyPropagation(copyings);
		}
		
		[JavaFlags(0x12)]
		private void  markUsedTemporaries(){
			// A temporary counts as used when it is an operand of any tuple, or the result of a
			// tuple other than its own source tuple.
			for (ITuple tup = this.tuples; tup != null; tup = tup.getNext())
			{
				IVal[] @params = tup.operands();
				if (@params != null)
				{
					for (int arg = 0; arg < @params.Length; arg++)
					{
						IVal operand = @params[arg];
						if (operand is TempVariable)
						{
							((TempVariable) operand).markAsUsed();
						}
					}
				}
				IVar result = tup.result();
				if (result is TempVariable)
				{
					TempVariable tv = (TempVariable) result;
					if (tv.sourceTuple() != tup)
					{
						tv.markAsUsed();
					}
				}
			}
		}
		
		[JavaFlags(0x12)]
		private ExprTuple[] findCopyingTuples(){
			DataFlowGraph self=this;
			com.elrevia.velbero.util.SafeArrayList result = new com.elrevia.velbero.util.SafeArrayList();
			for (ITuple tt = this.tuples; tt != null; tt = tt.getNext())
			{
				if (tt is AssignmentTuple && self.isCopyingTuple((AssignmentTuple) tt))
				{
					result.add(tt);
				}
			}
			return (ExprTuple[]) result.toArray(new ExprTuple[result.size()]);
		}
		
		[JavaFlags(0x12)]
		private bool  isCopyingTuple(AssignmentTuple ta){
			// An assignment is a copy when its result variable has kind 2 or 3 and its first
			// operand has value kind 1 and is itself a variable of kind 2 or 3.
			int resultKind = ((ExprTuple) ta).result().getVariableKind();
			if (resultKind == 2 || resultKind == 3)
			{
				IVal operand = ((com.elrevia.velbero.@internal.dataflow.tuples.Tuple) ta).operand(0);
				if (operand.getValueKind() == 1)
				{
					int operandKind = ((IVar) operand).getVariableKind();
					if (operandKind == 2 || operandKind == 3)
					{
						return true;
					}
				}
			}
			return false;
		}
		
		[JavaFlags(0x12)]
		private bool  doValuePropagation(){
			DataFlowGraph self=this;
			bool loop_aborted = true;
			bool changed = true;
			abortLoopIteration = false;
			int initialPropagationFactor = 0;
			int numberOfIterations = 0;
			int at_worse_propagationFactor = 0;
			BasicBlock current;
			int maxWorsePropagation = 20;
			long[] specialValues = null;
			long[] propagatedValues;
			if (oldOut == null)
				oldOut = new AptValueDomain[valueTable.getNumberOfVars()];
			for (current = basicBlocks; current != null; current = current.getNextBlock())
			{
				initialPropagationFactor += 1;
			}
			if (initialPropagationFactor > maxWorsePropagation)
				initialPropagationFactor = maxWorsePropagation;
			self.initBasicBlocksForValuePropagation();
			for (current = basicBlocks; current != null; current = current.getNextBlock())
				current.setAsReachable1();
			do 
			{
				changed = false;
				if (numberOfIterations == initialPropagationFactor)
				{
					numberOfIterations = 0;
					initialPropagationFactor = initialPropagationFactor/2 + 1;
					at_worse_propagationFactor++;
					
					// Check for a bad behaviour.
					if (specialValues != null && at_worse_propagationFactor > specialValues.Length + 5)
					{
						if (abortLoopIteration)
						{
							for (current = basicBlocks; current != null; current = current.getNextBlock())
							{
								current.markStatementsAsUnreachable();
							}
							if (ErrorLog.debug)
							{
								String methodQualifiedName = method.getQualifiedName();
								ErrorLog.log(3, "Data flow for method " + methodQualifiedName + " is not exhaustive process.");
							}
							((AptObjectImpl) method).setBits(131072);
							loop_aborted = false;
							break;
						}
						else
						{
							abortLoopIteration = true;
							at_worse_propagationFactor = 0;
						}
					}
					
					if (specialValues == null)
					{
						specialValues = self.buildValuesArray();
					}
					propagatedValues = specialValues;
				}
				else
				{
					propagatedValues = null;
				}
				for (current = basicBlocks; current != null; current = current.getNextBlock())
				{
					self.combinePredecessors(current, propagatedValues);
					changed |= self.computeOut(current);
				}
				numberOfIterations++;
				// Reachability is reset so that only the entry block starts out reachable on the
				// next pass.
				if (this.basicBlocks != null)
				{
					for (current = basicBlocks; current != null; current = current.getNextBlock())
						current.setAsUnreachable();
					basicBlocks.setAsReachable();
				}
			}
			while (changed);
			// Only blocks reached on the last pass keep their computed domains.
			for (current = basicBlocks; current != null; current = current.getNextBlock())
			{
				if (current.isReachable())
				{
					current.setValueDomain();
				}
			}
			return loop_aborted;
		}
		
		/// <summary>
		/// Inserts val into an ascending array, or returns a itself when val is present. With
		/// [0,5,9] and 7, the scan stops at 9 (index 2) and the result is [0,5,7,9].
		/// </summary>
		private long[] insertValue(long[] a, long val){
			// Check if val is already there
			int i = 0;
			for (; i < a.Length; i++)
			{
				if (a[i] == val)
				{
					return a;
				}
				if (a[i] > val)
					break;
			}
			long[] result = new long[a.Length + 1];
			int k = 0;
			for (; k < i; k++)
				result[k] = a[k];
			result[k] = val;
			for (; k < a.Length; k++)
				result[k + 1] = a[k];
			return result;
		}
		
		private long[] buildValuesArray(){
			DataFlowGraph self=this;
			// Already ascending (0xffff lies between the 16- and 32-bit maxima), which insertValue
			// requires.
			long[] values = new long[]{long.MinValue, Int32.MinValue, Int16.MinValue, sbyte.MinValue, (int) 0, sbyte.MaxValue, Int16.MaxValue, ((int) 0xffff), Int32.MaxValue, long.MaxValue};
			// Adds the low value of every integral-domain operand in the method.
			for (ITuple tup = this.tuples; tup != null; tup = tup.getNext())
			{
				IVal[] @params = tup.operands();
				if (@params != null)
				{
					for (int arg = 0; arg < @params.Length; arg++)
					{
						if (@params[arg] is AptIntegralDomain)
						{
							long val = ((AptIntegralDomain) @params[arg]).getLowValue();
							values = self.insertValue(values, val);
						}
					}
				}
			}
			return values;
		}

		/// <summary>
		/// Checks every loop of the graph for endless iteration.
		/// </summary>
		virtual public void  detectForeverLoops(){
			// Tuples are numbered before any loop is checked.
			enumerateTuples();
			IJavaLoop[] loops = getLoops();
			if (loops != null)
			{
				for (int i = 0; i < loops.Length; i++)
					loops[i].check();
			}
		}
		
		private void  initBasicBlocksForValuePropagation(){
			// Gives every block fresh in and out arrays indexed by variable index. Kind-6
			// variables, kind-3 and kind-7 variables in the entry block, and the first lastBuiltin
			// positions start with their default domain on entry. All others start empty on both
			// sides.
			int nVars = valueTable.getNumberOfVars();
			Var[] variables = valueTable.getVariables();
			for (BasicBlock current = basicBlocks; current != null; current = current.getNextBlock())
			{
				current.@in = new AptValueDomain[nVars];
				current.@out = new AptValueDomain[nVars];
				for (int i = 0; i < nVars; i++)
				{
					int varIndex = variables[i].getVarIndex();
					if (variables[i].getVariableKind() == 6 || ((variables[i].getVariableKind() == 3 || variables[i].getVariableKind() == 7) && current == basicBlocks) || i < lastBuiltin)
					{
						if (variables[i].getVariableKind() == 3)
						{
							current.@in[varIndex] = variables[i].defaultDomain();
						}
						else
						{
							current.@in[varIndex] = variables[i].defaultDomain();
						}
						current.@out[varIndex] = variables[i].emptyDomain();
					}
					else
					{
						current.@out[varIndex] = current.@in[varIndex] = variables[i].emptyDomain();
					}
				}
			}
		}
		
		
		private void  combinePredecessors(BasicBlock bb, long[] values){
			// Sets each in domain to the join of specialOut(bb, i) over all predecessors. The loop
			// length comes from the first predecessor's out array. Blocks without predecessors
			// keep their in domains.
			IBasicBlock[] preds = bb.getPredecessors();
			if (preds != null)
			{
				BasicBlock firstPred = (BasicBlock) preds[0];
				AptValueDomain[] validDomains = firstPred.@out;
				for (int i = 0; i < validDomains.Length; i++)
				{
					AptValueDomain valueBefore = bb.@in[i];
					bb.@in[i] = firstPred.specialOut(bb, i);
					for (int pred = 1; pred < preds.Length; pred++)
					{
						BasicBlock next = (BasicBlock) preds[pred];
						bb.@in[i] = bb.@in[i].join(next.specialOut(bb, i));
					}
					// When values is given and both the old and new domains are integral, the old
					// domain's joinValues with the new one and values replaces the plain join.
					if (values != null && valueBefore is IntegralDomain && bb.@in[i] is IntegralDomain)
					{
						IntegralDomain inValue = (IntegralDomain) valueBefore;
						IntegralDomain current = ((IntegralDomain) bb.@in[i]);
						bb.@in[i] = inValue.joinValues(current, values);
					}
				}
			}
		}
		
		private void logError(java.lang.Exception e, ITuple t)
		{
		  if (ErrorLog.debug) {
		    ErrorLog.log(1, t.printBrief(), e);
		  }
		}
		
		/// <summary>
		/// Print the webs.
		/// </summary>
		/// <returns> the string result
		/// </returns>
		public virtual String printWebs(){
			StringBuilder sb = new StringBuilder();
			sb.Append("Webs :\n");
			// While webs is null only the header is produced.
			if (webs != null)
			{
				for (int i = 0; i < webs.Length; i++)
				{
					sb.Append("Var :" + i + "\n");
					for (int j = 0; j < webs[i].Length; j++)
					{
						sb.Append(webs[i][j].printBrief());
					}
				}
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Print the flow graph into a string
		/// </summary>
		/// <returns> the string result
		/// </returns>
		public override String printBrief()
		{
			StringBuilder result = new StringBuilder();
			result.Append(valueTable.printBrief());
			result.Append(base.printBrief());
			return result.ToString();
		}
		
		/// <summary>
		/// Gets the tuple webs.
		/// </summary>
		/// <returns> the tuple webs
		/// @see IDataFlowGraph#getWebs
		/// </returns>
		public virtual TupleSet[][] getWebs(){
			return webs;
		}

		public DataFlowGraph(AptMethod method):base(method) {
			// valueTable is available here because the base constructor has already run.
			this.lastBuiltin = valueTable.numberOfSpecialVars();
		}
	}
}
