// Stands in for the J# class library's java.util collections, with Java's semantics
// (equals/hashCode keys, null keys in HashMap, stable sorts, Iterator.remove, live key/value views).
using System;
using System.Collections.Generic;

namespace java.util
{
	public partial interface Iterator { bool hasNext(); object next(); void remove(); }
	public partial interface ListIterator : Iterator
	{
		bool hasPrevious(); object previous(); int nextIndex(); int previousIndex(); void set(object o); void add(object o);
	}
	public partial interface Enumeration { bool hasMoreElements(); object nextElement(); }
	public partial interface Comparator { int compare(object a, object b); }
	public partial interface RandomAccess { }

	public partial interface Collection
	{
		int size(); bool isEmpty(); bool contains(object o); Iterator iterator(); object[] toArray(); object[] toArray(object[] a);
		bool add(object o); bool remove(object o); bool containsAll(Collection c); bool addAll(Collection c);
		bool removeAll(Collection c); bool retainAll(Collection c); void clear();
	}
	public partial interface List : Collection
	{
		object get(int i); object set(int i, object o); void add(int i, object o); object remove(int i);
		int indexOf(object o); int lastIndexOf(object o); ListIterator listIterator(); ListIterator listIterator(int i);
		List subList(int from, int to); bool addAll(int i, Collection c);
	}
	public partial interface Set : Collection { }
	public partial interface SortedSet : Set
	{
		Comparator comparator(); object first(); object last(); SortedSet headSet(object to); SortedSet tailSet(object from); SortedSet subSet(object from, object to);
	}
	public partial interface Map
	{
		int size(); bool isEmpty(); bool containsKey(object k); bool containsValue(object v); object get(object k);
		object put(object k, object v); object remove(object k); void putAll(Map m); void clear();
		Set keySet(); Collection values(); Set entrySet();

		public partial interface Entry { object getKey(); object getValue(); object setValue(object v); }
	}
	public partial interface SortedMap : Map
	{
		Comparator comparator(); object firstKey(); object lastKey(); SortedMap headMap(object to); SortedMap tailMap(object from); SortedMap subMap(object from, object to);
	}

	public partial class NoSuchElementException : java.lang.RuntimeException { public NoSuchElementException() { } public NoSuchElementException(string m) : base(m) { } }
	public partial class ConcurrentModificationException : java.lang.RuntimeException { public ConcurrentModificationException() { } public ConcurrentModificationException(string m) : base(m) { } }
	public partial class EmptyStackException : java.lang.RuntimeException { public EmptyStackException() { } }

	internal static class J
	{
		internal static bool eq(object a, object b) { return a == null ? b == null : a.Equals(b); }
		internal static int hash(object o) { return o == null ? 0 : o.GetHashCode(); }
		internal static int compare(Comparator c, object a, object b)
		{
			if (c != null) return c.compare(a, b);
			if (a is java.lang.Comparable ca) return ca.compareTo(b);
			if (a is string sa) return com.ms.vjsharp.lang.StringImpl.compareTo(sa, (string)b);
			if (a is IComparable ia) return ia.CompareTo(b);
			throw new java.lang.ClassCastException(a.GetType().FullName);
		}
		internal static void mergeSort(object[] a, int from, int to, Comparator c)
		{
			if (to - from < 2) return;
			object[] tmp = new object[to - from];
			sort(a, from, to, c, tmp);
		}
		private static void sort(object[] a, int from, int to, Comparator c, object[] tmp)
		{
			if (to - from < 7)
			{
				for (int i = from + 1; i < to; i++)
					for (int j = i; j > from && compare(c, a[j - 1], a[j]) > 0; j--) { object t = a[j]; a[j] = a[j - 1]; a[j - 1] = t; }
				return;
			}
			int mid = (from + to) >> 1;
			sort(a, from, mid, c, tmp); sort(a, mid, to, c, tmp);
			if (compare(c, a[mid - 1], a[mid]) <= 0) return;
			int p = from, q = mid, k = 0;
			while (p < mid || q < to) tmp[k++] = q >= to || (p < mid && compare(c, a[p], a[q]) <= 0) ? a[p++] : a[q++];
			global::System.Array.Copy(tmp, 0, a, from, to - from);
		}
		internal static string str(Collection c)
		{
			var sb = new java.lang.StringBuffer("[");
			Iterator it = c.iterator();
			bool first = true;
			while (it.hasNext()) { if (!first) sb.append(", "); first = false; object o = it.next(); sb.append(o == c ? "(this Collection)" : o); }
			return sb.append("]").ToString();
		}
		internal static object[] fill(Collection c, object[] a)
		{
			int n = c.size();
			if (a.Length < n) a = (object[])global::System.Array.CreateInstance(a.GetType().GetElementType(), n);
			Iterator it = c.iterator();
			for (int i = 0; i < n; i++) a[i] = it.next();
			if (a.Length > n) a[n] = null;
			return a;
		}
	}

