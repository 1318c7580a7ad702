namespace com.elrevia.velbero.dataflow.fsa
{
	using System;
	
	/// <summary>
	/// A class implementing an integer state for the analyzer.
	/// 
	/// 
	/// </summary>
	
	public class FSAState
	{
		private int id;
		
		public virtual int getId()
		{
			return id;
		}
		
		/// <summary>
		/// Equality depends only on id; GetHashCode is not overridden here, so equal states may
		/// hash differently in hash-based collections.
		/// </summary>
		public  override bool Equals(System.Object state)
		{
			return state is FSAState && ((FSAState) state).id == id;
		}
		
		/// <summary>
		/// Create an FSA state.
		/// </summary>
		/// <param name="id">internal id of this state (used by inspector's step function)</param>
		public FSAState(int id)
		{
			this.id = id;
		}
	}
}
