/*
 * Provides sequence, set and map containers with position iterators, plus predicates and number
 * functions that work with them. Array, DList and HashSet keep their elements in a List, and a
 * DListIterator is an index into that same list. An insert or removal before an iterator's index
 * therefore shifts which element it points at. HashMap keeps its keys in insertion order beside a
 * dictionary of values, and HashMapIterator walks that order by index. InsertIterator turns writes
 * through an iterator into add calls on a container.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	using System.Collections.Generic;

	public interface Container
	{
		ForwardIterator start();
		ForwardIterator finish();
		int size();
		object @add(object obj);
	}

	public interface InputIterator
	{
		bool atEnd();
		object @get();
		void advance();
		object nextElement();
		object clone();
		object MemberwiseClone();
	}

	public interface OutputIterator
	{
		void put(object obj);
		void advance();
		void advance(int i);
		object MemberwiseClone();
	}

	public interface ForwardIterator : InputIterator, OutputIterator
	{
		new void advance();
		new object MemberwiseClone();
	}

	public interface BidirectionalIterator : ForwardIterator
	{
		void retreat();
	}

	public interface UnaryPredicate
	{
		bool execute(object obj);
	}

	public interface BinaryPredicate
	{
		bool execute(object obj, object obj1);
	}

	public interface BinaryFunction
	{
		object execute(object obj, object obj1);
	}

	public class Pair
	{
		public object first;
		public object second;

		public Pair(object first, object second)
		{
			this.first = first;
			this.second = second;
		}
	}

	/// <summary>
	/// A position in a sequence: the element at an index of a list, or the end when the index is
	/// the list's length. Two iterators are equal when they stand at the same place of one list.
	/// </summary>
	public class DListIterator : BidirectionalIterator
	{
		/// <summary>
		/// This is the container's own list, not a copy, so put writes into the container.
		/// Iterators can only be equal when they share this list.
		/// </summary>
		internal readonly List<object> items;
		/// <summary>
		/// Ranges from 0 to items.Count, where Count marks the end. advance and retreat do no
		/// bounds check, and get or put at the end or beyond throws.
		/// </summary>
		internal int index;

		internal DListIterator(List<object> items, int index)
		{
			this.items = items;
			this.index = index;
		}

		public DListIterator(DListIterator iterator) : this(iterator.items, iterator.index)
		{
		}

		public bool atEnd()
		{
			return index >= items.Count;
		}

		public object @get()
		{
			return items[index];
		}

		public void put(object obj)
		{
			items[index] = obj;
		}

		public void advance()
		{
			index++;
		}

		public void advance(int i)
		{
			index += i;
		}

		public void retreat()
		{
			index--;
		}

		/// <summary>
		/// Returns the current element, then moves on. Called from start until atEnd, it reads each
		/// element once.
		/// </summary>
		public object nextElement()
		{
			return items[index++];
		}

		public object clone()
		{
			return new DListIterator(this);
		}

		public new object MemberwiseClone()
		{
			return clone();
		}

		/// <summary>
		/// For an empty Array, start() and finish() both have index 0 and are equal. With three
		/// elements, finish() has index 3.
		/// </summary>
		public override bool Equals(object obj)
		{
			DListIterator other = obj as DListIterator;
			return other != null && other.items == items && other.index == index;
		}

		/// <summary>
		/// Using the index alone agrees with Equals, since equal iterators always share an index.
		/// </summary>
		public override int GetHashCode()
		{
			return index;
		}
	}

	public class Array : Container
	{
		internal readonly List<object> items = new List<object>();

		public ForwardIterator start()
		{
			return new DListIterator(items, 0);
		}

		public ForwardIterator finish()
		{
			return new DListIterator(items, items.Count);
		}

		public InputIterator begin()
		{
			return start();
		}

		public int size()
		{
			return items.Count;
		}

		/// <summary>
		/// Always appends and returns null, because Array keeps repeats. By contrast, HashSet.add
		/// returns the element it already holds.
		/// </summary>
		public object @add(object obj)
		{
			items.Add(obj);
			return null;
		}
	}

	public class DList : Array
	{
		public new DListIterator begin()
		{
			return new DListIterator(items, 0);
		}

		public bool isEmpty()
		{
			return items.Count == 0;
		}

		/// <summary>
		/// front, popFront and popBack need a non-empty list, or the List indexer throws
		/// ArgumentOutOfRangeException. popFront and pushFront shift every other element.
		/// </summary>
		public object front()
		{
			return items[0];
		}

		public void pushFront(object obj)
		{
			items.Insert(0, obj);
		}

		public void pushBack(object obj)
		{
			items.Add(obj);
		}

		public object popFront()
		{
			object obj = items[0];
			items.RemoveAt(0);
			return obj;
		}

		public object popBack()
		{
			object obj = items[items.Count - 1];
			items.RemoveAt(items.Count - 1);
			return obj;
		}

		/// <summary>
		/// Puts obj before the element the iterator stands at, so an end iterator appends.
		/// </summary>
		public void insert(DListIterator position, object obj)
		{
			items.Insert(position.index, obj);
		}

		/// <summary>Removes every element equal to obj and returns how many were removed.</summary>
		public int @remove(object obj)
		{
			// object.Equals lets null match null; otherwise the element's own Equals decides.
			return items.RemoveAll(item => object.Equals(item, obj));
		}
	}

	/// <summary>
	/// A set of elements kept in insertion order; two elements are the same when the comparator
	/// says so.
	/// </summary>
	public class HashSet : Container
	{
		private readonly List<object> items = new List<object>();
		private readonly BinaryPredicate comparator;
		private readonly bool allowDuplicates;

		public HashSet() : this(new EqualTo(), false, 0, 0.75f)
		{
		}

		/// <summary>
		/// When allowDuplicates is true, add skips the lookup. Lookups scan every element with the
		/// comparator, so their cost grows with the set's size.
		/// </summary>
		public HashSet(BinaryPredicate comparator, bool allowDuplicates, int capacity, float loadRatio)
		{
			this.comparator = comparator;
			this.allowDuplicates = allowDuplicates;
		}

		private int indexOf(object obj)
		{
			for (int i = 0; i < items.Count; i++)
			{
				if (comparator.execute(items[i], obj))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>Adds obj and returns null, or returns the element already held in its place.</summary>
		public object @add(object obj)
		{
			// With allowDuplicates false, adding an equal element a second time returns the first
			// one and the size stays at 1. With it true, both are kept and count returns 2.
			int i = allowDuplicates ? -1 : indexOf(obj);
			if (i >= 0)
			{
				return items[i];
			}
			items.Add(obj);
			return null;
		}

		public int count(object obj)
		{
			int n = 0;
			foreach (object item in items)
			{
				if (comparator.execute(item, obj))
				{
					n++;
				}
			}
			return n;
		}

		public int @remove(object obj)
		{
			return items.RemoveAll(item => comparator.execute(item, obj));
		}

		public ForwardIterator start()
		{
			return new DListIterator(items, 0);
		}

		public ForwardIterator finish()
		{
			return new DListIterator(items, items.Count);
		}

		public ForwardIterator begin()
		{
			return start();
		}

		public int size()
		{
			return items.Count;
		}
	}

	public class HashMap
	{
		private readonly List<object> keys = new List<object>();
		/// <summary>
		/// The keys list fixes the iteration order; the dictionary finds values through the key's
		/// Equals and GetHashCode.
		/// </summary>
		private readonly Dictionary<object, object> values = new Dictionary<object, object>();

		public object @get(object key)
		{
			object value;
			// Returns null both when the key is missing and when its stored value is null.
			return values.TryGetValue(key, out value) ? value : null;
		}

		/// <summary>Adds the pair and returns null, or returns the value the key already has.</summary>
		public object @add(object key, object value)
		{
			object old;
			if (values.TryGetValue(key, out old))
			{
				return old;
			}
			keys.Add(key);
			values.Add(key, value);
			return null;
		}

		public object put(object key, object value)
		{
			// Unlike add, this replaces the value. The key keeps its first position, and the
			// previous value or null is returned.
			object old = @get(key);
			if (!values.ContainsKey(key))
			{
				keys.Add(key);
			}
			values[key] = value;
			return old;
		}

		public HashMapIterator begin()
		{
			return new HashMapIterator(this, 0);
		}

		public int size()
		{
			return keys.Count;
		}

		internal object keyAt(int i)
		{
			return keys[i];
		}

		internal object valueAt(int i)
		{
			return values[keys[i]];
		}
	}

	public class HashMapIterator : ForwardIterator
	{
		private readonly HashMap map;
		private int index;

		internal HashMapIterator(HashMap map, int index)
		{
			this.map = map;
			this.index = index;
		}

		public bool atEnd()
		{
			return index >= map.size();
		}

		public object key()
		{
			return map.keyAt(index);
		}

		public object value()
		{
			return map.valueAt(index);
		}

		public object @get()
		{
			return value();
		}

		public void put(object obj)
		{
			// The key is already present, so map.put changes only its value and leaves the key
			// order and this iterator's position unchanged.
			map.put(key(), obj);
		}

		public void advance()
		{
			index++;
		}

		public void advance(int i)
		{
			index += i;
		}

		public object nextElement()
		{
			object obj = value();
			index++;
			return obj;
		}

		public object clone()
		{
			return new HashMapIterator(map, index);
		}

		public new object MemberwiseClone()
		{
			return clone();
		}

		public override bool Equals(object obj)
		{
			HashMapIterator other = obj as HashMapIterator;
			return other != null && other.map == map && other.index == index;
		}

		public override int GetHashCode()
		{
			return index;
		}
	}

	/// <summary>Writing through it adds to the container.</summary>
	public class InsertIterator : OutputIterator
	{
		private readonly Container container;

		public InsertIterator(Container container)
		{
			this.container = container;
		}

		public void put(object obj)
		{
			container.@add(obj);
		}

		/// <summary>
		/// Each put goes through the container's add, so there is no position to move.
		/// </summary>
		public void advance()
		{
		}

		public void advance(int i)
		{
		}

		public new object MemberwiseClone()
		{
			return new InsertIterator(container);
		}
	}

	/// <summary>Orders objects by their hash codes.</summary>
	public class HashComparator : BinaryPredicate
	{
		public bool execute(object obj, object obj1)
		{
			// Returns true when the first hash is smaller, with null counted as 0. Hashes 5 and 9
			// give true; equal hashes give false in either order.
			return (obj == null ? 0 : obj.GetHashCode()) < (obj1 == null ? 0 : obj1.GetHashCode());
		}
	}

	/// <summary>Adds two numbers, giving a number of the class named at construction.</summary>
	public class PlusNumber : BinaryFunction
	{
		private readonly java.lang.Class type;

		public PlusNumber(java.lang.Class type)
		{
			this.type = type;
		}

		public object execute(object obj, object obj1)
		{
			// Both a double and a long sum are passed, and make picks one by class. For Double 1.5
			// and 2.5 with the Integer class, longValue truncates the operands to 1 and 2, giving
			// Integer 3 rather than 4.
			return Numbers.make(type, ((java.lang.Number)obj).doubleValue() + ((java.lang.Number)obj1).doubleValue(),
				((java.lang.Number)obj).longValue() + ((java.lang.Number)obj1).longValue());
		}
	}

	/// <summary>Subtracts the second number from the first, giving a number of the first's class.</summary>
	public class MinusNumber : BinaryFunction
	{
		public object execute(object obj, object obj1)
		{
			// The result takes the first operand's class. Long 10 minus Double 2.5 uses the whole
			// values 10 - 2, giving Long 8.
			return Numbers.make(com.ms.vjsharp.lang.ObjectImpl.getClass(obj), ((java.lang.Number)obj).doubleValue() - ((java.lang.Number)obj1).doubleValue(),
				((java.lang.Number)obj).longValue() - ((java.lang.Number)obj1).longValue());
		}
	}

	internal static class Numbers
	{
		/// <summary>
		/// Double and Float are built from real. Long, Short, Byte and any other class are built
		/// from whole, and a class not listed here yields an Integer. Short, Byte and Integer are
		/// narrowed by cast.
		/// </summary>
		internal static java.lang.Number make(java.lang.Class type, double real, long whole)
		{
			System.Type t = type;
			if (t == typeof(java.lang.Double)) return new java.lang.Double(real);
			if (t == typeof(java.lang.Float)) return new java.lang.Float((float)real);
			if (t == typeof(java.lang.Long)) return new java.lang.Long(whole);
			if (t == typeof(java.lang.Short)) return new java.lang.Short((short)whole);
			if (t == typeof(java.lang.Byte)) return new java.lang.Byte((sbyte)whole);
			return new java.lang.Integer((int)whole);
		}
	}
}