	public abstract partial class AbstractCollection : Collection
	{
		public abstract Iterator iterator();
		public abstract int size();
		public virtual bool isEmpty() { return size() == 0; }
		public virtual bool contains(object o) { Iterator it = iterator(); while (it.hasNext()) if (J.eq(o, it.next())) return true; return false; }
		public virtual object[] toArray() { return J.fill(this, new object[size()]); }
		public virtual object[] toArray(object[] a) { return J.fill(this, a); }
		public virtual bool add(object o) { throw new java.lang.UnsupportedOperationException(); }
		public virtual bool remove(object o)
		{
			Iterator it = iterator();
			while (it.hasNext()) if (J.eq(o, it.next())) { it.remove(); return true; }
			return false;
		}
		public virtual bool containsAll(Collection c) { Iterator it = c.iterator(); while (it.hasNext()) if (!contains(it.next())) return false; return true; }
		public virtual bool addAll(Collection c) { bool m = false; Iterator it = c.iterator(); while (it.hasNext()) m |= add(it.next()); return m; }
		public virtual bool removeAll(Collection c) { bool m = false; Iterator it = iterator(); while (it.hasNext()) if (c.contains(it.next())) { it.remove(); m = true; } return m; }
		public virtual bool retainAll(Collection c) { bool m = false; Iterator it = iterator(); while (it.hasNext()) if (!c.contains(it.next())) { it.remove(); m = true; } return m; }
		public virtual void clear() { Iterator it = iterator(); while (it.hasNext()) { it.next(); it.remove(); } }
		public override string ToString() { return J.str(this); }
	}

	public abstract partial class AbstractList : AbstractCollection, List
	{
		protected int modCount;
		public abstract object get(int i);
		public virtual object set(int i, object o) { throw new java.lang.UnsupportedOperationException(); }
		public virtual void add(int i, object o) { throw new java.lang.UnsupportedOperationException(); }
		public virtual object remove(int i) { throw new java.lang.UnsupportedOperationException(); }
		public override bool add(object o) { add(size(), o); return true; }
		public virtual int indexOf(object o) { int n = size(); for (int i = 0; i < n; i++) if (J.eq(o, get(i))) return i; return -1; }
		public virtual int lastIndexOf(object o) { for (int i = size() - 1; i >= 0; i--) if (J.eq(o, get(i))) return i; return -1; }
		public override bool contains(object o) { return indexOf(o) >= 0; }
		public override Iterator iterator() { return new Itr(this, 0); }
		public virtual ListIterator listIterator() { return new Itr(this, 0); }
		public virtual ListIterator listIterator(int i) { if (i < 0 || i > size()) throw new java.lang.IndexOutOfBoundsException("Index: " + i); return new Itr(this, i); }
		public virtual bool addAll(int i, Collection c) { Iterator it = c.iterator(); bool m = false; while (it.hasNext()) { add(i++, it.next()); m = true; } return m; }
		public virtual List subList(int from, int to)
		{
			if (from < 0 || to > size() || from > to) throw new java.lang.IndexOutOfBoundsException();
			return new SubList(this, from, to);
		}
		public override void clear() { for (int i = size() - 1; i >= 0; i--) remove(i); }
		public override bool Equals(object o)
		{
			if (o == this) return true;
			List l = o as List; if (l == null || l.size() != size()) return false;
			Iterator a = iterator(), b = l.iterator();
			while (a.hasNext()) if (!J.eq(a.next(), b.next())) return false;
			return true;
		}
		public override int GetHashCode() { int h = 1; Iterator it = iterator(); while (it.hasNext()) h = 31 * h + J.hash(it.next()); return h; }

