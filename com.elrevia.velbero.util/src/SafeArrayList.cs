/*
 * Implements ISafeList on top of a private ArrayList. It gives a small Java-style list whose bulk
 * removal builds a new backing list and swaps it in, rather than deleting items in place.
 */
using System;
using System.Collections;

namespace com.elrevia.velbero.util
{
	/// <summary>
	/// List implementaiton which guarantee access to all its items even during concurrent modification.
	/// </summary>
	public class SafeArrayList : ISafeList
	{
      private System.Collections.ArrayList myList;

		public SafeArrayList() {
			myList = new System.Collections.ArrayList();
		}

		public SafeArrayList(Object[] collection) {
			myList = new System.Collections.ArrayList();
			// A null array throws here, since its Length is read before any item is copied.
			for (int i = 0; i < collection.Length; i++) {
				myList.Add(collection[i]);
			}
		}

		public SafeArrayList(int capacity) {   
			myList = new System.Collections.ArrayList(capacity);
		}


		public virtual int size() {
			return myList.Count;
		}

		public virtual Object get(int index) {
			return myList[index];
		}

		public virtual bool add(Object obj) {
			myList.Add(obj);
			return true;
		}

		public virtual void add(int index, Object obj) {
			myList.Insert(index, obj);
		}

		public virtual Object[] toArray(Object[] col) {
			Object[] newItems = myList.ToArray();
			// Follows Java toArray: a too-short array is replaced by a new one of the same element
			// type, and a longer one gets null right after the last item. Example: two items
			// copied into a length-5 array fill slots 0 and 1, set slot 2 to null and leave slots
			// 3 and 4 as they were.
			if (col.Length < newItems.Length)
				col = (Object[]) System.Array.CreateInstance(col.GetType().GetElementType(), newItems.Length);
			System.Array.Copy(newItems, 0, col, 0, newItems.Length);
			if (col.Length > newItems.Length)
				col[newItems.Length] = null;
			return col;
		}

		public virtual bool removeAll(ISafeList col)
		{
			bool modified = false;
			System.Collections.ArrayList newList = new System.Collections.ArrayList();
			for (int i = 0; i < myList.Count; i++)
			{
				if (col.contains(myList[i]))
				{
					modified = true;
				}
				else
				{
					newList.Add(myList[i]);
				}
			}
			if (modified)
				myList = newList;
			return modified;
		}

		public virtual bool contains(Object obj)
		{
			for (int i = 0; i < myList.Count; i++)
			{
				if (obj == null)
				{
					if (myList[i] == null)
						return true;
				}
				else
				{
					if (obj.Equals(myList[i]))
						return true;
				}
			}
			return false;
		}

		public virtual void clear()
		{
			myList.Clear();
		}

		public virtual bool isEmpty()
		{
			return myList.Count == 0?true:false;
		}
	}
}
