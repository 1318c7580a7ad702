/*
 * Builds object-state checks from an XML automaton file and applies them during data-flow
 * analysis. setParameters stores the file path. getFSA parses the file and, for each class element
 * that has states, builds ObjectState nodes and MethodCall transitions into one
 * ValidObjectStateTransaitions automaton. The analysis then drives each automaton for each
 * variable of the named class. start picks the first state, step and the conditional steps follow
 * method calls on that variable, and endOfPath reports paths that stop in a non-final state. A
 * malformed definition aborts getFSA with AutomataBadXmlFormatException.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.dataflow.fsa;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.plugin
{
/**
 * The IMCO Rule
 */
public class IMCO : AuditRule
{
  /// <summary>
  /// Set by setParameters; when it is null or empty, getFSA returns an empty array.
  /// </summary>
  private string automatonFilePath;
  /// <summary>
  /// Holds the name of the class element being parsed; throwError appends it so each error names
  /// the definition it came from.
  /// </summary>
  private string className;

  public IMCO()
    : base(4)
  {
  }

  public override bool requiresDataFlowAnalysis()
  {
    return true;
  }

  /// <summary>
  /// Never returns normally, so callers need no code after it.
  /// </summary>
  private void throwError(string msg)
  {
    throw new AutomataBadXmlFormatException(msg + ' ' + Messages.getString("IMCO.automatonDefError") + ' ' + className);
  }
	
  public override void setParameters(IParameterRegistry registry)
  {
    com.elrevia.velbero.core.IStringParameter filePath = (com.elrevia.velbero.core.IStringParameter)(registry.getParameter("AutomatonFilePath", 2));
		automatonFilePath = filePath.getValue();
  }

  public override FSA[] getFSA()
  {
      SafeArrayList list = new SafeArrayList();

      if ((automatonFilePath != null) && ((automatonFilePath.Length) != 0))
      {
        XMLParser parser = new XMLParser();

        if ( !parser.parse(automatonFilePath) )
        {
          throw new AutomataBadXmlFormatException(Messages.getString("IMCO.parseError") );
        }
        XMLParser.Element elClass;
        // Class elements are read in document order, and each one yields at most one automaton.
        for ( elClass = parser.getElement("/class");
              elClass != null;
              elClass = elClass.getNextElement("class") )
        { 
          className = elClass.getAttribute("name");
          if (className == null)
            throwError(Messages.getString("IMCO.noClassName"));
          ObjectState initState = null;
          // xList keeps the states in document order so the second pass can pair them by index.
          // vec maps names to states, which lets a transition name a state declared after it.
          SafeArrayList xList = new SafeArrayList();
		  java.util.HashMap vec = new java.util.HashMap();
		  // State ids count up from 1 within each class.
		  int safetyCheck = 0;

          for ( XMLParser.Element e = elClass.getFirstElement("state");
                e != null;
                e = e.getNextElement("state") )
          {
            ObjectState objS = new ObjectState(++safetyCheck);
            objS.name = e.getAttribute("name");
            if (objS.name == null)
              throwError(Messages.getString("IMCO.noStateName"));
            string att = e.getAttribute("final");
            // Only the exact text "true" makes a state final or initial; any other value or a
            // missing attribute means false.
            objS.isFinal = ((att != null) && att.Equals("true"));
            att = e.getAttribute("init");
            if (att != null && att.Equals("true"))
            {
              if (initState != null)
                throwError(Messages.getString("IMCO.oneInitialState"));
              initState = objS;
            }
	    // put returns the earlier state stored under the same name, so a non-null result means a
	    // duplicate name.
	    if (vec.put(objS.name, objS)!=null)
		    throwError(Messages.getString("IMCO.duplicatedStateName"));
            xList.add(objS);
          }
          // A class without states produces no automaton.
          if (xList.size() == 0)
            continue;
          ObjectState[] xStates = (ObjectState[])xList.toArray( new ObjectState[xList.size()] );

          int i=0;
          // This second pass walks the same state elements in the same order, so i stays aligned
          // with xStates. All names are now known, so targets can be resolved.
          for ( XMLParser.Element e = elClass.getFirstElement("state");
                e != null;
                e = e.getNextElement("state") )
          {
            ObjectState objS = xStates[i++];
            SafeArrayList xTransfers = new SafeArrayList();
            for ( XMLParser.Element de = e.getFirstElement("method");
                  de != null;
                  de = de.getNextElement("method") )
            {
              MethodCall mc = new MethodCall();
              mc.methodName = de.getAttribute("name");
              xTransfers.add(mc);
              if (mc.methodName == null)
                 throwError(Messages.getString("IMCO.noMethodName"));
              XMLParser.Element subel;
              subel = de.getFirstElement("iftrue");
              if (subel != null)
              {
                string toState = subel.getAttribute("to");
                if (toState == null)
                  throwError(Messages.getString("IMCO.noNameAttribute"));
                mc.ifTrue = (ObjectState)(vec.get(toState));
                if (mc.ifTrue == null)
                  throwError(Messages.getString("IMCO.state") + ' ' + toState + ' ' + Messages.getString("IMCO.notDefined"));
              }
              subel = de.getFirstElement("iffalse");
              if (subel != null)
              {
                string toState = subel.getAttribute("to");
                if (toState == null)
                  throwError(Messages.getString("IMCO.noNameAttribute"));
                mc.ifFalse = (ObjectState)(vec.get(toState));
                if (mc.ifFalse == null)
                  throwError(Messages.getString("IMCO.state") + ' ' + toState + ' ' + Messages.getString("IMCO.notDefined"));
              }
              subel = de.getFirstElement("step");
              if (subel != null)
              {
                string toState = subel.getAttribute("to");
                if (toState == null)
                  throwError(Messages.getString("IMCO.noNameAttribute"));
                mc.step = (ObjectState)vec.get(toState);
                if (mc.step == null)
                  throwError(Messages.getString("IMCO.state") + ' ' + toState + ' ' + Messages.getString("IMCO.notDefined"));
              }
              // A transition needs a step target, or both iftrue and iffalse. For example, iftrue
              // alone without step fails here. This guarantees that stepConditional never returns
              // null for a matched transition.
              if (mc.step == null && (mc.ifFalse == null || mc.ifTrue == null))
              {
                throwError(Messages.getString("IMCO.transitionsForState") + ' ' + objS.name + ' ' + Messages.getString("IMCO.notProperlyDefined"));
              }
            } 
            SafeArrayList xx = xTransfers;
            objS.transfers = (MethodCall[])xx.toArray( new MethodCall[xx.size()] );
          } 
          // Without an init="true" state, the first declared state is the initial one.
          if (initState == null)
            initState = xStates[0];
          // The first declared state also serves as the undefined state, which start uses for
          // variables not created with new.
          ValidObjectStateTransaitions fsa = new ValidObjectStateTransaitions(this, className, xStates, initState, xStates[0]);
          list.add(fsa);
        }
      }
    SafeArrayList x = list;
    return (FSA[])x.toArray( new FSA[x.size()] );
  }

