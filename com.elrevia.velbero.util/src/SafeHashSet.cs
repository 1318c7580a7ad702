/*
 * Implements ISafeSet as a Hashtable whose keys are the members, each stored as its own value, so
 * membership depends on the members' Equals and GetHashCode.
 */
using System;
using System.Collections;

namespace com.elrevia.velbero.util
{
	/// <summary>
	/// Set implementaiton which guarantee access to all its items even during concurrent modification.
	/// </summary>
	public class SafeHashSet : ISafeSet
	{
		private Hashtable set;

		public SafeHashSet() 
		{
			set = new Hashtable();
		}

		public SafeHashSet(SafeHashSet set) 
		{
			if (set != null) {
				// Copies the other set's table, so later changes to either set do not affect the
				// other.
				this.set = new Hashtable(set.set);
			} else {
				this.set = new Hashtable();
			}
		}

		// Query operations

		public virtual bool contains(Object x) 
		{
			// Hashtable does not accept null keys, so null members cannot be tested, added or
			// removed.
			return set.ContainsKey(x);
		}

		// Modification Operations

		public virtual void add(Object x) {
			if (!set.ContainsKey(x)) 
				set.Add(x, x);
		}

		public virtual void remove(Object x) {
			if (set.ContainsKey(x)) 
				set.Remove(x);
		}

		// Bulk Operations

		public virtual void addAll(ISafeSet set) {
			if (set != null) {
				// The argument is cast to SafeHashSet to reach its table, so it must be of that
				// type.
				IEnumerator iter = ((SafeHashSet)set).set.Keys.GetEnumerator();
				while (iter.MoveNext()) {
					add (iter.Current);
				}
			}			
		}

		public virtual void retainAll(ISafeSet set) {
			if (set != null) {
				// Members to drop are gathered first and removed afterwards, because changing a
				// Hashtable while enumerating its keys invalidates the enumerator.
				System.Collections.ArrayList toBeRemoved = new System.Collections.ArrayList();
				IEnumerator iter = this.set.Keys.GetEnumerator();
				while (iter.MoveNext()) {
					Object obj = iter.Current;
					if (!set.contains(obj)) {
						if (toBeRemoved == null) 
							toBeRemoved = new System.Collections.ArrayList();
						toBeRemoved.Add(obj);
					}
				}
				if (toBeRemoved != null) {
					IEnumerator remIter = toBeRemoved.GetEnumerator();
					while (remIter.MoveNext()) {
						remove(remIter.Current);
					}
				}
			}			
		}

		public virtual void removeAll(ISafeSet set) {
			if (set != null) {
				IEnumerator iter = ((SafeHashSet)set).set.Keys.GetEnumerator();
				while (iter.MoveNext()) {
					remove (iter.Current);
				}
			}			
		}
	}
}
