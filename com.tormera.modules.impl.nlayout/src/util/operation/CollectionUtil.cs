namespace com.tormera.modules.impl.nlayout.util.operation
{
	using GraphicalUtil	= com.tormera.modules.nlayout.geometry.GraphicalUtil;
	using ObjectImpl		= com.ms.vjsharp.lang.ObjectImpl;
	using StringBuffer	= java.lang.StringBuffer;
	
	public abstract class CollectionUtil
	{
		/// <summary>
		/// An ArrayList whose add and addAll overloads all do nothing, so it stays empty. Any of
		/// these calls returns false or silently drops the element instead of throwing.
		/// </summary>
		public class EmptyArrayList : java.util.ArrayList
		{
			public EmptyArrayList()
			{
			}
		
			public override bool add(object o)
			{
				return false;
			}
		
			public override void add(int index, object element)
			{
			}
		
			public override bool addAll(java.util.Collection c)
			{
				return false;
			}
		
			public override bool addAll(int index, java.util.Collection c)
			{
				return false;
			}
		}
		
		/// <summary>
		/// An iterator that never yields: hasNext is always false, next returns null and remove
		/// does nothing.
		/// </summary>
		public class EmptyIterator : java.util.Iterator
		{
			public EmptyIterator()
			{
			}
		
			public virtual bool hasNext()
			{
				return false;
			}
		
			public virtual object next()
			{
				return null;
			}
		
			public virtual void remove()
			{
			}
			
			public new virtual object MemberwiseClone()
			{
				object _jlo_clone_this = this;
				ObjectImpl.clone(_jlo_clone_this);
				return base.MemberwiseClone();
			}
			
			public override string ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}
		
		/// <summary>
		/// Walks a list from its last element to its first. The start index is fixed at
		/// construction, so elements added to the list afterwards are not visited.
		/// </summary>
		public class BackIterator : java.util.Iterator
		{
			public BackIterator(java.util.List array)
			{
				this.array = array;
				// An empty list gives -1 here, so hasNext is false from the start.
				this.index = this.array.size() - 1;
			}
		
			private int index;
			public readonly java.util.List array;
		
			public virtual bool hasNext()
			{
				return this.index >= 0;
			}
		
			public virtual object next()
			{
				// Post-decrement returns the current element and leaves index pointing at the one
				// before it.
				return this.array.get(this.index--);
			}
		
			public virtual void remove()
			{
				// The element last returned by next sits at index + 1. Removing it does not shift
				// the lower indices still to be visited, so index needs no adjustment.
				this.array.remove(this.index + 1);
			}
			
			public new virtual object MemberwiseClone()
			{
				object _jlo_clone_this = this;
				ObjectImpl.clone(_jlo_clone_this);
				return base.MemberwiseClone();
			}
			
			public override string ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}
		
		/// <summary>
		/// Walks a list from startIndex to endIndex, both inclusive, in either direction. The step
		/// is +1 when start is below end and -1 otherwise. Equal indices give a single element.
		/// </summary>
		public class PartialIterator : java.util.Iterator
		{
			public PartialIterator(int startIndex, int endIndex, java.util.List array)
			{
				this.endIndex = endIndex;
				this.array = array;
				this.startIndex = startIndex;
				this.pos = this.startIndex;
				this.step = this.startIndex < this.endIndex ? 1 : -1;
				// Stop is one step past endIndex. For example, start 2 and end 5 give step 1 and
				// stop 6, while start 5 and end 2 give step -1 and stop 1.
				this.stop = this.endIndex + this.step;
			}
		
			private int pos;
			public readonly int startIndex;
			public readonly int endIndex;
			public readonly java.util.List array;
			private int step;
			private int stop;
		
			public virtual bool hasNext()
			{
				// The sign check ends iteration once pos reaches or crosses stop, not only when it
				// lands exactly on it.
				return this.pos != this.stop && GraphicalUtil.sign(this.stop - this.pos) == this.step;
			}
		
			public virtual object next()
			{
				object result = this.array.get(this.pos);
				this.pos += this.step;
				return result;
			}
		
			public virtual void remove()
			{
				// The element last returned lies one step behind pos.
				this.array.remove(this.pos - this.step);
				// Removing an element shifts every later index down by one. This matters only when
				// walking forwards (step 1), where both pos and stop lie after the removed
				// element. Walking backwards they lie before it and are unaffected.
				this.pos -= java.lang.Math.max(this.step, 0);
				this.stop -= java.lang.Math.max(this.step, 0);
			}
		
			public override string ToString()
			{
				string result = "";
				return result;
			}
			
			public new virtual object MemberwiseClone()
			{
				object _jlo_clone_this = this;
				ObjectImpl.clone(_jlo_clone_this);
				return base.MemberwiseClone();
			}
		}
		
		public static readonly java.util.ArrayList EMPTY_LIST = new EmptyArrayList();
		
		public static readonly java.util.Iterator EMPTY_ITERATOR = new EmptyIterator();
		
		/// <summary> Adds the elements of addition that replenished does not yet contain.</summary>
		public static void  addAll(java.util.List replenished, java.util.List addition)
		{
			if (replenished == null || addition == null)
				return ;
			object tempObj;
			java.util.Iterator it = addition.iterator();
			while (it.hasNext())
			{
				tempObj = it.next();
				if (!replenished.contains(tempObj))
				{
					replenished.add(tempObj);
				}
			}
		}
		
		public static bool contains(java.util.List objects, object @object)
		{
			if (objects == null || objects.size() == 0 || @object == null)
				return false;
			return objects.contains(@object);
		}
		
		/// <param name="array">  the specified array </param>
		/// <returns> if the array is not null, return an iterator of the array; 
		/// otherwise, return null 
		/// </returns>
		public static java.util.Iterator getIterator(java.util.List array)
		{
			return (array != null)?array.iterator():null;
		}
		
		/// <param name="array">  the specified array </param>
		/// <returns> if the array is not null, return an iterator to iterate the
		/// array from the last element; otherwise, return null. 
		/// </returns>
		public static java.util.Iterator getBackIterator(java.util.List array)
		{
			if (array == null)
				return null;
			return new CollectionUtil.BackIterator(array);
		}
		
		/// <summary>
		/// Out-of-range indices are clamped into [0, size-1]. For example, size 4 with start -3 and
		/// end 10 gives 0..3. If both indices lie below 0, both lie at or above size, or the list
		/// is empty, the shared empty iterator is returned. A null list returns null.
		/// </summary>
		public static java.util.Iterator getPartialIterator(java.util.List array, int startIndex, int endIndex)
		{
			java.util.Iterator result;
			if (array == null)
				result = null;
			else
			{
				int size = array.size();
				if ((startIndex < 0 && endIndex < 0) || (startIndex >= size && endIndex >= size) || size == 0)
					result = CollectionUtil.EMPTY_ITERATOR;
				else
				{
					int start = fitIndex(startIndex, size);
					int end = fitIndex(endIndex, size);
					result = new CollectionUtil.PartialIterator(start, end, array);
				}
			}
			return result;
		}
		
		private static int fitIndex(int index, int size)
		{
			int result_1;
			if (index < 0)
				result_1 = 0;
			else if (index >= size)
				result_1 = size - 1;
			else
				result_1 = index;
			return result_1;
		}
		
		public static java.util.List getList(java.util.Iterator iterator)
		{
			if (iterator == null)
				return null;
			java.util.ArrayList list = new java.util.ArrayList();
			while (iterator.hasNext())
			{
				list.add(iterator.next());
			}
			return list;
		}
		
		/// <param name="array">  the specified array </param>
		/// <returns> if the array is empty return true; otherwise, return false;
		/// </returns>
		public static bool arrayIsEmpty(java.util.List array)
		{
			return (array == null || array.size() == 0)?true:false;
		}
		
		/// <param name="array">  the specified array </param>
		/// <returns> if the array is empty return true; otherwise, return false;
		/// </returns>
		public static bool arrayIsEmpty(int[] array)
		{
			return (array == null || array.Length == 0)?true:false;
		}
		
		/// <param name="map">  the specified map </param>
		/// <returns> if the map is empty return true; otherwise, return false;
		/// </returns>
		public static bool mapIsEmpty(java.util.Map map)
		{
			return (map == null || map.size() == 0)?true:false;
		}
		
		/// <param name="objs">  the array to be printed 
		/// </param>
		public static string printAsArrayList(object[] objs)
		{
			return printAsArrayList(objs, " ");
		}
		
		/// <param name="objs">       the array to be printed 
		/// </param>
		public static string printAsArrayList(object[] objs, string separator)
		{
			string result_1;
			if (objs == null)
				result_1 = "null";
			else if (objs.Length == 0)
				result_1 = "empty";
			else
			{
				StringBuffer lb = new StringBuffer();
				for (int i = 0; i < objs.Length; i++)
				{
					lb.append(objs[i]);
					lb.append(separator);
				}
				result_1 = lb.ToString();
			}
			return result_1;
		}
		
		/// <param name="array">  the specified array 
		/// </param>
		public static string printArray(java.util.List array)
		{
			return printArray(array, null);
		}
		
		/// <summary> if the array is not empty, print the array; otherwise print "empty" </summary>
		/// <param name="array">    the specified array </param>
		public static string printArray(java.util.List array, ObjectPrinter printer)
		{
			string result_1;
			if (array == null)
				result_1 = "null";
			else if (array.size() == 0)
				result_1 = "empty";
			else
			{
				if (printer == null)
					printer = new DefaultPrinter();
				StringBuffer lb = new StringBuffer();
				for (int i = 0; i < array.size(); i++)
				{
					lb.append(printer.print(array.get(i)));
					lb.append(" ");
				}
				result_1 = lb.ToString();
			}
			return result_1;
		}
		
		public static string printArray(int[] array, string separator)
		{
			string result_1;
			if (array == null)
				result_1 = "null";
			else if (array.Length == 0)
				result_1 = "empty";
			else
			{
				StringBuffer lb = new StringBuffer();
				for (int i = 0; i < array.Length; i++)
				{
					int tempObj = array[i];
					lb.append(tempObj);
					lb.append(separator);
				}
				result_1 = lb.ToString();
			}
			return result_1;
		}
		
		public static string printArray(bool[] array, string separator)
		{
			string result_1;
			if (array == null)
				result_1 = "null";
			else if (array.Length == 0)
				result_1 = "empty";
			else
			{
				StringBuffer lb = new StringBuffer();
				for (int i = 0; i < array.Length; i++)
				{
					bool tempObj = array[i];
					lb.append(tempObj);
					lb.append(separator);
				}
				result_1 = lb.ToString();
			}
			return result_1;
		}
		
		/// <returns> the string representation constructed from the
		/// elements
		/// </returns>
		public static string printIterator(java.util.Iterator iterator)
		{
			return printIterator(iterator, null);
		}
		
		/// <summary>
		/// if the iterator has elements construct the string of the iterator; otherwise "empty"
		/// </summary>
		public static string printIterator(java.util.Iterator iterator, ObjectPrinter printer)
		{
			string result_1;
			if (iterator == null)
				result_1 = "null";
			else if (!iterator.hasNext())
				result_1 = "empty";
			else
			{
				if (printer == null)
					printer = new DefaultPrinter();
				StringBuffer lb = new StringBuffer();
				while (iterator.hasNext())
				{
					lb.append(printer.print(iterator.next()));
					lb.append(" ");
				}
				result_1 = lb.ToString();
			}
			return result_1;
		}
		
		/// <summary>
		/// if the map is not empty construct the string of the map; otherwise "empty"
		/// </summary>
		public static string printMap(java.util.Map map, ObjectPrinter keyPrinter, ObjectPrinter objPrinter)
		{
			string result_1;
			if (map == null)
				result_1 = "null";
			else if (map.size() == 0)
				result_1 = "empty";
			else
			{
				if (keyPrinter == null)
					keyPrinter = new DefaultPrinter();
				if (objPrinter == null)
					objPrinter = new DefaultPrinter();
				StringBuffer lb = new StringBuffer();
				java.util.Iterator it = map.keySet().iterator();
				while (it.hasNext())
				{
					object tempKey = it.next();
					object tempObj = map.get(tempKey);
					lb.append("(");
					lb.append(keyPrinter.print(tempKey));
					lb.append(", ");
					lb.append(objPrinter.print(tempObj));
					lb.append(")  ");
				}
				lb.append("\n");
				result_1 = lb.ToString();
			}
			return result_1;
		}
		
		/// <returns> if the specified array is null return an
		/// empty array; otherwise return the array itself.
		/// </returns>
		public static java.util.ArrayList getNonNullArray(java.util.ArrayList array)
		{
			return (array != null)?array:CollectionUtil.EMPTY_LIST;
		}
		
		public CollectionUtil()
		{
			{
			}
		}
		
		public new virtual object MemberwiseClone()
		{
			object _jlo_clone_this = this;
			ObjectImpl.clone(_jlo_clone_this);
			return base.MemberwiseClone();
		}
		
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
