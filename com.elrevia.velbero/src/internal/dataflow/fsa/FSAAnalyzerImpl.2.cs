/*
 * Runs a finite-state automaton over a method's data-flow graph. For each tracked input variable,
 * it records the set of automaton states that can reach each basic block. processMethod builds a
 * MethodContext and seeds the entry block with start states. analyseGraph then iterates to a fixed
 * point: each pending state is stepped through a block's tuples, may be split at a branch, and is
 * merged into successor blocks or into assignment targets. An optional post pass replays the
 * logged transitions tuple by tuple, and the states reaching the exit are finally handed to the
 * automaton.
 */
using System;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.tuples;

namespace com.elrevia.velbero.@internal.dataflow.fsa
{
	public partial class FSAAnalyzerImpl : com.elrevia.velbero.dataflow.fsa.FSAAnalyzer
	{
		/// <summary>
		/// Registers itself with the automaton so that calls through the automaton's analyzer reach
		/// noteResult while a method is processed.
		/// </summary>
		public FSAAnalyzerImpl(com.elrevia.velbero.dataflow.fsa.FSA automaton)
		{
			stateMachine = automaton;
            	stateMachine.setAnalyzer((com.elrevia.velbero.dataflow.fsa.FSAAnalyzer)((Object)this));
		}
        /// <summary>
        /// Set only while processMethod runs; noteResult forwards to it, so it has no context
        /// outside that window.
        /// </summary>
        private MethodContext currentContext = null;
        private com.elrevia.velbero.dataflow.fsa.FSA stateMachine;
        /// <summary>
        /// Feeds a state into the assignment table of the method being processed, keyed by the
        /// assignment whose right operand is obj.
        /// </summary>
        public virtual void noteResult(com.elrevia.velbero.apt.AptObject obj, com.elrevia.velbero.dataflow.fsa.FSAState state)
        {
            currentContext.noteResult(obj, state);
        }
        public virtual void processMethod(com.elrevia.velbero.@internal.dataflow.flowgraph.DataFlowGraph dfa)
        {
            // currentContext is assigned before any analysis step so that noteResult writes into
            // this method's assignment table.
            MethodContext methodContext = new MethodContext(this, dfa, stateMachine);
            currentContext = methodContext;
            methodContext.initInputs(stateMachine);
            methodContext.analyseGraph(stateMachine);
            // The post pass runs only when the automaton asks for one, and it reads the
            // fixed-point states, so it has to follow analyseGraph.
            if (stateMachine.havePostStep())
            {
                methodContext.postAnalyze(stateMachine);
            }
            // checkExit runs last, once the fixed point has finished adding to exitStates.
            methodContext.checkExit();
            // Cleared so the finished context is not reached by later calls to noteResult.
            currentContext = null;
        }


        public partial class MethodContext
        {
            /// <summary>
            /// Variables tracked by the analysis; an index into this array is the second index of
            /// blockStates and the inputIndex used throughout.
            /// </summary>
            private com.elrevia.velbero.@internal.dataflow.flowgraph.Var[] inputs = null;
            private com.elrevia.velbero.@internal.dataflow.flowgraph.BasicBlock[] blocks = null;
            /// <summary>
            /// blockStates[b][i] holds the states of input i that can reach the start of block b;
            /// block 0 is seeded as the entry.
            /// </summary>
            private com.elrevia.velbero.dataflow.fsa.StateSet[][] blockStates = null;
            /// <summary>
            /// Log of state transitions seen at tuples, used both to stop re-walking explored paths
            /// and to replay transitions in postAnalyze.
            /// </summary>
            private ChangeSet changes;
            /// <summary>
            /// Index of the input whose exit states are collected, or -1 when none are checked.
            /// </summary>
            private int exitIndex;
            /// <summary>
            /// States of the exitIndex input that reach the end of the last block with no
            /// successors.
            /// </summary>
            private com.elrevia.velbero.dataflow.fsa.StateSet exitStates;
            /// <summary>
            /// Per-assignment state sets that carry states from one variable into another when copy
            /// propagation is on.
            /// </summary>
            private AssignmentStates assignments;
            private FSAAnalyzerImpl analyzer;
            /// <summary>
            /// Seeds the entry block with the start state for each input that has a source-level
            /// variable; inputs without one stay empty and are skipped by every later pass. The
            /// length check covers a method with no blocks.
            /// </summary>
            public virtual void initInputs(com.elrevia.velbero.dataflow.fsa.FSA automaton)
            {
                if (blockStates.Length > 0)
                {
                    for (int index = 0; index < inputs.Length; index++)
                    {
                        com.elrevia.velbero.apt.AptVariable variable = inputs[index].getVariable();
                        if (variable != null)
                        {
                            blockStates[0][index].addItem(automaton.start(variable));
                        }
                    }
                }
            }