  /// <summary>
  /// A node of the automaton. transfers lists its outgoing transitions in document order, and the
  /// first matching one wins.
  /// </summary>
  public class ObjectState : FSAState
  {
    public string name;
    public MethodCall[] transfers;
    /** Indicates if this state is a final state*/
    public bool isFinal;

    public ObjectState( int id )
      : base(id)
    {
    }
  }

  /// <summary>
  /// Holds the target states for one method name, or for "*", which matches any method. ifTrue and
  /// ifFalse apply when the call is an if condition, and step applies otherwise or as a fallback.
  /// getFSA ensures step, or both ifTrue and ifFalse, are set.
  /// </summary>
  public class MethodCall
  {
     public ObjectState ifTrue;
     public ObjectState ifFalse;
     public ObjectState step;
     public string methodName;
  }

  /**
   * An FSA which checks if the the object states are transfered properly.
   */      
  public class ValidObjectStateTransaitions : FSA
  {
    /** name of the class for which this FSA works*/
    public string className;

    /** set of states*/
    public ObjectState[] states;

    /// <summary>
    /// The state a variable enters when start cannot see it assigned a new object.
    /// </summary>
    public ObjectState undefState;

    public ObjectState initState;

    private IMCO outer;

    public ValidObjectStateTransaitions(IMCO outer, string className, ObjectState[] states, ObjectState initState, ObjectState undefState)
    {
      this.outer = outer;
      this.className = className;
      this.states = states;
      this.initState = initState;
      this.undefState = undefState;
    }

    public override bool copyPropagateStates()
    {
      return true;
    }

    /// <summary>
    /// Called when a path ends; a variable left in a non-final state is reported with AuditIMCO.3
    /// at t.
    /// </summary>
    public override void endOfPath(AptVariable v, FSAState state, AptObject t)
    {
      if (!((ObjectState)state).isFinal)
        outer.message(t, "AuditIMCO.3", null);
    }

    public override FSAState stepIfTrue(AptVariable v, FSAState state, AptObject t)
    {
      return stepConditional(v, state, t, true);
    }

    public override FSAState stepIfFalse(AptVariable v, FSAState state, AptObject t)
    {
      return stepConditional(v, state, t, false);
    }

