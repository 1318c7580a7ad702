// Stands in for the J# class library's java.lang wrappers, Math and interfaces, with Java's rules.
using System;
using System.Globalization;

namespace java.lang
{
	public partial interface Comparable { int compareTo(object o); }
	public partial interface Cloneable { }
	public partial interface Runnable { void run(); }

	public static partial class Math
	{
		public const double PI = global::System.Math.PI, E = global::System.Math.E;
		static readonly global::System.Random rnd = new global::System.Random();
		public static int max(int a, int b) { return a > b ? a : b; }
		public static long max(long a, long b) { return a > b ? a : b; }
		/// <summary>
		/// When one argument is 0.0f and the other is -0.0f, this returns the second argument, so
		/// max(0.0f, -0.0f) gives -0.0f; min below likewise gives 0.0f for min(-0.0f, 0.0f).
		/// java.lang.Math returns positive zero from max and negative zero from min.
		/// </summary>
		public static float max(float a, float b) { return float.IsNaN(a) ? a : a > b ? a : b; }
		public static double max(double a, double b) { return double.IsNaN(a) ? a : global::System.Math.Max(a, b); }
		public static int min(int a, int b) { return a < b ? a : b; }
		public static long min(long a, long b) { return a < b ? a : b; }
		public static float min(float a, float b) { return float.IsNaN(a) ? a : a < b ? a : b; }
		public static double min(double a, double b) { return double.IsNaN(a) ? a : global::System.Math.Min(a, b); }
		public static int abs(int a) { return a < 0 ? -a : a; }
		public static long abs(long a) { return a < 0 ? -a : a; }
		public static float abs(float a) { return global::System.Math.Abs(a); }
		public static double abs(double a) { return global::System.Math.Abs(a); }
		public static long round(double a) { return com.ms.vjsharp.util.Utilities.doubleToLong(global::System.Math.Floor(a + 0.5)); }
		public static int round(float a) { return com.ms.vjsharp.util.Utilities.doubleToInt(global::System.Math.Floor(a + 0.5f)); }
		public static double floor(double a) { return global::System.Math.Floor(a); }
		public static double ceil(double a) { return global::System.Math.Ceiling(a); }
		public static double sqrt(double a) { return global::System.Math.Sqrt(a); }
		public static double pow(double a, double b) { return global::System.Math.Pow(a, b); }
		public static double exp(double a) { return global::System.Math.Exp(a); }
		public static double log(double a) { return global::System.Math.Log(a); }
		public static double sin(double a) { return global::System.Math.Sin(a); }
		public static double cos(double a) { return global::System.Math.Cos(a); }
		public static double asin(double a) { return global::System.Math.Asin(a); }
		public static double atan(double a) { return global::System.Math.Atan(a); }
		public static double random() { lock (rnd) return rnd.NextDouble(); }
	}

	public abstract partial class Number
	{
		public abstract int intValue();
		public abstract long longValue();
		public abstract float floatValue();
		public abstract double doubleValue();
		public virtual short shortValue() { return (short)intValue(); }
		public virtual sbyte byteValue() { return (sbyte)intValue(); }
	}

