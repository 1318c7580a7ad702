// Stands in for the J# class library's java.lang.System, StringBuffer, Class, ClassLoader, Thread.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace java.lang
{
	public sealed partial class StringBuffer
	{
		private readonly StringBuilder sb;
		public StringBuffer() { sb = new StringBuilder(); }
		public StringBuffer(int capacity) { sb = new StringBuilder(capacity); }
		public StringBuffer(string s) { sb = new StringBuilder(s); }
		public StringBuffer append(string s) { sb.Append(s ?? "null"); return this; }
		public StringBuffer append(object o) { sb.Append(com.ms.vjsharp.lang.StringImpl.valueOf(o)); return this; }
		public StringBuffer append(StringBuffer b) { sb.Append(b == null ? "null" : b.ToString()); return this; }
		public StringBuffer append(char c) { sb.Append(c); return this; }
		public StringBuffer append(char[] c) { sb.Append(c); return this; }
		public StringBuffer append(char[] c, int off, int len) { sb.Append(c, off, len); return this; }
		public StringBuffer append(bool b) { sb.Append(b ? "true" : "false"); return this; }
		public StringBuffer append(int i) { sb.Append(i); return this; }
		public StringBuffer append(long l) { sb.Append(l); return this; }
		public StringBuffer append(float f) { sb.Append(Float.toString(f)); return this; }
		public StringBuffer append(double d) { sb.Append(Double.toString(d)); return this; }
		public StringBuffer insert(int off, string s) { check(off, sb.Length); sb.Insert(off, s ?? "null"); return this; }
		public StringBuffer insert(int off, char c) { check(off, sb.Length); sb.Insert(off, c); return this; }
		public StringBuffer insert(int off, char[] c) { check(off, sb.Length); sb.Insert(off, c); return this; }
		public StringBuffer insert(int off, int i) { return insert(off, i.ToString()); }
		public StringBuffer insert(int off, long i) { return insert(off, i.ToString()); }
		public StringBuffer insert(int off, bool b) { return insert(off, b ? "true" : "false"); }
		public StringBuffer insert(int off, double d) { return insert(off, Double.toString(d)); }
		public StringBuffer insert(int off, object o) { return insert(off, com.ms.vjsharp.lang.StringImpl.valueOf(o)); }
		public int length() { return sb.Length; }
		public int capacity() { return sb.Capacity; }
		public void ensureCapacity(int c) { sb.EnsureCapacity(c); }
		public char charAt(int i) { check(i, sb.Length - 1); return sb[i]; }
		public void setCharAt(int i, char c) { check(i, sb.Length - 1); sb[i] = c; }
		public StringBuffer reverse() { char[] a = sb.ToString().ToCharArray(); Array.Reverse(a); sb.Clear().Append(a); return this; }
		public StringBuffer delete(int start, int end)
		{
			if (end > sb.Length) end = sb.Length;
			if (start < 0 || start > end) throw new StringIndexOutOfBoundsException(start);
			sb.Remove(start, end - start); return this;
		}
		public StringBuffer replace(int start, int end, string s)
		{
			if (end > sb.Length) end = sb.Length;
			if (start < 0 || start > sb.Length || start > end) throw new StringIndexOutOfBoundsException(start);
			sb.Remove(start, end - start).Insert(start, s); return this;
		}
		public string substring(int start) { return substring(start, sb.Length); }
		public string substring(int start, int end) { return com.ms.vjsharp.lang.StringImpl.substring(sb.ToString(), start, end); }
		public int indexOf(string s) { return sb.ToString().IndexOf(s, StringComparison.Ordinal); }
		public int indexOf(string s, int from) { return com.ms.vjsharp.lang.StringImpl.indexOf(sb.ToString(), s, from); }
		public int lastIndexOf(string s) { return com.ms.vjsharp.lang.StringImpl.lastIndexOf(sb.ToString(), s); }
		public override string ToString() { return sb.ToString(); }
		private static void check(int i, int max) { if (i < 0 || i > max) throw new StringIndexOutOfBoundsException(i); }
	}

	public sealed partial class System
	{
		public static java.io.PrintStream @out = new java.io.PrintStream(Console.Out);
		public static java.io.PrintStream err = new java.io.PrintStream(Console.Error);
		public static java.io.InputStream @in = new java.io.StreamInputStream(Console.OpenStandardInput());
		private static java.util.Properties props;

		/// <summary>
		/// Array.Copy widens primitive elements, e.g. copying an int[] into a long[], and throws
		/// ArrayTypeMismatchException for other element mismatches, while Java throws
		/// ArrayStoreException for any mismatch of element types.
		/// </summary>
		public static void arraycopy(object src, int srcPos, object dest, int destPos, int length)
		{
			if (src == null || dest == null) throw new NullPointerException();
			Array s = src as Array, d = dest as Array;
			if (s == null || d == null) throw new java.lang.ArrayStoreException();
			if (srcPos < 0 || destPos < 0 || length < 0 || srcPos + length > s.Length || destPos + length > d.Length)
				throw new ArrayIndexOutOfBoundsException();
			Array.Copy(s, srcPos, d, destPos, length);
		}

		public static long currentTimeMillis() { return (DateTime.UtcNow.Ticks - 621355968000000000L) / 10000; }
		public static long nanoTime() { return global::System.Diagnostics.Stopwatch.GetTimestamp() * (1000000000L / global::System.Diagnostics.Stopwatch.Frequency); }
		public static int identityHashCode(object o) { return global::System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		public static void exit(int code) { Environment.Exit(code); }
		public static void gc() { GC.Collect(); }
		public static string getenv(string name) { return Environment.GetEnvironmentVariable(name); }
		/// <summary>
		/// load and loadLibrary do nothing in this stub, unlike Java, where they load the native
		/// library and throw UnsatisfiedLinkError when it cannot be found.
		/// </summary>
		public static void load(string f) { }
		public static void loadLibrary(string f) { }

		public static java.util.Properties getProperties()
		{
			if (props == null)
			{
				var p = new java.util.Properties();
				p.setProperty("line.separator", Environment.NewLine);
				p.setProperty("file.separator", global::System.IO.Path.DirectorySeparatorChar.ToString());
				p.setProperty("path.separator", global::System.IO.Path.PathSeparator.ToString());
				p.setProperty("user.dir", Environment.CurrentDirectory);
				p.setProperty("user.home", Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
				p.setProperty("user.name", Environment.UserName);
				p.setProperty("java.io.tmpdir", global::System.IO.Path.GetTempPath());
				p.setProperty("os.name", Environment.OSVersion.Platform.ToString());
				p.setProperty("os.version", Environment.OSVersion.Version.ToString());
				p.setProperty("file.encoding", "UTF-8");
				p.setProperty("java.version", "1.1.4");
				props = p;
			}
			return props;
		}
		public static string getProperty(string key) { return getProperties().getProperty(key); }
		public static string getProperty(string key, string def) { return getProperties().getProperty(key, def); }
		public static string setProperty(string key, string value) { return (string)getProperties().setProperty(key, value); }
	}

	public partial class ArrayStoreException : RuntimeException { public ArrayStoreException() { } public ArrayStoreException(string m) : base(m) { } }

	public sealed partial class Class
	{
		private static readonly Dictionary<Type, Class> classes = new Dictionary<Type, Class>();
		private readonly Type type;
		private Class(Type t) { type = t; }

		public static Class FromType(Type t)
		{
			if (t == null) return null;
			lock (classes)
			{
				Class c;
				if (!classes.TryGetValue(t, out c)) classes[t] = c = new Class(t);
				return c;
			}
		}
		public Type ToType() { return type; }
		public static implicit operator Type(Class c) { return c == null ? null : c.type; }

		public static Class forName(string name) { return forName(name, true, null); }
		/// <summary>
		/// init and loader are ignored in this stub, unlike Java, which looks the class up through
		/// the given loader and runs its static initializer when init is true.
		/// </summary>
		public static Class forName(string name, bool init, ClassLoader loader)
		{
			Type t = findType(name);
			if (t == null) throw new ClassNotFoundException(name);
			return FromType(t);
		}
		internal static Type findType(string name)
		{
			if (name == null) return null;
			string n = name.Replace('$', '+');
			Type t = Type.GetType(n, false);
			if (t != null) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				t = a.GetType(n, false);
				if (t != null) return t;
			}
			return null;
		}

		public string getName()
		{
			// Array types are named with the .NET full name, such as System.Int32[], unlike Java,
			// which gives descriptor names such as [I.
			if (type.IsArray) return type.FullName;
			if (type == typeof(string)) return "java.lang.String";
			if (type == typeof(object)) return "java.lang.Object";
			return (type.FullName ?? type.Name).Replace('+', '$');
		}
		public object newInstance()
		{
			try { return Activator.CreateInstance(type); }
			catch (MissingMethodException e) { throw new InstantiationException(e.Message); }
			catch (MemberAccessException e) { throw new IllegalAccessException(e.Message); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}
		public bool isInstance(object o) { return o != null && type.IsInstanceOfType(o); }
		public bool isInterface() { return type.IsInterface; }
		public bool isArray() { return type.IsArray; }
		public bool isPrimitive() { return type.IsPrimitive || type == typeof(void); }
		public Class getComponentType() { return FromType(type.GetElementType()); }
		public int getModifiers()
		{
			int m = type.IsPublic || type.IsNestedPublic ? 1 : 0;
			if (type.IsAbstract && !type.IsSealed) m |= 1024;
			if (type.IsSealed && !type.IsAbstract) m |= 16;
			if (type.IsInterface) m |= 512;
			return m;
		}
		public ClassLoader getClassLoader() { return ClassLoader.For(type.Assembly); }
		public java.net.URL getResource(string name) { return getClassLoader().getResource(resolve(name)); }
		public java.io.InputStream getResourceAsStream(string name) { return getClassLoader().getResourceAsStream(resolve(name)); }
		private string resolve(string name)
		{
			if (name.StartsWith("/")) return name.Substring(1);
			string n = getName(); int i = n.LastIndexOf('.');
			return i < 0 ? name : n.Substring(0, i).Replace('.', '/') + "/" + name;
		}
		public java.lang.reflect.Method getMethod(string name, Class[] types)
		{
			MethodInfo m = type.GetMethod(name, types == null ? Type.EmptyTypes : Array.ConvertAll(types, c => c.type));
			if (m == null) throw new NoSuchMethodException(name);
			return new java.lang.reflect.Method(m);
		}
		public java.lang.reflect.Method[] getMethods() { return Array.ConvertAll(type.GetMethods(), m => new java.lang.reflect.Method(m)); }
		public override string ToString() { return (type.IsInterface ? "interface " : type.IsPrimitive ? "" : "class ") + getName(); }
	}

	public partial class ClassLoader
	{
		private static readonly Dictionary<Assembly, ClassLoader> loaders = new Dictionary<Assembly, ClassLoader>();
		private readonly Assembly assembly;
		protected ClassLoader() { }
		private ClassLoader(Assembly a) { assembly = a; }
		internal static ClassLoader For(Assembly a) { lock (loaders) { ClassLoader l; if (!loaders.TryGetValue(a, out l)) loaders[a] = l = new ClassLoader(a); return l; } }

		public virtual Class loadClass(string name, bool resolve) { return loadClass(name); }
		public virtual Class loadClass(string name)
		{
			Type t = assembly == null ? null : assembly.GetType(name.Replace('$', '+'), false);
			if (t == null) t = Class.findType(name);
			if (t == null) throw new ClassNotFoundException(name);
			return Class.FromType(t);
		}

		// Resources are files beside the assembly (by their package path) or manifest resources named after the path.
		public virtual java.net.URL getResource(string name)
		{
			string f = findFile(name);
			return f == null ? null : new java.io.File(f).toURL();
		}
		public virtual java.io.InputStream getResourceAsStream(string name)
		{
			string f = findFile(name);
			if (f != null) return new java.io.FileInputStream(f);
			if (assembly != null)
			{
				global::System.IO.Stream s = assembly.GetManifestResourceStream(name.Replace('/', '.'));
				if (s != null) return new java.io.StreamInputStream(s);
			}
			return null;
		}
		private string findFile(string name)
		{
			var dirs = new List<string>();
			if (assembly != null && !string.IsNullOrEmpty(assembly.Location)) dirs.Add(global::System.IO.Path.GetDirectoryName(assembly.Location));
			dirs.Add(AppDomain.CurrentDomain.BaseDirectory);
			foreach (string d in dirs)
			{
				string p = global::System.IO.Path.Combine(d, name.Replace('/', global::System.IO.Path.DirectorySeparatorChar));
				if (global::System.IO.File.Exists(p)) return p;
			}
			return null;
		}
	}

	public partial class Thread : Runnable
	{
		[ThreadStatic] private static Thread current;
		private global::System.Threading.Thread thread;
		private readonly Runnable target;
		private string name;
		private bool daemon, interrupted;
		public Thread() { }
		public Thread(Runnable r) { target = r; }
		public Thread(string name) { this.name = name; }
		public Thread(Runnable r, string name) { target = r; this.name = name; }
		public static void sleep(long ms) { global::System.Threading.Thread.Sleep((int)ms); }
		public static void yield() { global::System.Threading.Thread.Yield(); }
		public virtual void run() { if (target != null) target.run(); }
		public void start()
		{
			thread = new global::System.Threading.Thread(() => { current = this; run(); });
			thread.IsBackground = daemon;
			if (name != null) thread.Name = name;
			thread.Start();
		}
		public void join() { if (thread != null) thread.Join(); }
		/// <summary>
		/// In this stub a timeout of 0 returns at once, unlike Java, where join(0) waits until the
		/// thread ends.
		/// </summary>
		public void join(long ms) { if (thread != null) thread.Join((int)ms); }
		public void interrupt() { interrupted = true; if (thread != null && thread != global::System.Threading.Thread.CurrentThread) thread.Interrupt(); }
		public string getName() { return name ?? (thread != null ? thread.Name : null) ?? "Thread"; }
		public void setName(string n) { name = n; }
		/// <summary>
		/// Changing the flag on a running thread is silently ignored here, unlike Java, which
		/// throws IllegalThreadStateException.
		/// </summary>
		public void setDaemon(bool d) { daemon = d; if (thread != null && !thread.IsAlive) thread.IsBackground = d; }
		/// <summary>
		/// The priority argument is ignored in this stub, unlike Java, which applies it to the
		/// thread.
		/// </summary>
		public void setPriority(int p) { }
	}
}

namespace java.lang.reflect
{
	public sealed partial class Method
	{
		private readonly MethodInfo method;
		internal Method(MethodInfo m) { method = m; }
		public string getName() { return method.Name; }
		public Class getReturnType() { return Class.FromType(method.ReturnType); }
		public Class getDeclaringClass() { return Class.FromType(method.DeclaringType); }
		public Class[] getParameterTypes() { return global::System.Array.ConvertAll(method.GetParameters(), p => Class.FromType(p.ParameterType)); }
		public object invoke(object target, object[] args)
		{
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e) { throw new InvocationTargetException(e.InnerException); }
		}
	}

	public partial class InvocationTargetException : java.lang.Exception
	{
		private readonly global::System.Exception target;
		public InvocationTargetException(global::System.Exception t) : base(t == null ? null : t.Message) { target = t; }
		public global::System.Exception getTargetException() { return target; }
	}

	public static partial class Array
	{
		public static object newInstance(Class c, int length) { return global::System.Array.CreateInstance(c.ToType(), length); }
		public static int getLength(object a) { return ((global::System.Array)a).Length; }
		public static object get(object a, int i) { return ((global::System.Array)a).GetValue(i); }
		public static void set(object a, int i, object v) { ((global::System.Array)a).SetValue(v, i); }
	}
}
