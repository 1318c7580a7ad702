/*
 * Abstract base for a finite-state automaton that the dataflow engine runs per variable.
 * applicable chooses the variables it covers, start gives a variable's initial state, and step
 * maps that state across each node. Branch hooks, end-of-path and post-step callbacks, exit-set
 * checks and policy flags all have neutral defaults, so a subclass overrides only what it needs.
 * Each instance also holds the analyzer given to setAnalyzer.
 */
namespace com.elrevia.velbero.dataflow.fsa
{
	using AptAccessExpression = com.elrevia.velbero.apt.AptAccessExpression;
	using AptClass = com.elrevia.velbero.apt.AptClass;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptExpressionStatement = com.elrevia.velbero.apt.AptExpressionStatement;
	using AptMethod = com.elrevia.velbero.apt.AptMethod;
	using AptObject = com.elrevia.velbero.apt.AptObject;
	using AptStatement = com.elrevia.velbero.apt.AptStatement;
	using AptVariable = com.elrevia.velbero.apt.AptVariable;

	public abstract class FSA
	{
		/// <summary>
		/// Subclasses decide here, per variable, whether this automaton applies to it.
		/// </summary>
		public abstract bool applicable(AptVariable v);

		/// <summary>
		/// Specifies start state for a local variable's FSA at variable's
		/// declaration point.
		/// </summary>
		/// <returns> start FSAState for given variable
		/// </returns>
		public abstract FSAState start(AptVariable v);

		/// <returns>  start FSAState for given variable initialized with init
		/// </returns>
		public virtual FSAState start(AptVariable v, AptExpression init)
		{
			// By default the initializer is ignored, and the state is the same as for a
			// declaration without one; override this to let the initial value choose the state.
			return start(v);
		}

		/// <summary>
		/// Tells lcfsa engine to stop traversal along the current path. This is useful when
		/// a condition statement yields false while path still in lcfsa.
		/// </summary>
		/// <param name="v">AptLocalVariable
		/// </param>
		/// <param name="state">FSAState
		/// </param>
		/// <param name="t">AptStatement will be one of TreeNodeContext, AptClass or AptMethod
		/// </param>
		public virtual void endOfPath(AptVariable v, FSAState state, AptObject t)
		{
			// do nothing
		}

		/// <summary>
		/// The default does nothing; unlike step, this hook receives the whole StateSet and not a
		/// single state.
		/// </summary>
		public virtual void postStep(AptVariable v, StateSet set, AptObject t)
		{
			// empty
		}

		/// <summary>
		/// The base returns false, matching its empty postStep.
		/// </summary>
		public virtual bool havePostStep()
		{
			return false;
		}

		/// <summary>
		/// The default returns the incoming state unchanged on the true edge of a condition, so a
		/// condition never changes the state unless a subclass overrides this.
		/// </summary>
		public virtual FSAState stepTrue(AptVariable v, FSAState state, AptExpression cond)
		{
			return state;
		}

		/// <summary>
		/// The false edge likewise passes the state through unchanged.
		/// </summary>
		public virtual FSAState stepFalse(AptVariable v, FSAState state, AptExpression cond)
		{
			return state;
		}

		/// <summary>
		/// A switch selector also leaves the state unchanged by default, and the branch number tNo
		/// is ignored here.
		/// </summary>
		public virtual FSAState stepSwitch(AptVariable v, FSAState state, AptExpression selector, int tNo)
		{
			return state;
		}

		/// <summary>
		/// For a given statement node, set the FSAState of a given
		/// variable to the new state.
		/// </summary>
		/// <returns> a new FSAState
		/// </returns>
		public abstract FSAState step(AptVariable v, FSAState state, AptObject t);

		///   <summary> For some FSAs such as dvL, s may not be the exit set, and in that
		///   case, this FSA may think that the exit set has reharched its limit.
		///   checkExitSet will check all the state in set and cent out on
		///   state it is responsible for.  And add the check oned state to exit
		///   set.
		///   </summary>
		///   <param name="s">     This is the exit set of the FSA when reach the exit basic
		///   block. </param>
		public virtual void checkExitSet(StateSet s)
		{
			// do nothing
		}

		/// <summary>Specification for FSAs that are sensitive to whether the FSA
		/// argument is assigned in a subexpression.  Used in cfg.cfsa.SyncAnalyzer.
		/// Copy Propogation is poor in Velbero, so we defer its implimentation.
		/// This function tells the cfsa engine whether the new state of the track
		/// variable needs to look at new state of variables in rhs of an
		/// assignment expression.  See CopyPropogation example in the class comment
		/// of cfsa engine for more information.
		/// <p>
		/// Called with true, indicates that the analysis
		/// should agressively copy the state of the assignment rhs variables to the new
		/// state lhs.  This is best used for flow sensitive analyses like dependence.
		/// Usually, copy propogation is called for the first element of the
		/// expression statment node no matter whether it is an assignment or not.
		/// In other words, if the track variable appears anywhere in the tree node,
		/// copy propogation is applied and will affect its calling on the next
		/// element.  For analyses on design pattern matching, it seems that such
		/// agressive policy kills too many signals.  This specification allows the
		/// FSA to control such policy.
		/// </p>
		/// </summary>
		public virtual bool copyPropagateStates()
		{
			return false;
		}

		/* This function tells the cfsa engine whether the statement in which the
		* track variable is assigned must be the last statement treated.
		* Called with true, indicates that the analysis must stop processing
		* that path.
		*/
		public virtual bool stopOnAssignments()
		{
			return true;
		}

		/// <summary>
		/// Set only by setAnalyzer; until then getAnalyzer returns null.
		/// </summary>
		private FSAAnalyzer theAnalyzer;

		public virtual void setAnalyzer(FSAAnalyzer analyzer)
		{
			theAnalyzer = analyzer;
		}

		public virtual FSAAnalyzer getAnalyzer()
		{
			return theAnalyzer;
		}
	}
}
