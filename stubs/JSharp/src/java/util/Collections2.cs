// Stands in for the J# class library's java.util sets, sorted maps, Hashtable, Properties, BitSet,
// Collections and Arrays, with Java's semantics.
using System;
using System.Collections.Generic;

namespace java.util
{
	public partial class HashSet : AbstractSet, java.lang.Cloneable, java.io.Serializable
	{
		private static readonly object PRESENT = new object();
		private HashMap map;
		public HashSet() { map = new HashMap(); }
		public HashSet(int capacity) { map = new HashMap(capacity); }
		/// <summary>
		/// The load factor is ignored, so a zero, negative or NaN value does not throw
		/// IllegalArgumentException as Java's HashSet does.
		/// </summary>
		public HashSet(int capacity, float load) { map = new HashMap(capacity); }
		public HashSet(Collection c) { map = new HashMap(); addAll(c); }
		public override int size() { return map.size(); }
		public override bool contains(object o) { return map.containsKey(o); }
		public override bool add(object o) { if (map.containsKey(o)) return false; map.put(o, PRESENT); return true; }
		public override bool remove(object o) { if (!map.containsKey(o)) return false; map.remove(o); return true; }
		public override void clear() { map.clear(); }
		public override Iterator iterator() { return map.keySet().iterator(); }
		public virtual object clone() { var c = (HashSet)base.MemberwiseClone(); c.map = (HashMap)map.clone(); return c; }
	}

	public partial class LinkedHashSet : HashSet
	{
		/// <summary>
		/// Nothing here records insertion order, so iteration follows the backing map of HashSet,
		/// while Java's LinkedHashSet iterates in insertion order.
		/// </summary>
		public LinkedHashSet() { }
		public LinkedHashSet(Collection c) : base(c) { }
	}

	public partial class TreeMap : AbstractMap, SortedMap, java.lang.Cloneable, java.io.Serializable
	{
		private readonly Comparator cmp;
		private List<MapEntry> entries = new List<MapEntry>();
		public TreeMap() { }
		public TreeMap(Comparator c) { cmp = c; }
		public TreeMap(Map m) { putAll(m); }
		public TreeMap(SortedMap m) { cmp = m.comparator(); putAll(m); }
		public virtual Comparator comparator() { return cmp; }
		private int find(object key)
		{
			int lo = 0, hi = entries.Count - 1;
			while (lo <= hi)
			{
				int mid = (lo + hi) >> 1, c = J.compare(cmp, entries[mid].key, key);
				if (c < 0) lo = mid + 1; else if (c > 0) hi = mid - 1; else return mid;
			}
			return -(lo + 1);
		}
		public override int size() { return entries.Count; }
		public override bool containsKey(object key) { return find(key) >= 0; }
		public override object get(object key) { int i = find(key); return i >= 0 ? entries[i].value : null; }
		public override object put(object key, object value)
		{
			if (key == null && cmp == null) throw new java.lang.NullPointerException();
			if (entries.Count == 0) J.compare(cmp, key, key);
			int i = find(key);
			if (i >= 0) return entries[i].setValue(value);
			entries.Insert(-(i + 1), new MapEntry(key, value));
			return null;
		}
		public override object remove(object key) { int i = find(key); if (i < 0) return null; object v = entries[i].value; entries.RemoveAt(i); return v; }
		public override void clear() { entries.Clear(); }
		public virtual object firstKey() { if (entries.Count == 0) throw new NoSuchElementException(); return entries[0].key; }
		public virtual object lastKey() { if (entries.Count == 0) throw new NoSuchElementException(); return entries[entries.Count - 1].key; }
		/// <summary>
		/// Each range map is a detached copy, so later changes to either map do not show in the
		/// other. Java's TreeMap returns live views, and putting a key outside the range into one
		/// of them throws IllegalArgumentException.
		/// </summary>
		public virtual SortedMap headMap(object to) { return range(null, false, to, true); }
		public virtual SortedMap tailMap(object from) { return range(from, true, null, false); }
		public virtual SortedMap subMap(object from, object to) { return range(from, true, to, true); }
		private SortedMap range(object from, bool hasFrom, object to, bool hasTo)
		{
			var m = new TreeMap(cmp);
			foreach (MapEntry e in entries)
				if ((!hasFrom || J.compare(cmp, e.key, from) >= 0) && (!hasTo || J.compare(cmp, e.key, to) < 0)) m.entries.Add(new MapEntry(e.key, e.value));
			return m;
		}
		public override Set entrySet() { return new Entries(this); }
		public virtual object clone() { var c = (TreeMap)base.MemberwiseClone(); c.entries = new List<MapEntry>(); foreach (MapEntry e in entries) c.entries.Add(new MapEntry(e.key, e.value)); return c; }

