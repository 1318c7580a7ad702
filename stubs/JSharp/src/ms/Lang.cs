// Stands in for the J# runtime helpers com.ms.vjsharp.lang (ObjectImpl, StringImpl) and
// com.ms.vjsharp.util.Utilities: java.lang.Object/String members on System.Object/System.String.
using System;
using System.Reflection;
using System.Text;

namespace com.ms.vjsharp.lang
{
	public static partial class ObjectImpl
	{
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		public static object clone(object o)
		{
			if (o is Array a) return a.Clone();
			if (!(o is java.lang.Cloneable) && !(o is ICloneable))
				throw new java.lang.CloneNotSupportedException(o.GetType().FullName);
			return memberwiseClone.Invoke(o, null);
		}

		public static string jloToString(object o)
		{
			return java.lang.Class.FromType(o.GetType()).getName() + "@" + System.Convert.ToString(o.GetHashCode(), 16);
		}

		public static java.lang.Class getClass(object o) { return java.lang.Class.FromType(o.GetType()); }
		public static int hashCode(object o) { return o.GetHashCode(); }
		public static bool equals(object a, object b) { return a.Equals(b); }
		public static void notify(object o) { System.Threading.Monitor.Pulse(o); }
		public static void notifyAll(object o) { System.Threading.Monitor.PulseAll(o); }
		public static void wait(object o) { System.Threading.Monitor.Wait(o); }
		/// <summary>
		/// Java's wait(0) waits until notified, but Monitor.Wait with a zero timeout returns at
		/// once in this stub; a timeout above int.MaxValue milliseconds wraps in the int cast.
		/// </summary>
		public static void wait(object o, long ms) { System.Threading.Monitor.Wait(o, (int)ms); }
	}