	public sealed partial class Integer : Number, Comparable
	{
		public const int MIN_VALUE = int.MinValue, MAX_VALUE = int.MaxValue;
		public static readonly Class TYPE = Class.FromType(typeof(int));
		private readonly int value;
		public Integer(int v) { value = v; }
		public Integer(string s) { value = parseInt(s); }
		public override int intValue() { return value; }
		public override long longValue() { return value; }
		public override float floatValue() { return value; }
		public override double doubleValue() { return value; }
		public int compareTo(object o) { int v = ((Integer)o).value; return value < v ? -1 : value == v ? 0 : 1; }
		public override bool Equals(object o) { return o is Integer i && i.value == value; }
		public override int GetHashCode() { return value; }
		public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
		public static string toString(int i) { return i.ToString(CultureInfo.InvariantCulture); }
		public static string toString(int i, int radix) { return Long.toString(i, radix); }
		public static string toHexString(int i) { return global::System.Convert.ToString(i, 16); }
		public static string toBinaryString(int i) { return global::System.Convert.ToString(i, 2); }
		public static int parseInt(string s) { return parseInt(s, 10); }
		public static int parseInt(string s, int radix)
		{
			long v = Long.parseLong(s, radix);
			if (v < int.MinValue || v > int.MaxValue) throw new NumberFormatException("For input string: \"" + s + "\"");
			return (int)v;
		}
		public static Integer valueOf(string s) { return new Integer(parseInt(s)); }
		public static Integer valueOf(string s, int radix) { return new Integer(parseInt(s, radix)); }
		public static Integer valueOf(int i) { return new Integer(i); }
		public static Integer decode(string s)
		{
			// The string is trimmed first, so " 0x1F " decodes to 31, while
			// java.lang.Integer.decode throws NumberFormatException on surrounding whitespace.
			string t = s.Trim(); bool neg = t.StartsWith("-"); if (neg || t.StartsWith("+")) t = t.Substring(1);
			int radix = 10;
			if (t.StartsWith("0x") || t.StartsWith("0X")) { radix = 16; t = t.Substring(2); }
			else if (t.StartsWith("#")) { radix = 16; t = t.Substring(1); }
			else if (t.StartsWith("0") && t.Length > 1) { radix = 8; t = t.Substring(1); }
			return new Integer(parseInt((neg ? "-" : "") + t, radix));
		}
	}

	public sealed partial class Long : Number, Comparable
	{
		public const long MIN_VALUE = long.MinValue, MAX_VALUE = long.MaxValue;
		public static readonly Class TYPE = Class.FromType(typeof(long));
		private readonly long value;
		public Long(long v) { value = v; }
		public Long(string s) { value = parseLong(s); }
		public override int intValue() { return (int)value; }
		public override long longValue() { return value; }
		public override float floatValue() { return value; }
		public override double doubleValue() { return value; }
		public int compareTo(object o) { long v = ((Long)o).value; return value < v ? -1 : value == v ? 0 : 1; }
		public override bool Equals(object o) { return o is Long l && l.value == value; }
		public override int GetHashCode() { return (int)(value ^ (long)((ulong)value >> 32)); }
		public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
		public static string toString(long i) { return i.ToString(CultureInfo.InvariantCulture); }
		public static string toString(long i, int radix)
		{
			if (radix < 2 || radix > 36) radix = 10;
			if (i == 0) return "0";
			bool neg = i < 0; var sb = new global::System.Text.StringBuilder();
			while (i != 0) { int d = (int)global::System.Math.Abs(i % radix); sb.Insert(0, Character.forDigit(d, radix)); i /= radix; }
			if (neg) sb.Insert(0, '-');
			return sb.ToString();
		}
		public static string toHexString(long i) { return global::System.Convert.ToString(i, 16); }
		public static string toBinaryString(long i) { return global::System.Convert.ToString(i, 2); }
		public static long parseLong(string s) { return parseLong(s, 10); }
		public static long parseLong(string s, int radix)
		{
			// The radix is never checked against 2 to 36, where java.lang.Long.parseLong throws
			// NumberFormatException. Here parseLong("z", 40) returns 35, because digit below
			// accepts that radix.
			if (s == null || s.Length == 0) throw new NumberFormatException(s == null ? "null" : "For input string: \"\"");
			int i = 0; bool neg = false;
			if (s[0] == '-' || s[0] == '+') { neg = s[0] == '-'; i = 1; if (s.Length == 1) throw new NumberFormatException("For input string: \"" + s + "\""); }
			decimal v = 0;
			for (; i < s.Length; i++)
			{
				int d = Character.digit(s[i], radix);
				if (d < 0) throw new NumberFormatException("For input string: \"" + s + "\"");
				v = v * radix + d;
				if (v > (decimal)long.MaxValue + 1) throw new NumberFormatException("For input string: \"" + s + "\"");
			}
			if (neg) v = -v;
			if (v > long.MaxValue || v < long.MinValue) throw new NumberFormatException("For input string: \"" + s + "\"");
			return (long)v;
		}
		public static Long valueOf(string s) { return new Long(parseLong(s)); }
		public static Long valueOf(long l) { return new Long(l); }
	}