		private sealed class Entries : AbstractSet
		{
			private readonly TreeMap map; internal Entries(TreeMap m) { map = m; }
			public override int size() { return map.size(); }
			public override void clear() { map.clear(); }
			public override Iterator iterator() { return new It(map); }
		}
		private sealed class It : Iterator
		{
			/// <summary>
			/// No modification count is kept, so changing the map during iteration does not throw
			/// ConcurrentModificationException as Java's fail-fast iterators do.
			/// </summary>
			private readonly TreeMap map; private int pos, last = -1;
			internal It(TreeMap m) { map = m; }
			public bool hasNext() { return pos < map.entries.Count; }
			public object next() { if (pos >= map.entries.Count) throw new NoSuchElementException(); last = pos; return map.entries[pos++]; }
			public void remove() { if (last < 0) throw new java.lang.IllegalStateException(); map.entries.RemoveAt(last); pos = last; last = -1; }
		}
	}

	public partial class TreeSet : AbstractSet, SortedSet, java.lang.Cloneable, java.io.Serializable
	{
		private static readonly object PRESENT = new object();
		private TreeMap map;
		public TreeSet() { map = new TreeMap(); }
		public TreeSet(Comparator c) { map = new TreeMap(c); }
		public TreeSet(Collection c) { map = new TreeMap(); addAll(c); }
		public TreeSet(SortedSet s) { map = new TreeMap(s.comparator()); addAll(s); }
		private TreeSet(TreeMap m) { map = m; }
		public override int size() { return map.size(); }
		public override bool contains(object o) { return map.containsKey(o); }
		public override bool add(object o) { if (map.containsKey(o)) return false; map.put(o, PRESENT); return true; }
		public override bool remove(object o) { if (!map.containsKey(o)) return false; map.remove(o); return true; }
		public override void clear() { map.clear(); }
		public override Iterator iterator() { return map.keySet().iterator(); }
		public virtual Comparator comparator() { return map.comparator(); }
		public virtual object first() { return map.firstKey(); }
		public virtual object last() { return map.lastKey(); }
		/// <summary>
		/// As with the range methods of TreeMap here, these sets are detached copies rather than
		/// the views backed by this set that Java returns.
		/// </summary>
		public virtual SortedSet headSet(object to) { return new TreeSet((TreeMap)map.headMap(to)); }
		public virtual SortedSet tailSet(object from) { return new TreeSet((TreeMap)map.tailMap(from)); }
		public virtual SortedSet subSet(object from, object to) { return new TreeSet((TreeMap)map.subMap(from, to)); }
		public virtual object clone() { var c = (TreeSet)base.MemberwiseClone(); c.map = (TreeMap)map.clone(); return c; }
	}

	public abstract partial class Dictionary
	{
		public abstract int size();
		public abstract bool isEmpty();
		public abstract Enumeration keys();
		public abstract Enumeration elements();
		public abstract object get(object key);
		public abstract object put(object key, object value);
		public abstract object remove(object key);
	}

	public partial class Hashtable : Dictionary, Map, java.lang.Cloneable, java.io.Serializable
	{
		private HashMap map = new HashMap();
		public Hashtable() { }
		/// <summary>
		/// The capacity is ignored, so a negative value does not throw IllegalArgumentException as
		/// Java's Hashtable does.
		/// </summary>
		public Hashtable(int capacity) { }
		public Hashtable(int capacity, float load) { }
		public Hashtable(Map m) { putAll(m); }
		public override int size() { lock (this) return map.size(); }
		public override bool isEmpty() { lock (this) return map.isEmpty(); }
		/// <summary>
		/// Keys and values are copied when the enumeration is made, so later changes to the table
		/// are not seen. Java's enumerations walk the table itself.
		/// </summary>
		public override Enumeration keys() { lock (this) return new IteratorEnumeration(new ArrayList(map.keySet()).iterator()); }
		public override Enumeration elements() { lock (this) return new IteratorEnumeration(new ArrayList(map.values()).iterator()); }
		public virtual bool contains(object v) { if (v == null) throw new java.lang.NullPointerException(); lock (this) return map.containsValue(v); }
		public virtual bool containsValue(object v) { return contains(v); }
		public virtual bool containsKey(object k) { if (k == null) throw new java.lang.NullPointerException(); lock (this) return map.containsKey(k); }
		public override object get(object k) { if (k == null) throw new java.lang.NullPointerException(); lock (this) return map.get(k); }
		public override object put(object k, object v) { if (k == null || v == null) throw new java.lang.NullPointerException(); lock (this) return map.put(k, v); }
		public override object remove(object k) { if (k == null) throw new java.lang.NullPointerException(); lock (this) return map.remove(k); }
		public virtual void putAll(Map m) { Iterator it = m.entrySet().iterator(); while (it.hasNext()) { var e = (Map.Entry)it.next(); put(e.getKey(), e.getValue()); } }
		public virtual void clear() { lock (this) map.clear(); }
		/// <summary>
		/// These views are returned without locking, unlike Java, which wraps each one in a set or
		/// collection synchronized on the table.
		/// </summary>
		public virtual Set keySet() { return map.keySet(); }
		public virtual Collection values() { return map.values(); }
		public virtual Set entrySet() { return map.entrySet(); }
		public virtual object clone() { var c = (Hashtable)base.MemberwiseClone(); c.map = (HashMap)map.clone(); return c; }
		public override bool Equals(object o) { return o == this || map.Equals(o is Hashtable h ? h.map : o); }
		public override int GetHashCode() { return map.GetHashCode(); }
		public override string ToString() { return map.ToString(); }
	}

