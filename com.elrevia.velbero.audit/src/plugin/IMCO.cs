/*
 * Builds object-state automata from an XML file and checks during dataflow that each tracked
 * variable only receives method calls its current state allows. setParameters must run first to
 * store the file path. getFSA then reads every class element, makes one ObjectState per state
 * element and one MethodCall per method element, and wraps them in one
 * ValidObjectStateTransaitions per class. The automaton's start, step and conditional callbacks
 * look up the current state's transfers by the called method's name and report AuditIMCO messages
 * through the enclosing IMCO. A malformed definition stops loading with
 * AutomataBadXmlFormatException.
 */
using System;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
    public class IMCO : com.elrevia.velbero.audit.impl.AuditRuleImpl
    {
        /// <summary>
        /// Set only by setParameters. When it is null or empty, getFSA returns no automata.
        /// </summary>
        private System.String automataDescriptionPath;
        /// <summary>
        /// Name of the class element getFSA is reading now. reportXmlError appends it, so an error
        /// names the class whose definition failed. After loading it still holds the last class
        /// name read; each automaton gets its own copy through its constructor.
        /// </summary>
        private System.String className;

        /// <summary> The constructor registers with parent rule and sets level.
        /// 
        /// </summary>
        public IMCO()
            : base(4100)
        {
        }

        /// <summary>
        /// Always throws, so code after a call to it in getFSA never runs for that input. The
        /// message is msg, the IMCO.automatonDefError message string and the current className,
        /// joined by spaces.
        /// </summary>
        private void reportXmlError(System.String msg)
        {
            throw (new AutomataBadXmlFormatException(msg + ' ' + getMessageString("IMCO.automatonDefError") + ' ' + className));
        }

        public override void  setParameters(IParameterRegistry registry)
        {
            // The cast throws InvalidCastException if the registry returns a parameter that is not
            // an IStringParameter.
            IStringParameter automataDescriptionPathString = (IStringParameter)registry.getParameter("AutomatonFilePath", 2);
            automataDescriptionPath = automataDescriptionPathString.getValue();
        }

        /// <summary> This is called by the apt only once - at the initialization phase.
        /// There are N automata per XML document with N objects each of which has descr.
        /// 
        /// <P><I>This is an internal API for Audit runtime.</I>
        /// 
        /// </summary>
        public override FSA[] getFSA()
        {
            // With no configured file the rule contributes no automata instead of failing.
            if (automataDescriptionPath == null || automataDescriptionPath.Length == 0)
            {
                return new FSA[0];
            }

            java.io.File automataDescriptionFile =
                new java.io.File(automataDescriptionPath);
            XMLParser parser = new XMLParser();

            // Any parse failure stops loading with the IMCO.parseError message string, so no
            // partial set of automata is returned.
            if (!parser.parse(automataDescriptionFile))
            {
                throw new AutomataBadXmlFormatException(
                    getMessageString("IMCO.parseError"));
            }

            // Get class element
            XMLParser.Element classElement = parser.getElement("/class");

            SafeArrayList automata = new SafeArrayList();

            // Walks the first class element and the class elements that follow it. Each one yields
            // at most one automaton.
            for (; classElement != null; classElement = classElement.getNextElement("class"))
            {
                // Stored in the field rather than in a local so that reportXmlError can include
                // it.
                className = classElement.getAttribute("name");

                if (className == null)
                {
                    reportXmlError(getMessageString("IMCO.noClassName"));
                }

                ObjectState initState = null;
                SafeArrayList states = new SafeArrayList();
                java.util.HashMap stateMap = new java.util.HashMap();
                // State ids count from 1 for each class in document order, so the first state of
                // every class has id 1.
                int stateId = 0;
                // First pass: every state is created and registered before any transition is read,
                // so a method may name a target state declared later in the same class.
                for (XMLParser.Element stateElement = classElement.getFirstElement("state"); stateElement != null; stateElement = stateElement.getNextElement("state"))
                {
                    ObjectState state = new ObjectState(++stateId);

                    state.name = stateElement.getAttribute("name");

                    if (state.name == null)
                    {
                        reportXmlError(getMessageString("IMCO.noStateName"));
                    }

                    System.String isFinal = stateElement.getAttribute("final");

                    // Only the exact, case-sensitive string true marks a state final. A missing
                    // attribute or any other value, such as TRUE, makes it non-final.
                    state.isFinal = isFinal != null && isFinal.Equals("true");

                    System.String isInit = stateElement.getAttribute("init");

                    if (isInit != null && isInit.Equals("true"))
                    {
                        // A second state with init true is rejected, so each class has at most one
                        // explicit initial state.
                        if (initState != null)
                        {
                            reportXmlError(getMessageString("IMCO.oneInitialState"));
                        }
                        initState = state;
                    }

                    // HashMap.put returns the value the key had before, so a non-null result means
                    // this state name was already used in the same class.
                    if (stateMap.put(state.name, state) != null)
                    {
                        reportXmlError(
                            getMessageString("IMCO.duplicatedStateName"));
                    }

                    states.add(state);
                }

                // A class with no state elements is skipped without error and gets no automaton.
                // This also keeps sts[0] below within range.
                if (states.size() == 0)
                {
                    continue;
                }

                ObjectState[] sts = (ObjectState[])states.toArray(new ObjectState[states.size()]);

                int i = 0;
                // Second pass over the same state elements in the same order, so sts[i] is the
                // state the first pass created for this element.
                for (XMLParser.Element stateElement = classElement.getFirstElement("state"); stateElement != null; stateElement = stateElement.getNextElement("state"))
                {
                    ObjectState state = sts[i++];

                    SafeArrayList methodsList = new SafeArrayList();

                    // Each method element becomes one MethodCall, kept in document order. The step
                    // callbacks use the first entry whose name matches, so this order decides
                    // which of two overlapping entries wins.
                    for (XMLParser.Element methodElement = stateElement.getFirstElement("method"); methodElement != null; methodElement = methodElement.getNextElement("method"))
                    {
                        MethodCall call = new MethodCall();

                        call.methodName = methodElement.getAttribute("name");
                        methodsList.add(call);

                        // The call has already been added to the list, but reportXmlError throws,
                        // so the whole list is discarded.
                        if (call.methodName == null)
                        {
                            reportXmlError(getMessageString("IMCO.noMethodName"));
                        }

                        XMLParser.Element ifTrue = methodElement.getFirstElement("iftrue");

                        if (ifTrue != null)
                        {
                            // A target named in to is looked up in this class's stateMap, so it
                            // must be a state of the same class. An unknown name stops loading.
                            System.String to = ifTrue.getAttribute("to");

                            if (to == null)
                            {
                                reportXmlError(getMessageString("IMCO.noNameAttribute"));
                            }
                            if ((call.ifTrue = (ObjectState)stateMap.get(to)) == null)
                            {
                                reportXmlError(
                                    getMessageString("IMCO.state") + ' ' + to
                                    + ' ' + getMessageString("IMCO.notDefined"));
                            }
                        }

                        XMLParser.Element ifFalse =
                            methodElement.getFirstElement("iffalse");

                        if (ifFalse != null)
                        {
                            System.String to = ifFalse.getAttribute("to");

                            if (to == null)
                            {
                                reportXmlError(getMessageString("IMCO.noNameAttribute"));
                            }
                            if ((call.ifFalse = (ObjectState)stateMap.get(to)) == null)
                            {
                                reportXmlError(
                                    getMessageString("IMCO.state") + ' ' + to
                                    + ' ' + getMessageString("IMCO.notDefined"));
                            }
                        }

                        // step gives the unconditional target used by step(). conditionalStep also
                        // falls back to it when the requested branch target is absent.
                        XMLParser.Element step = methodElement.getFirstElement("step");

                        if (step != null)
                        {
                            System.String to = step.getAttribute("to");

                            if (to == null)
                            {
                                reportXmlError(getMessageString("IMCO.noNameAttribute"));
                            }
                            if ((call.step =
                                     (ObjectState)stateMap.get(to)) == null)
                            {
                                reportXmlError(
                                    getMessageString("IMCO.state") + ' ' + to
                                    + ' ' + getMessageString("IMCO.notDefined"));
                            }
                        }

                        // Each method needs either a step target or both iftrue and iffalse. For
                        // example, a method with only iftrue is rejected, while one with step and
                        // iftrue is accepted.
                        if (call.step == null)
                        {
                            if (call.ifFalse == null || call.ifTrue == null)
                            {
                                reportXmlError(
                                    getMessageString("IMCO.transitionsForState")
                                    + ' ' + state.name + ' '
                                    + getMessageString("IMCO.notProperlyDefined"));
                            }
                        }
                    }
                    // Every state gets a transfers array, empty when it lists no methods, so the
                    // lookup loops in step and conditionalStep run over it without a null check.
                    state.transfers = (MethodCall[])methodsList.toArray(new MethodCall[methodsList.size()]);
                }

                // When no state has init true, the first declared state is used.
                if (initState == null)
                {
                    initState = sts[0];
                }

                // The first declared state is passed as undefState, the state start gives a
                // variable that was not just assigned a new object. When no init state is marked,
                // undefState and initState are the same state.
                ValidObjectStateTransaitions automaton =
                    new ValidObjectStateTransaitions(
                        this, className, sts, initState, sts[0]);

                automata.add(automaton);
            }

            return (FSA[])automata.toArray(new FSA[automata.size()]);
        }

        //AUTOMATA SECTION BELOW

        public class AutomataBadXmlFormatException : java.lang.RuntimeException
        {
            public AutomataBadXmlFormatException(System.String msg)
                : base(msg)
            { }
        }

        /// <summary>
        /// One allowed method in a state. getFSA rejects a null methodName, the literal * matches
        /// any method name, and each of the three targets is null when its element is absent.
        /// </summary>
        public class MethodCall
        {
            public ObjectState ifTrue;
            public ObjectState ifFalse;
            public ObjectState step;
            public System.String methodName;

            public MethodCall()
            {
            }
        }

        /// <summary>
        /// One state of a class automaton. The id passed to FSAState is the 1-based position that
        /// getFSA assigns.
        /// </summary>
        public class ObjectState
            : FSAState
        {
            public System.String name;
            public MethodCall[] transfers;
            /// <summary>
            /// Checked by endOfPath: a variable whose lifetime ends in a state not marked final is
            /// reported.
            /// </summary>
            public bool isFinal;

            public ObjectState(int id)
                : base(id)
            {
            }
        }

        //ValidObjectStateTransaitions

        public class ValidObjectStateTransaitions
            : FSA
        {
            /// <summary>
            /// The qualified name that a variable's referenced class must equal exactly, with case,
            /// for applicable to accept the variable.
            /// </summary>
            public System.String className;
            public ObjectState[] states;
            /// <summary>
            /// Returned by both start overloads, except when the starting expression assigns a
            /// newly created object.
            /// </summary>
            public ObjectState undefState;
            public ObjectState initState;

            /// <summary>
            /// Used only to issue messages, so every report is attributed to the IMCO rule that
            /// built this automaton.
            /// </summary>
            private IMCO enclosingInstance;

            public override bool copyPropagateStates()
            {
                return true;
            }

            /// <summary> Called when variable in question ends its lifetime.</summary>
            public override void endOfPath(AptVariable v, FSAState state, AptObject t)
            {
                // The cast holds because every state this automaton hands out is an ObjectState.
                // AuditIMCO.3 is reported at t when the variable ends in a non-final state.
                if (!((ObjectState)state).isFinal)
                {
                    enclosingInstance.message(t, "AuditIMCO.3", null);
                }
            }

            /// <summary>
            /// Both branch callbacks share conditionalStep and differ only in which branch target
            /// they prefer.
            /// </summary>
            public virtual FSAState stepIfTrue(AptVariable v, FSAState state, AptObject t)
            {
                return conditionalStep(v, state, t, true);
            }

            public virtual FSAState stepIfFalse(AptVariable v, FSAState state, AptObject t)
            {
                return conditionalStep(v, state, t, false);
            }

            /// <summary> Specialized callback for if statement conditions.
            /// 
            /// </summary>
            private FSAState conditionalStep(AptVariable v, FSAState state, AptObject t, bool ifTrue)
            {
                // Only an if statement whose condition is itself a method call is handled. Any
                // other node or condition leaves the state unchanged.
                if (!(t is AptIfStatement))
                {
                    return state;
                }

                AptIfStatement ifs = (AptIfStatement)t;

                if (!(ifs.getCondition() is AptMethodCallExpression))
                {
                    return state;
                }

                AptMethodCallExpression call = (AptMethodCallExpression)ifs.getCondition();
                AptMethod meth = call.getMethod();

                // The call must have a resolved method and must be made on this very variable.
                // Calls with no target, or on other variables, leave the state unchanged.
                if (meth == null || call.getTarget() == null || call.getTarget().getReferencedVariable() != v)
                {
                    return state;
                }

                System.String methodName = meth.getName();
                ObjectState curState = (ObjectState)state;

                // Linear search in declaration order: the first entry whose name equals the called
                // method's name, or is *, decides. For example, with transfers [*, close], a call
                // to close matches * first.
                for (int i = 0; i < curState.transfers.Length; i++)
                {
                    if (curState.transfers[i].methodName.Equals(methodName) || curState.transfers[i].methodName.Equals("*"))
                    {
                        // The branch target is used when it is present; otherwise step is
                        // returned. For automata built by getFSA, step is non-null whenever either
                        // branch target is missing.
                        if (ifTrue && curState.transfers[i].ifTrue != null)
                        {
                            return curState.transfers[i].ifTrue;
                        }
                        else if (!ifTrue && curState.transfers[i].ifFalse != null)
                        {
                            return curState.transfers[i].ifFalse;
                        }
                        else
                        {
                            return curState.transfers[i].step;
                        }
                    }
                }

                // A call with no matching entry is reported with AuditIMCO.1, and the variable
                // keeps its current state.
                enclosingInstance.message(call, "AuditIMCO.1", new object[] { meth });
                return state;
            }

            public override FSAState start(AptVariable v, AptExpression expr)
            {
                // Only an assignment whose right side creates an object starts in initState. For
                // example, x = new C() starts at initState, while x = y starts at undefState.
                bool isCreation =
                    expr is AptAssignmentExpression &&
                    ((AptAssignmentExpression)expr).getRightOperand() is AptObjectCreationExpression;
                return isCreation?initState:undefState;
            }

            /// <summary> Update of set of proper states based on stateless callees: 
            /// e.g. close().
            /// 
            /// </summary>
            public override FSAState step(AptVariable v, FSAState state, AptObject t)
            {
                // Only method calls matter here. Other nodes leave the state unchanged.
                if (!(t is AptMethodCallExpression))
                {
                    return state;
                }

                AptMethodCallExpression call = (AptMethodCallExpression)t;
                AptMethod meth = call.getMethod();

                if (meth == null || call.getTarget() == null || call.getTarget().getReferencedVariable() != v)
                {
                    return state;
                }

                System.String methodName = meth.getName();
                ObjectState curState = (ObjectState)state;

                for (int i = 0; i < curState.transfers.Length; i++)
                {
                    if (curState.transfers[i].methodName.Equals(methodName) || curState.transfers[i].methodName.Equals("*"))
                    {

                        // A matching entry with a step target moves there unconditionally.
                        if (curState.transfers[i].step != null)
                        {
                            return curState.transfers[i].step;
                        }

                        // A matching entry that has only branch targets is reported with
                        // AuditIMCO.2 when the call's value is unused. Either way the state stays
                        // the same here.
                        if (!call.isUsed())
                        {
                            enclosingInstance.message(call, "AuditIMCO.2", new object[] { meth });
                        }

                        return state;
                    }
                }

                // An unmatched call is reported with AuditIMCO.1, and the variable keeps its
                // current state.
                enclosingInstance.message(call, "AuditIMCO.1", new object[] { meth });
                return state;
            }

            /// <summary> Must be here.</summary>
            public override FSAState start(AptVariable v)
            {
                // Any start without an expression begins in undefState.
                return undefState;
            }

            /// <summary> Situate for particular automaton. 
            /// 
            /// i.e. set of variables that the automaton manages. 
            /// 
            /// </summary>
            public override bool applicable(AptVariable v)
            {
                // Accepts only variables whose type kind is 500 or 502 and whose referenced class
                // has exactly this automaton's className. The null check keeps getQualifiedName
                // from being called on a type that has no referenced class.
                AptType type = v.getType();
                return ((type.getKind() == AptObject.CLASS_TYPE || type.getKind() == AptObject.INTERFACE_TYPE)
                        && type.getReferencedClass() != null
                        && type.getReferencedClass().getQualifiedName().Equals(className));
            }

            public ValidObjectStateTransaitions(IMCO enclosingInstance, System.String className, ObjectState[] states, ObjectState initState, ObjectState undefState)
            {
                this.enclosingInstance = enclosingInstance;
                this.className = className;
                this.states = states;
                this.initState = initState;
                this.undefState = undefState;
            }
        }
    }
}
