using java.util;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;
using com.elrevia.velbero.@internal.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>
	/// Plugin to check if a variable is referenced without a null test after being checked.
	/// Based on null's FSA: The possible values for this FSA are:
	/// UNDEF - The state given to the variable if not found for the current pass.
	/// VALID - The variable has been compared with null and the state is evaluated in a true true else condition.
	/// CHECKED - The variable has been compared with null and the state is evaluated in a false true else condition.
	/// CHECKED_DEREF - This is the same as checked but the variable has been has been dereferenced at least once the
	/// the condition that gave it the checked state.
	/// DEREF - The variable has never been compared with null but has been dereferenced.
	/// </summary>
	public class NSR : AuditRule
	{
		public NSR() : base(4)
		{
		}

		public override bool requiresDataFlowAnalysis()
		{
			return true;
		}

		/// <summary>
		/// Reports each variable that reached CHECKED_DEREF, with one sub-message per null check or
		/// null assignment and one per dereference. The map is cleared afterwards so entries do not
		/// carry over to the next method.
		/// </summary>
		public override void visitMethod(AptMethod method)
		{
			Iterator it = this.suspectVars.entrySet().iterator();
			while (it.hasNext())
			{
				Map.Entry entry = (Map.Entry) it.next();
				AptVariable variable = (AptVariable) entry.getKey();
				NSR.VarState state = (NSR.VarState) entry.getValue();
				object[] args = new object[]{variable.getName()};
				IAuditMessage msg = this.message(variable, "AuditNSR.1", args);
				if (msg != null)
				{
					//Apply to iIllegal checked variables
					int size = state.@checked.size();
					IAuditMessage subMsg = msg;
					for (int i = 0; i < size; i++)
					{
						AptObject cause = (AptObject) state.@checked.get(i);
						// A null assignment as the cause gets a different message than a
						// comparison with null.
						this.message(subMsg, cause, cause is AptAssignmentExpression ? "AuditNSR.6"
							 : "AuditNSR.3", args);
					}
					//Apply to dereference positions
					size = state.dereferenced.size();
					subMsg = msg;
					for (int i = 0; i < size; i++)
						this.message(subMsg, (AptObject)state.dereferenced.get(i), "AuditNSR.5", args);
				}
			}
			this.suspectVars.clear();
		}

		public override FSA[] getFSA()
		{
			return new FSA[]{new NSR.NullSuspiciousFSA(this)};
		}

		public HashMap suspectVars = new HashMap();

		/// <summary>
		/// State ids used throughout are 1 UNDEF, 2 CHECKED, 3 DEREF, 4 CHECKED_DEREF and 5 VALID.
		/// These two shared instances carry no lists, so nothing may add to them.
		/// </summary>
		public static readonly NSR.VarState undefState = new NSR.VarState(1);

		public static readonly NSR.VarState validState = new NSR.VarState(5);

		/// <summary>Detailed state for the FSA.</summary>
		public class VarState : FSAState
		{
			public VarState(int id) : base(id)
			{
			}

			public SafeArrayList @checked;

			public SafeArrayList dereferenced;
		}

		public class NullSuspiciousFSA : FSA
		{
			private NSR owner;
			
			public override bool applicable(AptVariable v)
			{
				// Only variables of non-builtin types are tracked.
				return !v.getType().isBuitlinType();
			}

			public override FSAState start(AptVariable v)
			{
				return NSR.undefState;
			}

			public override FSAState start(AptVariable v, AptExpression init)
			{
				// A declaration such as "T x = null" starts in CHECKED, with the initialiser
				// recorded as the cause.
				if (init is AptAssignmentExpression && ((AptBinaryExpression) (AptAssignmentExpression
					) init).getRightOperand().getKind() == AptObject.LITERAL_NULL)
				{
					NSR.VarState state = new NSR.VarState(2);

					state.@checked = new SafeArrayList();

					state.@checked.add(init);

					return state;
				}
				return NSR.undefState;
			}

			private bool refToVar(AptExpression e, AptVariable var)
			{
				// Only a bare access to the variable counts. A qualified access such as a.x refers
				// to a member of another object.
				return e is AptVariableAccessExpression && ((AptAccessExpression) (AptVariableAccessExpression
					) e).getReference() == null && e.getReferencedVariable() == var;
			}

			public override FSAState stepTrue(AptVariable v, FSAState state, AptExpression
				 cond)
			{
				// On the true branch, x != null proves non-null and x == null is the suspicious
				// case. stepFalse mirrors this.
				switch (cond.getKind())
				{
					
					case AptObject.NOT_EQUAL_TO:
					return this.stepEquals(v, state, cond, true);
					
					case AptObject.EQUAL_TO:
					return this.stepEquals(v, state, cond, false);
					
					default:
					return state;
					
				}
			}

			public override FSAState stepFalse(AptVariable v, FSAState state, AptExpression
				 cond)
			{
				switch (cond.getKind())
				{
					
					case AptObject.EQUAL_TO:
					return this.stepEquals(v, state, cond, true);
					
					case AptObject.NOT_EQUAL_TO:
					return this.stepEquals(v, state, cond, false);
					
					default:
					return state;
					
				}
			}

			private FSAState stepEquals(AptVariable v, FSAState fsaState, AptExpression condition
				, bool stateTrue)
			{
				AptBinaryExpression be = (AptBinaryExpression) condition;
				//Check if we or the inverse cast the v to the null value 
				if ((this.refToVar(be.getLeftOperand(), v) && Util.isNull(be.getRightOperand().getDomain())
					) || (this.refToVar(be.getRightOperand(), v) && Util.isNull(be.getLeftOperand().getDomain()
					))) //Found the predicate
				{
					// stateTrue marks the branch where the variable is known to be non-null.
					if (stateTrue)
					  return NSR.validState;
					NSR.VarState state = (NSR.VarState) fsaState;
					//Ignore the value if the condition has already been used for checking
					if (state.@checked != null)
						for(int i = 0, n = state.@checked.size(); i < n; i++)
							if (state.@checked.get(i) == condition)
								return fsaState;
					switch (state.getId())
					{
						
						case 5:
						return fsaState;
						
						// A variable that was dereferenced and is now compared with null becomes
						// CHECKED_DEREF and is recorded as suspect.
						case 3:
						NSR.VarState csState = new NSR.VarState(4);
						csState.dereferenced = state.dereferenced;
						csState.@checked = new SafeArrayList();
                        csState.@checked.add(condition);
                        this.owner.suspectVars.put(v, csState);
						return csState;
						
						case 1:
						csState = new NSR.VarState(2);
						csState.@checked = new SafeArrayList();
						csState.@checked.add(condition);
						return csState;
						
						default:
						// In CHECKED or CHECKED_DEREF, the condition is appended in place to the
						// existing list.
						state.@checked.add(condition);
						break;
						
					}
				}
				return fsaState;
			}

			public override FSAState step(AptVariable v, FSAState state, AptObject obj)
			{
				if (obj is AptAccessExpression)
				{
					AptExpression r = ((AptAccessExpression) obj).getReference();
					if (this.refToVar(r, v))
					{
						AptObjectDomain od = r.getDomain().asObject();
                        // If we are unsure about the values, or if there could be no null variables then ignore this event.
                        if (od == null || !od.mayBeNull() || od.containsNull())
                            return state;
						NSR.VarState nstate = (NSR.VarState) state;
						//Ignore the value if the dereference has already been used
						if (nstate.dereferenced != null)
							for (int i = 0, n = nstate.dereferenced.size(); i < n; i++)
							    if (nstate.dereferenced.get(i) == obj)
							        return state;
					    switch (nstate.getId())
						{
                            case 5:
                                return state;

                            // A dereference after a null check is the first suspect case, moving
                            // CHECKED to CHECKED_DEREF.
                            case 2:
                                {
                                    //First suspect dereference here
                                    NSR.VarState csState = new NSR.VarState(4);
                                    // The checked list is shared with the previous state, not
                                    // copied.
                                    csState.@checked = nstate.@checked;
                                    csState.dereferenced = new SafeArrayList();
                                    csState.dereferenced.add(obj);
                                    this.owner.suspectVars.put(v, csState);
                                    return csState;
                                }
                            case 1:
                                {
                                    NSR.VarState dState = new NSR.VarState(3);
                                    dState.dereferenced = new SafeArrayList();
                                    dState.dereferenced.add(obj);
                                    return dState;
                                }
                            default:
                                //DEREF or CHECKED_DEREF
                                nstate.dereferenced.add(obj);
                                break;
						}
					}
				}
				else
				{
					if (obj is AptAssignmentExpression)
					{
						AptAssignmentExpression assign = (AptAssignmentExpression) obj;
						if (this.refToVar(assign.getLeftOperand(), v))
						{
							// Assigning null restarts the variable as CHECKED, with the assignment
							// as the only cause. Any other assignment makes it VALID and drops the
							// recorded dereferences.
							if (assign.getRightOperand().getKind() == AptObject.LITERAL_NULL)
							{
								NSR.VarState nstate = new NSR.VarState(2);
								nstate.@checked = new SafeArrayList();
								nstate.@checked.add(assign);
								return nstate;
							}
							else
							{
								state = NSR.validState;
							}
						}
					}
				}
				return state;
			}

			public NullSuspiciousFSA(NSR enclosing)
			{
			    this.owner = enclosing;
			}
		}
	}
}