	public partial class Properties : Hashtable
	{
		protected Properties defaults;
		public Properties() { }
		public Properties(Properties defaults) { this.defaults = defaults; }
		public virtual string getProperty(string key)
		{
			string v = base.get(key) as string;
			return v == null && defaults != null ? defaults.getProperty(key) : v;
		}
		public virtual string getProperty(string key, string def) { return getProperty(key) ?? def; }
		public virtual object setProperty(string key, string value) { return put(key, value); }
		public virtual Enumeration propertyNames()
		{
			var all = new HashSet();
			for (Properties p = this; p != null; p = p.defaults) all.addAll(p.keySet());
			return new IteratorEnumeration(all.iterator());
		}
		public virtual void load(java.io.InputStream input)
		{
			var r = new java.io.BufferedReader(new java.io.InputStreamReader(input, "ISO-8859-1"));
			string line, pending = null;
			while ((line = r.readLine()) != null)
			{
				line = pending == null ? line.TrimStart() : pending + line.TrimStart();
				pending = null;
				if (line.Length == 0 || line[0] == '#' || line[0] == '!') continue;
				int bs = 0; for (int i = line.Length - 1; i >= 0 && line[i] == '\\'; i--) bs++;
				if (bs % 2 == 1) { pending = line.Substring(0, line.Length - 1); continue; }
				int k = 0; var key = new System.Text.StringBuilder();
				for (; k < line.Length; k++)
				{
					char c = line[k];
					if (c == '\\' && k + 1 < line.Length) { key.Append(line[++k]); continue; }
					if (c == '=' || c == ':' || char.IsWhiteSpace(c)) break;
					key.Append(c);
				}
				while (k < line.Length && char.IsWhiteSpace(line[k])) k++;
				if (k < line.Length && (line[k] == '=' || line[k] == ':')) k++;
				while (k < line.Length && char.IsWhiteSpace(line[k])) k++;
				put(unescape(key.ToString()), unescape(line.Substring(k)));
			}
		}
		private static string unescape(string s)
		{
			if (s.IndexOf('\\') < 0) return s;
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c != '\\' || i + 1 >= s.Length) { sb.Append(c); continue; }
				c = s[++i];
				switch (c)
				{
					case 't': sb.Append('\t'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 'f': sb.Append('\f'); break;
					case 'u': sb.Append((char)System.Convert.ToInt32(s.Substring(i + 1, 4), 16)); i += 4; break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}
		public virtual void store(java.io.OutputStream output, string header)
		{
			var w = new java.io.PrintWriter(new java.io.OutputStreamWriter(output, "ISO-8859-1"));
			if (header != null) w.println("#" + header);
			w.println("#" + new Date());
			Iterator it = keySet().iterator();
			while (it.hasNext()) { object k = it.next(); w.println(escape((string)k, true) + "=" + escape((string)get(k), false)); }
			w.flush();
		}
		private static string escape(string s, bool key)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' || c == '=' || c == ':' || c == '#' || c == '!' || (c == ' ' && (key || i == 0))) sb.Append('\\').Append(c);
				else if (c == '\n') sb.Append("\\n"); else if (c == '\r') sb.Append("\\r"); else if (c == '\t') sb.Append("\\t");
				else if (c < 0x20 || c > 0x7e) sb.Append("\\u").Append(((int)c).ToString("X4"));
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}

