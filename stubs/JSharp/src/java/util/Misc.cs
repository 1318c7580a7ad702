// Stands in for the J# class library's java.util StringTokenizer, ResourceBundle, Locale, Random, Date.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace java.util
{
	public partial class StringTokenizer : Enumeration
	{
		private readonly string str; private string delims; private readonly bool retDelims; private int pos;
		public StringTokenizer(string s) : this(s, " \t\n\r\f", false) { }
		public StringTokenizer(string s, string d) : this(s, d, false) { }
		public StringTokenizer(string s, string d, bool ret) { str = s; delims = d; retDelims = ret; }
		private int skip(int p) { if (!retDelims) while (p < str.Length && delims.IndexOf(str[p]) >= 0) p++; return p; }
		private int scan(int p)
		{
			int s = p;
			while (p < str.Length && delims.IndexOf(str[p]) < 0) p++;
			if (retDelims && s == p && p < str.Length) p++;
			return p;
		}
		public virtual bool hasMoreTokens() { return skip(pos) < str.Length; }
		public virtual string nextToken()
		{
			pos = skip(pos);
			if (pos >= str.Length) throw new NoSuchElementException();
			int s = pos; pos = scan(pos);
			return str.Substring(s, pos - s);
		}
		public virtual string nextToken(string d) { delims = d; return nextToken(); }
		public virtual bool hasMoreElements() { return hasMoreTokens(); }
		public virtual object nextElement() { return nextToken(); }
	}

	public partial class MissingResourceException : java.lang.RuntimeException
	{
		private readonly string className, key;
		public MissingResourceException(string s, string className, string key) : base(s) { this.className = className; this.key = key; }
		public virtual string getClassName() { return className; }
		public virtual string getKey() { return key; }
	}

	public sealed partial class Locale
	{
		private readonly string language, country, variant;
		private static Locale defaultLocale;
		public Locale(string language) : this(language, "", "") { }
		public Locale(string language, string country) : this(language, country, "") { }
		public Locale(string language, string country, string variant) { this.language = language.ToLowerInvariant(); this.country = country.ToUpperInvariant(); this.variant = variant; }
		public static Locale getDefault()
		{
			if (defaultLocale == null)
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				string[] p = c.Name.Split('-');
				defaultLocale = new Locale(p.Length > 0 ? p[0] : "", p.Length > 1 ? p[p.Length - 1] : "");
			}
			return defaultLocale;
		}
		public string getLanguage() { return language; }
		public string getCountry() { return country; }
		public string getVariant() { return variant; }
		public override string ToString() { return language + (country.Length > 0 || variant.Length > 0 ? "_" + country : "") + (variant.Length > 0 ? "_" + variant : ""); }
		public override bool Equals(object o) { return o is Locale l && l.ToString() == ToString(); }
		public override int GetHashCode() { return ToString().GetHashCode(); }
	}

	public abstract partial class ResourceBundle
	{
		protected ResourceBundle parent;
		private static readonly Dictionary<string, ResourceBundle> cache = new Dictionary<string, ResourceBundle>();
		protected abstract object handleGetObject(string key);
		public abstract Enumeration getKeys();
		protected virtual void setParent(ResourceBundle p) { parent = p; }
		public object getObject(string key)
		{
			for (ResourceBundle b = this; b != null; b = b.parent) { object o = b.handleGetObject(key); if (o != null) return o; }
			throw new MissingResourceException("Can't find resource for bundle " + GetType().FullName + ", key " + key, GetType().FullName, key);
		}
		public string getString(string key) { return (string)getObject(key); }
		public static ResourceBundle getBundle(string name) { return getBundle(name, Locale.getDefault()); }
		public static ResourceBundle getBundle(string name, Locale l) { return getBundle(name, l, null); }
		// Bundles are <name>[_lang[_COUNTRY]].properties files found beside the assemblies (by package path),
		// or classes of that name derived from ResourceBundle.
		public static ResourceBundle getBundle(string name, Locale l, java.lang.ClassLoader loader)
		{
			string key = name + "|" + l;
			lock (cache)
			{
				ResourceBundle r;
				if (cache.TryGetValue(key, out r)) return r;
				// No variant suffix is tried, and there is no fallback to the default locale's
				// bundles. Java's getBundle searches both.
				var suffixes = new List<string> { "" };
				if (l.getLanguage().Length > 0) suffixes.Add("_" + l.getLanguage());
				if (l.getCountry().Length > 0) suffixes.Add("_" + l.getLanguage() + "_" + l.getCountry());
				ResourceBundle result = null;
				foreach (string s in suffixes)
				{
					ResourceBundle b = load(name + s, loader);
					if (b != null) { if (result != null) b.setParent(result); result = b; }
				}
				if (result == null)
					throw new MissingResourceException("Can't find bundle for base name " + name + ", locale " + l, name + "_" + l, "");
				cache[key] = result;
				return result;
			}
		}
		private static ResourceBundle load(string name, java.lang.ClassLoader loader)
		{
			Type t = java.lang.Class.findType(name);
			if (t != null && typeof(ResourceBundle).IsAssignableFrom(t)) return (ResourceBundle)Activator.CreateInstance(t);
			string res = name.Replace('.', '/') + ".properties";
			java.io.InputStream s = null;
			if (loader != null) s = loader.getResourceAsStream(res);
			if (s == null) foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (a.IsDynamic) continue;
					s = java.lang.ClassLoader.For(a).getResourceAsStream(res);
					if (s != null) break;
				}
			if (s == null) return null;
			try { return new PropertyResourceBundle(s); } finally { s.close(); }
		}
	}

	public partial class PropertyResourceBundle : ResourceBundle
	{
		private readonly Properties props = new Properties();
		public PropertyResourceBundle(java.io.InputStream s) { props.load(s); }
		protected override object handleGetObject(string key) { return props.get(key); }
		/// <summary>
		/// Only this bundle's own keys are enumerated, while Java's getKeys also yields the keys of
		/// the parent chain.
		/// </summary>
		public override Enumeration getKeys() { return props.keys(); }
	}

	public abstract partial class ListResourceBundle : ResourceBundle
	{
		private Hashtable table;
		protected abstract object[][] getContents();
		protected override object handleGetObject(string key)
		{
			if (table == null) { table = new Hashtable(); foreach (object[] p in getContents()) table.put(p[0], p[1]); }
			return table.get(key);
		}
		/// <summary>
		/// As with PropertyResourceBundle here, the parent's keys are left out.
		/// </summary>
		public override Enumeration getKeys() { handleGetObject(""); return table.keys(); }
	}

	public partial class Random
	{
		private long seed;
		/// <summary>
		/// Two instances made within the same clock tick get the same seed. Java mixes a changing
		/// uniquifier into its time seed so that such instances differ.
		/// </summary>
		public Random() : this(DateTime.Now.Ticks) { }
		public Random(long seed) { setSeed(seed); }
		public virtual void setSeed(long s) { seed = (s ^ 0x5DEECE66DL) & ((1L << 48) - 1); }
		protected virtual int next(int bits) { seed = (seed * 0x5DEECE66DL + 0xBL) & ((1L << 48) - 1); return (int)((ulong)seed >> (48 - bits)); }
		public virtual int nextInt() { return next(32); }
		public virtual int nextInt(int n)
		{
			if (n <= 0) throw new java.lang.IllegalArgumentException("n must be positive");
			if ((n & -n) == n) return (int)((n * (long)next(31)) >> 31);
			int bits, val;
			do { bits = next(31); val = bits % n; } while (bits - val + (n - 1) < 0);
			return val;
		}
	}

	public partial class Date : java.lang.Comparable
	{
		private long time;
		public Date() { time = java.lang.System.currentTimeMillis(); }
		public Date(long t) { time = t; }
		public virtual long getTime() { return time; }
		public virtual bool before(Date d) { return time < d.time; }
		public virtual bool after(Date d) { return time > d.time; }
		public virtual int compareTo(object o) { long t = ((Date)o).time; return time < t ? -1 : time == t ? 0 : 1; }
		public override bool Equals(object o) { return o is Date d && d.time == time; }
		public override int GetHashCode() { return (int)time ^ (int)(time >> 32); }
		internal DateTime ToDateTime() { return new DateTime(621355968000000000L + time * 10000, DateTimeKind.Utc).ToLocalTime(); }
		/// <summary>
		/// The time-zone field of Java's Date.toString is left out, so the text is the local time
		/// with no zone.
		/// </summary>
		public override string ToString() { return ToDateTime().ToString("ddd MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture); }
	}
}