            public virtual void checkExit()
            {
                if (exitIndex != -1)
                {
                    analyzer.stateMachine.checkExitSet(exitStates);
                }
            }
            public virtual void noteResult(com.elrevia.velbero.apt.AptObject obj, com.elrevia.velbero.dataflow.fsa.FSAState state)
            {
                assignments.addResultState(obj, state);
            }
            /// <summary>
            /// Fixed-point loop. Every pending state in each block set is pushed through its block,
            /// then the states gathered at assignments are propagated. The whole sweep repeats
            /// until neither step adds a state or records a transition.
            /// </summary>
            public virtual void analyseGraph(com.elrevia.velbero.dataflow.fsa.FSA automaton)
            {
                int blockCount = blocks.Length;
                int inputCount = inputs.Length;
                bool changed;
				do
				{
					changed = false;
					for (int block = 0; block < blockCount; block++)
					{
						for (int input = 0; input < inputCount; input++)
						{
							// The set is queried again after each analyseBlock call, which can add
							// to this same set when the block is its own successor; the inner loop
							// ends only when getRecent yields null.
							com.elrevia.velbero.dataflow.fsa.FSAState state = blockStates[block][input].getRecent();
							while (state != null)
							{
								changed |= analyseBlock(block, input, automaton, state, (com.elrevia.velbero.dataflow.flowgraph.ITuple)(null));
								state = blockStates[block][input].getRecent();
							}
						}
					}
					// Assignment propagation can add states to block sets too, so its result also
					// keeps the loop going.
					changed |= propagateAssignments(automaton);
				}
				while (changed);
            }
            /// <summary>
            /// After the fixed point, replays each block once per input with the full set of states
            /// reaching it, so the automaton can inspect the state set at every tuple through
            /// postStep.
            /// </summary>
            public virtual void postAnalyze(com.elrevia.velbero.dataflow.fsa.FSA automaton)
            {
                int blockCount = blocks.Length;
                int inputCount = inputs.Length;
                for (int block = 0; block < blockCount; block++)
                {
                    for (int input = 0; input < inputCount; input++)
                    {
                        postAnalyzeBlock(block, input, automaton, blockStates[block][input]);
                    }
                }
            }
            private void postAnalyzeBlock(int blockIndex, int inputIndex, com.elrevia.velbero.dataflow.fsa.FSA automaton, com.elrevia.velbero.dataflow.fsa.StateSet states)
            {
                com.elrevia.velbero.@internal.dataflow.flowgraph.BasicBlock block = blocks[blockIndex];
                if (!block.isReachable())
                {
                    return;
                }
                // playChange below acts on this new set, not on the stored blockStates entry.
                com.elrevia.velbero.dataflow.fsa.StateSet current = new com.elrevia.velbero.dataflow.fsa.StateSet(states);

                com.elrevia.velbero.@internal.dataflow.flowgraph.Var variable = inputs[inputIndex];
                com.elrevia.velbero.apt.AptVariable aptVariable = variable.getVariable();
                if (aptVariable == null)
                {
                    return;
                }
                // The do-while visits every tuple from the first through the last, so the block
                // must hold at least one tuple.
                com.elrevia.velbero.dataflow.flowgraph.ITuple next = block.getFirstTuple();
                com.elrevia.velbero.dataflow.flowgraph.ITuple tuple;
                do {
                    tuple = next;
                    // Replays, in recorded order, every transition logged for this variable at
                    // this tuple, moving the set's states the way analyseBlock moved single
                    // states.
                    current = changes.apply(variable, tuple, current);
                    // When copy propagation is on and this tuple assigns to the variable, the
                    // states gathered for this assignment replace what flowed in.
                    if (tuple is com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple && automaton.copyPropagateStates() && ((Object)(tuple.result()) == (Object)(variable)))
                    {
                        com.elrevia.velbero.dataflow.fsa.StateSet assigned = assignments.find(tuple);
                        if (assigned != null)
                        {
                            current = new com.elrevia.velbero.dataflow.fsa.StateSet(assigned);
                        }
                    }
                    com.elrevia.velbero.apt.AptObject aptObject = tuple.getAptObject();
                    if (aptObject != null)
                    {
                        // postStep sees the set as it stands after this tuple's transitions,
                        // paired with the tuple's source object.
                        automaton.postStep(aptVariable, current, aptObject);
                    }
                    next = tuple.getNext();
                }
                while ((Object)(tuple) != (Object)(block.getLastTuple()));
            }
            /// <summary>
            /// Pushes each state gathered at a tracked assignment through the rest of its block,
            /// starting at the assignment tuple itself. The input used is the one whose variable
            /// receives the value.
            /// </summary>
            private bool propagateAssignments(com.elrevia.velbero.dataflow.fsa.FSA automaton)
            {
				bool changed = false;
				for (int index = 0; index < assignments.states.Length; index++)
				{
					com.elrevia.velbero.dataflow.fsa.FSAState state = assignments.states[index].getRecent();
					while (state != null)
					{
						com.elrevia.velbero.dataflow.flowgraph.ITuple tuple = assignments.tuples[index];
						int blockId = ((com.elrevia.velbero.@internal.dataflow.flowgraph.BasicBlock)(tuple.basicBlock())).getId();
						com.elrevia.velbero.dataflow.flowgraph.IVar result = tuple.result();
						int input = 0;
						// Matches by reference the input whose Var is the assignment's result;
						// input stays 0 if none matches.
						for (int candidate = 0; candidate < inputs.Length; candidate++)
						{
							if ((Object)(inputs[candidate]) == (Object)(result))
							{
								input = candidate;
								break;
							}
						}
						// Passing the tuple as startTuple makes analyseBlock begin at the
						// assignment and exempts that tuple from stopOnAssignments, so the new
						// value is not ended by its own definition.
						changed |= analyseBlock(blockId, input, automaton, state, tuple);
						state = assignments.states[index].getRecent();
					}
				}
				return changed;
            }
            /// <summary>
            /// Steps one state of one input through a block and returns true if any transition was
            /// logged or any set grew. It walks from startTuple, or from the first tuple, and stops
            /// early on an already-logged transition or a reassignment. It then routes the final
            /// state to branch targets, to all successors, or to exitStates.
            /// </summary>
            private bool analyseBlock(int blockIndex, int inputIndex, com.elrevia.velbero.dataflow.fsa.FSA automaton, com.elrevia.velbero.dataflow.fsa.FSAState startState, com.elrevia.velbero.dataflow.flowgraph.ITuple startTuple)
            {
				com.elrevia.velbero.@internal.dataflow.flowgraph.BasicBlock block = blocks[blockIndex];
				// Unreachable blocks and inputs without a source variable never contribute states.
				if (!block.isReachable())
				{
					return false;
				}
				com.elrevia.velbero.@internal.dataflow.flowgraph.Var variable = inputs[inputIndex];
				com.elrevia.velbero.apt.AptVariable aptVariable = variable.getVariable();
				if (aptVariable == null)
				{
					return false;
				}
				com.elrevia.velbero.dataflow.flowgraph.ITuple next;
				if (startTuple == null)
				{
					next = block.getFirstTuple();
				}
				else
				{
					next = startTuple;
				}
				com.elrevia.velbero.dataflow.fsa.FSAState state = startState;
				com.elrevia.velbero.dataflow.flowgraph.ITuple tuple;
				bool changed = false;
				com.elrevia.velbero.dataflow.fsa.StateSet assigned;
				com.elrevia.velbero.dataflow.fsa.FSAState previous;
				com.elrevia.velbero.apt.AptObject aptObject;
				do
				{
					tuple = next;
					// A logged transition from this same state at this tuple means the rest of the
					// path was already walked. Without this check each sweep would log the same
					// transition again and set changed, and analyseGraph would not stop.
					if (changes.find(variable, tuple, state))
					{
						return changed;

					}
					if (tuple is com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple)
					{
						// An assignment that reads this variable adds the current state to the
						// assignment's set, and propagateAssignments later carries it into the
						// assigned variable.
						if (automaton.copyPropagateStates() && ((Object)(tuple.operand(0)) == (Object)(variable)))
						{
							assigned = assignments.find(tuple);
							if (assigned != null)
							{
								changed |= assigned.addItem(state);
							}
						}
						// Reassigning the variable ends this path through endOfPath, except at
						// startTuple, which is the assignment the walk began from.
						if (automaton.stopOnAssignments() && ((Object)(tuple) != (Object)(startTuple)) && ((Object)(tuple.result()) == (Object)(variable)))
						{
							automaton.endOfPath(aptVariable, state, tuple.getAptObject());
							return changed;
						}
					}
					previous = state;
					aptObject = tuple.getAptObject();
					if (aptObject != null)
					{
						// step is consulted only for tuples that carry a source object; other
						// tuples leave the state unchanged.
						state = automaton.step(aptVariable, state, aptObject);
					}
					// States are compared by reference here, while ChangeSet.find compares the
					// from state with Equals.
					if ((Object)(previous) != (Object)(state))
					{
						changes.record(variable, tuple, previous, state);
						changed = true;
					}
					next = tuple.getNext();
				}
				while ((Object)(tuple) != (Object)(block.getLastTuple()));
				com.elrevia.velbero.dataflow.flowgraph.IBasicBlock[] successors = block.getSuccessors();
				if (successors != null)
				{
					// A branch whose condition comes from a source expression can send a different
					// state down each edge; any other block end falls through to the plain
					// successor loop.
					if ((tuple is com.elrevia.velbero.@internal.dataflow.tuples.IfTuple) || (tuple is com.elrevia.velbero.@internal.dataflow.tuples.SwitchTuple))
					{
						com.elrevia.velbero.dataflow.flowgraph.IVal condition = tuple.operand(0);
						// Only the kinds checked here reach the casts to IVar and ITempVariable
						// that follow.
						if (condition.getValueKind() == 1)
						{
							com.elrevia.velbero.dataflow.flowgraph.IVar conditionVariable = (com.elrevia.velbero.dataflow.flowgraph.IVar)(condition);
							if (conditionVariable.getVariableKind() == 1)
							{
								com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple source = (com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple)(((com.elrevia.velbero.dataflow.flowgraph.ITempVariable)(conditionVariable)).sourceTuple());
								com.elrevia.velbero.apt.AptObject sourceObject = ((com.elrevia.velbero.@internal.dataflow.tuples.ReferenceToApt)(source)).getAptObject();
								if (sourceObject is com.elrevia.velbero.apt.AptExpression)
								{
									com.elrevia.velbero.apt.AptExpression expression = (com.elrevia.velbero.apt.AptExpression)(sourceObject);
									if (tuple is com.elrevia.velbero.@internal.dataflow.tuples.IfTuple)
									{
										// For an if, target 0 receives the state after stepTrue
										// and target 1 the state after stepFalse.
										com.elrevia.velbero.dataflow.fsa.FSAState trueState = automaton.stepTrue(aptVariable, state, expression);
										com.elrevia.velbero.dataflow.fsa.FSAState falseState = automaton.stepFalse(aptVariable, state, expression);
										changed |= addTargetState(inputIndex, trueState, tuple, 0);
										changed |= addTargetState(inputIndex, falseState, tuple, 1);
									}
									else
									{
										// For a switch, target k gets the result of stepSwitch
										// with index k; with three targets, stepSwitch is called
										// with 0, 1 and 2.
										com.elrevia.velbero.dataflow.flowgraph.ITuple[] targets = tuple.targets();
										for (int target = 0; target < targets.Length; target++)
										{
											com.elrevia.velbero.dataflow.fsa.FSAState targetState = automaton.stepSwitch(aptVariable, state, expression, target);
											changed |= addTargetState(inputIndex, targetState, tuple, target);
										}
									}
									// Branch targets take the place of the successor loop, so here
									// states reach the following blocks only through
									// addTargetState.
									return changed;
								}
							}
						}
					}
					for (int successor = 0; successor < successors.Length; successor++)
					{
						int blockId = ((com.elrevia.velbero.@internal.dataflow.flowgraph.BasicBlock)(successors[successor])).getId();
						// Without a resolved branch, every successor receives the same final
						// state.
						changed |= blockStates[blockId][inputIndex].addItem(state);
					}
				}
				else if ((exitIndex == inputIndex) && (blockIndex == (blocks.Length - 1)))
				{
					exitStates.addItem(state);
				}
				return changed;
            }
            /// <summary>
            /// Maps a branch target tuple to its block id and adds the state to that block's set
            /// for the input.
            /// </summary>
            private bool addTargetState(int inputIndex, com.elrevia.velbero.dataflow.fsa.FSAState state, com.elrevia.velbero.dataflow.flowgraph.ITuple tuple, int target)
            {
                int blockId = ((com.elrevia.velbero.@internal.dataflow.flowgraph.BasicBlock)(tuple.getTarget(target).basicBlock())).getId();
                return blockStates[blockId][inputIndex].addItem(state);
            }

