/*
 * Runs a series of iterative dataflow analyses over the linked list of basic blocks inherited from
 * the control-flow graph. It records the results as bit flags on APT objects and on the method, as
 * used or unused marks on tuples, and as per-block value domains. Most analyses seed per-block
 * sets through a BasicBlock init method, sweep every block until no set changes, then read the
 * settled sets. doLocalDataflowAnalysis runs the steps in one fixed order; the three numbered
 * variants split similar work, and gotFlowGraph carries part two's result into part three.
 * cleanupAnalysis ends both sequences by dropping the domain table and each block's analysis
 * state.
 */
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	
	using AptMethodImpl = com.elrevia.velbero.@internal.apt.AptMethodImpl;
	using AptObjectImpl = com.elrevia.velbero.@internal.apt.AptObjectImpl;
	using AptSwitchGroupImpl = com.elrevia.velbero.@internal.apt.AptSwitchGroupImpl;
	using AptVariableImpl = com.elrevia.velbero.@internal.apt.AptVariableImpl;
	using com.elrevia.velbero.@internal.dataflow.tuples;
	using ExprTuple = com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple;
	using SwitchTuple = com.elrevia.velbero.@internal.dataflow.tuples.SwitchTuple;
	using com.elrevia.velbero.@internal.dataflow.values;
	using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using com.elrevia.velbero.dataflow.flowgraph;
	using com.elrevia.velbero.dataflow.values;
	using AptMethod = com.elrevia.velbero.apt.AptMethod;
	using AptObject = com.elrevia.velbero.apt.AptObject;
	using HashSet = java.util.HashSet;
	using Iterator = java.util.Iterator;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/IDataFlowGraph;")]
	public partial class DataFlowGraph:ControlFlowGraph, com.elrevia.velbero.dataflow.flowgraph.IDataFlowGraph
	{
		/// <summary>
		/// Set by doLocalDataflowAnalysis2 from computeValueDomains and read by
		/// doLocalDataflowAnalysis3, so part two must run before part three for forever-loop
		/// detection to happen.
		/// </summary>
		private bool gotFlowGraph;
		/// <summary>
		/// Allocated lazily in computeValueDomains with one slot per variable, and set back to null
		/// by cleanupAnalysis.
		/// </summary>
		private com.elrevia.velbero.dataflow.values.AptValueDomain[] m_domainTable;
		/// <summary>
		/// Read once in the constructor; resetValueDomains gives variables at array positions below
		/// this count a default entry domain in every block.
		/// </summary>
		private int specialVars;
		//Reaching definition analysis
		// indexed by [var_index][tuple_web_number]
		// all assign tuples are within gWebs.
		private TupleSet[][] gWebs;
		
		/// <summary> Performs local dataflow analysis after AST transformation;
		///  it should be done before bytecode generation.
		/// </summary>
		public virtual void  doLocalDataflowAnalysis()
		{
			// Temporaries are marked first, before dead assignment detection and copy propagation
			// work on the tuples.
			markUsedTemps();
			
			doDeadAssignmentDetection();
			doCopyPropagation();
			// computeValueDomains returns false only when its iteration was abandoned without a
			// fixed point; loop checks are skipped in that case.
			if (computeValueDomains())
				detectForeverLoops();
			
			computeReachingDefinitions();
			
			detectAlwaysExecutedCalls();
			
			detectSideEffects();
			detectUninitializedMembers();
			markUnreachableSwitchGroups();
			checkResultVariable();
			// Must stay last: it clears m_domainTable and calls cleanup on every block, removing
			// state the earlier steps read.
			cleanupAnalysis();
		}
		
		/// <summary> Performs the first part of dataflow analysis.</summary>
		public virtual void  doLocalDataflowAnalysis1()
		{
			// Same opening steps as the full sequence; parts two and three continue from here.
			markUsedTemps();
			
			doDeadAssignmentDetection();
			doCopyPropagation();
		}
		
		/// <summary> Performs the second part of dataflow analysis; it
		/// computes the value domains.
		/// </summary>
		public virtual void  doLocalDataflowAnalysis2()
		{
			// Kept so part three can decide whether forever-loop detection is meaningful.
			gotFlowGraph = computeValueDomains();
			checkResultVariable();
		}
		
		/// <summary> Performs the third part of dataflow analysis.</summary>
		public virtual void  doLocalDataflowAnalysis3()
		{
			// gotFlowGraph defaults to false, so calling this without part two skips loop
			// detection. Unlike the full sequence, this part does not run always-executed call
			// detection or switch-group marking.
			if (gotFlowGraph)
				detectForeverLoops();
			
			computeReachingDefinitions();
			
			detectSideEffects();
			detectUninitializedMembers();
			cleanupAnalysis();
		}
		
		/// <summary>
		/// For each non-empty block inside a switch group, looks for a switch predecessor that
		/// reaches it as a case target other than its first target, or that has a default,
		/// alongside a second predecessor that falls through into it. When both exist and the block
		/// starts inside that switch, the enclosing group is flagged for an unreachability check.
		/// </summary>
		private void  markUnreachableSwitchGroups()
		{
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				if (isEmptyBlock(block))
					continue;
				
				com.elrevia.velbero.dataflow.flowgraph.ITuple t = block.getFirstTuple();
				AptObject p = t.getAptObject();
				// Walk up the APT parents of the block's first tuple to the nearest enclosing
				// switch group; blocks outside any switch are skipped.
				while (p != null && !(p is com.elrevia.velbero.apt.AptSwitchGroup))
					p = p.getParent();
				
				if (p == null)
					continue;
				
				AptSwitchGroupImpl g = (AptSwitchGroupImpl) p;
				
				IBasicBlock[] preds = block.getPredecessors();
				bool secondaryPath = false;
				AptObject pObject = null;
				if (preds != null)
				{
					for (int i = 0; i < preds.Length; i++)
					{
						com.elrevia.velbero.dataflow.flowgraph.ITuple tPrev = preds[i].getLastTuple();
						com.elrevia.velbero.dataflow.flowgraph.ITuple tPrevNext = tPrev.getNext();
						// A switch predecessor counts only when this block is not its first target
						// or it has a default; a defaultless switch whose first target is this
						// block falls through to the fall-through test below instead. If several
						// switches qualify, pObject keeps the last one seen.
						if (tPrev.getCode() == com.elrevia.velbero.dataflow.flowgraph.ITuple_Fields.SWITCH)
						{
							if (tPrev.getTarget(0) != t || ((SwitchTuple) tPrev).hasDefault())
							{
								pObject = tPrev.getAptObject();
								continue;
							}
						}
						// A fall-through edge: the predecessor's last tuple is directly followed
						// by this block's first tuple and is not a jump.
						if (tPrevNext == t && tPrev.getCode() != com.elrevia.velbero.dataflow.flowgraph.ITuple_Fields.GOTO)
							secondaryPath = true;
					}
					if (pObject != null)
					{
						// Both paths must exist, and the block's content must belong to the same
						// switch statement that jumps into it.
						if (secondaryPath && blockStartsInside(pObject, block))
						{
							((AptObjectImpl) g).setBits(AptObjectImpl.CHECK_FOR_UNREACHABILITY);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Only blocks whose first tuple is START can qualify. The tuple after START is taken, and
		/// the result is true when topGroup appears in its chain of APT parents. A START with
		/// nothing after it gives false.
		/// </summary>
		private bool blockStartsInside(AptObject topGroup, IBasicBlock block)
		{
			if (block.getFirstTuple().getCode() == com.elrevia.velbero.dataflow.flowgraph.ITuple_Fields.START)
			{
				com.elrevia.velbero.dataflow.flowgraph.ITuple t = block.getFirstTuple().getNext();
				if (t == null)
					return false;
				AptObject p = t.getAptObject();
				while (p != null)
				{
					if (p == topGroup)
						return true;
					p = p.getParent();
				}
			}
			return false;
		}
		
		/// <summary>
		/// True when the block contains only START and GOTO tuples up to its last tuple. For
		/// example, START then GOTO returns true at the GOTO, while START followed by any other
		/// tuple returns false at that tuple. The final return is reached only if the chain ends
		/// before the last tuple.
		/// </summary>
		private bool isEmptyBlock(IBasicBlock block)
		{
			com.elrevia.velbero.dataflow.flowgraph.ITuple last = block.getLastTuple();
			for (com.elrevia.velbero.dataflow.flowgraph.ITuple t = block.getFirstTuple(); t != null; t = t.getNext())
			{
				switch (t.getCode())
				{
					
					case com.elrevia.velbero.dataflow.flowgraph.ITuple_Fields.START: 
					case com.elrevia.velbero.dataflow.flowgraph.ITuple_Fields.GOTO: 
						if (t != last)
							continue;
						return true;
					
					default: 
						return false;
					
				}
			}
			return true;
		}
		
		private void  checkResultVariable()
		{
			UserVariable retVar = (UserVariable) valueTable.getResultVar();
			if (retVar == null)
				return ;
		}
		
		/// <summary>
		/// Releases the value-domain table and lets every block drop its per-analysis data.
		/// </summary>
		private void  cleanupAnalysis()
		{
			m_domainTable = null;
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				block.cleanup();
			}
		}
		
		/// <summary>
		/// Backward analysis: a block's vdefIn becomes the union of its successors' vdefIn, minus
		/// its own vdefGen, plus its vdefUse. A bit left in the entry block's vdefIn marks a
		/// variable that some path from entry uses before the block that assigns it.
		/// </summary>
		private void  detectUninitializedMembers()
		{
			if (basicBlocks == null)
				return ;
			
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				block.initForUninitializedDetection();
			}
			
			// Backward propagation
			bool changed = true;
			while (changed)
			{
				changed = false;
				for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
				{
					// Perform typical flowset frameworks computation
					IBasicBlock[] successors = block.getSuccessors();
					// old keeps a copy of vdefIn; xor-ing the set with itself then clears it
					// before the union is rebuilt.
					java.util.BitSet old = new java.util.BitSet();
					old.or(block.vdefIn);
					block.vdefIn.xor(block.vdefIn);
					if (successors != null)
					{
						for (int i = 0; i != successors.Length; i++)
						{
							BasicBlock succ = (BasicBlock) successors[i];
							block.vdefIn.or(succ.vdefIn);
						}
					}
					// The or-then-xor pair removes the gen bits: in 1100 with gen 0110 gives 1110,
					// then 1000.
					block.vdefIn.or(block.vdefGen);
					block.vdefIn.xor(block.vdefGen);
					block.vdefIn.or(block.vdefUse);
					// Another sweep is needed whenever any block's set differs from its value
					// before the sweep.
					if (!block.vdefIn.Equals(old))
						changed = true;
				}
			}
			
			// Detection :
			Var[] vars = valueTable.getVariables();
			// Collects every variable that some block generates; it drives the
			// UNINITIALIZED_POSSIBLE flag below.
			java.util.BitSet varSet = new java.util.BitSet(vars.Length);
			
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				varSet.or(block.vdefGen);
			}
			// basicBlocks is the entry block; the null check at the top guarantees it exists here.
			java.util.BitSet vIn = basicBlocks.vdefIn;
			
			for (int i = 0; i < vars.Length; i++)
			{
				if (!(vars[i] is MemberVariable))
				{
					continue;
				}
				else
				{
					MemberVariable mvar = (MemberVariable) vars[i];
					com.elrevia.velbero.@internal.apt.AptVariableImpl decl = (AptVariableImpl) mvar.@var;
					int index = vars[i].getVarIndex();
					// Only member variables are flagged; locals and other kinds are passed over.
					if (vIn.get(index))
					{
						((AptObjectImpl) decl).setBits(AptVariableImpl.USED_BEFORE_INITIALIZED);
					}
					if (varSet.get(index))
					{
						((AptObjectImpl) decl).setBits(AptVariableImpl.UNINITIALIZED_POSSIBLE);
					}
				}
			}
		}
		
		/// <summary>
		/// Scans the tuples of reachable blocks up to each block's last tuple. At the first
		/// expression tuple whose result is a member, class or instance variable, the method is
		/// flagged USES_SIDE_EFFECTS and the scan stops.
		/// </summary>
		private void  detectSideEffects()
		{
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				if (block.isReachable())
				{
					com.elrevia.velbero.dataflow.flowgraph.ITuple stop, t = block.getFirstTuple();
					do 
					{
						stop = t;
						t = stop.getNext();
						if (stop is ExprTuple)
						{
							com.elrevia.velbero.dataflow.flowgraph.IVar res = stop.result();
							int kind = res.getVariableKind();
							if (kind == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.MEMBER || kind == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.CLASS || kind == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.INSTANCE)
							{
								((AptObjectImpl) method).setBits(AptMethodImpl.USES_SIDE_EFFECTS);
								return ;
							}
						}
					}
					while (stop != block.getLastTuple());
				}
			}
		}
		
		/// <summary> 
		///  Always called method detection
		/// </summary>
		// Compute methods called locally within block
		private void  computeLocalCalls()
		{
			// Fills each block's methGen with the declarations called by its call and new tuples;
			// tuples without a resolved declaration add nothing.
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				com.elrevia.velbero.dataflow.flowgraph.ITuple stop, t = block.getFirstTuple();
				block.methGen = new java.util.HashSet();
				do 
				{
					stop = t;
					t = stop.getNext();
					if (stop is CallTuple || stop is NewTuple)
					{
						com.elrevia.velbero.apt.AptDeclaration calledMethod = ((com.elrevia.velbero.@internal.dataflow.tuples.VarArgsTuple) stop).getCalledDeclaration();
						if (calledMethod != null)
						{
							block.methGen.add(calledMethod);
						}
					}
				}
				while (stop != block.getLastTuple());
				// methOut starts as the same set object as methGen; detectAlwaysExecutedCalls
				// replaces it with fresh sets as it iterates.
				block.methOut = block.methGen;
			}
		}
		
		/// <summary>
		/// Forward analysis: a block's methOut becomes the intersection of its predecessors'
		/// methOut plus its own methGen. The intersection over all terminal blocks is the set of
		/// methods called on every path to an exit, and it is stored on the method.
		/// </summary>
		public virtual void  detectAlwaysExecutedCalls()
		{
			const bool NOT_MODIFIED = true;
			computeLocalCalls();
			
			bool changed = true;
			while (changed)
			{
				changed = false;
				for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
				{
					// Perform typical flowset frameworks computation
					IBasicBlock[] predecessors = block.getPredecessors();
					// Blocks without predecessors, the entry among them, keep methOut equal to
					// their local calls.
					if (predecessors == null || predecessors.Length == 0)
						continue;
					
					HashSet newSet = new HashSet(((BasicBlock) predecessors[0]).methOut);
					for (int i = 1; i != predecessors.Length; i++)
					{
						BasicBlock pred = (BasicBlock) predecessors[i];
						// An empty predecessor set stands for unknown, and it empties the whole
						// intersection.
						if (pred.methOut.size() == 0)
							// Empty means TOP set : we
							// are in a unknown part...
							newSet.clear();
						else
						{
							// Intersect the sets
							Iterator iter = newSet.iterator();
							while (iter.hasNext())
							{
								System.Object obj = iter.next();
								if (!pred.methOut.contains(obj))
								{
									iter.remove();
								}
							}
						}
					}
					// Example: predecessors {a,b} and {b,c} with gen {d} give {b,d}; predecessors
					// {a} and {} give {} and then just {d}.
					if (newSet.size() == 0)
						newSet = new HashSet(block.methGen);
					else
					{
						Iterator iter = block.methGen.iterator();
						while (iter.hasNext())
						{
							newSet.add(iter.next());
						}
					}
					// NOT_MODIFIED is true, so this adds true to changed exactly when the new set
					// differs from the old methOut.
					changed |= !(newSet.Equals(block.methOut)) == NOT_MODIFIED;
					block.methOut = newSet;
				}
			}
			
			// This stays null until the first terminal block is seen, and is emptied when a
			// terminal block has an empty set; null is published as an empty array.
			HashSet alwaysCalled = null;
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				// Return tuples and end of methods should both be terminal blocks
				if (((com.elrevia.velbero.dataflow.flowgraph.ITuple) block.getLastTuple() is ReturnTuple) || block.getNext() == null)
				{
					if (alwaysCalled == null)
						alwaysCalled = new HashSet(block.methOut);
					else if (block.methOut.size() == 0)
						//this is not a local return..
						alwaysCalled = new HashSet();
					else
					{
						Iterator iter = alwaysCalled.iterator();
						while (iter.hasNext())
						{
							System.Object obj = iter.next();
							if (!block.methOut.contains(obj))
							{
								iter.remove();
							}
						}
					}
				}
			}
			// Only AptMethodImpl receives the result; with no exit block found, an empty array is
			// stored.
			if (method is AptMethodImpl)
			{
				((AptMethodImpl) method).setAlwaysCalledMethods(alwaysCalled == null?new com.elrevia.velbero.apt.AptMethod[0]:((AptMethod[]) alwaysCalled.toArray(new AptMethod[alwaysCalled.size()])));
			}
		}
		
		/// <summary>
		/// True only when the first tuple is a return with operands and its first operand is a
		/// member variable; later tuples are not examined.
		/// </summary>
		private bool isSimpleGetter()
		{
			if (tuples == null)
				return false;
			if ((tuples is ReturnTuple) && tuples.operands() != null && tuples.operand(0) is MemberVariable)
				return true;
			return false;
		}
		
		/// <summary>
		/// True when every tuple is a label or an assignment to a member variable from a constant
		/// or a parameter; an empty tuple list gives false.
		/// </summary>
		private bool isSimpleSetter()
		{
			if (tuples == null)
				return false;
			for (com.elrevia.velbero.dataflow.flowgraph.ITuple t = tuples; t != null; t = t.getNext())
			{
				if (t is AssignmentTuple)
				{
					AssignmentTuple assign = (AssignmentTuple) t;
					
					if (assign.result() is MemberVariable && (assign.operand(0).isConstant() || (assign.operand(0).isVariable() && ((IVar) assign.operand(0)).getVariableKind() == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.PARAM)))
						continue;
				}
				else if (t is LabelTuple)
					continue;
				
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// True when there are no tuples or the first tuple is a return without operands.
		/// </summary>
		private bool isEmptyMethod()
		{
			if (tuples == null)
				return true;
			if ((tuples is ReturnTuple) && tuples.operands() == null)
				return true;
			return false;
		}
		
		/// <summary>
		/// Forward propagation for one variable. A block's defIn collects, from each predecessor,
		/// its own definitions if it has any, otherwise its defOut. Only blocks without definitions
		/// grow defOut, and the loop ends once no insert reports a change.
		/// </summary>
		private void  propagateReachingDefinitions(Var var)
		{
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				block.initForReachingDefinitionsAnalysis(var);
			}
			
			// Forward propagation
			bool changed;
			do 
			{
				changed = false;
				for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
				{
					// Perform typical flowset frameworks computation
					IBasicBlock[] predecessors = block.getPredecessors();
					block.defIn.clear();
					if (predecessors != null)
					{
						for (int i = 0; i != predecessors.Length; i++)
						{
							BasicBlock pred = (BasicBlock) predecessors[i];
							
							if (pred.defGen.isEmpty())
							
								block.defIn.insert(pred.defOut);
							
							else
								block.defIn.insert(pred.defGen);
						}
					}
					if (block.defGen.isEmpty())
					{
						if (block.defOut.insert(block.defIn))
							changed = true;
					}
					
				}
			}
			while (changed);
		}
		
		/// <summary>
		/// Counts and then collects, in tuple-list order, every tuple whose result is var, so the
		/// array is sized exactly. Each block then adds its information to the webs table, and
		/// extract returns the resulting sets.
		/// </summary>
		private TupleSet[] buildWebs(Var var)
		{
			// We need one structure per assignment tuple of that variable
			int numberOfEntries = 0;
			for (com.elrevia.velbero.dataflow.flowgraph.ITuple t = tuples; t != null; t = t.getNext())
			{
				if (t.result() == var)
					numberOfEntries++;
			}
			ExprTuple[] web_list = new ExprTuple[numberOfEntries];
			int j = 0;
			for (com.elrevia.velbero.dataflow.flowgraph.ITuple t = tuples; t != null; t = t.getNext())
			{
				if (t.result() == var)
					web_list[j++] = (ExprTuple) t;
			}
			TupleWebs table = new TupleWebs(web_list);
			
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				block.gatherWebsInformation(table, var);
			}
			return table.extract();
		}
		
		/// <summary> Perform dead assignment detection.
		/// 
		/// This routine performs data flow analysis to determine
		/// whether an assignment is necessary; if it is possible to show
		/// that an assignment or other instruction is unnecessary, it
		/// is marked as unused, and the code generator will elide it.
		/// </summary>
		public virtual void  doDeadAssignmentDetection()
		{
			// Local detection runs in each block first, before the global sweep combines the
			// per-block sets.
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				block.doLocalDeadAssignmentDetection();
			}
			
			bool changed;
			// Backward liveness: a block's varOut is the union, over its successors, of their
			// varIn and of their varOut minus their varGen; the sweep repeats until no block's
			// varOut changes.
			int n = valueTable.getNumberOfVars();
			do 
			{
				changed = false;
				for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
				{
					java.util.BitSet varSet = new java.util.BitSet(n);
					
					IBasicBlock[] succ = block.getSuccessors();
					if (succ != null)
					{
						for (int i = 0; i < succ.Length; i++)
						{
							BasicBlock sblock = (BasicBlock) succ[i];
							
							varSet.or(sblock.varIn);
							// A successor's varOut can still be null in the first sweep, in which
							// case only its varIn contributes.
							if (sblock.varOut != null)
							{
								// Or then xor removes the successor's own definitions: varOut 1011
								// with varGen 0011 gives 1011, then 1000.
								java.util.BitSet sbitSet = new java.util.BitSet();
								sbitSet.or(sblock.varOut);
								sbitSet.or(sblock.varGen);
								sbitSet.xor(sblock.varGen);
								varSet.or(sbitSet);
							}
						}
					}
					
					if (block.varOut != null)
					{
						if (!varSet.Equals(block.varOut))
						{
							changed = true;
							block.varOut = varSet;
						}
					}
					else
					{
						// A null varOut always counts as a change, so every block gets a set in
						// the first sweep.
						changed = true;
						block.varOut = varSet;
					}
				}
			}
			while (changed);
			
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				for (int i = 0; i < n; i++)
				{
					if (block.varGen.get(i) == true)
					{
						// A definition is kept when the variable is live leaving the block or used
						// within it.
						if ((block.varOut != null && block.varOut.get(i)) || block.usedHere.get(i))
						{
							block.genTuple[i].setAsUsed();
						}
						else if (!(block.genTuple[i] is AssignmentTuple))
						{
							block.genTuple[i].setAsUnused();
						}
					}
				}
			}
		}

		/// <summary>  Perform copy propagation.
		///
		/// This method determines for each assignment tuple what references can
		/// safely replace the target; it passes this information back to the
		/// assignment tuples, who then use it during local propagation.
		/// </summary>
		public virtual void  doCopyPropagation()
		{
			// Each candidate's position in this array is its bit number in the asgIn, asgOut,
			// asgKill and asgGen sets.
			ExprTuple[] assignments = collectCopyCandidates();
			
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				block.initForCopyPropagation(assignments);
			}
			int len = assignments.Length;
			
			// Forward propagation
			bool changed;
			do 
			{
				changed = false;
				// Forward analysis: asgIn is the intersection of the predecessors' asgOut, and
				// asgOut is asgIn minus asgKill plus asgGen. Blocks without predecessors get an
				// empty asgIn.
				for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
				{
					java.util.BitSet newIn = new java.util.BitSet(len);
					
					IBasicBlock[] predecessors = block.getPredecessors();
					if (predecessors != null)
					{
						for (int i = 0; i < predecessors.Length; i++)
						{
							BasicBlock pblock = (BasicBlock) predecessors[i];
							
							// The first predecessor is or-ed into the empty set; and-ing it would
							// leave the set empty.
							if (i == 0)
								newIn.or(pblock.asgOut);
							else
								newIn.and(pblock.asgOut);
						}
					}
					
					// Equal means that we don't need any update...
					if (!newIn.Equals(block.asgIn))

					{
						changed = true;
						block.asgIn = newIn;
						// Example: in 101 with kill 100 and gen 010 gives 101, then 001, then 011.
						block.asgOut = new java.util.BitSet(len);
						block.asgOut.or(newIn);
						block.asgOut.or(block.asgKill);
						block.asgOut.xor(block.asgKill);
						block.asgOut.or(block.asgGen);
					}
				}
			}
			while (changed);
			
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				// Each block then applies the settled sets locally.
				block.doLocalCopyPropagation(assignments);
			}
		}
		
		/// <summary>
		/// Marks every temporary that appears as an operand, or as the result of a tuple other than
		/// its source tuple.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(18)]
	private void  markUsedTemps()
		{
			// All the uses of assignment creating user temp vars
			// are initialized during the construction phase.
			for (com.elrevia.velbero.dataflow.flowgraph.ITuple tuple = tuples; tuple != null; tuple = tuple.getNext())
			{
				com.elrevia.velbero.dataflow.flowgraph.IVal[] operands = tuple.operands();
				if (operands != null)
				{
					for (int i = 0; i < operands.Length; i++)
					{
						com.elrevia.velbero.dataflow.flowgraph.IVal val = operands[i];
						if (val is TempVariable)
						{
							((TempVariable) val).markAsUsed();
						}
					}
				}
				
				com.elrevia.velbero.dataflow.flowgraph.IVar res = tuple.result();
				if (res is TempVariable)
				{
					TempVariable temp = (TempVariable) res;
					if (temp.sourceTuple() != tuple)
					{
						((TempVariable) temp).markAsUsed();
					}
				}
			}
		}
		
		/// <summary> Find all assignment tuples in basic block vector list.</summary>
	[com.ms.vjsharp.cor.JavaFlags(18)]
	private com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple[] collectCopyCandidates()
		{
			// Two passes with the same test, so the array size matches the number of entries
			// filled; order follows the tuple list.
			int size = 0;
			for (com.elrevia.velbero.dataflow.flowgraph.ITuple ptr = tuples; ptr != null; ptr = ptr.getNext())
			{
				if ((ptr is AssignmentTuple) && isCopyCandidate((AssignmentTuple) ptr))
					size++;
			}
			
			ExprTuple[] assignments = new ExprTuple[size];
			int i = 0;
			for (com.elrevia.velbero.dataflow.flowgraph.ITuple ptr = tuples; ptr != null; ptr = ptr.getNext())
			{
				if (ptr is AssignmentTuple)
				{
					AssignmentTuple assign = (AssignmentTuple) ptr;
					if (isCopyCandidate(assign))
					{
						assignments[i] = assign;
						i++;
					}
				}
			}
			return assignments;
		}
		
		/// <summary> Return whether this assignment tuple is a candidate for copy
		/// propagation.  An assignment is a candidate iff its left hand side
		/// and its right hand side are both local or parameter variables.
		/// </summary>
	[com.ms.vjsharp.cor.JavaFlags(18)]
		private bool isCopyCandidate(AssignmentTuple assign)
		{
			int var_kind = ((ExprTuple) assign).result().getVariableKind();
			if (var_kind == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.LOCAL || var_kind == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.PARAM)
			{
				com.elrevia.velbero.dataflow.flowgraph.IVal source = assign.operand(0);
				if (source.getValueKind() == com.elrevia.velbero.dataflow.flowgraph.IVal_Fields.VARIABLE)
				{
					int var_kind2 = ((IVar) source).getVariableKind();
					if (var_kind2 == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.LOCAL || var_kind2 == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.PARAM)
					{
						return true;
					}
				}
			}
			return false;
		}
		
		
		/// <summary>
		/// Chaotic iteration over all blocks until no block's out domains change. Every count
		/// passes (the block count, at most 20) without a fixed point, count becomes count/2+1 and
		/// the next pass joins integral domains with the method's constant values. Iteration is
		/// abandoned and false returned once widening rounds exceed the number of those values plus
		/// five.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(18)]
	private bool computeValueDomains()
		{
			DataFlowGraph dfg = this;
			bool changed;
			bool unchanged = true;
			int count = 0;
			int falseCount = 0;
			int totalLoops = 0;
			long[] propagatableValues = null;
			
			if (m_domainTable == null)
				m_domainTable = new AptValueDomain[valueTable.getNumberOfVars()];
			
			// compute number of blocks
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				count++;
			}
			// Example: 30 blocks give count 20, then 11, 6, 4, 3 and 2, where 2/2+1 stays 2.
			if (count > 20)
			{
				count = 20;
			}
			
			// Reset Domain Values; Memory allocation can make this step expensive for
			// large graphs but safer when blocks are rearranged for implicit finally clauses/partial inlining.
			dfg.resetValueDomains();
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				block.setAsReachable1();
			}
			
			// Chaotic iteration until fix point
			// check if we are in infinite loop
			do 
			{
				long[] initalValues = null;
				changed = false;
				if (falseCount == count)
				{
					falseCount = 0;
					count = (count / 2) + 1;
					totalLoops++;
					// kludge : we detect infinite
					// loop we give up ...
					if (propagatableValues != null && totalLoops > propagatableValues.Length + 5)
					{
						unchanged = false;
						break;
					}
					// we have to consider switch value
					if (propagatableValues == null)
						propagatableValues = collectConstantValues();
					initalValues = propagatableValues;
				}
				else
				{
					// Ordinary passes join predecessors without the constant thresholds.
					initalValues = null;
				}
				
				for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
				{
					//
					// In--node = Meet(Out--pred)
					//
					dfg.computeBlockIn(block, initalValues);
					changed |= dfg.computeBlockOut(block);
				}
				falseCount++;
				if (basicBlocks != null)
				{
					// After each pass all blocks are set unreachable and only the entry is set
					// reachable again.
					for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
					{
						block.setAsUnreachable();
					}
					basicBlocks.setAsReachable();
				}
			}
			while (changed);
			
			// Only blocks still reachable at the fixed point record their final value domain.
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				if (block.isReachable())
					block.setValueDomain();
			}
			
			return unchanged;
		}
		
		/// <summary> Insert value in increasing order in the array.</summary>
		private long[] insertSorted(long[] values, long _value)
		{
			// Expects values in ascending order. Example: {0,127} with 50 stops at index 1 and
			// gives {0,50,127}; 127 returns the same array; 200 is appended at the end.
			int i = 0;
			for (; i < values.Length; i++)
			{
				if (values[i] == _value)
					return values;
				// Optimization : we keep increasing order
				if (values[i] > _value)
					break;
			}
			long[] nvalues = new long[values.Length + 1];
			int j = 0;
			for (; j < i; j++)
			{
				nvalues[j] = values[j];
			}
			nvalues[j] = _value;
			for (; j < values.Length; j++)
			{
				nvalues[j + 1] = values[j];
			}
			return nvalues;
		}

		/// <summary> Returns a list of values which are defined as constant within the method.</summary>
		private long[] collectConstantValues()
		{
			DataFlowGraph dfg = this;
			// Starts from ten fixed values in ascending order and adds the low value of every
			// integral-domain operand in the tuple list; duplicates are dropped.
			long[] values = new long[]{long.MinValue, - 2147483648L, - 32768, - 128, 0, 127, 32767, 65535, 0x7fffffff, long.MaxValue};
			for (com.elrevia.velbero.dataflow.flowgraph.ITuple tuple = tuples; tuple != null; tuple = tuple.getNext())
			{
				com.elrevia.velbero.dataflow.flowgraph.IVal[] operands = tuple.operands();
				if (operands != null)
				{
					for (int i = 0; i < operands.Length; i++)
					{
						if (operands[i] is AptIntegralDomain)
						{
							long lowValue = ((AptIntegralDomain) operands[i]).getLowValue();
							values = dfg.insertSorted(values, lowValue);
						}
					}
				}
			}
			return values;
		}
		
		/// <summary> Detect forever loop; this algorithm is used to detect
		/// loops that are guaranteed to never terminate.
		/// </summary>
		public virtual void  detectForeverLoops()
		{
			// Tuples are enumerated before each loop runs its own check.
			enumerateTuples();
			
			if (loops != null)
			{
				for (int i = 0; i < loops.Length; i++)
				{
					loops[i].check();
				}
			}
		}
		
		/// <summary> Default constructor.
		/// </summary>
		public DataFlowGraph(com.elrevia.velbero.apt.AptMethod method):base(method)
		{
			// Captured once, after the base constructor has run.
			specialVars = valueTable.numberOfSpecialVars();
		}
		
		/// <summary>
		/// Gives each block fresh in and out arrays indexed by variable index. Member variables and
		/// those at positions below specialVars start with their default domain in every block;
		/// parameters and class variables get it only in the entry block. Every other entry, and
		/// every out value, starts empty.
		/// </summary>
		private void  resetValueDomains()
		{
			int n = valueTable.getNumberOfVars();
			Var[] vars = valueTable.getVariables();
			for (BasicBlock block = basicBlocks; block != null; block = (BasicBlock) block.getNextBlock())
			{
				block.@in = new AptValueDomain[n];
				block.@out = new AptValueDomain[n];
				for (int i = 0; i < n; i++)
				{
					int index = vars[i].getVarIndex();
					int kind = vars[i].getVariableKind();
					if (kind == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.MEMBER || ((kind == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.PARAM || kind == com.elrevia.velbero.dataflow.flowgraph.IVar_Fields.CLASS) && block == basicBlocks) || i < specialVars)
					{
						block.@in[index] = vars[i].defaultDomain();
						block.@out[index] = vars[i].emptyDomain();
					}
					else
					{
						block.@out[index] = block.@in[index] = vars[i].emptyDomain();
					}
				}
			}
		}
		
		/// <summary>
		/// Joins each predecessor's specialOut for this block, variable by variable, starting from
		/// the first predecessor. Blocks without predecessors keep their current in values.
		/// </summary>
		private void  computeBlockIn(BasicBlock block, long[] initialValues)
		{
			IBasicBlock[] predecessors = block.getPredecessors();
			if (predecessors != null)
			{
				BasicBlock first = (BasicBlock) predecessors[0];
				AptValueDomain[] firstOut = first.@out;
				for (int v = 0; v < firstOut.Length; v++)
				{
					AptValueDomain old = block.@in[v];
					block.@in[v] = first.specialOut((IBasicBlock) block, v);
					for (int i = 1; i < predecessors.Length; i++)
					{
						BasicBlock pred = (BasicBlock) predecessors[i];
						block.@in[v] = block.@in[v].join(pred.specialOut((IBasicBlock) block, v));
					}
					// During widening passes an integral domain is combined with its previous
					// value and the constant thresholds instead of being replaced outright.
					if (initialValues != null && old is IntegralDomain && block.@in[v] is IntegralDomain)
					{
						IntegralDomain oldDomain = (IntegralDomain) old;
						IntegralDomain newDomain = (IntegralDomain) block.@in[v];
						block.@in[v] = oldDomain.joinValues((AptIntegralDomain) newDomain, initialValues);
					}
				}
			}
		}
		
		/// <summary>
		/// Prints only the heading while gWebs is null; otherwise prints each variable index
		/// followed by its webs.
		/// </summary>
		public virtual void  printWebs(java.io.PrintStream out_Renamed)
		{
			out_Renamed.println("Webs :");
			if (gWebs != null)
			{
				for (int i = 0; i < gWebs.Length; i++)
				{
					out_Renamed.println(new System.Text.StringBuilder().Append("Var :").Append(i).ToString());
					for (int j = 0; j < gWebs[i].Length; j++)
						gWebs[i][j].print(out_Renamed);
				}
			}
		}
		
		public override void  print(java.io.PrintStream out_Renamed)
		{
			// The value table is printed before the graph itself.
			valueTable.print(out_Renamed);
			base.print(out_Renamed);
		}
		
		public virtual TupleSet[][] getWebs()
		{
			// Returns the stored array itself, not a copy.
			return gWebs;
		}
	}
}
