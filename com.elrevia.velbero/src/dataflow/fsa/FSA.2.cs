namespace com.elrevia.velbero.dataflow.fsa
{
	using com.elrevia.velbero.apt;
	
	/// <summary>
	/// A generic interface for a Finite State Automata.  A set of
	/// states which apply to a given variable is associated with each path
	/// to each point in the AST.
	/// </summary>
	
	public abstract class FSA
	{
		/// <summary>
		/// Causes the first state of this FSA to be used as the wait state.
		/// </summary>
		/// <param name="v">The underlying variable (may be ignored by this FSA)</param>
		/// <param name="init">The variable initializer (may be null, in which case ignored by this FSA)</param>
		public virtual FSAState start(com.elrevia.velbero.apt.AptVariable v, com.elrevia.velbero.apt.AptExpression init)
		{
			// The initializer is dropped by default; override this overload to use it.
			return start(v);
		}
		
		/// <returns>
		/// true if this inspector is applicable (i.e. there is any point checking) for this variable
		/// It may look at the type of the specified variable and decide, for example, whether to continue
		/// </returns>
		public abstract bool applicable(com.elrevia.velbero.apt.AptVariable v);
		
		/// <summary> Free the state associated with the exit state.</summary>
		/// <param name="v">The variable being manipulated (may be ignored by this FSA)</param>
		/// <param name="state">The state of the FSA to be finished with</param>
		/// <param name="t">Reference where this FSA finished (may be ignored by this FSA)</param>
		public virtual void  endOfPath(com.elrevia.velbero.apt.AptVariable v, FSAState state, com.elrevia.velbero.apt.AptObject t)
		{
		}
		
		/// <summary>
		/// Create the state for a single path with the underlying tree.
		/// </summary>
		/// <param name="v">the underlying variable (may be ignored by this FSA)</param>
		public abstract FSAState start(com.elrevia.velbero.apt.AptVariable v);
		
		/// <summary>
		/// Advance a single FSA state by a single node of the underlying AST.
		/// </summary>
		/// <param name="v">The underlying variable (may be ignored by this FSA)</param>
		/// <param name="state">the state of the FSA prior to the statement</param>
		/// <param name="t">a token reference of the statement (may be ignored by this FSA)</param>
		public abstract FSAState step(com.elrevia.velbero.apt.AptVariable v, FSAState state, com.elrevia.velbero.apt.AptObject t);
		
		/// <summary>
		/// Apply a single FSA state to a state set by a single node of the underlying AST.
		/// </summary>
		public virtual void  postStep(com.elrevia.velbero.apt.AptVariable v, StateSet set, com.elrevia.velbero.apt.AptObject t)
		{
		}
		
		/// <summary>
		/// States if this FSA has a postStep method
		/// </summary>
		public virtual bool havePostStep()
		{
			// Must return true when postStep is overridden, since this flag reports whether it
			// exists.
			return false;
		}
		
		/// <summary>
		/// Advance a single FSA state along a condition-true branch.
		/// </summary>
		/// <param name="v">The underlying variable (may be ignored by this FSA)</param>
		/// <param name="state">the state of the FSA prior to the statement</param>
		/// <param name="cond">the condition of the branch (may be ignored by this FSA)</param>
		public virtual FSAState stepTrue(com.elrevia.velbero.apt.AptVariable v, FSAState state, com.elrevia.velbero.apt.AptExpression cond)
		{
			// Default branches leave the state unchanged, so an FSA ignoring conditions needs to
			// override only step.
			return state;
		}
		
		/// <summary>
		/// Advance a single FSA state along a condition-false branch.
		/// </summary>
		/// <param name="v">The underlying variable (may be ignored by this FSA)</param>
		/// <param name="state">the state of the FSA prior to the statement</param>
		/// <param name="cond">the condition of the branch (may be ignored by this FSA)</param>
		public virtual FSAState stepFalse(com.elrevia.velbero.apt.AptVariable v, FSAState state, com.elrevia.velbero.apt.AptExpression cond)
		{
			return state;
		}
		
		/// <summary>Advance a single FSA state along a switch branch. </summary>
		/// <param name="v">The underlying variable (may be ignored by this FSA)</param>
		/// <param name="state">the state of the FSA prior to the statement</param>
		/// <param name="selector">an expression being switched against</param>
		/// <param name="tNo">the ordinal number of the switch branch to be taken for the mgiven state</param>
		public virtual FSAState stepSwitch(com.elrevia.velbero.apt.AptVariable v, FSAState state, com.elrevia.velbero.apt.AptExpression selector, int tNo)
		{
			return state;
		}
		
		/// <summary>
		/// Check that a set of states at the end of the AST are in an
		/// acceptable state. What is acceptable is up to the inspector. Sample warnings would
		/// be that an allocated resource hasn't been freed, or a variable hasn't been written
		/// into.
		/// </summary>
		/// <param name="s">the state(s) left over at the end of the scope or at a retrun</param>
		public virtual void  checkExitSet(StateSet s)
		{
		}
		
		/// <summary>
		/// This method defines whether FSA Analyzer should analyze
		/// state propagation through assignments and copy states
		/// if they are applicable for an assignment.
		/// </summary>
		/// <returns>true if the inspector copies states</returns>
		public virtual bool copyPropagateStates()
		{
			return false;
		}
		
		/// <summary>
		/// This method defines whether FSAAnalyzer should stop calculations
		/// of states as soon as there is an assignment.
		/// </summary>
		/// <returns>true if the inspector is initialization sensitive.</returns>
		public virtual bool stopOnAssignments()
		{
			// Defaults to stopping on assignment; copyPropagateStates defaults to false, so states
			// are not carried across assignments unless overridden.
			return true;
		}
		
		/// <summary>
		/// Set current FSAAanalyzer instance. * @param analyzer new FSAAnalyzer instance.
		/// </summary>
		public virtual void  setAnalyzer(FSAAnalyzer analyzer)
		{
			this.analyzer = analyzer;
		}
		
		/// <summary>
		/// Get bound FSAAnalyzer instance.
		/// </summary>
		/// <returns>instance of FSAAnalyzer</returns>
		public virtual FSAAnalyzer getAnalyzer()
		{
			return analyzer;
		}
		
		//
		// Inspector Data section.
		//
		
		private FSAAnalyzer analyzer;
	}
}
