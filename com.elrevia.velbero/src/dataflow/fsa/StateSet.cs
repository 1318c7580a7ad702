/*
 * A small growable array of distinct FSAState values, compared with Equals, plus a cursor that
 * hands out each state once. addItem skips nulls and duplicates, playChange moves one state to
 * another in place, and getRecent and changed let callers walk the states not yet read.
 */
using System;

namespace com.elrevia.velbero.dataflow.fsa
{
	/// <summary>
	/// A store of FSA states.
	/// </summary>
	public class StateSet
	{
		private const int INIT_SIZE = 4;
		private const int INCR_SIZE = 4;
		/// <summary>
		/// Slots 0 to nStates-1 hold states; any further slots are spare capacity.
		/// </summary>
		private FSAState[] states;
		private short nStates;
		/// <summary>
		/// Index of the next state getRecent returns; states at or after this index have not been
		/// read yet.
		/// </summary>
		private short recent;

		public StateSet()
		{
			nStates = 0;
			recent = 0;
			states = new FSAState[INIT_SIZE];
		}

		public StateSet(StateSet s)
		{
			nStates = s.nStates;
			recent = s.recent;
			// The copy's array is sized exactly to the count, so the next addItem to it grows the
			// array by INCR_SIZE.
			states = new FSAState[nStates];
			for (int i = 0; i < nStates; i++)
			{
				states[i] = s.states[i];
			}
		}

		public virtual void playChange(FSAState sFrom, FSAState sTo)
		{
			if (sFrom.Equals(sTo))
			{
				return ;
			}
			for (int i = 0; i < nStates; i++)
			{
				if (sFrom.Equals(states[i]))
				{
					// If the target state is already present, the source slot takes the last state
					// and the count shrinks, keeping states unique. For example, [a,b,c] changing
					// a to c becomes [c,b].
					if (haveItem(sTo))
					{
						states[i] = states[nStates - 1];
						nStates--;
						/* the recent state is kept within the count,
						* so it never passes the last state.
						*/
						if (recent > nStates)
						{
							recent = nStates;
						}
					}
					else
					{
						states[i] = sTo;
					}
					return ;
				}
			}
		}

		public bool addItem(FSAState state)
		{
			if (state == null)
			{
				return false;
			}
			if (!haveItem(state))
			{
				if (nStates == states.Length)
				{
					// The array grows by four slots at a time; a full set of 4 moves to capacity
					// 8.
					FSAState[] tmp = new FSAState[nStates + INCR_SIZE];
					Array.Copy(states, 0, tmp, 0, nStates);
					states = tmp;
				}
				states[nStates] = state;
				nStates++;
				return true;
			}
			return false;
		}

		public bool haveItem(FSAState state)
		{
			for (int i = 0; i < nStates; i++)
			{
				if (state.Equals(states[i]))
				{
					return true;
				}
			}
			return false;
		}

		public FSAState getRecent()
		{
			if (recent == nStates)
			{
				return null;
			}
			// Post-increment returns the current state and advances the cursor, so each state is
			// returned only once.
			return states[recent++];
		}

		public virtual bool changed()
		{
			return recent == nStates? false: true;
		}

		public int nItems()
		{
			return nStates;
		}

		public FSAState item(int n)
		{
			return states[n];
		}
	}
}