		/// <summary>
		/// No modCount check is made, so changing the list during iteration never raises
		/// ConcurrentModificationException as Java's fail-fast iterators do; an element can be
		/// skipped or seen twice instead, as when the list is changed at an index before the
		/// cursor.
		/// </summary>
		private sealed class Itr : ListIterator
		{
			private readonly AbstractList list; private int cursor, last = -1;
			internal Itr(AbstractList l, int i) { list = l; cursor = i; }
			public bool hasNext() { return cursor < list.size(); }
			public object next() { if (cursor >= list.size()) throw new NoSuchElementException(); last = cursor; return list.get(cursor++); }
			public bool hasPrevious() { return cursor > 0; }
			public object previous() { if (cursor <= 0) throw new NoSuchElementException(); last = --cursor; return list.get(cursor); }
			public int nextIndex() { return cursor; }
			public int previousIndex() { return cursor - 1; }
			public void remove() { if (last < 0) throw new java.lang.IllegalStateException(); list.remove(last); if (last < cursor) cursor--; last = -1; }
			public void set(object o) { if (last < 0) throw new java.lang.IllegalStateException(); list.set(last, o); }
			public void add(object o) { list.add(cursor++, o); last = -1; }
		}

		private sealed class SubList : AbstractList
		{
			private readonly AbstractList list; private readonly int offset; private int count;
			internal SubList(AbstractList l, int from, int to) { list = l; offset = from; count = to - from; }
			public override int size() { return count; }
			public override object get(int i) { check(i, count - 1); return list.get(offset + i); }
			public override object set(int i, object o) { check(i, count - 1); return list.set(offset + i, o); }
			public override void add(int i, object o) { check(i, count); list.add(offset + i, o); count++; }
			public override object remove(int i) { check(i, count - 1); object r = list.remove(offset + i); count--; return r; }
			private static void check(int i, int max) { if (i < 0 || i > max) throw new java.lang.IndexOutOfBoundsException("Index: " + i); }
		}
	}

	public abstract partial class AbstractSequentialList : AbstractList { }

	public partial class ArrayList : AbstractList, RandomAccess, java.lang.Cloneable, java.io.Serializable
	{
		internal List<object> items;
		public ArrayList() { items = new List<object>(); }
		public ArrayList(int capacity) { if (capacity < 0) throw new java.lang.IllegalArgumentException("Illegal Capacity: " + capacity); items = new List<object>(capacity); }
		public ArrayList(Collection c) { items = new List<object>(c.toArray()); }
		public override int size() { return items.Count; }
		public override object get(int i) { check(i); return items[i]; }
		public override object set(int i, object o) { check(i); object r = items[i]; items[i] = o; return r; }
		public override bool add(object o) { items.Add(o); modCount++; return true; }
		public override void add(int i, object o) { if (i < 0 || i > items.Count) throw new java.lang.IndexOutOfBoundsException("Index: " + i + ", Size: " + items.Count); items.Insert(i, o); modCount++; }
		public override object remove(int i) { check(i); object r = items[i]; items.RemoveAt(i); modCount++; return r; }
		public override bool remove(object o) { int i = indexOf(o); if (i < 0) return false; items.RemoveAt(i); modCount++; return true; }
		public override int indexOf(object o) { for (int i = 0; i < items.Count; i++) if (J.eq(o, items[i])) return i; return -1; }
		public override void clear() { items.Clear(); modCount++; }
		public override bool addAll(Collection c) { object[] a = c.toArray(); items.AddRange(a); modCount++; return a.Length > 0; }
		/// <summary>
		/// A bad index is caught by InsertRange, which throws .NET's ArgumentOutOfRangeException
		/// rather than Java's IndexOutOfBoundsException.
		/// </summary>
		public override bool addAll(int i, Collection c) { object[] a = c.toArray(); items.InsertRange(i, a); modCount++; return a.Length > 0; }
		public override object[] toArray() { return items.ToArray(); }
		public virtual void ensureCapacity(int n) { if (items.Capacity < n) items.Capacity = n; }
		public virtual object clone() { ArrayList c = (ArrayList)base.MemberwiseClone(); c.items = new List<object>(items); return c; }
		private void check(int i) { if (i < 0 || i >= items.Count) throw new java.lang.IndexOutOfBoundsException("Index: " + i + ", Size: " + items.Count); }
	}