	public partial class BitSet : java.lang.Cloneable, java.io.Serializable
	{
		private long[] words;
		public BitSet() : this(64) { }
		public BitSet(int nbits) { if (nbits < 0) throw new java.lang.NegativeArraySizeException("nbits < 0: " + nbits); words = new long[(nbits + 63) >> 6]; }
		private void grow(int wi) { if (wi >= words.Length) Array.Resize(ref words, System.Math.Max(words.Length * 2, wi + 1)); }
		private static void checkIndex(int i) { if (i < 0) throw new java.lang.IndexOutOfBoundsException("bitIndex < 0: " + i); }
		public virtual bool get(int i) { checkIndex(i); int w = i >> 6; return w < words.Length && (words[w] & (1L << (i & 63))) != 0; }
		public virtual void set(int i) { checkIndex(i); grow(i >> 6); words[i >> 6] |= 1L << (i & 63); }
		public virtual void set(int i, bool v) { if (v) set(i); else clear(i); }
		/// <summary>
		/// When from is greater than to, nothing is set here, where Java throws
		/// IndexOutOfBoundsException. The same holds for the clear and flip ranges below.
		/// </summary>
		public virtual void set(int from, int to) { for (int i = from; i < to; i++) set(i); }
		public virtual void clear(int i) { checkIndex(i); int w = i >> 6; if (w < words.Length) words[w] &= ~(1L << (i & 63)); }
		public virtual void clear(int from, int to) { for (int i = from; i < to; i++) clear(i); }
		public virtual void clear() { Array.Clear(words, 0, words.Length); }
		public virtual void flip(int i) { set(i, !get(i)); }
		public virtual void flip(int from, int to) { for (int i = from; i < to; i++) flip(i); }
		public virtual void and(BitSet s) { for (int i = 0; i < words.Length; i++) words[i] &= i < s.words.Length ? s.words[i] : 0; }
		public virtual void or(BitSet s) { grow(s.words.Length - 1); for (int i = 0; i < s.words.Length; i++) words[i] |= s.words[i]; }
		public virtual void xor(BitSet s) { grow(s.words.Length - 1); for (int i = 0; i < s.words.Length; i++) words[i] ^= s.words[i]; }
		public virtual bool intersects(BitSet s) { for (int i = 0; i < words.Length && i < s.words.Length; i++) if ((words[i] & s.words[i]) != 0) return true; return false; }
		public virtual int cardinality() { int n = 0; foreach (long w in words) { ulong v = (ulong)w; while (v != 0) { v &= v - 1; n++; } } return n; }
		public virtual int length() { for (int w = words.Length - 1; w >= 0; w--) if (words[w] != 0) { int b = 63; while ((words[w] & (1L << b)) == 0) b--; return w * 64 + b + 1; } return 0; }
		public virtual int size() { return words.Length * 64; }
		public virtual bool isEmpty() { foreach (long w in words) if (w != 0) return false; return true; }
		public virtual object clone() { var c = (BitSet)base.MemberwiseClone(); c.words = (long[])words.Clone(); return c; }
		public override bool Equals(object o)
		{
			BitSet s = o as BitSet; if (s == null) return false;
			int n = System.Math.Max(words.Length, s.words.Length);
			for (int i = 0; i < n; i++) if ((i < words.Length ? words[i] : 0) != (i < s.words.Length ? s.words[i] : 0)) return false;
			return true;
		}
		public override int GetHashCode() { long h = 1234; for (int i = words.Length; --i >= 0;) h ^= words[i] * (i + 1); return (int)((h >> 32) ^ h); }
		public override string ToString()
		{
			var sb = new System.Text.StringBuilder("{"); bool first = true;
			for (int i = 0; i < words.Length * 64; i++) if (get(i)) { if (!first) sb.Append(", "); first = false; sb.Append(i); }
			return sb.Append('}').ToString();
		}
	}

