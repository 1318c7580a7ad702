using java.io;
using java.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.@internal.dataflow.tuples;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	/// <summary>
	/// A basic block holds a continuous sequence of statements.
	/// It holds as well successor information
	/// </summary>
	public class BasicBlock : IBasicBlock
	{
		//--- Attributes

		bool            m_Reachable;
		bool            m_Visited;

		/* BasicBlock dataflow attributes: both are accessed directly by other classes in this package*/
		public  AptValueDomain[]         @in;
		public  AptValueDomain[]         @out;

		public  BitSet                varIn;
		public  BitSet                varOut;
		public  BitSet                varGen;
		public  BitSet                usedHere;
		public  Tuple[]               genTuple;

		public  BitSet                asgIn;
		public  BitSet                asgOut;
		public  BitSet                asgGen;
		public  BitSet                asgKill;

		public  BitSet                vdefIn;
		public  BitSet                vdefGen;
		public  BitSet                vdefUse;

		public  TupleSet                defIn;
		public  TupleSet                defOut;
		public  TupleSet                defGen;

		public  HashSet               methGen;
		public  HashSet               methOut;

		public  bool                    visited;

		public  int                     id;

		/* ------ private attributes */

		private	BasicBlock      m_Next;              //-- links 
		private	Tuple           m_FirstTuple;
		private	Tuple           m_LastTuple;
		private	IBasicBlock[]   m_Successors;
		private	IBasicBlock[]   m_Predecessors;

		private	ControlFlowGraph m_Cfg;
		private	int m_Id;

		public	class Info {
			public BasicBlock blockMark;    // used by Create Pred and Successors
			public int        predCount;    // used by CreatePredecessos

			private BasicBlock m_Owner;

			public Info(BasicBlock bb) {
				m_Owner = bb;
			}

			public new virtual object MemberwiseClone() {
				return base.MemberwiseClone();
			}

			public override string ToString() {
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}

		private Info      m_Info;

		/// <summary>
		/// the following table stores constraints inferred about operand of conditional 
		/// expressions
		/// </summary>
		private ConstraintTable m_constraints;

		private ITuple[]   	m_genTuple;

		private	static readonly ITuple[] m_emptyArray = new ITuple[0];

		//--- Implementation of the IBasicBlock interface


		public virtual IBasicBlock[] getSuccessors() {
			return m_Successors;
		}

		public virtual IBasicBlock[] getPredecessors() {
			return m_Predecessors;
		}

		public virtual ITuple getFirstTuple() {
			return m_FirstTuple;
		}

		public virtual ITuple getLastTuple() {
			return m_LastTuple;
		}


		//--- Constructors

		///
		/// This constructor is called from cfgFromAPT.
		///
		public	BasicBlock(Tuple firstTupleValue, BasicBlock prevBlock, ControlFlowGraph cfgVal) {
			if (prevBlock == null) {
				m_Next = null;            //-- last block
				m_Id = 0;                  //-- first block
			} else {
				// insertAfter splices this block between prevBlock and its old next, while the id
				// is always prevBlock's id plus one, so ids follow creation order, not list order,
				// if a block is inserted mid-list.
				insertAfter(prevBlock);    //-- link with the neighbours
				m_Id = prevBlock.getBlockId() + 1;
			}
			m_FirstTuple = firstTupleValue;
			m_LastTuple  = m_FirstTuple;
			m_FirstTuple.setBasicBlock(this);
			m_constraints = new ConstraintTable();
			m_Reachable   = false;
			m_Cfg = cfgVal;
			defIn = new TupleSet();
			defOut = new TupleSet();
			defGen = new TupleSet();
			m_Info = new Info(this);
		}


		/// Called from CFGFromAPT. It appends the tuple to the block
		public virtual void appendTuple() {
			// Precondition: the tuple after m_LastTuple already exists; the block grows by one
			// tuple per call.
			m_LastTuple = (Tuple)m_LastTuple.getNext();
			m_LastTuple.setBasicBlock(this);
		}



		/// Used to allow cleanup of the garbage
		public virtual void cleanup() {
			// After this call print, specialOut and the dataflow methods fail on the nulled
			// fields, so it is only meant once analysis of the block is done.
			@in = @out = null;
			usedHere = varIn = varOut = varGen = vdefIn = vdefGen = vdefUse =
				asgIn = asgOut = asgGen = asgKill = null;
			genTuple = null;
			defIn = defOut = defGen = null;
			m_Info = null;
			m_constraints = null;
			m_genTuple = null;
		}


		///
		/// This method adds successor blocks to the current block.
		/// Targets is an array of blocks to target for successors.
		/// t is another single execute block to target.
		/// The method internally eliminates duplicate targets.
		///

		public void addSuccessors(ITuple[] targets, ITuple t) {
			// Two passes: the first sizes the array exactly and leaves each distinct target
			// block's blockMark pointing at this block, so a block named twice counts once; e.g.
			// targets {A, B, A} gives sz = 2.
			int sz = 0;
			if(targets != null) {
				for(int i = 0; i < targets.Length; i++) {
					sz += nbTargetsToAdd(targets[i]);
				}
			}
			if(t != null) {
				sz += nbTargetsToAdd(t);
			}

			// With no non-null target, m_Successors keeps its previous value, which may be null.
			if(sz == 0) {
				return;
			}

			// The second pass fills in the order first seen and clears blockMark on the first hit,
			// so a repeated target is skipped and each distinct successor bumps its predCount
			// exactly once.
			int curr = 0;
			m_Successors = new IBasicBlock[sz];
			if(targets != null) {
				for(int i = 0; i < targets.Length; i++) {
					curr = addTargets(targets[i], curr);
				}
			}
			if(t != null) {
				// The last index is not needed, since sz was computed from the same targets.
				addTargets(t, curr);
			}
		}


		private int nbTargetsToAdd(ITuple t) {
			if(t == null)
				return(0);

			BasicBlock tB = (BasicBlock)t.basicBlock();
			// blockMark is compared against this block, so marks left from a different source
			// block need no reset; a mark left from this block's own earlier call would hide the
			// target.
			if(tB.m_Info.blockMark != this) {
				tB.m_Info.blockMark = this;
				return(1);
			}
			return(0);
		}

		private int addTargets(ITuple t, int curr) {
			if(t != null) {
				BasicBlock tB = (BasicBlock)t.basicBlock();
				if(tB.m_Info.blockMark == this) {
					tB.m_Info.blockMark = null;
					tB.m_Info.predCount+=1;
					m_Successors[curr]= tB;
					return(curr+1);
				}
			}
			return(curr);
		}

		///
		/// This method creates predecessors for all nodes.
		/// The two methods must be called in a sequence
		///

		public void createPredeccessors() {

			// predCount holds the number of incoming edges counted by addSuccessors; a block with
			// none keeps m_Predecessors null.
			if(m_Info.predCount == 0)
				return;

			int sz = m_Info.predCount;
			m_Predecessors = new IBasicBlock[sz];
			// predCount is reset to zero so addToPredeccessors can reuse it as the fill index;
			// every block must go through this before any block calls addToPredeccessors, or the
			// target array is missing or the index runs past it.
			m_Info.predCount = 0;
		}

		public void addToPredeccessors() {
			if (m_Successors == null)
				return;

			for (int i = 0; i < m_Successors.Length; i++){
				BasicBlock targetBlock = (BasicBlock) m_Successors[i];
				// Each edge writes at the target's running index; after all blocks run, every
				// predCount equals its array length again.
				targetBlock.m_Predecessors[targetBlock.m_Info.predCount++] = this;
			}
		}

		//-- method specified in the IBasicBlock interface.

		public virtual IBasicBlock getNext() {
			return m_Next;
		}

		public BasicBlock getNextBlock() {
			return m_Next;
		}


		/// Chains the block object into the linked list for the CFG
		public virtual void insertAfter(IBasicBlock prevBlock) {
			BasicBlock p = (BasicBlock)prevBlock;
			m_Next = (BasicBlock)p.getNextBlock();
			p.m_Next = this;
		}

		public virtual void print(PrintStream pOut) {


			pOut.println("Block #"+m_Id+" next ="+
				((m_Next == null) ? -1 : m_Next.getBlockId())+
				" is reachable = "+(isReachable() ? "true" : "false"));

			pOut.println(("  First tuple: "+
				((m_FirstTuple == null) ? -1 : m_FirstTuple.getTupleId()))+
				" Last tuple: "+
				((m_LastTuple == null) ? -1 : m_LastTuple.getTupleId()));



			pOut.print("  Successors:");
			if (m_Successors == null) {
				pOut.println("<EMPTY>");
			}
			else {
				for (int i=0; i < m_Successors.Length; i++) {
					if (i != 0) pOut.print(",");
					if (m_Successors[i] == null) {
						pOut.print("<EMPTY>");
					}
					else {
						pOut.print(" "+((BasicBlock)m_Successors[i]).m_Id);
					}
				}
				pOut.println();
			}

			pOut.print("  Predecessors:");
			if (m_Predecessors == null) {
				pOut.println("<EMPTY>");
			}
			else {
				for (int i=0; i < m_Predecessors.Length; i++){
					if (i != 0) pOut.print(",");
					if (m_Predecessors[i] == null) {
						pOut.print("<EMPTY>");
					}
					else {
						pOut.print(" "+((BasicBlock)m_Predecessors[i]).m_Id);
					}
				}
				pOut.println();
			}

			// -- data flow graphs
			if (@in != null){
				pOut.println("IN:");
				for (int i = 0; i < @in.Length; i++) {
					pOut.print(". ["+i+"]   = ");
					if (@in[i] == null) {
						pOut.println("null");
					}
					else {
						@in[i].printBrief(pOut);
						pOut.println();
					}
				}

				pOut.println("OUT:");
				for (int i = 0; i < @out.Length; i++) {
					pOut.print(". ["+i+"]   = ");
					if (@out[i] == null) {
						pOut.println("null");
					}
					else {
						@out[i].printBrief(pOut);
						pOut.println();
					}
				}
			}

			m_constraints.print(pOut);

			/* Printing intraprocedural optimization attributes*/

			pOut.println("Var in:"+varIn);

			pOut.println("Var out:"+varOut);

			pOut.println("Var gen:"+varGen);

			pOut.println("Used here:"+usedHere);

			if (genTuple != null) {
				for (int i=0;i<genTuple.Length;i++) {
					if (genTuple[i] != null)
						pOut.println(" "+i+" -- "+genTuple[i].getTupleId());
				}
			}else {
				pOut.println("{Empty}");
			}

			/* Printing analysis information */
			pOut.print("def in:");
			defIn.print(pOut);
			pOut.print("def out:");
			defOut.print(pOut);
			pOut.print("def gen:");
			defGen.print(pOut);
		}

		//--- Read/Write the abstract domains

		public virtual AptValueDomain getCurrentValue(IVar var) {
			return @out[((Var)var).getVarIndex()];
		}

		public virtual void setCurrentValue(IVar var, AptValueDomain val) {
			Var v = (Var)var;
			// Variables of kind 6 are left out of @out, so their value stays whatever @out already
			// held.
			if (v.getVariableKind() == 6) {
				return; /* Constant variables do not modify out */
			}
			int index = v.getVarIndex();
			@out[index] = val;
		}

		/// Call this method bfore doing data flow block computation
		public virtual void updateValuesForCall() {
			Var[] vt = ((ValueTable)m_Cfg.getValueTable()).getVariables();
			for (int i=0;i<vt.Length;i++) {
				// Only kind-7 entries are downcast to MemberVariable; non-const ones lose their
				// tracked value because a call may change them.
				if (vt[i].getVariableKind() == 7) {
					MemberVariable v = (MemberVariable)vt[i];
					if (!((AptDeclaration)v.var).isConst()) { /* constants never change*/
						/* Change the values to top */
						AptValueDomain val = @out[((Var)v).getVarIndex()];
						/* The current value is think to se the null / not null bit
							* and to answer the instanceOf bits. For anything else, we
							* reload the value
							*/
						if (val is ObjectDomain && !val.isConstant()) {
							ObjectDomain tmpO = (ObjectDomain)val;
							int mask = tmpO.getMask();
							// Bits in 10 are ORed into the mask, widening the state while the
							// compile-time type is kept; arrays also keep their length domain.
							mask |= 10;
							if (val is ArrayDomain) {
								/* Array types retain length information */
								val = ObjectDomain.build(mask, tmpO.getCompileTimeType(),
									tmpO.frontEndType(), tmpO.arrayLengthDomain());
							}else {
								val = ObjectDomain.build(mask, tmpO.getCompileTimeType(),
									tmpO.frontEndType());
							}
						}else {
							/* Primitive returns to default value */
							val = ((Var)v).defaultDomain();
						}
						@out[((Var)v).getVarIndex()] = val;
					}
				}
			}
		}

		/// Returns the CFG we are attached to.
		public virtual IControlFlowGraph getCFG() {
			return m_Cfg;
		}

		/// Returns the out set for a block taking into the constraints.
		/// This is the method for
		/// propagating the effect of conditional expressions in the data flow
		/// framework
		public virtual AptValueDomain specialOut(IBasicBlock block, int variableIndex) {
			//-- cannot propagate for non-convex domains
			if (!canPropagateConstraint(block))
				return (m_Cfg.valueTable.getVariables()[variableIndex]).emptyDomain();

			// Constraints come from the last computeSpecialOut call; a block with none falls back
			// to plain @out.
			AptValueDomain domain = m_constraints.find(block, variableIndex);
			if (domain != null) {
				/*if constraint exists, return it*/
				return domain;
			}
			/*otherwise return out.*/
			return @out[variableIndex];
		}

		//-- method added due to a bug in propManager () 4/3/97; checks block (loop.E)
		// too many instanceof object casts: targets, affirmingBLock, refinements.

		private bool canPropagateConstraint(IBasicBlock block) {
			if (m_LastTuple is IfTuple) {
				IfTuple ifTuple = (IfTuple)m_LastTuple;
				// Without operand values nothing is known yet, so every edge is kept.
				if (((Tuple)ifTuple).operandValues() == null)
					return true;

				//-- eliminates not-taken edges due to constant folding, bounds
				//-- discarded for now.

				if (((Tuple)ifTuple).operandValue(0) is BooleanConstant) {
					BooleanConstant cond = (BooleanConstant)((Tuple)ifTuple).operandValue(0);
					// With a folded constant condition only one edge is live: targets[0] when
					// true, targets[1] when false.
					if (cond.getValue() == true)
						return (((ControlTuple)ifTuple).targets()[0].basicBlock() == block);
					else
						return (((ControlTuple)ifTuple).targets()[1].basicBlock() == block);
				}

				//-- a block may be unreachable due to an empty condition expression domain. eg.
				//-- the condition variable is bound to a non [0,1] constant

				if (((Tuple)ifTuple).operandValue(0).isEmpty()) { // changed from pushValues()
					return false;
				}
			}
			//-- traversed paths are deemed accessible
			return true;
		}

		public virtual void computeSpecialOut() {
			// Clearing first keeps constraints from an earlier iteration from mixing with the new
			// ones.
			m_constraints.clear();
			m_LastTuple.computeConstraints(m_constraints);
		}

		public virtual int getBlockId() {
			return m_Id;
		}

		//--- Test if unreachable or reachable

		/// Indicate that the block is reachable.
		/// The call will recursively called for all the successors
		/// that can be reached from the block
		public virtual void setAsReachable() {
			if (!m_Reachable) {
				m_Reachable = true;

				// m_Visited is never reset here, so statements are marked once even if the block
				// is later set unreachable and reached again.
				if (!m_Visited) {
					m_Visited = true;
					markStatementsAsReachable();
				}

				// m_Reachable is set before recursing so a cycle back to this block stops instead
				// of looping forever.
				m_LastTuple.markReachableBlocks();
			}
		}

		/// Indicate that the block is reachable but does not
		/// recursively visit the successors.
		public virtual void setAsReachable1() {
			m_Reachable = true;
		}

		public virtual void markStatementsAsReachable() {
			Tuple t = m_FirstTuple;
			while (true) {
				AptObjectImpl asta = (AptObjectImpl)t.getAptObject();
				if (asta != null) {
					/* Mark all the path from the statement to the method as reachable*/
					AptMethod meth = m_Cfg.method;
					// Bit 1 is set on each ancestor up to, but not on, the method node; the walk
					// also stops at a null parent.
					do {
						asta.setBits(1);
						asta = (AptObjectImpl)asta.getParent();
					}while( asta != null && asta != meth);
				}
				if (t == m_LastTuple)
					break;
				t = (Tuple)t.getNext();
			}
		}

		/// Indicate that the block is unreachable
		public virtual void setAsUnreachable() {
			m_Reachable = false;
		}

		/// Test if the block is marked as reachable
		public virtual bool isReachable() {
			return m_Reachable;
		}

		public virtual void setValueDomain() {
			Tuple t = m_FirstTuple;
			while(true) {
				AptObjectImpl astValue = (AptObjectImpl)t.getAptObject();
				if (astValue is AptExpressionImpl) {
					AptExpressionImpl exp = (AptExpressionImpl)astValue;
					AptValueDomain val = t.resultValue();
					if (val != null)
						exp.setValueDomain(val);
				}

				if (t == m_LastTuple) break;
				t = (Tuple)t.getNext();
			}
		}


		// ------------------------------------------------------------
		// Copy propagation support
		// ------------------------------------------------------------


		public virtual void initForCopyPropagation(ExprTuple[] copyingTuples) {
			int nbCopyTuples = copyingTuples.Length;

			asgIn   = new BitSet(nbCopyTuples);
			asgOut  = new BitSet(nbCopyTuples);
			asgGen  = new BitSet(nbCopyTuples);
			asgKill = new BitSet(nbCopyTuples);

			//-- compute local definitions (gen) & kills

			ITuple p,t;
			t = m_FirstTuple;
			p = null;
			// The loop tests the previous tuple, so m_LastTuple itself is processed before
			// stopping; the same pattern is used in the passes below.
			while (p != m_LastTuple) {
				if (t is ExprTuple) {
					IVar var = t.result();

					// Only variables of kind 2 or 3 affect copy sets.
					if (var.getVariableKind() == 2
					 || var.getVariableKind() == 3) {
						for (int i=0;i<nbCopyTuples;i++) {
							ExprTuple copy = copyingTuples[i];
							if (copy == t) {
								// A later redefinition of either side of a copy clears its gen bit
								// and sets kill, so gen holds only copies still valid at the block
								// exit.
								asgGen.set(i);
							} else if (copy.result() == var
											|| copy.operand(0) == var) {
								asgGen.clear(i);
								asgKill.set(i);
							}
						}
					}
				}
				p = t;
				t = t.getNext();
			}

			// @out starts equal to gen; asgIn is expected to be filled by the global pass before
			// doLocalCopyPropagation reads it.
			asgOut.or(asgGen);

		}

		public virtual void doLocalCopyPropagation(ExprTuple[] copyingTuples) {
			int nbCopyTuples = copyingTuples.Length;

			//-- compute local definitions (gen) & kills
			ITuple p,t;
			t = m_FirstTuple;
			p = null;
			asgGen  = new BitSet(nbCopyTuples);
			asgKill = new BitSet(nbCopyTuples);
			while (p != m_LastTuple) {
				if (t is ExprTuple) {
					IVar var = t.result();

					if (var.getVariableKind() == 2
					 || var.getVariableKind() == 3) {
						for (int i=0;i<nbCopyTuples;i++) {
							ExprTuple copy = copyingTuples[i];
							if (copy == t) {
								asgGen.set(i);
								// Unlike initForCopyPropagation, a copy regenerated later in the
								// block clears its earlier kill, so the sets track the state at
								// the current tuple.
								asgKill.clear(i);
							} else if (copy.result() == var
											|| copy.operand(0) == var) {
								asgGen.clear(i);
								asgKill.set(i);
							}
						}
					}
				}
				// Operands are handled after this tuple's own definition updated the sets.
				IVal[] operands = t.operands();

				if (operands != null) {
					for (int i=0;i < operands.Length;i++) {
						if (operands[i] is IVar) {
							//-- local code improvment: for a given variable operand
							//-- look at previous defintions (if any) in the block
							//-- which would be visible from the operand. If there are
							//-- defintions for this variable which are visible (several defintions
							//-- may reach the operand), then for all defintions which
							//-- define copies, update sets symbolic values bits. If a symbolic
							//-- value becomes concrete, then stop and do no propagate that path
							pushLocalSymbolicValue(i,(IVar)operands[i],(Tuple) t,copyingTuples);
						}
					}
				}
				p = t;
				t = t.getNext();
			}
		}


		private void pushLocalSymbolicValue(int operandIndex, IVar opd,
			Tuple tmpTuple,ExprTuple[] copyingTuples) {
			for (int j=0;j<copyingTuples.Length;j++) {
				if (copyingTuples[j].result() == opd) {
					if ((asgGen.get(j) || asgIn.get(j))
						&& !asgKill.get(j)) {

						//-- propagate first symbolic operand.
						opd = (IVar)((Tuple) copyingTuples[j]).operand(0);
						// Recursion follows a chain of copies (a = b; c = a) only while
						// addOperandSymbolicValue reports a change, which ends cycles such as a =
						// b; b = a.
						if (tmpTuple.addOperandSymbolicValue(opd,operandIndex)) {
							pushLocalSymbolicValue(operandIndex,opd,tmpTuple,copyingTuples);
						}
					} /* Otherwise there is no propagation*/
				}
			}
		}


		// ------------------------------------------------------------
		// Dead assigment support
		// ------------------------------------------------------------

		public virtual void initForUninitializedDetection() {
			Var[] vt = ((ValueTable)m_Cfg.getValueTable()).getVariables();

			int nbVariables = vt.Length;
			vdefGen = new BitSet(nbVariables);
			vdefUse = new BitSet(nbVariables);

			ITuple t,p;
			p = null;
			t = m_FirstTuple;
			while(p != m_LastTuple) {
				IVal[] operands = t.operands();
				if(operands != null) {
					for(int i = 0 ; i < operands.Length ; i++) {
						if(operands[i] is Var) {
							Var var = (Var)operands[i];
							int index = var.getVarIndex();
							// A read counts as a use only if no earlier tuple in this block
							// defined the variable; vdefIn then starts as that upward-exposed use
							// set.
							if(!vdefGen.get(index))
								vdefUse.set(index);
						}
					}
				}
				if(t is ExprTuple) {
					Var var = (Var)t.result();
					int index = var.getVarIndex();
					vdefGen.set(index);
				}
				p = t;
				t = t.getNext();
			}
			/* Set the vDef In */
			vdefIn = (BitSet)vdefUse.MemberwiseClone();
		}

		public virtual void doLocalDeadAssignmentDetection() {
			Var[] vt = ((ValueTable)m_Cfg.getValueTable()).getVariables();

			int nbVariables = vt.Length;
			genTuple = new Tuple[nbVariables];
			varIn = new BitSet(nbVariables);
			varGen = new BitSet(nbVariables);
			usedHere = new BitSet(nbVariables);
			ITuple t,p;
			p = null;
			t = m_FirstTuple;
			while(p != m_LastTuple) {
				IVal[] operands = t.operands();
				if(operands != null) {
					for(int i = 0 ; i < operands.Length ; i++) {
						if(operands[i] is Var) {
							Var var = (Var)operands[i];
							if (var.getVariableKind() == 2
								|| var.getVariableKind() == 3) {
								int index = var.getVarIndex();
								// A read after an in-block definition marks that definition used;
								// a read before any marks the variable live on entry.
								if(varGen.get(index))
									usedHere.set(index);
								else
									varIn.set(index);
							}
						}
					}
				}
				if(t is ExprTuple) {
					Var var = (Var)t.result();
					if (var.getVariableKind() == 2
						|| var.getVariableKind() == 3) {
						int index = var.getVarIndex();
						// On redefinition, the previous definition is judged by whether it was
						// read in between, then the use bit resets for the new one.
						if(varGen.get(index)) {
							/* If used, mark it else it is an unused assignment */
							if(!usedHere.get(index)) {
								genTuple[index].setAsUnused();
							} else {
								genTuple[index].setAsUsed();
							}
							usedHere.clear(index);
						} else {
							varGen.set(index);
							/* Check for const variables */
							if(t is AssignmentTuple) {
								AptObject astVar = t.getAptObject().getParent();
								if(astVar is AptDeclaration) {
									AptDeclaration decl = (AptDeclaration)astVar;
									// A definition inside a const declaration is marked used up
									// front, so it is never reported as dead.
									if(decl.isConst()) {
										genTuple[index] = (Tuple)t;
										genTuple[index].setAsUsed();
									}
								}
							}
						}
						genTuple[index] = (Tuple)t;
					}
				}
				p = t;
				t = t.getNext();
			}
		}


		// ------------------------------------------------------------
		// Web detection
		// ------------------------------------------------------------

		public void initForReachingDefinitionsAnalysis(IVar var) {
			ITuple p,t;
			p = null;
			t = m_FirstTuple;
			ITuple firstDef = null;
			while(p != m_LastTuple) {
				if(t is ExprTuple) {
					// The last definition in the block wins, since firstDef is overwritten on each
					// match.
					if(var == t.result()) {
						firstDef = t;
					}
				}
				p = t;
				t = t.getNext();
			}
			defIn.clear();
			defOut.clear();
			defGen.clear();
			if(firstDef != null) defGen.insert((Tuple)firstDef);
		}

		// Gets the enclosing statement of the AST of a tuple
		private AptObject firstAST(ITuple t)
		{
			AptObject ast = t.getAptObject();
			while(ast != null && !(ast is AptStatement))
			{
				ast = ast.getParent();
			}
			return ast;
		}

		/// Traverses the block to locate all occurrences of the
		/// variable. For partial webs and the first occurrence,
		/// all definitions known to reach the block are used as web
		/// starting points.
		public virtual void gatherWebsInformation(TupleWebs webs, IVar var) {
			ITuple p,t;
			p = null;
			t = m_FirstTuple;
			ITuple lastSame = null;
			bool seen = false;
			AptObject curStmt = null;
			while(p != m_LastTuple) {
				IVal[] operands = t.operands();
				if(operands != null) {
					for(int i = 0 ; i < operands.Length ; i++) {
						if(var == operands[i]) {

							curStmt = firstAST(t);

							// defIn is merged into the webs only at the first read of the variable
							// in this block.
							if(!seen) {
								seen = true;
								webs.merge(defIn);
							}
							break;
						}
					}
				}
				if(t is ExprTuple) {
					if(var == t.result()) {

						AptObject newStmt = firstAST(t);


						// A definition in the same statement as the preceding read joins the web
						// of the earlier in-block definition, or of defIn if there was none.
						if(curStmt != null && curStmt == newStmt) {
							if(lastSame == null) {
								webs.merge(defIn,(ExprTuple)t);
							} else {
								webs.merge((ExprTuple)lastSame,(ExprTuple)t);
							}
						} else {

							curStmt = firstAST(t);

							lastSame = t;
						}
					}
				}
				p = t;
				t = t.getNext();
			}
		}

		/// Returns the AST of the first internal tuple in this
		/// block
		public virtual AptObject getFirstAST() {
			return getFirstAST(new HashSet());
		}

		private AptObject getFirstAST(HashSet seen) {
			seen.add(this);
			ITuple p,t;
			p = null;
			t = m_FirstTuple;
			while(p != m_LastTuple) {
				// Label and goto tuples are skipped as they carry no statement of their own.
				if(!(t is LabelTuple) && !(t is GotoTuple)) {
					return t.getAptObject();
				}
				p = t;
				t = t.getNext();
			}
			// handle case where no ast in this block
			if(m_Successors != null) {
				// Blocks with only labels or gotos defer to their first successor, stopping at a
				// reachable successor or a block already passed through.
				if(m_Successors[0].isReachable()) {
					return null;
				}
				if(!seen.contains(m_Successors[0]))
					return ((BasicBlock) m_Successors[0]).getFirstAST(seen);
			}

			return null;
		}

		public virtual int getId() {
			return id;
		}


		public new virtual object MemberwiseClone() {
			return base.MemberwiseClone();
		}

		public override string ToString() {
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