	public static partial class StringImpl
	{
		public static bool equals(string s, object o) { if (s == null) throw new java.lang.NullPointerException(); return o is string t && string.Equals(s, t); }
		public static bool equalsIgnoreCase(string s, string o) { return o != null && s.Length == o.Length && string.Compare(s, o, StringComparison.OrdinalIgnoreCase) == 0; }
		public static int length(string s) { return s.Length; }
		public static char charAt(string s, int i) { if (i < 0 || i >= s.Length) throw new java.lang.StringIndexOutOfBoundsException(i); return s[i]; }
		public static int hashCode(string s) { int h = 0; foreach (char c in s) h = 31 * h + c; return h; }
		public static int compareTo(string s, string o)
		{
			int n = Math.Min(s.Length, o.Length);
			for (int i = 0; i < n; i++) if (s[i] != o[i]) return s[i] - o[i];
			return s.Length - o.Length;
		}
		public static int compareTo(string s, object o) { return compareTo(s, (string)o); }
		public static string substring(string s, int b) { return substring(s, b, s.Length); }
		public static string substring(string s, int b, int e)
		{
			if (b < 0 || e > s.Length || b > e) throw new java.lang.StringIndexOutOfBoundsException(b < 0 ? b : e > s.Length ? e : e - b);
			return s.Substring(b, e - b);
		}
		public static int indexOf(string s, string t) { return s.IndexOf(t, StringComparison.Ordinal); }
		public static int indexOf(string s, string t, int from) { if (from < 0) from = 0; if (from > s.Length) return t.Length == 0 ? s.Length : -1; return s.IndexOf(t, from, StringComparison.Ordinal); }
		/// <summary>
		/// A code point above 0xFFFF is cut to its low 16 bits in this stub and in the other int
		/// overloads of indexOf and lastIndexOf, while Java's methods search for the surrogate
		/// pair.
		/// </summary>
		public static int indexOf(string s, int c) { return s.IndexOf((char)c); }
		public static int indexOf(string s, int c, int from) { if (from < 0) from = 0; if (from >= s.Length) return -1; return s.IndexOf((char)c, from); }
		public static int lastIndexOf(string s, string t) { return lastIndexOf(s, t, s.Length); }
		public static int lastIndexOf(string s, string t, int from)
		{
			int start = Math.Min(from, s.Length - t.Length);
			for (int i = start; i >= 0; i--) if (string.CompareOrdinal(s, i, t, 0, t.Length) == 0) return i;
			return -1;
		}
		public static int lastIndexOf(string s, int c) { return s.LastIndexOf((char)c); }
		public static int lastIndexOf(string s, int c, int from) { if (from < 0) return -1; if (from >= s.Length) from = s.Length - 1; return s.LastIndexOf((char)c, from); }
		public static bool startsWith(string s, string p) { return s.StartsWith(p, StringComparison.Ordinal); }
		public static bool startsWith(string s, string p, int off) { return off >= 0 && off + p.Length <= s.Length && string.CompareOrdinal(s, off, p, 0, p.Length) == 0; }
		public static bool endsWith(string s, string p) { return s.EndsWith(p, StringComparison.Ordinal); }
		public static string trim(string s)
		{
			int b = 0, e = s.Length;
			while (b < e && s[b] <= ' ') b++;
			while (e > b && s[e - 1] <= ' ') e--;
			return s.Substring(b, e - b);
		}
		public static string replace(string s, char a, char b) { return s.Replace(a, b); }
		/// <summary>
		/// Java's toLowerCase() and toUpperCase() follow the default locale, while this stub always
		/// uses invariant rules, so results differ under a locale such as Turkish.
		/// </summary>
		public static string toLowerCase(string s) { return s.ToLowerInvariant(); }
		public static string toUpperCase(string s) { return s.ToUpperInvariant(); }
		public static char[] toCharArray(string s) { return s.ToCharArray(); }
		/// <summary>
		/// A null t gives s back in this stub, while Java's concat throws NullPointerException.
		/// </summary>
		public static string concat(string s, string t) { return s + t; }
		public static string toString(string s) { return s; }
		public static bool regionMatches(string s, int off, string o, int ooff, int len) { return regionMatches(s, false, off, o, ooff, len); }
		public static bool regionMatches(string s, bool ic, int off, string o, int ooff, int len)
		{
			// Java answers false for out-of-range offsets and true for a negative len, but here a
			// negative len that passes this bounds test reaches string.Compare, which throws
			// ArgumentOutOfRangeException.
			if (off < 0 || ooff < 0 || off + len > s.Length || ooff + len > o.Length) return false;
			return string.Compare(s, off, o, ooff, len, ic ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0;
		}
		public static sbyte[] getBytes(string s) { return (sbyte[])(object)java.io.Charsets.Default.GetBytes(s); }
		public static sbyte[] getBytes(string s, string enc) { return (sbyte[])(object)java.io.Charsets.get(enc).GetBytes(s); }
		/// <summary>
		/// A null array gives an empty string in this stub, and so does valueOf(char[]), while Java
		/// throws NullPointerException.
		/// </summary>
		public static string createString(char[] v) { return new string(v); }
		public static string createString(char[] v, int off, int len) { return new string(v, off, len); }
		public static string createString(sbyte[] v) { return java.io.Charsets.Default.GetString((byte[])(object)v); }
		public static string createString(sbyte[] v, string enc) { return java.io.Charsets.get(enc).GetString((byte[])(object)v); }
		public static string createString(sbyte[] v, int off, int len) { return java.io.Charsets.Default.GetString((byte[])(object)v, off, len); }
		public static string createString(sbyte[] v, int off, int len, string enc) { return java.io.Charsets.get(enc).GetString((byte[])(object)v, off, len); }
		public static string createString(java.lang.StringBuffer b) { return b.ToString(); }
		public static string createString(string s) { return s; }
		public static string valueOf(object o)
		{
			if (o == null) return "null";
			if (o is string s) return s;
			if (o is bool b) return b ? "true" : "false";
			if (o is double d) return java.lang.Double.toString(d);
			if (o is float f) return java.lang.Float.toString(f);
			if (o is char c) return c.ToString();
			MethodInfo m = o.GetType().GetMethod("ToString", Type.EmptyTypes);
			if (m != null && m.DeclaringType == typeof(object))
				return ObjectImpl.jloToString(o);
			return o.ToString();
		}
		public static string valueOf(char[] v) { return new string(v); }
		public static string valueOf(bool b) { return b ? "true" : "false"; }
		public static string valueOf(char c) { return c.ToString(); }
		/// <summary>
		/// int.ToString and long.ToString use the current culture's negative sign, while Java
		/// always writes '-'.
		/// </summary>
		public static string valueOf(int i) { return i.ToString(); }
		public static string valueOf(long i) { return i.ToString(); }
		public static string valueOf(double d) { return java.lang.Double.toString(d); }
		public static string valueOf(float f) { return java.lang.Float.toString(f); }
	}

	public static partial class ArrayImpl { }
}

namespace com.ms.vjsharp.util
{
	public static partial class Utilities
	{
		public static int doubleToInt(double d)
		{
			if (double.IsNaN(d)) return 0;
			if (d >= int.MaxValue) return int.MaxValue;
			if (d <= int.MinValue) return int.MinValue;
			return (int)d;
		}

		public static long doubleToLong(double d)
		{
			if (double.IsNaN(d)) return 0;
			if (d >= long.MaxValue) return long.MaxValue;
			if (d <= long.MinValue) return long.MinValue;
			return (long)d;
		}

		public static int floatToInt(float f) { return doubleToInt(f); }
		public static long floatToLong(float f) { return doubleToLong(f); }

		public static int callCompareTo(java.lang.Comparable a, object b) { return a.compareTo(b); }

		public static void cleanupAfterMainReturns() { java.lang.System.@out.flush(); java.lang.System.err.flush(); }
	}
}

namespace com.ms.vjsharp.lang
{
	// A .NET exception seen as a java.lang.Throwable.
	public partial class ThrowableWrapper : java.lang.Throwable
	{
		private readonly Exception wrapped;
		public ThrowableWrapper(Exception e) : base(e.Message) { wrapped = e; }
		public override string StackTrace { get { return wrapped.StackTrace; } }
		public override string ToString() { return wrapped.GetType().FullName + ": " + wrapped.Message; }
		public static java.lang.Throwable wrapThrowable(Exception e)
		{
			return e as java.lang.Throwable ?? new ThrowableWrapper(e);
		}
	}
}