	public sealed partial class Short : Number, Comparable
	{
		public const short MIN_VALUE = short.MinValue, MAX_VALUE = short.MaxValue;
		public static readonly Class TYPE = Class.FromType(typeof(short));
		private readonly short value;
		public Short(short v) { value = v; }
		public Short(string s) { value = parseShort(s); }
		public override int intValue() { return value; }
		public override long longValue() { return value; }
		public override float floatValue() { return value; }
		public override double doubleValue() { return value; }
		public override short shortValue() { return value; }
		public int compareTo(object o) { return value - ((Short)o).value; }
		public override bool Equals(object o) { return o is Short x && x.value == value; }
		public override int GetHashCode() { return value; }
		public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
		public static short parseShort(string s)
		{
			int v = Integer.parseInt(s);
			if (v < short.MinValue || v > short.MaxValue) throw new NumberFormatException("Value out of range. Value:\"" + s + "\"");
			return (short)v;
		}
	}

	public sealed partial class Byte : Number, Comparable
	{
		public const sbyte MIN_VALUE = sbyte.MinValue, MAX_VALUE = sbyte.MaxValue;
		public static readonly Class TYPE = Class.FromType(typeof(sbyte));
		private readonly sbyte value;
		public Byte(sbyte v) { value = v; }
		public override int intValue() { return value; }
		public override long longValue() { return value; }
		public override float floatValue() { return value; }
		public override double doubleValue() { return value; }
		public override sbyte byteValue() { return value; }
		public int compareTo(object o) { return value - ((Byte)o).value; }
		public override bool Equals(object o) { return o is Byte x && x.value == value; }
		public override int GetHashCode() { return value; }
		public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
	}

	public sealed partial class Double : Number, Comparable
	{
		public const double MAX_VALUE = double.MaxValue, MIN_VALUE = double.Epsilon,
			POSITIVE_INFINITY = double.PositiveInfinity, NEGATIVE_INFINITY = double.NegativeInfinity, NaN = double.NaN;
		public static readonly Class TYPE = Class.FromType(typeof(double));
		private readonly double value;
		public Double(double v) { value = v; }
		public Double(string s) { value = parseDouble(s); }
		public override int intValue() { return com.ms.vjsharp.util.Utilities.doubleToInt(value); }
		public override long longValue() { return com.ms.vjsharp.util.Utilities.doubleToLong(value); }
		public override float floatValue() { return (float)value; }
		public override double doubleValue() { return value; }
		public bool isNaN() { return double.IsNaN(value); }
		public bool isInfinite() { return double.IsInfinity(value); }
		public static bool isNaN(double d) { return double.IsNaN(d); }
		public static bool isInfinite(double d) { return double.IsInfinity(d); }
		public int compareTo(object o) { return compare(value, ((Double)o).value); }
		public static int compare(double a, double b)
		{
			if (a < b) return -1; if (a > b) return 1;
			long x = doubleToLongBits(a), y = doubleToLongBits(b);
			return x == y ? 0 : x < y ? -1 : 1;
		}
		public override bool Equals(object o) { return o is Double d && doubleToLongBits(d.value) == doubleToLongBits(value); }
		public override int GetHashCode() { long b = doubleToLongBits(value); return (int)(b ^ (long)((ulong)b >> 32)); }
		public static long doubleToLongBits(double d) { return double.IsNaN(d) ? 0x7ff8000000000000L : BitConverter.DoubleToInt64Bits(d); }
		public override string ToString() { return toString(value); }
		public static string toString(double d) { return Format(d, d.ToString("R", CultureInfo.InvariantCulture)); }
		public static double parseDouble(string s)
		{
			string t = s.Trim();
			if (t.EndsWith("d") || t.EndsWith("D") || t.EndsWith("f") || t.EndsWith("F")) t = t.Substring(0, t.Length - 1);
			if (t == "NaN") return double.NaN;
			if (t == "Infinity" || t == "+Infinity") return double.PositiveInfinity;
			if (t == "-Infinity") return double.NegativeInfinity;
			double r;
			if (!double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out r)) throw new NumberFormatException("For input string: \"" + s + "\"");
			return r;
		}
		public static Double valueOf(string s) { return new Double(parseDouble(s)); }
		public static Double valueOf(double d) { return new Double(d); }

