/*
 * Tracks explicit casts of each applicable variable along data-flow paths with a finite-state
 * automaton. Each state records the distinct casts seen so far. Once maxCasts are recorded, every
 * further distinct cast reports one message tying all of them together.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.dataflow.fsa;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> DownCastToSameType
	/// </summary>
	public class DTC : AuditRule
    {
        public DTC()
            : base(4)
        {
        }
                
        public override void setParameters(IParameterRegistry registry)
        {
            // Defaults to 1, so a second distinct cast of a variable on one path is reported.
            this.maxCasts = (int) registry.getIntegerValue("maxcasts",1);
        }

        public override bool requiresDataFlowAnalysis()
        {
            return true;
        }

        public override FSA[] getFSA()
        {
            return new FSA[] { new TypeSetFSA(this) };
        }

        /// <summary>
        /// The state id equals the number of casts recorded. The start state has id 0 and no array.
        /// </summary>
        public class VariableState : FSAState
        {
            public AptCastExpression[] casts;
            public IAuditMessage msg;

            public VariableState(int maxCasts, VariableState prev,
                                 AptCastExpression cast) : base(prev.getId() + 1)
            {
                // The array of size maxCasts is created at the first recorded cast. Later states
                // take over their predecessor's array.
                if (prev.casts == null)
                    casts = new AptCastExpression[maxCasts];
                else
                    casts = prev.casts;
                // For example, the first cast from the start state is stored at index 0, and the
                // new state has id 1.
                casts[getId() - 1] = cast;
            }

            public VariableState() : base(0)
            {
            }
        }


        public class TypeSetFSA : FSA
        {
            public TypeSetFSA(DTC outer)
            {
                outerInstance = outer;
            }

            private DTC outerInstance;

            public override FSAState start(AptVariable v, AptObject t)
            {
                return DTC.start;
            }

            public override FSAState step(AptVariable v, FSAState state,
                                           AptObject t)
            {
                if (t is AptCastExpression)
                {
                    AptCastExpression cast = (AptCastExpression) t;
                    // Only explicit casts whose operand refers directly to the tracked variable
                    // count.
                    if (((AptUnaryExpression) cast).getOperand().getReferencedVariable() == v &&
                        !cast.isImplicitCast())
                    {
                        VariableState vstate = (VariableState) state;
                        int count = vstate.getId();
                        // A cast already recorded on this path leaves the state unchanged, so a
                        // loop passing the same cast again is not counted twice.
                        for (int i = count; --i >= 0;)
                            if (vstate.casts[i] == cast)
                                // Note that a state that loops all the
                                // way thru here is considered unreachable,
                                // and the path containing it will never
                                // be explored.
                                return state;
                        // With maxCasts 1, the first cast moves from id 0 to id 1. The next
                        // distinct cast finds 1 not below 1 and is reported.
                        if (count < outerInstance.maxCasts)
                            return new VariableState(outerInstance.maxCasts, vstate, 
                                                     (AptCastExpression) t);
                        else
                        {
                            // The message is built once per state, anchored at the first cast,
                            // with the other recorded casts attached to it.
                            if (vstate.msg == null)
                            {
                                vstate.msg = outerInstance.message(vstate.casts[0], "AuditDTC", null);

                                if (vstate.msg != null)
                                {
                                    for (int i = 1; i < outerInstance.maxCasts; i++)
                                        outerInstance.message(vstate.msg, vstate.casts[i], "AuditDTC", null);
                                }
                            }
                            // Each cast beyond the limit is added to the same message. If message
                            // returned null, nothing is added.
                            if (vstate.msg != null)
                                outerInstance.message(vstate.msg, (AptObject)t, "AuditDTC", null);
                        }
                    }
                }
                return state;
            }

            public override FSAState start(AptVariable v)
            {
                return DTC.start;
            }

            public override bool applicable(AptVariable v)
            {
                AptType type = v.getType();
                // Only variables matching one of these two kind codes are tracked.
                if (type.getKind() == 123 || v.getKind() == 125)
                    return true;
                else
                    return false;
            }
        }

        // Maximum number of casts of a given variable.
        private int maxCasts;

        /// <summary>
        /// One start state is shared by every automaton and every variable.
        /// </summary>
        static VariableState start = new VariableState();
    }
}