	public partial class LinkedList : ArrayList
	{
		/// <summary>
		/// LinkedList, and Vector below, derive from ArrayList, so an instanceof ArrayList test is
		/// true for them, where in Java neither is an ArrayList.
		/// </summary>
		public LinkedList() { }
		public LinkedList(Collection c) : base(c) { }
		public virtual object getFirst() { if (items.Count == 0) throw new NoSuchElementException(); return items[0]; }
		public virtual object getLast() { if (items.Count == 0) throw new NoSuchElementException(); return items[items.Count - 1]; }
	}

	public partial class Vector : ArrayList
	{
		public Vector() { }
		public Vector(int capacity) : base(capacity) { }
		/// <summary>
		/// The increment is ignored and growth follows List&lt;object&gt;; none of these methods is
		/// synchronized, unlike Java's Vector.
		/// </summary>
		public Vector(int capacity, int increment) : base(capacity) { }
		public Vector(Collection c) : base(c) { }
		public virtual object elementAt(int i) { return get(i); }
		public virtual object lastElement() { if (items.Count == 0) throw new NoSuchElementException(); return items[items.Count - 1]; }
		public virtual void addElement(object o) { add(o); }
		public virtual void insertElementAt(object o, int i) { add(i, o); }
		public virtual void setElementAt(object o, int i) { set(i, o); }
		public virtual void removeElementAt(int i) { remove(i); }
		public virtual bool removeElement(object o) { return remove(o); }
		public virtual void removeAllElements() { clear(); }
		/// <summary>
		/// A too short array makes List.CopyTo throw .NET's ArgumentException, where Java throws an
		/// IndexOutOfBoundsException.
		/// </summary>
		public virtual void copyInto(object[] a) { items.CopyTo(a); }
		public virtual void setSize(int n) { while (items.Count > n) items.RemoveAt(items.Count - 1); while (items.Count < n) items.Add(null); }
		public virtual int indexOf(object o, int from) { for (int i = from; i < items.Count; i++) if (J.eq(o, items[i])) return i; return -1; }
		public virtual Enumeration elements() { return new IteratorEnumeration(iterator()); }
	}

	public partial class Stack : Vector
	{
		public virtual object push(object o) { add(o); return o; }
		public virtual object pop() { object o = peek(); remove(items.Count - 1); return o; }
		public virtual object peek() { if (items.Count == 0) throw new EmptyStackException(); return items[items.Count - 1]; }
		public virtual bool empty() { return items.Count == 0; }
		public virtual int search(object o) { int i = lastIndexOf(o); return i < 0 ? -1 : items.Count - i; }
	}

	internal sealed class IteratorEnumeration : Enumeration
	{
		private readonly Iterator it;
		internal IteratorEnumeration(Iterator it) { this.it = it; }
		public bool hasMoreElements() { return it.hasNext(); }
		public object nextElement() { return it.next(); }
	}

	public abstract partial class AbstractSet : AbstractCollection, Set
	{
		public override bool Equals(object o)
		{
			if (o == this) return true;
			Set s = o as Set;
			return s != null && s.size() == size() && containsAll(s);
		}
		public override int GetHashCode() { int h = 0; Iterator it = iterator(); while (it.hasNext()) h += J.hash(it.next()); return h; }
	}

