/*
 * Runs a finite-state automaton over every tracked variable of one method's data-flow graph. A new
 * MethodContext is built per method and kept in currentContext so that results the automaton
 * reports through noteResult reach that method's assignment table. The order is fixed: seed the
 * entry block, iterate blocks and assignment transfer sets until no state set grows, optionally
 * revisit every reachable tuple with the settled states, then check the states at exit. ChangeSet
 * memoizes state transitions per variable and tuple, and the later revisit replays them.
 */
using System;
using com.elrevia.velbero.dataflow.fsa;
using System.ComponentModel;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.tuples;
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.@internal.dataflow.fsa
{
	
	
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/fsa/FSAAnalyzer;")]
	public partial class FSAAnalyzerImpl : FSAAnalyzer
	{
		/// <summary>
		/// Set only while processMethod runs and cleared afterwards, so noteResult called outside a
		/// processMethod call dereferences null.
		/// </summary>
		private MethodContext currentContext;
		
		// the entities that drive the analysis
		private FSA automaton;
		
		public FSAAnalyzerImpl(FSA automaton)
		{
			this.automaton = automaton;
			// Registers this analyzer with the automaton, which lets the automaton call noteResult
			// back during step.
			this.automaton.setAnalyzer(this);
		}

		/// <summary>
		/// Forwards an automaton-reported state for an expression to the active method's assignment
		/// table, where it becomes the transfer state of the assignment whose right operand is that
		/// expression.
		/// </summary>
		public virtual void noteResult(AptObject obj, FSAState state)
		{
			currentContext.noteResult(obj, state);
		}

		public virtual void processMethod(DataFlowGraph dfa)
		{
			// The steps below must run in this order, because each one reads the in_ sets, changes
			// and transfer sets that the one before it filled.
			MethodContext ctx = new MethodContext(this, dfa, automaton);

			currentContext = ctx;
			ctx.initInputs(automaton);
			ctx.analyseGraph(automaton);
			if (automaton.havePostStep())
			{
				ctx.postAnalyze(automaton);
			}
			ctx.checkExit();
			currentContext = null;
		}
		
		// nested classes

		[JavaFlags(0x20)]
		[Inner]
		public partial class MethodContext
		{
			/// <summary>
			/// Indexed in step with the second index of in_, so vars[j] is the variable whose entry
			/// states are held in in_[i][j].
			/// </summary>
			private Var[] vars;
			private BasicBlock[] blocks;
			/// <summary>
			/// Entry state sets, indexed first by basic block id and then by variable index.
			/// Successor propagation adds states here, and a state's arrival drives another walk of
			/// that block.
			/// </summary>
			private StateSet[][] in_;
			private MethodContext.ChangeSet changes;
			/// <summary>
			/// Index into vars of the variable whose exit states are collected in resultSet, with
			/// -1 meaning there is none, and then checkExit does nothing.
			/// </summary>
			private int resVarIdx;
			private StateSet resultSet;
			private MethodContext.AssignmentInfo asgs;
			
			[EditorBrowsable(EditorBrowsableState.Never)]
			[JavaFlags(32770)]
			private FSAAnalyzerImpl outer;

			/// <summary>
			/// Seeds block 0, the entry block, with the automaton's start state for every variable
			/// that has an AptVariable. The length guard skips a method with no blocks, where
			/// in_[0] would not exist.
			/// </summary>
			[JavaFlags(0x0)]
			public virtual void initInputs(FSA a)
			{
				if ((in_).Length > 0)
				{
					for (int i = 0; i < vars.Length; i++)
					{
						AptVariable v = vars[i].getVariable();
						if (v != null)
						{
							in_[0][i].addItem(a.start(v));
						}
					}
				}
			}
			
			[JavaFlags(0x0)]
			public virtual void checkExit()
			{
				if (resVarIdx != - 1)
				{
					// resultSet holds only the states that reached the last block along a path
					// with no successors.
					this.outer.automaton.checkExitSet(resultSet);
				}
			}
			
			public virtual void noteResult(AptObject obj, FSAState state)
			{
				asgs.addResultState(obj, state);
			}
			
			/// <summary> Iterative analysis of the data flow graph för a method. 
			/// Could probably be done smarter, we should only reanalyze basic blocks
			/// where a variable has been changed.
			/// </summary>
			[JavaFlags(0x0)]
			public virtual void analyseGraph(FSA a)
			{
				int bbCount = (blocks).Length;
				int vCount = (vars).Length;
				bool changed;
				do 
				{
					// Each pass drains the states waiting in every in_ set and every assignment
					// transfer set, and another pass follows whenever any walk recorded a change
					// or added a state. For example, a loop body that moves a variable to a new
					// state adds that state to the loop header's set, and the next pass walks the
					// loop again with it.
					changed = false;

					for (int i = 0; i < bbCount; i++)
					{
						for (int j = 0; j < vCount; j++)
						{
							FSAState fs = (in_[i][j]).getRecent();
							while (fs != null)
							{
								// The inner loop keeps taking states until getRecent returns null,
								// so a state added to this same set during the walk is also
								// handled before moving on.
								changed |= analyseBasicBlock(i, j, a, fs, null);
								fs = (in_[i][j]).getRecent();
							}
						}
					}

					changed |= analyseAssignmentSets(a);
				}
				while (changed);
			}
			
			/// <summary> When we get here we have reached a fixpoint in our data flow analysis.
			/// This method is used to do things like find problems. It traverses the graph
			/// once again like analyzeGraph. For each AptObject which is visited it calls
			/// FSA's postStep.
			/// 
			/// <p>Thanks to knowing the fixpoint we avoid confusing postStep warnings that
			/// would occur orwise if we had visited e.g. loop bodies when they were only
			/// dependent on the loop variable being uninitialized (which might go away).
			/// </summary>
			[JavaFlags(0x0)]
			public virtual void postAnalyze(FSA a)
			{
				int bbCount = (blocks).Length;
				int vCount = (vars).Length;
				
				for (int i = 0; i < bbCount; i++)
				{
					for (int j = 0; j < vCount; j++)
					{
						postAnalyzeBasicBlock(i, j, a, in_[i][j]);
					}
				}
			}

			/// <summary>
			/// Walks the block once with the fixpoint entry set for one variable, keeping the set
			/// in step with the recorded transitions, and shows each tuple's AptObject to postStep.
			/// </summary>
			private void postAnalyzeBasicBlock(int bbNo, int varNo, FSA a, StateSet set)
			{
				BasicBlock bb = blocks[bbNo];
				
				if (!bb.isReachable())
				{
					return ;
				}
				
				// ChangeSet.apply changes the set it is given through playChange and returns that
				// same object, so this copy keeps in_ unchanged for the remaining variables and
				// blocks.
				set = new StateSet(set);
				
				Var v = vars[varNo];

				AptVariable av = v.getVariable();
				
				if (av == null)
					return ;
				
				// loop over all tuples in bb
				for (ITuple it = bb.getFirstTuple(); ; it = it.getNext())
				{
					// apply state changes which took effect på previous tuple
					set = changes.apply(v, it, set);

					// copy propagation
					if ((it is AssignmentTuple) && a.copyPropagateStates() && (it.result() == v))
					{
						// An assignment to v replaces the whole set with a copy of that
						// assignment's transfer set, which mirrors what analyseBasicBlock did with
						// copy propagation.
						StateSet fset = asgs.find(it);
						if (fset != null)
						{
							set = new StateSet(fset);
						}
					}

					AptObject apt;

					apt = it.getAptObject();
					if (apt != null)
					{
						a.postStep(av, set, apt);
					}

					if (it == bb.getLastTuple())
						break;
				}
			}

			/// <summary>
			/// Drains each assignment's transfer set by walking the assigned variable's block from
			/// the assignment tuple itself. This is how states copied from a source variable, or
			/// reported through noteResult, reach the target variable.
			/// </summary>
			[JavaFlags(18)]
			private bool analyseAssignmentSets(FSA a)
			{
				bool changed = false;
				
				for (int i = 0; i < (asgs.transferInfo).Length; i++)
				{
					FSAState fs = asgs.transferInfo[i].getRecent();
					while (fs != null)
					{
						ITuple t = asgs.asgs[i];
						int bb = (((BasicBlock) t.basicBlock())).getId();
						IVar rv = t.result();
						int varNo = 0;
						for (int j = 0; j < vars.Length; j++)
						{
							if (vars[j] == rv)
							{
								varNo = j;
								break;
							}
						}
						changed |= analyseBasicBlock(bb, varNo, a, fs, t);
						fs = asgs.transferInfo[i].getRecent();
					}
				}
				
				return changed;
			}
			
			/// <summary>
			/// Follows one state of one variable through a block tuple by tuple and then hands the
			/// final state on to the successor blocks. It returns true when it recorded a
			/// transition or added a state to any set, which keeps analyseGraph iterating.
			/// </summary>
			[JavaFlags(18)]
			private bool analyseBasicBlock(int bbNo, int varNo, FSA a, FSAState state, ITuple tStart)
			{
				// find the bb
				BasicBlock bb = blocks[bbNo];
				
				// return if not reachable
				if (!bb.isReachable())
					return false;

				Var v = vars[varNo];

				AptVariable av = v.getVariable();

				if (av == null)
					return false;

				// loop over all tuples in bb
				ITuple t;
				// A null tStart means an entry state for the whole block. A tuple means a state
				// seeded at that assignment, so the walk begins there instead of at the block's
				// first tuple.
				if (tStart == null)
				{
					t = bb.getFirstTuple();
				}
				else
				{
					t = tStart;
				}
				FSAState fs = state;
				ITuple last;
				bool changed = false;
				while (true)
				{
					last = t;

					// check if we have been here before för this fs
					if (changes.find(v, last, fs))
						return changed;

					if (last is AssignmentTuple)
					{
						// copy propagation
						if (a.copyPropagateStates() && (last.operand(0) == v))
						{
							StateSet propSet = asgs.find(last);
							if (propSet != null)
							{
								// The state of the source variable v is added to the assignment's
								// transfer set, and analyseAssignmentSets later carries it on as a
								// state of the assigned variable.
								changed |= propSet.addItem(fs);
							}
						}

						// stop on assignments
						if (a.stopOnAssignments() && (last != tStart) && (last.result() == v))
						{
							// The check last != tStart keeps the assignment that seeded this walk
							// from ending it at once. Any later assignment to v hands the path to
							// endOfPath.
							a.endOfPath(av, fs, last.getAptObject());
							return changed;
						}
					}

					// remember what we had på start and do a step då FSA wants to
					FSAState oldFs = fs;
					AptObject apt2 = last.getAptObject();
					if (apt2 != null)
					{
						fs = a.step(av, fs, apt2);
					}

					// if state has changed we must record the change and re-analyse later.
					if (oldFs != fs)
					{
						// Only transitions are recorded, and the find check above uses them to cut
						// off a second walk that would repeat the same step from the same state.
						changes.record(v, last, oldFs, fs);
						changed = true;
					}
		
					// proceed to next tuple
					t = last.getNext();
					
					// loop until no more tuples in bb
					if (last == bb.getLastTuple())
						break;
				}

				// we have analysed all tuples in bb. proceed to successor basic blocks

				IBasicBlock[] succs = bb.getSuccessors();

				if (succs != null)
				{
					// if this is an if-tuple or a switch-tuple we can do positive or negated propagation
					if ((last is IfTuple) || (last is SwitchTuple))
					{
						// Branch-specific stepping is used only when the condition is a value of
						// kind 1 whose variable is of kind 1, read as a temporary produced by an
						// expression tuple with an AptExpression. Any other condition falls
						// through to plain propagation.
						IVal cond = last.operand(0);
						if (cond.getValueKind() == 1)
						{
							IVar condVar = (IVar) cond;
							int kind = condVar.getVariableKind();
							if (kind == 1)
							{
								ExprTuple et = (ExprTuple) ((ITempVariable) condVar).sourceTuple();
								AptObject etApt = et.getAptObject();
								if (etApt is AptExpression)
								{
									AptExpression ae = (AptExpression) etApt;

									if (last is IfTuple)
									{
										// Target 0 receives the state for the true outcome and
										// target 1 the state for the false outcome.
										FSAState trueFs = a.stepTrue(av, fs, ae);
										FSAState falseFs = a.stepFalse(av, fs, ae);

										changed |= setTargetState(varNo, trueFs, last, 0);
										changed |= setTargetState(varNo, falseFs, last, 1);
									}
									else
									{
										// stepSwitch is called once per target index, so target i
										// receives the state for case i. The early return below
										// skips the plain propagation to every successor.
										ITuple[] targets = last.targets();
										for (int i = 0; i < targets.Length; i++)
										{
											FSAState sfs = a.stepSwitch(av, fs, ae, i);
											changed |= setTargetState(varNo, sfs, last, i);
										}
									}
									return changed;
								}
							}
						}
					}

					// we did not do anything clever then.
					for (int i = 0; i < succs.Length; i++)
					{
						int tBBNo = (((BasicBlock) succs[i])).getId();
						changed |= (in_[tBBNo][varNo]).addItem(fs);
					}
				}
				else
				{
					// A block with no successors adds its state to the exit set only for the
					// result variable and only when it is the last block in the array.
					if ((resVarIdx == varNo) && (bbNo == (blocks.Length - 1)))
					{
						resultSet.addItem(fs);
					}
				}

				return changed;
			}
			
			/// <summary>
			/// Puts a state into the entry set of the block holding branch target targetNo of tuple
			/// t, and returns whether that set grew.
			/// </summary>
			[JavaFlags(18)]
			private bool setTargetState(int varNo, FSAState s, ITuple t, int targetNo)
			{
				int tBBNo = (((BasicBlock) t.getTarget(targetNo).basicBlock())).getId();
				return (in_[tBBNo][varNo]).addItem(s);
			}
			
			[JavaFlags(34)]
			[Inner]
			private class AssignmentInfo
			{
				[JavaFlags(0x0)]
				public ITuple[] asgs;
				[JavaFlags(0x0)]
				public StateSet[] transferInfo;
				
				[EditorBrowsable(EditorBrowsableState.Never)]
				[JavaFlags(32770)]
				private MethodContext outer;

				/// <summary>
				/// Tests by reference identity, the same comparison the rest of the analysis uses
				/// for variables.
				/// </summary>
				private bool isIn(Var[] vars, Var v)
				{
					for (int i = 0; i < vars.Length; i++)
					{
						if (vars[i] == v)
						{
							return true;
						}
					}
					return false;
				}
				
				/// <summary>
				/// Makes two passes over the tuple list, first counting the assignments to tracked
				/// variables and then filling arrays of exactly that size, so asgs[i] and
				/// transferInfo[i] always refer to the same assignment.
				/// </summary>
				[JavaFlags(0x0)]
				public AssignmentInfo(MethodContext owner, Var[] vars, ITuple tList, FSA a)
				{
					outer = owner;
					
					// count items
					int count = 0;
					for (ITuple t_ = tList; t_ != null; t_ = t_.getNext())
					{
						if ((t_ is AssignmentTuple) && isIn(vars, (Var) t_.result()))
						{
							count = count + 1;
						}
					}
					
					// allocate arrays
					int items = 0;
					asgs = new ITuple[count];
					transferInfo = new StateSet[count];
					
					// store assignments in arrays
					for (ITuple t_ = tList; t_ != null; t_ = t_.getNext())
					{
						if ((t_ is AssignmentTuple) && isIn(vars, (Var) t_.result()))
						{
							asgs[items] = t_;
							transferInfo[items] = new StateSet();
							// When the right side is a tracked variable, its states arrive at run
							// time through copy propagation, so the set starts empty.
							if ((t_.operand(0) is Var) && isIn(vars, (Var) t_.operand(0)))
							{
								// do not initialize transfer set,
								// let the main analyseGraph loop do
								// it instead
							}
							else
							{
								// store initial transfertset in lost set
								AptVariable av = ((Var) t_.result()).getVariable();
								AptObject apt = t_.getAptObject();
								if (av != null)
								{
									// Any other right side seeds the assigned variable with a
									// start state built from the assignment's expression. A null
									// AptVariable leaves the set empty.
									transferInfo[items].addItem(a.start(av, (AptExpression) apt));
								}
							}
							
							items++;
						}
					}
				}
				
				/// <summary>
				/// Adds to the set of the first entry matching tuple t by reference. A tuple that
				/// is not a tracked assignment is ignored.
				/// </summary>
				[JavaFlags(16)]
				public void addState(ITuple t, FSAState s)
				{
					for (int i = 0; i < asgs.Length; i++)
					{
						if (asgs[i] == t)
						{
							(transferInfo[i]).addItem(s);
							break;
						}
					}
				}

				/// <summary>
				/// Matches obj against the right operand of each assignment expression and adds the
				/// state to the first match only. Objects that are not AptExpression, and
				/// expressions that are not an assigned right operand, are dropped.
				/// </summary>
				[JavaFlags(16)]
				public void addResultState(AptObject obj, FSAState s)
				{
					if (obj is AptExpression)
					{
						for (int i = 0; i < asgs.Length; i++)
						{
							AptAssignmentExpression a = (AptAssignmentExpression) asgs[i].getAptObject();
							if ((a != null) && (a.getRightOperand() == obj))
							{
								(transferInfo[i]).addItem(s);
								break;
							}
						}
					}
				}
				
				/// <summary>
				/// Returns null for a tuple that is not a tracked assignment, and both callers then
				/// skip copy propagation.
				/// </summary>
				[JavaFlags(16)]
				public StateSet find(ITuple t)
				{
					for (int i = 0; i < asgs.Length; i++)
					{
						if (asgs[i] == t)
						{
							return transferInfo[i];
						}
					}
					return null;
				}
			}
			
			[JavaFlags(32)]
			[Inner]
			public class ChangeSet
			{
				/// <summary>
				/// Only the first used slots hold entries, and the array grows on demand in record.
				/// </summary>
				private MethodContext.ChangeSet.ChangeItem[] items;
				private int used;
				private const int INIT_SIZE = 50;
				
				[EditorBrowsable(EditorBrowsableState.Never)]
				[JavaFlags(32770)]
				private MethodContext outer;
				
				[JavaFlags(0x0)]
				public ChangeSet(MethodContext owner)
				{
					outer = owner;
					this.items = new MethodContext.ChangeSet.ChangeItem[INIT_SIZE];
					this.used = 0;
				}
				
				/// <summary>
				/// Plays every transition recorded for this variable at this tuple, in the order
				/// recorded, directly on the given set, and returns that same set.
				/// </summary>
				[JavaFlags(0x0)]
				public virtual StateSet apply(Var v, ITuple t, StateSet set)
				{
					StateSet guard = set;
					for (int i = 0; i < used; i++)
					{
						MethodContext.ChangeSet.ChangeItem item = items[i];
						if ((v == item.v) && (t == item.t))
						{
							guard.playChange(item.from, item.to);
						}
					}
					return guard;
				}
				
				/// <summary>
				/// Compares v and t by reference but the state with Equals, so an equal state
				/// object counts as already processed.
				/// </summary>
				[JavaFlags(0x0)]
				public virtual bool find(Var v, ITuple t, FSAState from)
				{
					bool result = false;
					int i = 0;

					while (i < used)
					{
						MethodContext.ChangeSet.ChangeItem item = items[i];
						if ((v == item.v) && (t == item.t) && from.Equals(item.from))
						{
							result = true;
							break;
						}
						i++;
					}

					return result;
				}
				
				[JavaFlags(0x0)]
				public virtual void  record(Var v, ITuple t, FSAState from, FSAState to)
				{
					// When the array is full it grows by half its size, for example from 50 to 75
					// slots, before the new entry is stored.
					if (used == (items).Length)
					{
						MethodContext.ChangeSet.ChangeItem[] bigger_items = new MethodContext.ChangeSet.ChangeItem[used + used / 2];
						java.lang.System.arraycopy(items, 0, bigger_items, 0, used);
						items = bigger_items;
					}
					
					items[used] = new MethodContext.ChangeSet.ChangeItem(this, v, t, from, to);
					used++;
				}
				
				[JavaFlags(32)]
				[Inner]
				public class ChangeItem
				{
					[JavaFlags(0x0)]
					public Var v;
					[JavaFlags(0x0)]
					public ITuple t;
					[JavaFlags(0x0)]
					public FSAState from;
					[JavaFlags(0x0)]
					public FSAState to;
					
					[JavaFlags(32770)]
					[EditorBrowsable(EditorBrowsableState.Never)]
					private MethodContext.ChangeSet outer;
					
					/// <summary>
					/// Records that at tuple t the state of v moved from from to to.
					/// </summary>
					[JavaFlags(0x0)]
					public ChangeItem(ChangeSet changeSet, Var v, ITuple t, FSAState from, FSAState to)
					{
						outer = changeSet;
						this.v = v;
						this.t = t;
						this.from = from;
						this.to = to;
					}
				}
			}
		}
	}
}
