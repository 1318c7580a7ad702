/*
 * Wraps an integer state id. Two states are equal when both are FSAState with the same id, so
 * separate instances with one id count as the same state in StateSet lookups.
 */
namespace com.elrevia.velbero.dataflow.fsa
{
	/// <summary>
	/// Track variable state stored as an integer. Values 0 .. 15 reserved for
	/// general properties that need to be agreed upon by caller and callee FSMAs.
	/// Individual FSMAs have to specify their own property values.
	/// </summary>
	public class FSAState
	{
		private int id;

		public virtual int getId()
		{
			return id;
		}

		/// <summary>
		/// How two FSAStates are compared.
		/// </summary>
		/// <returns> boolean
		/// </returns>
		public  override bool Equals(object state)
		{
			// A null argument or one that is not an FSAState gives false.
			return (state is FSAState && ((FSAState) state).id == id) ? true : false;
		}

		public FSAState(int id)
		{
			this.id = id;
		}
	}
}