	public abstract partial class AbstractMap : Map
	{
		public abstract Set entrySet();
		public virtual int size() { return entrySet().size(); }
		public virtual bool isEmpty() { return size() == 0; }
		public virtual bool containsKey(object k) { Iterator it = entrySet().iterator(); while (it.hasNext()) if (J.eq(k, ((Map.Entry)it.next()).getKey())) return true; return false; }
		public virtual bool containsValue(object v) { Iterator it = entrySet().iterator(); while (it.hasNext()) if (J.eq(v, ((Map.Entry)it.next()).getValue())) return true; return false; }
		public virtual object get(object k) { Iterator it = entrySet().iterator(); while (it.hasNext()) { var e = (Map.Entry)it.next(); if (J.eq(k, e.getKey())) return e.getValue(); } return null; }
		public virtual object put(object k, object v) { throw new java.lang.UnsupportedOperationException(); }
		public virtual object remove(object k) { Iterator it = entrySet().iterator(); while (it.hasNext()) { var e = (Map.Entry)it.next(); if (J.eq(k, e.getKey())) { it.remove(); return e.getValue(); } } return null; }
		public virtual void putAll(Map m) { Iterator it = m.entrySet().iterator(); while (it.hasNext()) { var e = (Map.Entry)it.next(); put(e.getKey(), e.getValue()); } }
		public virtual void clear() { entrySet().clear(); }
		public virtual Set keySet() { return new KeyView(this); }
		public virtual Collection values() { return new ValueView(this); }
		public override bool Equals(object o)
		{
			if (o == this) return true;
			Map m = o as Map; if (m == null || m.size() != size()) return false;
			Iterator it = entrySet().iterator();
			while (it.hasNext()) { var e = (Map.Entry)it.next(); if (!m.containsKey(e.getKey()) || !J.eq(e.getValue(), m.get(e.getKey()))) return false; }
			return true;
		}
		public override int GetHashCode() { return entrySet().GetHashCode(); }
		public override string ToString()
		{
			var sb = new java.lang.StringBuffer("{"); Iterator it = entrySet().iterator(); bool first = true;
			while (it.hasNext()) { var e = (Map.Entry)it.next(); if (!first) sb.append(", "); first = false; sb.append(e.getKey()).append("=").append(e.getValue()); }
			return sb.append("}").ToString();
		}

		internal sealed class KeyView : AbstractSet
		{
			private readonly Map map; internal KeyView(Map m) { map = m; }
			public override int size() { return map.size(); }
			public override bool contains(object o) { return map.containsKey(o); }
			public override bool remove(object o) { if (!map.containsKey(o)) return false; map.remove(o); return true; }
			public override void clear() { map.clear(); }
			public override Iterator iterator() { return new Proj(map.entrySet().iterator(), true); }
		}
		internal sealed class ValueView : AbstractCollection
		{
			private readonly Map map; internal ValueView(Map m) { map = m; }
			public override int size() { return map.size(); }
			public override void clear() { map.clear(); }
			public override Iterator iterator() { return new Proj(map.entrySet().iterator(), false); }
		}
		private sealed class Proj : Iterator
		{
			private readonly Iterator it; private readonly bool keys;
			internal Proj(Iterator it, bool keys) { this.it = it; this.keys = keys; }
			public bool hasNext() { return it.hasNext(); }
			public object next() { var e = (Map.Entry)it.next(); return keys ? e.getKey() : e.getValue(); }
			public void remove() { it.remove(); }
		}
	}

	internal class MapEntry : Map.Entry
	{
		internal object key, value;
		internal int slot;
		internal MapEntry(object k, object v) { key = k; value = v; }
		public object getKey() { return key; }
		public object getValue() { return value; }
		public object setValue(object v) { object r = value; value = v; return r; }
		public override bool Equals(object o) { var e = o as Map.Entry; return e != null && J.eq(key, e.getKey()) && J.eq(value, e.getValue()); }
		public override int GetHashCode() { return J.hash(key) ^ J.hash(value); }
		public override string ToString() { return com.ms.vjsharp.lang.StringImpl.valueOf(key) + "=" + com.ms.vjsharp.lang.StringImpl.valueOf(value); }
	}

