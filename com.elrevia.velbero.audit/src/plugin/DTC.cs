/*
 * Counts the distinct explicit casts applied to each tracked variable along data flow and reports
 * when a variable is cast more often than the "maxcasts" parameter allows. The rule supplies one
 * automaton, TypeSetFSA, which starts every variable in a shared empty initial state. Each new
 * cast moves the variable to a VariableState whose id is the number of casts recorded so far. Once
 * the limit is reached, a further cast creates one message on the first cast, attaches the other
 * recorded casts to it, and every later cast is attached to that message too.
 */
using System.Security;
using System.Xml.Serialization;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.ms.vjsharp.util.zip;
using System.Runtime.CompilerServices;

namespace com.elrevia.velbero.audit.plugin
{
    using AptCastExpression = com.elrevia.velbero.apt.AptCastExpression;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using AptType = com.elrevia.velbero.apt.AptType;
    using AptVariable = com.elrevia.velbero.apt.AptVariable;
    using IAuditMessage = com.elrevia.velbero.core.audit.IAuditMessage;
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
    using FSAState = com.elrevia.velbero.dataflow.fsa.FSAState;
    using FSA = com.elrevia.velbero.dataflow.fsa.FSA;
    using IParameterRegistry = com.elrevia.velbero.core.IParameterRegistry;
    public class DTC : com.elrevia.velbero.audit.impl.AuditRuleImpl
    {
        /* package */
        private static DTC.VariableState initState = new DTC.VariableState();
        /// <summary>
        /// Read from "maxcasts", default 1; sizes each cast array and caps how many casts are
        /// recorded before reporting.
        /// </summary>
        private int maxCasts;
        public DTC() : base(4100)
        {
        }
        /* package */
        public class VariableState : com.elrevia.velbero.dataflow.fsa.FSAState
        {
            /* package */
            public AptCastExpression[] casts = null;
            /* package */
            public IAuditMessage msg = null;
            /* package */
            public VariableState(int maxCasts, DTC.VariableState prev, AptCastExpression cast) : base(prev.getId() + 1)
            {
                // no previous casts
                if (prev.casts == null)
                    casts = new AptCastExpression[maxCasts];
                else
                    casts = (AptCastExpression[])prev.casts.Clone();
                // State n keeps its casts in slots 0 to n-1; each state copies the array of the
                // state it was built from.
                casts[getId() - 1] = cast;
                return;
            }
            /* package */
            public VariableState() : base(0)
            {
            }
        }
        /// <summary>
        /// Holds the owning rule so it can read maxCasts and create messages.
        /// </summary>
        public class TypeSetFSA : com.elrevia.velbero.dataflow.fsa.FSA
        {
            private com.elrevia.velbero.audit.plugin.DTC owner;
            public virtual FSAState start(AptVariable v, AptObject t)
            {
                // Every variable starts in the same shared state with id 0 and no casts.
                return DTC.initState;
            }
            public override FSAState step(AptVariable v, FSAState state, AptObject t)
            {
                if (t is AptCastExpression)
                {
                    AptCastExpression cast = (AptCastExpression)t;
                    // Only explicit casts whose operand directly refers to the tracked variable
                    // count.
                    if (cast.getOperand().getReferencedVariable() == v && !cast.isImplicitCast())
                    {
                        DTC.VariableState vaState = (DTC.VariableState)state;
                        int id = vaState.getId();
                        // check that this cast expression already exists
                        int i = id;
                        // A cast already recorded, for example the same expression reached again
                        // through a loop, leaves the state unchanged.
                        while (--i >= 0)
                        {
                            if (vaState.casts[i] == cast)
                                return state;
                        }
                        // With maxCasts 1, the first cast moves id 0 to 1; a second distinct cast
                        // sees id 1, which is not below 1, so it is reported.
                        if (id < this.owner.maxCasts)
                            return new DTC.VariableState(this.owner.maxCasts, vaState, cast);
                        // issue message
                        if (vaState.msg == null)
                        {
                            // The message is stored on the state, so later casts reaching this
                            // state join it instead of opening a new one.
                            vaState.msg = this.owner.message(vaState.casts[0], "AuditDTC", null);
                            if (vaState.msg != null)
                            {
                                // Attaches the remaining recorded casts, slots 1 to maxCasts-1.
                                for (int k = 1; k < this.owner.maxCasts; ++k)
                                    this.owner.message(vaState.msg, vaState.casts[k], "AuditDTC", null);
                            }
                        }
                        // The current cast is attached too.
                        if (vaState.msg != null)
                            this.owner.message(vaState.msg, t, "AuditDTC", null);
                    }
                }
                return state;
            }
            public override FSAState start(AptVariable v)
            {
                return DTC.initState;
            }
            /// <summary>
            /// Only variables whose type kind is one of these three values are tracked.
            /// </summary>
            public override bool applicable(AptVariable v)
            {
                AptType type = v.getType();
                int kind = type.getKind();
                return kind == AptObject.CLASS_TYPE || kind == AptObject.INTERFACE_TYPE || kind == AptObject.POINTER_TYPE;
            }
            /* package */
            public TypeSetFSA(com.elrevia.velbero.audit.plugin.DTC owner)
            {
                this.owner = owner;
                if (owner == null)
                    throw new java.lang.NullPointerException();
            }
        }
        public override void setParameters(IParameterRegistry registry)
        {
            maxCasts = (int)registry.getIntegerValue("maxcasts", 1);
        }
        /// <summary>
        /// Each call creates a new automaton bound to this rule instance.
        /// </summary>
        public override FSA[] getFSA()
        {
            return new FSA[] { new DTC.TypeSetFSA(this) };
        }
    }
}
