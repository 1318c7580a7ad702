// Stands in for the J# class library's java.text MessageFormat, NumberFormat, DecimalFormat, DateFormat.
using System;
using System.Globalization;
using System.Text;

namespace java.text
{
	public partial class ParseException : java.lang.Exception
	{
		private readonly int offset;
		public ParseException(string m, int offset) : base(m) { this.offset = offset; }
	}

	public abstract partial class Format
	{
		public string format(object o) { return formatObject(o); }
		protected abstract string formatObject(object o);
	}

	public partial class MessageFormat : Format
	{
		private string pattern;
		public MessageFormat(string pattern) { this.pattern = pattern; }
		public virtual void applyPattern(string p) { pattern = p; }
		public static string format(string pattern, object[] args) { return new MessageFormat(pattern).format(args); }
		public string format(object[] args) { return apply(pattern, args); }
		protected override string formatObject(object o) { return apply(pattern, o as object[] ?? new[] { o }); }

		// Java rules: '' is a quote, text inside '...' is literal, {n[,type[,style]]} formats argument n.
		private static string apply(string p, object[] args)
		{
			var sb = new StringBuilder(); bool quoted = false;
			for (int i = 0; i < p.Length; i++)
			{
				char c = p[i];
				if (c == '\'')
				{
					if (i + 1 < p.Length && p[i + 1] == '\'') { sb.Append('\''); i++; }
					else quoted = !quoted;
					continue;
				}
				if (c != '{' || quoted) { sb.Append(c); continue; }
				int depth = 1, j = i + 1;
				while (j < p.Length && depth > 0) { if (p[j] == '{') depth++; else if (p[j] == '}') depth--; j++; }
				if (depth > 0) throw new java.lang.IllegalArgumentException("Unmatched braces in the pattern.");
				string spec = p.Substring(i + 1, j - i - 2);
				string[] parts = spec.Split(new[] { ',' }, 3);
				int n;
				if (!int.TryParse(parts[0].Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out n)) throw new java.lang.IllegalArgumentException("can't parse argument number " + parts[0]);
				if (args == null || n >= args.Length) sb.Append('{').Append(parts[0].Trim()).Append('}');
				else sb.Append(arg(args[n], parts.Length > 1 ? parts[1].Trim() : null, parts.Length > 2 ? parts[2].Trim() : null));
				i = j - 1;
			}
			return sb.ToString();
		}
		private static string arg(object o, string type, string style)
		{
			if (o == null) return "null";
			if (type == "number" || (type == null && isNumber(o)))
			{
				if (!isNumber(o)) throw new java.lang.IllegalArgumentException("Cannot format given Object as a Number");
				NumberFormat f = style == "integer" ? NumberFormat.getIntegerInstance() : style == "percent" ? NumberFormat.getPercentInstance()
					: style != null ? (NumberFormat)new DecimalFormat(style) : NumberFormat.getInstance();
				return f.format(o);
			}
			if (type == "choice")
			{
				double v = NumberFormat.toDouble(o); string result = "";
				foreach (string alt in style.Split('|'))
				{
					int k = alt.IndexOfAny(new[] { '#', '<' });
					double limit = java.lang.Double.parseDouble(alt.Substring(0, k).Replace("\u221e", "Infinity"));
					// A value below the first limit yields an empty string, where Java's
					// ChoiceFormat uses the first choice; the chosen text is also not formatted
					// again as a pattern.
					if (alt[k] == '#' ? v >= limit : v > limit) result = alt.Substring(k + 1); else break;
				}
				return result;
			}
			// Dates, typed or not, go through valueOf here, where Java formats them with a
			// DateFormat.
			return com.ms.vjsharp.lang.StringImpl.valueOf(o);
		}
		internal static bool isNumber(object o) { return o is java.lang.Number || o is int || o is long || o is double || o is float || o is short || o is sbyte || o is byte || o is decimal; }
	}

