namespace com.elrevia.velbero.dataflow.fsa
{
	using System;
	
	/// <summary>
	/// This data structure keeps track of all possible states of analysis
	/// within a given position (program point, node) of the AST. A state set may contain
	/// multiple states at a given point (most of the time, multiple flows merge
	/// at the point resulting into multiple states). The FSA analyzer (FSAAnalyzer)
	/// computes this state set until no more changes are generated in it, at which
	/// point a fixed point is reached. State set never contain duplicate FSA states
	/// (the FSA states are compared by their ordinals).
	/// </summary>
	
	public class StateSet
	{
		private FSAState[] _states;
		private short n;
		private short recent;
		
		public StateSet()
		{
			// Starts with room for four states and grows by four when full.
			_states = new FSAState[4];
		}
		
		public StateSet(StateSet s)
		{
			n = s.n;
			recent = s.recent;
			// The copy is sized exactly to n, so the next addItem on it grows the array at once.
			_states = new FSAState[n];
			for (int i = 0; i < n; i++)
				_states[i] = s._states[i];
		}
		
		public virtual void  playChange(FSAState sFrom, FSAState sTo)
		{
			// Changes only the first matching state; if sFrom is absent the set is left unchanged.
			if (sFrom.Equals(sTo) == true)
				return ;
			for (int i = 0; i < n; i++)
			{
				if (sFrom.Equals(_states[i]))
				{
					// When sTo is already present the slot is filled with the last state and the
					// count reduced, so no duplicate arises; order changes.
					if (haveItem(sTo))
					{
						// replace by copying last and removing duplicate
						_states[i] = _states[n - 1];
						// Removing below the recent index can leave recent greater than n, so
						// recent is brought back within n.
						n -= (short) 1;
						if (recent > n)
							recent = n;
					}
					else
					{
						_states[i] = sTo;
					}
					
					return ;
				}
			}
		}
		
		/// <summary>
		/// Adds a FSA state to the state set if the same state is not already
		/// in the set.
		/// </summary>
		/// <param name="state">a state to be added</param>
		/// <returns>true if the state was added,false if the same state was already in the set</returns>
		
		public bool addItem(FSAState state)
		{
			// Null states are never stored, so haveItem and playChange can call Equals on stored
			// entries.
			if (state == null)
				return false;
			
			if (haveItem(state))
			{
				return false;
			}
			
			if (n == _states.Length)
			{
				FSAState[] rememberStates;
				rememberStates = new FSAState[n + 4];
				System.Array.Copy(_states, 0, rememberStates, 0, n);
				_states = rememberStates;
			}
			
			// New states go at the end, so getRecent hands them out in order of addition.
			_states[n++] = state;
			return true;
		}
		
		/// <summary>
		/// Checks if a state is in the set of states.
		/// </summary>
		/// <param name="state">a state to be checked</param>
		/// <returns>true if the state is present in the set, false otherwise</returns>
		
		public bool haveItem(FSAState state)
		{
			// Linear scan comparing by id, so a set of n states costs n comparisons per add.
			for (int i = 0; i < n; i++)
				if (state.Equals(_states[i]))
					return true;
			return false;
		}
		
		/// <summary>
		/// Get a recently added state that has not been seen by an inspector yet. When
		/// all the states are seen, this returns null.
		/// </summary>
		
		public FSAState getRecent()
		{
			// Each state is returned once; recent advances past it and is never reset.
			if (recent == n)
				return null;
			return _states[recent++];
		}
		
		/// <summary>
		/// Check if the state set has no recent (not seen by an inspector) elements.
		/// </summary>
		
		public virtual bool changed()
		{
			return recent != n;
		}
		
		/// <summary>
		/// Return the number of the states that this variable has.
		/// </summary>
		
		public int nItems()
		{
			return n;
		}
		
		/// <summary>
		/// Return the n-th state in the state set. Although the order is not specified, it
		/// can be assumed that it is the same as the order in which the items were added.
		/// </summary>
		/// <param name="n">aindex relative 0</param>
		/// <returns>return the corresponding state</returns>
		public FSAState item(int n)
		{
			// No bounds check against the count; indexes between n and the array length return
			// null or stale entries.
			return _states[n];
		}
	}
}