            /// <summary>
            /// Parallel arrays that pair each tracked assignment tuple with the states its assigned
            /// variable can start in; one index is shared by tuples and states.
            /// </summary>
            private class AssignmentStates
            {
                public com.elrevia.velbero.dataflow.flowgraph.ITuple[] tuples = null;
                public com.elrevia.velbero.dataflow.fsa.StateSet[] states = null;
                private MethodContext context;
                /// <summary>
                /// Membership test by reference identity.
                /// </summary>
                private bool contains(com.elrevia.velbero.@internal.dataflow.flowgraph.Var[] variables, com.elrevia.velbero.@internal.dataflow.flowgraph.Var variable)
                {
                    for (int index = 0; index < variables.Length; index++)
                    {
                        if ((Object)(variables[index]) == (Object)(variable))
                        {
                            return true;
                        }
                    }
                    return false;
                }
                /// <summary>
                /// Makes two passes over the tuple list. The first counts assignments to a variable
                /// in vars so both arrays get exactly that size; the second fills them in the same
                /// order.
                /// </summary>
                public AssignmentStates(MethodContext owner, com.elrevia.velbero.@internal.dataflow.flowgraph.Var[] vars, com.elrevia.velbero.dataflow.flowgraph.ITuple tList, com.elrevia.velbero.dataflow.fsa.FSA automaton)
                {
                    context = owner;
                    int count = 0;
                    com.elrevia.velbero.dataflow.flowgraph.ITuple tuple;
                    for (tuple = tList; tuple != null; tuple = tuple.getNext())
                    {
                        if (tuple is com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple && contains(vars, (com.elrevia.velbero.@internal.dataflow.flowgraph.Var)(tuple.result())))
                        {
                            count++;
                        }
                    }
                    int index = 0;
                    com.elrevia.velbero.dataflow.flowgraph.ITuple current;
                    tuples = new com.elrevia.velbero.dataflow.flowgraph.ITuple[count];
					states = new com.elrevia.velbero.dataflow.fsa.StateSet[count];
                    for (current = tList; current != null; current = current.getNext())
                    {
                        if (current is com.elrevia.velbero.@internal.dataflow.tuples.AssignmentTuple && contains(vars, (com.elrevia.velbero.@internal.dataflow.flowgraph.Var)(current.result())))
                        {
                            tuples[index] = current;
                            states[index] = new com.elrevia.velbero.dataflow.fsa.StateSet();
                            // An assignment copying another tracked variable starts empty and is
                            // filled by propagation. Any other right-hand side seeds the set with
                            // the start state for that expression, unless the result has no source
                            // variable.
                            if (current.operand(0) is com.elrevia.velbero.@internal.dataflow.flowgraph.Var && contains(vars, (com.elrevia.velbero.@internal.dataflow.flowgraph.Var)(current.operand(0))))
                            {
                            }
                            else
                            {
                                com.elrevia.velbero.apt.AptVariable variable = ((com.elrevia.velbero.@internal.dataflow.flowgraph.Var)(current.result())).getVariable();
                                com.elrevia.velbero.apt.AptObject aptObject = current.getAptObject();
                                if (variable != null)
                                {
                                    // The source object is cast to AptExpression, so an assignment
                                    // reaching here must carry an expression.
                                    states[index].addItem(automaton.start(variable, (com.elrevia.velbero.apt.AptExpression)(aptObject)));
                                }
                            }
                            index++;
                        }
                    }
                }
                /// <summary>
                /// Adds to the first entry holding t; a tuple that is not tracked is ignored.
                /// </summary>
                public void addState(com.elrevia.velbero.dataflow.flowgraph.ITuple t, com.elrevia.velbero.dataflow.fsa.FSAState s)
                {
                    for (int index = 0; index < tuples.Length; index++)
                    {
                        if ((Object)(tuples[index]) == (Object)(t))
                        {
                            states[index].addItem(s);
                            break;
                        }
                    }
                }
                /// <summary>
                /// Matches obj by reference against the right operand of each assignment and adds
                /// the state to the first match; non-expression objects are ignored.
                /// </summary>
                public void addResultState(com.elrevia.velbero.apt.AptObject obj, com.elrevia.velbero.dataflow.fsa.FSAState s)
                {
                    if (obj is com.elrevia.velbero.apt.AptExpression)
                    {
                        for (int index = 0; index < tuples.Length; index++)
                        {
                            // Each tracked tuple's source object is cast to an assignment
                            // expression; a null object is skipped by the check below.
                            com.elrevia.velbero.apt.AptAssignmentExpression assignment = (com.elrevia.velbero.apt.AptAssignmentExpression)(tuples[index].getAptObject());
                            if (assignment != null && (Object)(((com.elrevia.velbero.apt.AptBinaryExpression)(assignment)).getRightOperand()) == (Object)(obj))
                            {
                                states[index].addItem(s);
                                break;
                            }
                        }
                    }
                }
                /// <summary>
                /// Returns the stored set itself, so a caller that adds to it changes the table;
                /// returns null when t is not a tracked assignment.
                /// </summary>
                public com.elrevia.velbero.dataflow.fsa.StateSet find(com.elrevia.velbero.dataflow.flowgraph.ITuple t)
                {
                    for (int index = 0; index < tuples.Length; index++)
                    {
                        if ((Object)(tuples[index]) == (Object)(t))
                        {
                            return states[index];
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Append-only log of state transitions keyed by variable and tuple, kept in an array
            /// that grows on demand.
            /// </summary>
            public class ChangeSet
            {
                private ChangeItem[] items;
                private int count;
                private MethodContext context;
                public ChangeSet(MethodContext owner)
                {
                    context = owner;
                    // Starts with room for 50 entries.
                    items = new ChangeItem[50];
                    count = 0;
                }
                /// <summary>
                /// Plays every logged transition for v at t onto set in the order recorded, and
                /// returns the same set object it was given.
                /// </summary>
                public virtual com.elrevia.velbero.dataflow.fsa.StateSet apply(com.elrevia.velbero.@internal.dataflow.flowgraph.Var v, com.elrevia.velbero.dataflow.flowgraph.ITuple t, com.elrevia.velbero.dataflow.fsa.StateSet set)
                {
                    for (int index = 0; index < count; index++)
                    {
                        ChangeItem item = items[index];
                        if ((Object)(v) == (Object)(item.v) && (Object)(t) == (Object)(item.t))
                        {
                            set.playChange(item.from, item.to);
                        }
                    }
                    return set;
                }
                /// <summary>
                /// v and t match by reference; the from state matches by Equals.
                /// </summary>
                public virtual bool find(com.elrevia.velbero.@internal.dataflow.flowgraph.Var v, com.elrevia.velbero.dataflow.flowgraph.ITuple t, com.elrevia.velbero.dataflow.fsa.FSAState from)
                {
                    for (int index = 0; index < count; index++)
                    {
                        ChangeItem item = items[index];
                        if ((Object)(v) == (Object)(item.v) && (Object)(t) == (Object)(item.t) && from.Equals((Object)(item.from)))
                        {
                            return true;
                        }
                    }
                    return false;
                }
                public virtual void record(com.elrevia.velbero.@internal.dataflow.flowgraph.Var v, com.elrevia.velbero.dataflow.flowgraph.ITuple t, com.elrevia.velbero.dataflow.fsa.FSAState from, com.elrevia.velbero.dataflow.fsa.FSAState to)
                {
                    // When the array is full it grows by 20: the 51st record copies 50 entries
                    // into a 70-slot array.
                    if (count == items.Length)
                    {
                        ChangeItem[] grown = new ChangeItem[count + 20];
                        Array.Copy(items, 0, grown, 0, count);
                        items = grown;
                    }
                    items[count] = new ChangeItem(this, v, t, from, to);
                    count++;
                }

                /// <summary>
                /// One logged transition: variable v at tuple t moved from the from state to the to
                /// state.
                /// </summary>
                public class ChangeItem
                {
                    public com.elrevia.velbero.@internal.dataflow.flowgraph.Var v;
                    public com.elrevia.velbero.dataflow.flowgraph.ITuple t;
                    public com.elrevia.velbero.dataflow.fsa.FSAState from;
                    public com.elrevia.velbero.dataflow.fsa.FSAState to;
                    private ChangeSet changeSet;
                    public ChangeItem(ChangeSet changeSet, com.elrevia.velbero.@internal.dataflow.flowgraph.Var v, com.elrevia.velbero.dataflow.flowgraph.ITuple t, com.elrevia.velbero.dataflow.fsa.FSAState from, com.elrevia.velbero.dataflow.fsa.FSAState to)
                    {
                        this.changeSet = changeSet;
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