	public static partial class Collections
	{
		/// <summary>
		/// This list is a mutable ArrayList, while Java's EMPTY_LIST is immutable and throws
		/// UnsupportedOperationException on add.
		/// </summary>
		public static readonly List EMPTY_LIST = new ArrayList();
		public static void sort(List l) { sort(l, null); }
		public static void sort(List l, Comparator c)
		{
			object[] a = l.toArray();
			J.mergeSort(a, 0, a.Length, c);
			ListIterator it = l.listIterator();
			foreach (object o in a) { it.next(); it.set(o); }
		}
		public static void reverse(List l) { object[] a = l.toArray(); Array.Reverse(a); for (int i = 0; i < a.Length; i++) l.set(i, a[i]); }
		public static void swap(List l, int i, int j) { l.set(i, l.set(j, l.get(i))); }
		public static object max(Collection c) { return max(c, null); }
		public static object max(Collection c, Comparator cmp) { Iterator it = c.iterator(); object m = it.next(); while (it.hasNext()) { object o = it.next(); if (J.compare(cmp, o, m) > 0) m = o; } return m; }
		public static object min(Collection c) { return min(c, null); }
		public static object min(Collection c, Comparator cmp) { Iterator it = c.iterator(); object m = it.next(); while (it.hasNext()) { object o = it.next(); if (J.compare(cmp, o, m) < 0) m = o; } return m; }
		public static int binarySearch(List l, object key) { return binarySearch(l, key, null); }
		public static int binarySearch(List l, object key, Comparator c)
		{
			int lo = 0, hi = l.size() - 1;
			while (lo <= hi) { int mid = (lo + hi) >> 1, r = J.compare(c, l.get(mid), key); if (r < 0) lo = mid + 1; else if (r > 0) hi = mid - 1; else return mid; }
			return -(lo + 1);
		}
		/// <summary>
		/// The set returned is a mutable HashSet, while Java's singleton is immutable.
		/// </summary>
		public static Set singleton(object o) { var s = new HashSet(); s.add(o); return s; }
		public static Enumeration enumeration(Collection c) { return new IteratorEnumeration(c.iterator()); }
		private sealed class Reverse : Comparator { public int compare(object a, object b) { return J.compare(null, b, a); } }
	}

	public static partial class Arrays
	{
		public static void sort(object[] a) { J.mergeSort(a, 0, a.Length, null); }
		public static void sort(object[] a, Comparator c) { J.mergeSort(a, 0, a.Length, c); }
		public static void sort(object[] a, int from, int to) { J.mergeSort(a, from, to, null); }
		public static void sort(object[] a, int from, int to, Comparator c) { J.mergeSort(a, from, to, c); }
		public static void sort(int[] a) { Array.Sort(a); }
		public static void sort(long[] a) { Array.Sort(a); }
		public static void sort(double[] a) { Array.Sort(a, (x, y) => java.lang.Double.compare(x, y)); }
		public static void sort(char[] a) { Array.Sort(a); }
		public static bool equals(object[] a, object[] b)
		{
			if (a == b) return true; if (a == null || b == null || a.Length != b.Length) return false;
			for (int i = 0; i < a.Length; i++) if (!J.eq(a[i], b[i])) return false;
			return true;
		}
		public static bool equals(int[] a, int[] b) { if (a == b) return true; if (a == null || b == null || a.Length != b.Length) return false; for (int i = 0; i < a.Length; i++) if (a[i] != b[i]) return false; return true; }
		public static bool equals(char[] a, char[] b) { if (a == b) return true; if (a == null || b == null || a.Length != b.Length) return false; for (int i = 0; i < a.Length; i++) if (a[i] != b[i]) return false; return true; }
		public static bool equals(sbyte[] a, sbyte[] b) { if (a == b) return true; if (a == null || b == null || a.Length != b.Length) return false; for (int i = 0; i < a.Length; i++) if (a[i] != b[i]) return false; return true; }
		public static void fill(object[] a, object v) { for (int i = 0; i < a.Length; i++) a[i] = v; }
		public static void fill(int[] a, int v) { for (int i = 0; i < a.Length; i++) a[i] = v; }
		public static void fill(bool[] a, bool v) { for (int i = 0; i < a.Length; i++) a[i] = v; }
		public static void fill(char[] a, char v) { for (int i = 0; i < a.Length; i++) a[i] = v; }
		public static void fill(double[] a, double v) { for (int i = 0; i < a.Length; i++) a[i] = v; }
		public static void fill(long[] a, long v) { for (int i = 0; i < a.Length; i++) a[i] = v; }
		public static int binarySearch(object[] a, object key) { return binarySearch(a, key, null); }
		public static int binarySearch(object[] a, object key, Comparator c)
		{
			int lo = 0, hi = a.Length - 1;
			while (lo <= hi) { int mid = (lo + hi) >> 1, r = J.compare(c, a[mid], key); if (r < 0) lo = mid + 1; else if (r > 0) hi = mid - 1; else return mid; }
			return -(lo + 1);
		}
		public static int binarySearch(int[] a, int key) { int i = Array.BinarySearch(a, key); return i >= 0 ? i : -(~i + 1); }
		private sealed class ArrayWrap : AbstractList
		{
			private readonly object[] a; internal ArrayWrap(object[] a) { this.a = a; }
			public override int size() { return a.Length; }
			public override object get(int i) { return a[i]; }
			public override object set(int i, object o) { object r = a[i]; a[i] = o; return r; }
			public override object[] toArray() { return (object[])a.Clone(); }
		}
	}
}