	public partial class HashMap : AbstractMap, java.lang.Cloneable, java.io.Serializable
	{
		private sealed class NullKey { internal static readonly NullKey Value = new NullKey(); }
		// Entries keep insertion order; lookup is by equals/hashCode.
		private Dictionary<object, MapEntry> index = new Dictionary<object, MapEntry>();
		/// <summary>
		/// Removal leaves a null hole in this list, compacted by put only after more than 16 holes
		/// that also exceed half its length; iteration follows this list, so entries come back in
		/// insertion order, unlike Java's HashMap, whose order follows its hash buckets.
		/// </summary>
		private List<MapEntry> order = new List<MapEntry>();
		private int removed;
		public HashMap() { }
		public HashMap(int capacity) { if (capacity < 0) throw new java.lang.IllegalArgumentException("Illegal initial capacity: " + capacity); }
		/// <summary>
		/// The load factor is ignored, so zero, negative or NaN values are accepted where Java
		/// throws IllegalArgumentException.
		/// </summary>
		public HashMap(int capacity, float load) : this(capacity) { }
		public HashMap(Map m) { putAll(m); }
		private static object k(object key) { return key ?? NullKey.Value; }
		public override int size() { return index.Count; }
		public override bool containsKey(object key) { return index.ContainsKey(k(key)); }
		public override object get(object key) { MapEntry e; return index.TryGetValue(k(key), out e) ? e.value : null; }
		public override object put(object key, object value)
		{
			MapEntry e;
			if (index.TryGetValue(k(key), out e)) return e.setValue(value);
			if (removed > 16 && removed > order.Count / 2) { order.RemoveAll(x => x == null); removed = 0; for (int i = 0; i < order.Count; i++) order[i].slot = i; }
			e = new MapEntry(key, value); e.slot = order.Count; index[k(key)] = e; order.Add(e);
			return null;
		}
		public override object remove(object key)
		{
			MapEntry e;
			if (!index.TryGetValue(k(key), out e)) return null;
			index.Remove(k(key)); order[e.slot] = null; removed++;
			return e.value;
		}
		public override void clear() { index.Clear(); order.Clear(); removed = 0; }
		public override Set entrySet() { return new Entries(this); }
		public virtual object clone()
		{
			var c = (HashMap)base.MemberwiseClone();
			c.index = new Dictionary<object, MapEntry>(); c.order = new List<MapEntry>(); c.removed = 0;
			foreach (MapEntry e in order) if (e != null) c.put(e.key, e.value);
			return c;
		}

		private sealed class Entries : AbstractSet
		{
			private readonly HashMap map; internal Entries(HashMap m) { map = m; }
			public override int size() { return map.size(); }
			public override bool contains(object o) { var e = o as Map.Entry; return e != null && map.containsKey(e.getKey()) && J.eq(map.get(e.getKey()), e.getValue()); }
			public override bool remove(object o) { if (!contains(o)) return false; map.remove(((Map.Entry)o).getKey()); return true; }
			public override void clear() { map.clear(); }
			public override Iterator iterator() { return new It(map); }
		}
		/// <summary>
		/// Like the list iterator, this one does no modification check: entries put during
		/// iteration are appended and later returned, where Java would throw
		/// ConcurrentModificationException.
		/// </summary>
		private sealed class It : Iterator
		{
			private readonly HashMap map; private int pos; private MapEntry last;
			internal It(HashMap m) { map = m; }
			private void skip() { while (pos < map.order.Count && map.order[pos] == null) pos++; }
			public bool hasNext() { skip(); return pos < map.order.Count; }
			public object next() { skip(); if (pos >= map.order.Count) throw new NoSuchElementException(); return last = map.order[pos++]; }
			public void remove()
			{
				if (last == null) throw new java.lang.IllegalStateException();
				map.remove(last.key); last = null;
			}
		}
	}

	public partial class LinkedHashMap : HashMap
	{
		public LinkedHashMap() { }
		public LinkedHashMap(int capacity) : base(capacity) { }
	}
}