    /// <summary>
    /// Handles only an if statement whose condition is a method call on v itself. The target for
    /// the branch direction wins, and the step target is used otherwise. For example, with
    /// iftrue="A" and step="B", the true branch goes to A and the false branch goes to B. A call
    /// with no matching transition is reported with AuditIMCO.1, and the state is kept.
    /// </summary>
    private FSAState stepConditional(AptVariable v, FSAState state, AptObject t, bool dir)
    {
      if(t is com.elrevia.velbero.apt.AptIfStatement)
      {
        com.elrevia.velbero.apt.AptIfStatement ls = (com.elrevia.velbero.apt.AptIfStatement)t;
        if(ls.getCondition() is AptMethodCallExpression)
        {
          AptMethodCallExpression mcalx = (AptMethodCallExpression)(ls.getCondition());
          AptMethod meth = mcalx.getMethod();
          if(meth != null && mcalx.getTarget() != null && mcalx.getTarget().getReferencedVariable() == v)
          {    
            string name = meth.getName();
            ObjectState os = (ObjectState)state;
            for(int i = 0; i < os.transfers.Length; i++)
            {   
              // Transitions are checked in order, and "*" matches any name, so a "*" entry placed
              // before a named entry shadows it.
              if (os.transfers[i].methodName.Equals(name) || os.transfers[i].methodName.Equals("*"))
              {
                if (dir && os.transfers[i].ifTrue != null)
                {
                  return os.transfers[i].ifTrue;
                }
                if (!dir && os.transfers[i].ifFalse != null)
                {
                  return os.transfers[i].ifFalse;
                }
                return os.transfers[i].step;
              }
            }
            outer.message( mcalx, "AuditIMCO.1", new object[] {meth});
          }
        }
      }
      // Any other statement leaves the state unchanged.
      return state;
    }

    /// <summary>
    /// Only an assignment whose right side creates a new object enters the initial state. Any other
    /// start expression, such as an assignment from a method result, enters the undefined state.
    /// </summary>
    public override FSAState start(AptVariable v, AptExpression expr)
    {
      if(expr is com.elrevia.velbero.apt.AptAssignmentExpression)
      {
        AptExpression rightOp = ((com.elrevia.velbero.apt.AptAssignmentExpression)expr).getRightOperand();
        if(rightOp is com.elrevia.velbero.apt.AptObjectCreationExpression)
          return initState;
      }
      return undefState;
    }
    
    /// <summary>
    /// Follows a plain method call on v through the step target of the first matching transition.
    /// </summary>
    public override FSAState step(AptVariable v, FSAState state, AptObject t)
    {
      if(t is AptMethodCallExpression)
      {
        AptMethodCallExpression mcalx = (AptMethodCallExpression)t;
        AptMethod meth = mcalx.getMethod();
        if(meth != null && mcalx.getTarget() != null && mcalx.getTarget().getReferencedVariable() == v)
        {    
          string name = meth.getName();
          ObjectState os = (ObjectState)state;
          for(int i = 0; i < os.transfers.Length; i++)
          {   
            if (os.transfers[i].methodName.Equals(name) || os.transfers[i].methodName.Equals("*"))
            {
              // A matching transition with only iftrue/iffalse keeps the state when used as a
              // plain call; if the call's result is also unused, AuditIMCO.2 is reported.
              if (os.transfers[i].step != null)
              return os.transfers[i].step;
              else if (!mcalx.isUsed())
              {
                outer.message(mcalx, "AuditIMCO.2", new object[] {meth});
              }
              return state;
            }
          }

          // A call with no matching transition in the current state is reported with AuditIMCO.1,
          // and the state is kept.
          outer.message(t, "AuditIMCO.1", new object[] {meth});
        }
      }
      return state;
    }

    /// <summary>
    /// Without a start expression, the variable begins in the undefined state.
    /// </summary>
    public override FSAState start(AptVariable v)
    {
      return undefState;
    }

    /// <summary>
    /// Tracks only variables whose type kind is one of two values and whose referenced class has a
    /// qualified name equal to the className read from the XML.
    /// </summary>
    public override bool applicable(AptVariable v)
    {
      AptType type = v.getType();
      return ((type.getKind() == 123 ||
              type.getKind() == 125) &&
              type.getReferencedClass() != null &&
              type.getReferencedClass().getQualifiedName().Equals(className) );
    }
  }

  /// <summary>
  /// Unchecked exception thrown by getFSA when the file cannot be parsed or its definitions are
  /// inconsistent.
  /// </summary>
  public class AutomataBadXmlFormatException : java.lang.RuntimeException
  {
    public AutomataBadXmlFormatException(string msg)
      : base(msg)
    {
    }
  }
}
}
