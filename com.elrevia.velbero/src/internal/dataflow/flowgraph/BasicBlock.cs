/*
 * Holds one basic block of a method's control-flow graph: a run of tuples from firstTuple to
 * lastTuple linked by getNext, its edges to other blocks, a reachability flag, and the per-block
 * sets that each data-flow pass fills. Edges are built in three passes over every block, in this
 * order: addSuccessors, then createPredeccessors, then addToPredeccessors, with the nested Info
 * object carrying marks and counts between them. Each local pass (copy propagation, uninitialized
 * and dead-assignment detection, reaching definitions, def-use webs) walks the tuples in order and
 * leaves its sets on public fields. cleanup drops all analysis data once the passes are done.
 */
using System;
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	#region Using directives
	
	using com.elrevia.velbero.apt;
	using com.elrevia.velbero.dataflow.flowgraph;
	using com.elrevia.velbero.dataflow.values;
	using com.elrevia.velbero.@internal.apt;
	using com.elrevia.velbero.@internal.dataflow.tuples;
	using com.elrevia.velbero.@internal.dataflow.values;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	
	#endregion
	
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/IBasicBlock;")]
	public class BasicBlock : com.elrevia.velbero.dataflow.flowgraph.IBasicBlock
	{
		/// <summary>
		/// Set by setAsReachable or setAsReachable1 and cleared by setAsUnreachable; setAsReachable
		/// also uses it as its recursion guard.
		/// </summary>
		private bool reachable;
		/// <summary>
		/// Records that this block's statements already had bit 1 set by markStatementsAsReachable;
		/// setAsUnreachable never clears it, so that marking runs at most once per block.
		/// </summary>
		private bool marked;
		/// <summary>
		/// Links blocks in creation order; insertAfter splices into this chain, and getNext and
		/// getNextBlock both read it.
		/// </summary>
		private BasicBlock next;
		private com.elrevia.velbero.@internal.dataflow.tuples.Tuple firstTuple;
		private com.elrevia.velbero.@internal.dataflow.tuples.Tuple lastTuple;
		private com.elrevia.velbero.dataflow.flowgraph.IBasicBlock[] successors;
		private com.elrevia.velbero.dataflow.flowgraph.IBasicBlock[] predecessors;
		private ControlFlowGraph cfg;
		/// <summary>
		/// Assigned once in the constructor as the previous block's id plus one, so a chain built
		/// front to back numbers 0, 1, 2 and so on.
		/// </summary>
		private int blockId;
		
		public virtual com.elrevia.velbero.dataflow.flowgraph.IBasicBlock[] getSuccessors()
		{
			return successors;
		}
		
		public virtual com.elrevia.velbero.dataflow.flowgraph.IBasicBlock[] getPredecessors()
		{
			return predecessors;
		}
		
		public virtual com.elrevia.velbero.dataflow.flowgraph.ITuple getFirstTuple()
		{
			return firstTuple;
		}
		
		public virtual com.elrevia.velbero.dataflow.flowgraph.ITuple getLastTuple()
		{
			return lastTuple;
		}
		
		// data flow analysis and constraints
		[JavaFlags(0)]
		public com.elrevia.velbero.dataflow.values.AptValueDomain[] @in;
		public com.elrevia.velbero.dataflow.values.AptValueDomain[] @out;
		
		[JavaFlags(0)]
		public java.util.BitSet varIn; // live variable in set
		[JavaFlags(0)]
		public java.util.BitSet varOut; // live variable out set
		[JavaFlags(0)]
		public java.util.BitSet varGen; // live variable gen set
		[JavaFlags(0)]
		public java.util.BitSet usedHere; // "use" in LVA
		[JavaFlags(0)]
		public com.elrevia.velbero.@internal.dataflow.tuples.Tuple[] genTuple; // "def" in LVA
		[JavaFlags(0)]
		public java.util.BitSet asgIn; // copy propagation in set
		[JavaFlags(0)]
		public java.util.BitSet asgOut; // copy propagation out set
		[JavaFlags(0)]
		public java.util.BitSet asgGen; // copy propagation gen set
		[JavaFlags(0)]
		public java.util.BitSet asgKill; // copy propagation kill set
		[JavaFlags(0)]
		public java.util.BitSet vdefIn;
		[JavaFlags(0)]
		public java.util.BitSet vdefGen;
		[JavaFlags(0)]
		public java.util.BitSet vdefUse;
		[JavaFlags(0)]
		public TupleSet defIn;
		[JavaFlags(0)]
		public TupleSet defOut;
		[JavaFlags(0)]
		public TupleSet defGen;
		// optimization methods
		[JavaFlags(0)]
		public java.util.HashSet methGen;
		[JavaFlags(0)]
		public java.util.HashSet methOut;
		[JavaFlags(0)]
		public bool visited;
		
		/// <summary>
		/// Maps a (successor block, variable index) pair to the value that holds on that edge;
		/// computeSpecialOut refills it and specialOut reads it.
		/// </summary>
		private ConstraintTable constraints;
		
		// scratch
		[JavaFlags(0)]
		public int id;
		/// <summary>
		/// Scratch state for edge building; cleanup sets it to null, so successor and predecessor
		/// building must run before cleanup.
		/// </summary>
		private BasicBlock.Info info;
		
		/// <summary>
		/// The first tuple alone forms the block until appendTuple extends it; when a previous
		/// block is given, this block is spliced right after it in the chain.
		/// </summary>
		[JavaFlags(0)]
		public BasicBlock(com.elrevia.velbero.@internal.dataflow.tuples.Tuple firstTupleValue, BasicBlock prevBlock, ControlFlowGraph cfgVal)
		{
			if (prevBlock == null)
			{
				next = null;
				blockId = 0;
			}
			else
			{
				insertAfter(prevBlock);
				blockId = prevBlock.getBlockId() + 1;
			}
			firstTuple = firstTupleValue;
			lastTuple = firstTuple;
			// Gives the tuple a back-reference, which countAsSuccessor and addSuccessor later read
			// through basicBlock() to find a target's block.
			firstTuple.setBasicBlock(this);
			constraints = new ConstraintTable();
			reachable = false;
			cfg = cfgVal;
			defIn = new TupleSet();
			defOut = new TupleSet();
			defGen = new TupleSet();
			info = new BasicBlock.Info();
		}
		
		/// <summary>
		/// Extends the block by the single tuple after the current last one; it relies on getNext
		/// being non-null at that point.
		/// </summary>
		public virtual void  appendTuple()
		{
			lastTuple = (com.elrevia.velbero.@internal.dataflow.tuples.Tuple) lastTuple.getNext();
			lastTuple.setBasicBlock(this);
		}
		
		/// <summary>
		/// Keeps the graph structure (tuples, successors, predecessors, chain), but after this call
		/// printBrief, specialOut and the edge-building methods would meet null fields.
		/// </summary>
		[JavaFlags(0)]
		public virtual void  cleanup()
		{
			@in = @out = null;
			constraints = null;
			this.varIn = this.varOut = this.varGen = this.usedHere = null;
			genTuple = null;
			this.asgIn = this.asgOut = this.asgGen = this.asgKill = null;
			this.vdefIn = this.vdefGen = this.vdefUse = null;
			this.defIn = this.defOut = this.defGen = null;
			info = null;
		}
		
		/// <summary>
		/// Builds a duplicate-free successor array from the branch targets plus an optional extra
		/// tuple. Example: targets [A, A, B] and t in B give total 2 and successors [A, B], and A
		/// and B each gain one predecessor.
		/// </summary>
		[JavaFlags(16)]
		public void  addSuccessors(com.elrevia.velbero.dataflow.flowgraph.ITuple[] targets, com.elrevia.velbero.dataflow.flowgraph.ITuple t)
		{
			int total = 0;
			int i;
			if (targets != null)
			{
				for (i = 0; i < targets.Length; i++)
				{
					total += countAsSuccessor(targets[i]);
				}
			}
			if (t != null)
			{
				total += countAsSuccessor(t);
			}
			// With no target blocks the successors field is left unchanged, null for a fresh
			// block.
			if (total == 0)
			{
				return ;
			}
			this.successors = new com.elrevia.velbero.dataflow.flowgraph.IBasicBlock[total];
			int newIdx = 0;
			if (targets != null)
			{
				for (i = 0; i < targets.Length; i++)
				{
					newIdx = addSuccessor(targets[i], newIdx);
				}
			}
			if (t != null)
			{
				addSuccessor(t, newIdx);
			}
		}
		
		/// <summary>
		/// Counts a target's block only the first time it is seen from this block, by storing this
		/// block as the target's mark; null tuples and tuples without a block count 0.
		/// </summary>
		[JavaFlags(18)]
		private int countAsSuccessor(com.elrevia.velbero.dataflow.flowgraph.ITuple t)
		{
			if (t == null)
			{
				return 0;
			}
			BasicBlock targetBB = (BasicBlock) t.basicBlock();
			// Because the mark is the source block rather than a flag, marks left by other blocks
			// never block the count here.
			if (targetBB != null && targetBB.info.blockMark != this)
			{
				targetBB.info.blockMark = this;
				return 1;
			}
			return 0;
		}
		
		/// <summary>
		/// Second pass: only a target still marked by this block is stored. Clearing the mark makes
		/// later duplicates fall through, so the entries and the count from countAsSuccessor match
		/// exactly.
		/// </summary>
		[JavaFlags(18)]
		private int addSuccessor(com.elrevia.velbero.dataflow.flowgraph.ITuple t, int idx)
		{
			if (t != null)
			{
				BasicBlock targetBB = (BasicBlock) t.basicBlock();
				if (targetBB != null && targetBB.info.blockMark == this)
				{
					targetBB.info.blockMark = null;
					// predCount here counts incoming edges; createPredeccessors later turns it
					// into an array size.
					targetBB.info.predCount = targetBB.info.predCount + 1;
					successors[idx] = targetBB;
					return idx + 1;
				}
			}
			return idx;
		}
		
		/// <summary>
		/// Must run on every block after all addSuccessors calls and before any addToPredeccessors
		/// call. It allocates the array at the counted size and resets predCount so that it can act
		/// as a write cursor.
		/// </summary>
		[JavaFlags(16)]
		public void  createPredeccessors()
		{
			if (info.predCount != 0)
			{
				this.predecessors = new com.elrevia.velbero.dataflow.flowgraph.IBasicBlock[info.predCount];
				info.predCount = 0;
			}
		}
		
		[JavaFlags(16)]
		public void  addToPredeccessors()
		{
			if (successors != null)
			{
				for (int i = 0; i < successors.Length; i++)
				{
					BasicBlock succ = (BasicBlock) successors[i];
					// predCount advances as the fill cursor and ends equal to the array length, so
					// every slot is filled once all blocks have run this.
					succ.predecessors[succ.info.predCount++] = this;
				}
			}
		}
		
		public virtual com.elrevia.velbero.dataflow.flowgraph.IBasicBlock getNext()
		{
			return next;
		}
		
		[JavaFlags(16)]
		public BasicBlock getNextBlock()
		{
			return next;
		}
		
		/// <summary>
		/// Changes only the chain links; blockId is left as it was.
		/// </summary>
		public virtual void  insertAfter(com.elrevia.velbero.dataflow.flowgraph.IBasicBlock prevBlock)
		{
			BasicBlock prev = (BasicBlock) prevBlock;
			next = prev.getNextBlock();
			prev.next = this;
		}
		
		/// <summary>
		/// Writes a debug dump of ids, edges, value domains, constraints and analysis sets; it
		/// needs constraints and the def sets to be non-null, so it must not run after cleanup.
		/// </summary>
		public virtual System.String printBrief()
		{
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			buf.Append("Block #" + blockId + " next =" + ((next != null)?next.getBlockId():- 1) + " is reachable = " + (isReachable() ? "true" : "false") + "\n");
			buf.Append("  First tuple: " + ((firstTuple != null)?firstTuple.getTupleId() + " " + firstTuple.printBrief():"-1") + " Last tuple: " + ((lastTuple != null)?System.Convert.ToString(lastTuple.getTupleId()):"-1") + " " + lastTuple.printBrief() + "\n");
			buf.Append("  Successors:");
			if (successors == null)
			{
                buf.Append("<EMPTY>\n");
			}
			else
			{
				for (int i = 0; i < successors.Length; i++)
				{
					if (i != 0)
                    {
                        buf.Append(",");
                    }
					if (successors[i] == null)
                    {
                        buf.Append("<EMPTY>");
                    }
					else
					{
						buf.Append(" " + ((BasicBlock) successors[i]).getBlockId());
					}
				}
                buf.Append("\n");
			}
			buf.Append("  Predecessors:");
			if (predecessors == null)
			{
                buf.Append("<EMPTY>\n");
			}
			else
			{
				for (int i = 0; i < predecessors.Length; i++)
				{
					if (i != 0)
                    {
                        buf.Append(",");
                    }
					if (predecessors[i] == null)
                    {
                        buf.Append("<EMPTY>");
                    }
					else
					{
						buf.Append(" " + ((BasicBlock) predecessors[i]).getBlockId());
					}
				}
                buf.Append("\n");
			}
			// @out is read whenever @in is non-null, so both arrays are expected to be allocated
			// together.
			if (this.@in != null)
			{
                buf.Append("IN:\n");
				com.elrevia.velbero.apt.AptObject language = firstTuple.getAptObject();
				for (int i = 0; i < this.@in.Length; i++)
				{
                    buf.Append(". [" + i + "]   = ");
					if (this.@in[i] == null)
					{
                        buf.Append("null\n");
					}
					else
					{
                        buf.Append(this.@in[i].printBrief(language.getLanguage()));
                        buf.Append("\n");
					}
				}
                buf.Append("OUT:\n");
				for (int i = 0; i < this.@out.Length; i++)
				{
                    buf.Append(". [" + i + "]   = ");
					if (this.@out[i] == null)
					{
                        buf.Append("null\n");
					}
					else
					{
                        buf.Append(this.@out[i].printBrief(language.getLanguage()));
                        buf.Append("\n");
					}
				}
			}
			
			buf.Append((System.String) constraints.printBrief());
            buf.Append("Var in:" + varIn + "\n");
            buf.Append("Var out:" + varOut + "\n");
            buf.Append("Var gen:" + varGen + "\n");
            buf.Append("Used here:" + usedHere + "\n");
			if (genTuple != null)
			{
				for (int i = 0; i < genTuple.Length; i++)
				{
					if (genTuple[i] != null)
					{
                        buf.Append(" " + i + " -- " + genTuple[i].getTupleId() + "\n");
					}
				}
			}
			else
			{
                buf.Append("{Empty}\n");
			}
            buf.Append("def in:");
            buf.Append((System.String) defIn.printBrief());
            buf.Append("def out:");
            buf.Append((System.String) defOut.printBrief());
            buf.Append("def gen:");
            buf.Append((System.String) defGen.printBrief());
			return buf.ToString();
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain getCurrentValue(com.elrevia.velbero.dataflow.flowgraph.IVar var)
		{
			return @out[((Var) var).getVarIndex()];
		}
		
		public virtual void  setCurrentValue(com.elrevia.velbero.dataflow.flowgraph.IVar var, com.elrevia.velbero.dataflow.values.AptValueDomain val)
		{
			Var temp = (Var) var;
			if (temp.getVariableKind() == 6)
			{
				// don't try to get keep track of elements of an array as we don't know if its a const or a
				// variable.  simulating the new(x) per array as done, we really only know what the array is
				// currently bound to, specifically we don't know if it is a constant array because of a
				// dependency which is something that we should try to do in the future.
				return ;
			}
			int varIndex = temp.getVarIndex();
			@out[varIndex] = val;
		}
		
		// After we see a call site (from buildFlowGraph), we know we may  have made a change to
		// any member fields.  Therefore, we have to set the value domain of the output variable empty.
		// This is more "correct" than what is done in buildFlowGraph.
		public virtual void  updateValuesForCall()
		{
			// Only entries of kind 7 are handled, and each is treated as a MemberVariable.
			Var[] variables = ((ValueTable) cfg.getValueTable()).getVariables();
			for (int i = 0; i < variables.Length; i++)
			{
				if (variables[i].getVariableKind() == 7)
				{
					MemberVariable mv = (MemberVariable) variables[i];
					// Member variables that are const keep their current value across the call.
					if (!mv.var.isConst())
					{
						com.elrevia.velbero.dataflow.values.AptValueDomain newValueDomain = @out[mv.getVarIndex()];
						// for reference types we don't make it entirely empty but
						// instead we add a bit to indicate that the reference has been changed.
						if (newValueDomain is ObjectDomain && !newValueDomain.isConstant())
						{
							ObjectDomain objectDomain = (ObjectDomain) newValueDomain;
							// For a non-constant object domain the mask is ORed with 10 and the
							// domain is rebuilt with the same compile-time type, keeping the array
							// length domain for arrays and the inner value domain for nullable
							// domains.
							int mask = objectDomain.getMask();
							mask |= 10;
							newValueDomain = (newValueDomain is ArrayDomain)?ObjectDomain.build(mask, objectDomain.getCompileTimeType(), objectDomain.frontEndType(), ((ArrayDomain) objectDomain).arrayLengthDomain()):(newValueDomain is NullableDomain)?ObjectDomain.build(mask, objectDomain.getCompileTimeType(), ((NullableDomain) objectDomain).getValueDomain()):ObjectDomain.build(mask, objectDomain.getCompileTimeType(), objectDomain.frontEndType());
						}
						else
						{
							// if we don't know the value before the call, set the value as "empty" since
							// we know it does not hold now because of the side effect.
							newValueDomain = mv.defaultDomain();
						}
						// Any other value, including a constant object domain, is replaced by the
						// variable's default domain.
						@out[mv.getVarIndex()] = newValueDomain;
					}
				}
			}
		}
		
		public virtual com.elrevia.velbero.dataflow.flowgraph.IControlFlowGraph getCFG()
		{
			return cfg;
		}
		
		[JavaFlags(0)]
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain specialOut(com.elrevia.velbero.dataflow.flowgraph.IBasicBlock block, int variableIndex)
		{
			BasicBlock thisBlock = this;
			// Here, before we return the special out value for a particular successors block,
			// we check whether the those successors are valid successors.  We use this
			// check when we build on the order of n-cubed constraint tables and don't want them
			// all to be valid.
			if (!thisBlock.successorIsReachable(block))
			{
				// we return an empty out, because it means that afret this if there isn't any more
				// constraints.  We don't mean to return an empty special out although it might be the same
				// depending on the if statement.
				return cfg.valueTable.getVariables()[variableIndex].emptyDomain();
			}
			
			// A null result means no constraint on this edge for the variable, so the block's
			// general out value applies.
			com.elrevia.velbero.dataflow.values.AptValueDomain specialOut = constraints.find(block, variableIndex);
			if (specialOut != null)
			{
				return specialOut;
			}
			
			return @out[variableIndex];
		}
		
		/// <summary>
		/// Decides edge feasibility only from an if tuple that ends the block; any other last
		/// tuple, or an if with no operand values, makes every successor count as reachable.
		/// </summary>
		private bool successorIsReachable(com.elrevia.velbero.dataflow.flowgraph.IBasicBlock block)
		{
			if (lastTuple is IfTuple)
			{
				IfTuple t = (IfTuple) lastTuple;
				com.elrevia.velbero.dataflow.values.AptValueDomain[] operandValues = t.operandValues();
				if (operandValues == null)
				{
					return true; // we don't know
				}
				// we have an if statement with the condition known. we can determine which branch to go
				
				// we already know what to do with the if statement as in we already broke constraints with the if
				// statement.  now we just use the constraintTable of a single block as the other thing that
				// holds because on this block.  We need to pull apart the constraint tables because we can
				// have a reachable sucessor that is an empty path.
				if (t.operandValue(0) is BooleanConstant)
				{
					// With a constant condition only one target's block is feasible. Example: with
					// a false condition and targets [L1, L2], only the block holding L2 returns
					// true.
					BooleanConstant bc = (BooleanConstant) t.operandValue(0);
					if (bc.getValue())
					{
						return t.targets()[0].basicBlock() == block;
					}
					else
					{
						return t.targets()[1].basicBlock() == block;
					}
				}
				else
				{
					// A non-constant but empty condition value marks every successor as not
					// reachable.
					if (((Tuple) t).operandValue(0).isEmpty())
					{
						// since it is empty, we don't want to consider the algorithm for
						// any future analysis!
						return false;
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// Must run before specialOut, since otherwise the table holds constraints from an earlier
		/// computation; clearing first also leaves the table empty when the last tuple adds
		/// nothing.
		/// </summary>
		[JavaFlags(0)]
		public virtual void  computeSpecialOut()
		{
			constraints.clear();
			// we compute special out constraints based on the tuple
			// that ends the block.
			// NOTE, this might be empty.
			lastTuple.computeConstraints(constraints);
		}
		
		[JavaFlags(0)]
		public virtual int getBlockId()
		{
			return blockId;
		}
		
		/// <summary>
		/// reachable is set before markReachableBlocks is called on the last tuple, so if that call
		/// comes back to this block the guard stops a second entry.
		/// </summary>
		public virtual void  setAsReachable()
		{
			if (!reachable)
			{
				reachable = true;
				if (!marked)
				{
					marked = true;
					markStatementsAsReachable();
				}
				lastTuple.markReachableBlocks();
			}
		}

        /// <summary>
        /// Sets only the flag; unlike setAsReachable it marks no statements and makes no call on
        /// the last tuple.
        /// </summary>
        public virtual void setAsReachable1()
        {
            reachable = true;
        }
		
		/// <summary>
		/// Visits every tuple from first to last inclusive. For each one with an AST object it sets
		/// bit 1 on that object and each ancestor, stopping below the method object or at the root.
		/// </summary>
		[JavaFlags(0)]
		public virtual void  markStatementsAsReachable()
		{
			com.elrevia.velbero.dataflow.flowgraph.ITuple t = firstTuple;
			do 
			{
				com.elrevia.velbero.@internal.apt.AptObjectImpl a = (com.elrevia.velbero.@internal.apt.AptObjectImpl) t.getAptObject();
				if (a != null)
				{
					// climb up the tree and mark each of its parents all the way up the method.
					com.elrevia.velbero.apt.AptMethod method = cfg.method;
					do 
					{
						a.setBits(1);
						a = (com.elrevia.velbero.@internal.apt.AptObjectImpl) a.getParent();
					}
					while (a != null && a != method);
				}
				if (t == lastTuple)
				{
					break;
				}
				t = t.getNext();
			}
			while (true);
		}
		
		/// <summary>
		/// Mirror of markStatementsAsReachable that clears bit 1 on the same objects and ancestors;
		/// it does not touch the reachable or marked flags.
		/// </summary>
		[JavaFlags(0)]
		public virtual void  markStatementsAsUnreachable()
		{
			com.elrevia.velbero.dataflow.flowgraph.ITuple t = firstTuple;
			do 
			{
				com.elrevia.velbero.@internal.apt.AptObjectImpl a = (com.elrevia.velbero.@internal.apt.AptObjectImpl) t.getAptObject();
				if (a != null)
				{
					// climb up the tree and mark each of its parents all the way up the method.
					com.elrevia.velbero.apt.AptMethod method = cfg.method;
					do 
					{
						a.clearBits(1);
						a = (com.elrevia.velbero.@internal.apt.AptObjectImpl) a.getParent();
					}
					while (a != null && a != method);
				}
				if (t == lastTuple)
				{
					break;
				}
				t = t.getNext();
			}
			while (true);
		}
		
		/// <summary>
		/// Clears only the flag; the statement bits and the marked flag stay as they were.
		/// </summary>
		[JavaFlags(0)]
		public virtual void  setAsUnreachable()
		{
			reachable = false;
		}
		
		public virtual bool isReachable()
		{
			return reachable;
		}
		
		/// <summary>
		/// Copies each tuple's result value onto its expression object when the value is non-null;
		/// when several tuples share one expression, the last tuple in the block wins.
		/// </summary>
		[JavaFlags(0)]
		public virtual void  setValueDomain()
		{
			com.elrevia.velbero.dataflow.flowgraph.ITuple t = firstTuple;
			do 
			{
				com.elrevia.velbero.@internal.apt.AptObjectImpl a = (com.elrevia.velbero.@internal.apt.AptObjectImpl) t.getAptObject();
				if (a is AptExpressionImpl)
				{
					AptExpressionImpl e = (AptExpressionImpl) a;
					com.elrevia.velbero.dataflow.values.AptValueDomain domain = t.resultValue();
					if (domain != null)
					{
						e.setValueDomain(domain);
					}
				}
				if (t == lastTuple)
				{
					break;
				}
				t = t.getNext();
			}
			while (true);
		}
		
		/// <summary>
		/// Each bit position stands for the copy at that index in copyingTuples. Gen holds copies
		/// still valid at block end, kill holds copies whose target or source is overwritten here,
		/// and out starts equal to gen while in starts empty.
		/// </summary>
		[JavaFlags(0)]
		public virtual void  initForCopyPropagation(com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple[] copyingTuples)
		{
			int tupleCount = copyingTuples.Length;
			asgIn = new java.util.BitSet(tupleCount);
			asgOut = new java.util.BitSet(tupleCount);
			asgGen = new java.util.BitSet(tupleCount);
			asgKill = new java.util.BitSet(tupleCount);
			
			
			com.elrevia.velbero.dataflow.flowgraph.ITuple prev = null;
			com.elrevia.velbero.dataflow.flowgraph.ITuple curr = firstTuple;
			// Stopping once prev equals lastTuple processes the first through last tuples
			// inclusive; the same loop shape is used in the passes below.
			while (prev != lastTuple)
			{
				
				if (curr is ExprTuple)
				{
					com.elrevia.velbero.dataflow.flowgraph.IVar var = curr.result();
					// Only results of variable kinds 2 and 3 affect the sets; other definitions
					// are ignored.
					if (var.getVariableKind() == 2 || var.getVariableKind() == 3)
					{
						for (int tNo = 0; tNo < tupleCount; tNo++)
						{
							ExprTuple copyingTuple = copyingTuples[tNo];
							if (copyingTuple == curr)
							{
								asgGen.set(tNo);
							}
							else if (copyingTuple.result() == var || ((Tuple) copyingTuple).operand(0) == var)
							{
								// Example: with copies c0 a=b and c1 c=a, the tuple a=b gens bit 0
								// and kills bit 1; a later a=x clears gen 0 and kills 0, ending
								// with gen {} and kill {0, 1}.
								asgGen.clear(tNo);
								asgKill.set(tNo);
							}
						}
					}
				}


				prev = curr;
				curr = curr.getNext();
				
			}
			
			asgOut.or(asgGen);
		}
		
		/// <summary>
		/// Re-walks the block after the global solution has set asgIn. gen and kill are rebuilt
		/// tuple by tuple, so when a tuple's operands are examined they reflect the tuples up to
		/// and including it.
		/// </summary>
		[JavaFlags(0)]
		public virtual void  doLocalCopyPropagation(com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple[] copyingTuples)
		{
			BasicBlock thisBlock = this;
			int tupleCount = copyingTuples.Length;
			com.elrevia.velbero.dataflow.flowgraph.ITuple prev = null;
			com.elrevia.velbero.dataflow.flowgraph.ITuple curr = firstTuple;
			asgGen = new java.util.BitSet(tupleCount);
			asgKill = new java.util.BitSet(tupleCount);
			while (prev != lastTuple)
			{
				
				if (curr is ExprTuple)
				{
					com.elrevia.velbero.dataflow.flowgraph.IVar var = curr.result();
					if (var.getVariableKind() == 2 || var.getVariableKind() == 3)
					{
						for (int tNo = 0; tNo < tupleCount; tNo++)
						{
							ExprTuple copyingTuple = copyingTuples[tNo];
							if (copyingTuple == curr)
							{
								// Unlike initForCopyPropagation, regenerating a copy also clears
								// its kill bit, so a copy is valid again after its own
								// reassignment.
								asgGen.set(tNo);
								asgKill.clear(tNo);
							}
							else if (copyingTuple.result() == var || ((Tuple) copyingTuple).operand(0) == var)
							{
								asgGen.clear(tNo);
								asgKill.set(tNo);
							}
						}
					}
				}
				
				// The gen and kill update for this tuple happens before its operands are scanned.
				com.elrevia.velbero.dataflow.flowgraph.IVal[] operands = curr.operands();
				if (operands != null)
				{
					for (int i = 0; i < operands.Length; i++)
					{
						if (operands[i] is com.elrevia.velbero.dataflow.flowgraph.IVar)
						{
							thisBlock.addCopyClosure(i, (com.elrevia.velbero.dataflow.flowgraph.IVar) operands[i], (com.elrevia.velbero.@internal.dataflow.tuples.Tuple) curr, copyingTuples);
						}
					}
				}
				
				prev = curr;
				curr = curr.getNext();
			}
		}
		
		/// <summary>
		/// For an operand variable, finds copies into it that are available (generated earlier in
		/// the block or arriving in asgIn) and not killed so far, and records each copy's source as
		/// a symbolic value for that operand. Example: with b=c and a=b both available, a use of a
		/// records b and then c.
		/// </summary>
		[JavaFlags(18)]
		private void  addCopyClosure(int opNo, com.elrevia.velbero.dataflow.flowgraph.IVar v, com.elrevia.velbero.@internal.dataflow.tuples.Tuple currTuple, com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple[] copyingTuples)
		{
			BasicBlock thisBlock = this;
			for (int tNo = 0; tNo < copyingTuples.Length; tNo++)
			{
				if (copyingTuples[tNo].result() == v)
				{
					// A copy that arrives in asgIn but was killed earlier in this block fails the
					// next check and is not used.
					if (asgGen.get(tNo) || asgIn.get(tNo))
					{
						if (!asgKill.get(tNo))
						{
							// v is replaced inside the loop, so later iterations of this same loop
							// match copies into the new variable as well.
							v = (com.elrevia.velbero.dataflow.flowgraph.IVar) ((Tuple) copyingTuples[tNo]).operand(0);
							// Recursion goes on only while addOperandSymbolicValue returns true,
							// which follows the copy chain one level further each time.
							if (currTuple.addOperandSymbolicValue(v, opNo))
							{
								thisBlock.addCopyClosure(opNo, v, currTuple, copyingTuples);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Sets vdefUse to variables read before any definition in the block and vdefGen to every
		/// variable defined; vdefIn starts as a copy of vdefUse.
		/// </summary>
		[JavaFlags(0)]
		public virtual void  initForUninitializedDetection()
		{
			Var[] varTable = ((ValueTable) cfg.getValueTable()).getVariables();
			int varCount = varTable.Length;
			vdefGen = new java.util.BitSet(varCount);
			vdefUse = new java.util.BitSet(varCount);
			com.elrevia.velbero.dataflow.flowgraph.ITuple prev = null;
			com.elrevia.velbero.dataflow.flowgraph.ITuple curr = firstTuple;
			while (prev != lastTuple)
			{
				com.elrevia.velbero.dataflow.flowgraph.IVal[] operands = curr.operands();
				if (operands != null)
				{
					for (int i = 0; i < operands.Length; i++)
					{
						if (operands[i] is Var)
						{
							Var refVar = (Var) operands[i];
							int varIndex = refVar.getVarIndex();
							// Operands are checked before the tuple's own definition is recorded,
							// so a tuple like x = x + 1 counts x as read before defined.
							if (!vdefGen.get(varIndex))
							{
								vdefUse.set(varIndex);
							}
						}
					}
				}
				// Every ExprTuple result is cast to Var and recorded here, whatever its variable
				// kind.
				if (curr is ExprTuple)
				{
					Var v = (Var) curr.result();
					int index = v.getVarIndex();
					vdefGen.set(index);
				}
				prev = curr;
				curr = curr.getNext();
			}
			vdefIn = (java.util.BitSet) vdefUse.MemberwiseClone();
		}
		
		/// <summary>
		/// Tracks only variables of kinds 2 and 3. varIn gets variables read before any definition
		/// here, varGen the defined ones, usedHere those read since their latest definition, and
		/// genTuple the latest defining tuple per variable.
		/// </summary>
		[JavaFlags(0)]
		public virtual void  doLocalDeadAssignmentDetection()
		{
			Var[] varTable = ((ValueTable) cfg.getValueTable()).getVariables();
			int varCount = varTable.Length;
			this.genTuple = new com.elrevia.velbero.@internal.dataflow.tuples.Tuple[varCount];
			this.varIn = new java.util.BitSet(varCount);
			this.varGen = new java.util.BitSet(varCount);
			this.usedHere = new java.util.BitSet(varCount);
			com.elrevia.velbero.dataflow.flowgraph.ITuple prev = null;
			com.elrevia.velbero.dataflow.flowgraph.ITuple curr = firstTuple;
			while (prev != lastTuple)
			{
				
				com.elrevia.velbero.dataflow.flowgraph.IVal[] operands = curr.operands();
				if (operands != null)
				{
					for (int i = 0; i < operands.Length; i++)
					{
						if (operands[i] is Var)
						{
							Var refVar = (Var) operands[i];
							if (refVar.getVariableKind() == 2 || refVar.getVariableKind() == 3)
							{
								int varIndex = refVar.getVarIndex();
								// A read after a definition in this block counts toward that
								// definition; otherwise the read needs a value from outside the
								// block.
								if (varGen.get(varIndex))
								{
									usedHere.set(varIndex);
								}
								else
								{
									varIn.set(varIndex);
								}
							}
						}
					}
				}
				if (curr is ExprTuple)
				{
					Var v = (Var) curr.result();
					if (v.getVariableKind() == 2 || v.getVariableKind() == 3)
					{
						int index = v.getVarIndex();
						// On a redefinition the earlier definition is settled: unused if nothing
						// read the variable in between, used otherwise. Example: x=1; x=2 marks
						// the first as unused; x=1; y=x; x=2 marks it as used.
						if (varGen.get(index))
						{
							if (!usedHere.get(index))
							{
								this.genTuple[index].setAsUnused();
							}
							else
							{
								this.genTuple[index].setAsUsed();
							}
							// Clearing starts a fresh use window for the new definition, whose own
							// status is left for the analysis across blocks.
							usedHere.clear(index);
						}
						else
						{
							varGen.set(index);
							// A first definition that assigns inside a const declaration is marked
							// used right away.
							if (curr is com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple)
							{
								com.elrevia.velbero.apt.AptObject parent = curr.getAptObject().getParent();
								if (parent is com.elrevia.velbero.apt.AptDeclaration)
								{
									com.elrevia.velbero.apt.AptDeclaration decl = (com.elrevia.velbero.apt.AptDeclaration) parent;
									if (decl.isConst())
                                    {
                                        // if it's a constant declaration assume it's used anywhere
                                        genTuple[index] = (Tuple) curr;
                                        genTuple[index].setAsUsed();
                                    }
								}
							}
						}
						this.genTuple[index] = (Tuple) curr;
					}
				}
				prev = curr;
				curr = curr.getNext();
			}
		}
		
		/// <summary>
		/// Works on one variable at a time: defGen ends up holding only the last definition of that
		/// variable in this block, or nothing, and defIn and defOut are emptied for the solver.
		/// </summary>
		[JavaFlags(16)]
		public void  initForReachingDefinitionsAnalysis(com.elrevia.velbero.dataflow.flowgraph.IVar var)
		{
			com.elrevia.velbero.dataflow.flowgraph.ITuple prev = null;
			com.elrevia.velbero.dataflow.flowgraph.ITuple curr = firstTuple;
			ExprTuple theTuple = null;
			while (prev != lastTuple)
			{
				if (curr is com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple)
				{
					// Later matches overwrite earlier ones, so only the final definition in the
					// block survives.
					if (var == curr.result())
					{
						theTuple = (ExprTuple) curr;
					}
				}
				prev = curr;
				curr = curr.getNext();
			}
			defIn.clear();
			defOut.clear();
			defGen.clear();
			if (theTuple != null)
			{
				defGen.insert((Tuple) theTuple);
			}
		}
		
		/// <summary>
		/// Climbs from the tuple's AST object to its nearest enclosing statement; returns null when
		/// no ancestor is a statement.
		/// </summary>
		[JavaFlags(18)]
		private com.elrevia.velbero.apt.AptObject getStatement(com.elrevia.velbero.dataflow.flowgraph.ITuple t)
		{
			com.elrevia.velbero.apt.AptObject s = t.getAptObject();
			while (s != null && !(s is com.elrevia.velbero.apt.AptStatement))
			{
				s = s.getParent();
			}
			return s;
		}
		
		/// <summary>
		/// Merges def-use webs for one variable in this block. The first read merges all
		/// definitions arriving in defIn, and a definition in the same statement as the preceding
		/// read or definition joins that web rather than starting a new one.
		/// </summary>
		[JavaFlags(0)]
		public virtual void  gatherWebsInformation(TupleWebs webs, com.elrevia.velbero.dataflow.flowgraph.IVar var)
		{
			BasicBlock thisBlock = this;
			com.elrevia.velbero.dataflow.flowgraph.ITuple prev = null;
			com.elrevia.velbero.dataflow.flowgraph.ITuple curr = this.firstTuple;
			// variableDef is the ExprTuple, which defines our searched variable
			com.elrevia.velbero.dataflow.flowgraph.ITuple variableDef = null;
			com.elrevia.velbero.apt.AptObject prevAst = null;
			bool definesMerged = false;
			while (prev != lastTuple)
			{
				com.elrevia.velbero.dataflow.flowgraph.IVal[] operands = curr.operands();
				if (operands != null)
				{
					for (int i = 0; i < operands.Length; i++)
					{
						if (var == operands[i])
						{
							prevAst = thisBlock.getStatement(curr);
							// defIn is merged at most once per block, however many reads follow.
							if (!definesMerged)
							{
								definesMerged = true;
								webs.merge(this.defIn);
							}
							break;
						}
					}
				}
				if (curr is com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple)
				{
					if (var == curr.result())
					{
						// Example: a tuple reading the variable and a later tuple in the same
						// statement writing it; with no earlier definition in the block, the write
						// joins the defIn web.
						if (prevAst != null && prevAst == thisBlock.getStatement(curr))
						{
							if (variableDef == null)
							{
								webs.merge(this.defIn, (ExprTuple) curr);
							}
							else
							{
								webs.merge((ExprTuple) variableDef, (ExprTuple) curr);
							}
						}
						else
						{
							// A definition in a new statement starts a separate web and becomes
							// the partner for later same-statement definitions.
							prevAst = thisBlock.getStatement(curr);
							variableDef = curr;
						}
					}
				}
				prev = curr;
				curr = curr.getNext();
			}
		}
		
		/// <summary>
		/// Returns the AST object of the first tuple that is neither a label nor a goto. If the
		/// block holds only those, it follows the first successor, but only when that successor is
		/// not reachable and was not already passed through, this block included.
		/// </summary>
		public virtual com.elrevia.velbero.apt.AptObject getFirstAST()
		{
			return getFirstAST(new java.util.HashSet());
		}
		
		private com.elrevia.velbero.apt.AptObject getFirstAST(java.util.HashSet seen)
		{
			seen.add(this);
			com.elrevia.velbero.dataflow.flowgraph.ITuple prev = null;
			com.elrevia.velbero.dataflow.flowgraph.ITuple curr = firstTuple;
			while (prev != lastTuple)
			{
				if ((!(curr is LabelTuple)) && (!(curr is com.elrevia.velbero.@internal.dataflow.tuples.GotoTuple)))
				{
					return curr.getAptObject();
				}
				prev = curr;
				curr = curr.getNext();
			}
			if (successors != null)
			{
				if (((BasicBlock) successors[0]).isReachable())
				{
					return null;
				}
				if (!seen.contains(successors[0]))
                {
                    return ((BasicBlock) successors[0]).getFirstAST(seen);
                }
			}
			return null;
		}
		
		/// <summary>
		/// Returns the scratch id field, which is separate from blockId and is not set by any code
		/// in this class.
		/// </summary>
		public virtual int getId()
		{
			return id;
		}
		
		[JavaFlags(4227077)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
		
		/// <summary>
		/// Per-block scratch used only while successors and predecessors are built.
		/// </summary>
		[JavaFlags(40)]
		public class Info
		{
			/// <summary>
			/// Holds the source block that last counted this block as a successor; addSuccessor
			/// resets it to null when it stores the edge.
			/// </summary>
			[JavaFlags(0)]
			public BasicBlock blockMark;
			/// <summary>
			/// First counts incoming edges, then, after createPredeccessors resets it, serves as
			/// the next free slot in the predecessors array.
			/// </summary>
			[JavaFlags(0)]
			public int predCount;
			
			[JavaFlags(0)]
			public Info()
			{
			}
			
			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			
			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}
	}
}