		internal static string Format(double d, string r)
		{
			if (double.IsNaN(d)) return "NaN";
			if (double.IsPositiveInfinity(d)) return "Infinity";
			if (double.IsNegativeInfinity(d)) return "-Infinity";
			if (d == 0) return 1 / d < 0 ? "-0.0" : "0.0";
			string sign = r.StartsWith("-") ? "-" : "";
			if (sign.Length > 0) r = r.Substring(1);
			string mant = r; int exp = 0;
			int e = r.IndexOfAny(new[] { 'E', 'e' });
			if (e >= 0) { mant = r.Substring(0, e); exp = int.Parse(r.Substring(e + 1), CultureInfo.InvariantCulture); }
			int dot = mant.IndexOf('.');
			string digits = dot < 0 ? mant : mant.Remove(dot, 1);
			int pointPos = (dot < 0 ? mant.Length : dot) + exp;
			int lead = 0; while (lead < digits.Length - 1 && digits[lead] == '0') { lead++; pointPos--; }
			digits = digits.Substring(lead).TrimEnd('0'); if (digits.Length == 0) digits = "0";
			double a = global::System.Math.Abs(d);
			if (a >= 1e-3 && a < 1e7)
			{
				string ip, fp;
				if (pointPos <= 0) { ip = "0"; fp = new string('0', -pointPos) + digits; }
				else if (pointPos >= digits.Length) { ip = digits + new string('0', pointPos - digits.Length); fp = "0"; }
				else { ip = digits.Substring(0, pointPos); fp = digits.Substring(pointPos); }
				return sign + ip + "." + fp;
			}
			return sign + digits[0] + "." + (digits.Length > 1 ? digits.Substring(1) : "0") + "E" + (pointPos - 1).ToString(CultureInfo.InvariantCulture);
		}
	}

	public sealed partial class Float : Number, Comparable
	{
		public const float MAX_VALUE = float.MaxValue, MIN_VALUE = float.Epsilon,
			POSITIVE_INFINITY = float.PositiveInfinity, NEGATIVE_INFINITY = float.NegativeInfinity, NaN = float.NaN;
		public static readonly Class TYPE = Class.FromType(typeof(float));
		private readonly float value;
		public Float(float v) { value = v; }
		public Float(double v) { value = (float)v; }
		public override int intValue() { return com.ms.vjsharp.util.Utilities.floatToInt(value); }
		public override long longValue() { return com.ms.vjsharp.util.Utilities.floatToLong(value); }
		public override float floatValue() { return value; }
		public override double doubleValue() { return value; }
		public bool isNaN() { return float.IsNaN(value); }
		public static bool isNaN(float f) { return float.IsNaN(f); }
		public static bool isInfinite(float f) { return float.IsInfinity(f); }
		public int compareTo(object o) { return Double.compare(value, ((Float)o).value); }
		public override bool Equals(object o) { return o is Float f && floatToIntBits(f.value) == floatToIntBits(value); }
		public override int GetHashCode() { return floatToIntBits(value); }
		public static int floatToIntBits(float f) { return float.IsNaN(f) ? 0x7fc00000 : BitConverter.ToInt32(BitConverter.GetBytes(f), 0); }
		public override string ToString() { return toString(value); }
		public static string toString(float f) { return Double.Format(f, f.ToString("R", CultureInfo.InvariantCulture)); }
		public static float parseFloat(string s) { return (float)Double.parseDouble(s); }
		public static Float valueOf(string s) { return new Float(parseFloat(s)); }
	}

	public sealed partial class Boolean
	{
		public static readonly Boolean TRUE = new Boolean(true), FALSE = new Boolean(false);
		public static readonly Class TYPE = Class.FromType(typeof(bool));
		private readonly bool value;
		public Boolean(bool v) { value = v; }
		public Boolean(string s) { value = toBoolean(s); }
		public bool booleanValue() { return value; }
		public override bool Equals(object o) { return o is Boolean b && b.value == value; }
		public override int GetHashCode() { return value ? 1231 : 1237; }
		public override string ToString() { return value ? "true" : "false"; }
		public static string toString(bool b) { return b ? "true" : "false"; }
		public static Boolean valueOf(bool b) { return b ? TRUE : FALSE; }
		public static Boolean valueOf(string s) { return toBoolean(s) ? TRUE : FALSE; }
		private static bool toBoolean(string s) { return s != null && string.Equals(s, "true", StringComparison.OrdinalIgnoreCase); }
	}

	public sealed partial class Character : Comparable
	{
		public const char MIN_VALUE = '\0', MAX_VALUE = '\uffff';
		public static readonly Class TYPE = Class.FromType(typeof(char));
		private readonly char value;
		public Character(char c) { value = c; }
		public char charValue() { return value; }
		public int compareTo(object o) { return value - ((Character)o).value; }
		public override bool Equals(object o) { return o is Character c && c.value == value; }
		public override int GetHashCode() { return value; }
		public override string ToString() { return value.ToString(); }
		public static string toString(char c) { return c.ToString(); }
		public static bool isWhitespace(char c)
		{
			if (c == '\u00a0' || c == '\u2007' || c == '\u202f') return false;
			return (c >= '\t' && c <= '\r') || (c >= '\u001c' && c <= '\u001f') || char.IsSeparator(c);
		}
		public static bool isDigit(char c) { return char.IsDigit(c); }
		public static bool isLetter(char c) { return char.IsLetter(c); }
		public static bool isUpperCase(char c) { return char.IsUpper(c); }
		public static bool isLowerCase(char c) { return char.IsLower(c); }
		public static char toUpperCase(char c) { return char.ToUpperInvariant(c); }
		public static char toLowerCase(char c) { return char.ToLowerInvariant(c); }
		public static bool isJavaIdentifierStart(char c) { return char.IsLetter(c) || c == '_' || c == '$' || char.GetUnicodeCategory(c) == UnicodeCategory.LetterNumber || char.GetUnicodeCategory(c) == UnicodeCategory.CurrencySymbol || char.GetUnicodeCategory(c) == UnicodeCategory.ConnectorPunctuation; }
		public static bool isJavaIdentifierPart(char c)
		{
			if (isJavaIdentifierStart(c) || char.IsDigit(c)) return true;
			var k = char.GetUnicodeCategory(c);
			return k == UnicodeCategory.NonSpacingMark || k == UnicodeCategory.SpacingCombiningMark || (c <= '\u0008') || (c >= '\u000e' && c <= '\u001b') || (c >= '\u007f' && c <= '\u009f');
		}
		/// <summary>
		/// Only ASCII digits and Latin letters count, and the radix is not range-checked, so
		/// digit('z', 40) gives 35. java.lang.Character.digit returns -1 for a radix above 36 and
		/// also accepts other Unicode decimal digits.
		/// </summary>
		public static int digit(char c, int radix)
		{
			int d = c >= '0' && c <= '9' ? c - '0' : c >= 'a' && c <= 'z' ? c - 'a' + 10 : c >= 'A' && c <= 'Z' ? c - 'A' + 10 : -1;
			return d < radix ? d : -1;
		}
		public static char forDigit(int d, int radix)
		{
			if (d < 0 || d >= radix || radix < 2 || radix > 36) return '\0';
			return d < 10 ? (char)('0' + d) : (char)('a' + d - 10);
		}
	}

	public sealed partial class Void
	{
		public static readonly Class TYPE = Class.FromType(typeof(void));
	}
}

namespace java.math
{
	public sealed partial class BigInteger : java.lang.Number
	{
		/// <summary>
		/// Unlike java.math.BigInteger, which has no size limit, the value is held in a
		/// System.Decimal, so only integers up to about 29 digits fit. A longer string makes
		/// decimal.Parse throw OverflowException.
		/// </summary>
		private readonly decimal value;
		public BigInteger(string val) { value = decimal.Parse(val, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture); }
		public override int intValue() { return (int)longValue(); }
		/// <summary>
		/// A value between long.MaxValue and ulong.MaxValue wraps through the unchecked ulong cast,
		/// keeping the low 64 bits as Java does. A value beyond ulong.MaxValue, or below
		/// long.MinValue, makes the decimal cast throw OverflowException, where Java's longValue
		/// would still return the low 64 bits.
		/// </summary>
		public override long longValue() { return value < 0 ? (long)value : unchecked((long)(ulong)value); }
		public override float floatValue() { return (float)value; }
		public override double doubleValue() { return (double)value; }
		public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
	}
}