	public partial class NumberFormat : Format
	{
		protected int minFrac = 0, maxFrac = 3, minInt = 1, maxInt = int.MaxValue;
		protected bool grouping = true, integerOnly;
		protected double multiplier = 1; protected string suffix = "";
		public static NumberFormat getInstance() { return new NumberFormat(); }
		/// <summary>
		/// The locale is ignored: every instance groups with ',' and uses '.' as the decimal mark.
		/// </summary>
		public static NumberFormat getInstance(java.util.Locale l) { return new NumberFormat(); }
		public static NumberFormat getNumberInstance() { return new NumberFormat(); }
		public static NumberFormat getNumberInstance(java.util.Locale l) { return new NumberFormat(); }
		public static NumberFormat getIntegerInstance() { return new NumberFormat { maxFrac = 0, integerOnly = true }; }
		public static NumberFormat getPercentInstance() { return new NumberFormat { maxFrac = 0, multiplier = 100, suffix = "%" }; }
		public virtual void setMaximumFractionDigits(int n) { maxFrac = System.Math.Max(0, n); if (minFrac > maxFrac) minFrac = maxFrac; }
		public virtual void setMinimumFractionDigits(int n) { minFrac = System.Math.Max(0, n); if (maxFrac < minFrac) maxFrac = minFrac; }
		public virtual void setMaximumIntegerDigits(int n) { maxInt = n; }
		public virtual void setMinimumIntegerDigits(int n) { minInt = n; }
		public virtual void setGroupingUsed(bool g) { grouping = g; }
		public string format(double d) { return formatDouble(d); }
		public string format(long l) { return formatDouble(l); }
		protected override string formatObject(object o) { return formatDouble(toDouble(o)); }
		internal static double toDouble(object o) { return o is java.lang.Number n ? n.doubleValue() : System.Convert.ToDouble(o, CultureInfo.InvariantCulture); }
		protected virtual string formatDouble(double d)
		{
			if (double.IsNaN(d)) return "\ufffd";
			if (double.IsInfinity(d)) return (d < 0 ? "-" : "") + "\u221e";
			d *= multiplier;
			double r = System.Math.Round(d, System.Math.Min(maxFrac, 15), MidpointRounding.ToEven);
			string fmt = (grouping ? "#,0" : "0") + (maxFrac > 0 ? "." + new string('0', System.Math.Min(minFrac, 15)) + new string('#', System.Math.Min(maxFrac, 15) - System.Math.Min(minFrac, 15)) : "");
			string s = r.ToString(fmt, CultureInfo.InvariantCulture);
			if (s == "-0" || s.StartsWith("-0.") && s.Trim('-', '0', '.').Length == 0) s = s.Substring(1);
			return s + suffix;
		}
		public virtual java.lang.Number parse(string s)
		{
			double d;
			string t = s.Replace(",", "");
			// The whole string must parse, so "12abc" throws, where Java's parse(String) returns
			// 12; the offset is always 0.
			if (!double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) throw new ParseException("Unparseable number: \"" + s + "\"", 0);
			if (integerOnly || (d == System.Math.Floor(d) && System.Math.Abs(d) < long.MaxValue)) return new java.lang.Long((long)d);
			return new java.lang.Double(d);
		}
	}

	public partial class DecimalFormat : NumberFormat
	{
		public DecimalFormat() { }
		public DecimalFormat(string pattern) { applyPattern(pattern); }
		public virtual void applyPattern(string p)
		{
			// Only '%', ',' and the fraction digits are read, so "000" does not pad 7 to 007 as
			// Java does.
			if (p.EndsWith("%")) { multiplier = 100; suffix = "%"; p = p.Substring(0, p.Length - 1); }
			grouping = p.IndexOf(',') >= 0;
			int dot = p.IndexOf('.');
			string frac = dot < 0 ? "" : p.Substring(dot + 1);
			minFrac = frac.Split('#')[0].Length; maxFrac = frac.Length;
		}
	}

	public partial class DateFormat : Format
	{
		public const int LONG = 1, SHORT = 3;
		protected string netPattern = "G";
		public static DateFormat getDateInstance() { return new DateFormat { netPattern = "d" }; }
		public static DateFormat getDateInstance(int style) { return new DateFormat { netPattern = style <= LONG ? "D" : "d" }; }
		public static DateFormat getDateTimeInstance() { return new DateFormat(); }
		public static DateFormat getDateTimeInstance(int ds, int ts) { return new DateFormat { netPattern = (ds <= LONG ? "D" : "d") == "D" ? "F" : "G" }; }
		public static DateFormat getInstance() { return new DateFormat { netPattern = "g" }; }
		public string format(java.util.Date d) { return d.ToDateTime().ToString(netPattern, CultureInfo.CurrentCulture); }
		protected override string formatObject(object o) { return format(o is java.lang.Number n ? new java.util.Date(n.longValue()) : (java.util.Date)o); }
	}

	public partial class SimpleDateFormat : DateFormat
	{
		public SimpleDateFormat() { }
		public SimpleDateFormat(string pattern) { netPattern = toNet(pattern); }
		private static string toNet(string p)
		{
			var sb = new StringBuilder(); bool q = false;
			foreach (char c in p)
			{
				if (c == '\'') { q = !q; sb.Append('\''); continue; }
				if (q) { sb.Append(c); continue; }
				switch (c)
				{
					case 'a': sb.Append('t'); break;
					case 'E': sb.Append('d'); break;
					case 'S': sb.Append('f'); break;
					// k maps to H, so midnight prints 0 rather than Java's 24, and K maps to h,
					// printing 12 rather than 0.
					case 'k': sb.Append('H'); break;
					case 'K': sb.Append('h'); break;
					case 'z': case 'Z': sb.Append('z'); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}
	}
}
