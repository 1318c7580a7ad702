// Stands in for the J# class library's java.io readers, writers and File, on System.IO.
using System;
using System.Text;

namespace java.io
{
	public abstract partial class Writer
	{
		protected object @lock;
		protected Writer() { @lock = this; }
		public abstract void write(char[] c, int off, int len);
		public virtual void write(int c) { write(new[] { (char)c }, 0, 1); }
		public virtual void write(char[] c) { write(c, 0, c.Length); }
		public virtual void write(string s) { write(s.ToCharArray(), 0, s.Length); }
		public virtual void write(string s, int off, int len) { write(s.ToCharArray(off, len), 0, len); }
		public abstract void flush();
		public abstract void close();
	}

	public abstract partial class Reader
	{
		public abstract int read(char[] c, int off, int len);
		public virtual int read() { char[] c = new char[1]; return read(c, 0, 1) <= 0 ? -1 : c[0]; }
		public virtual int read(char[] c) { return read(c, 0, c.Length); }
		public virtual bool ready() { return false; }
		public virtual long skip(long n) { long i = 0; while (i < n && read() >= 0) i++; return i; }
		public abstract void close();
	}

	// A Reader over a .NET TextReader.
	public partial class TextReaderReader : Reader
	{
		protected System.IO.TextReader reader;
		public TextReaderReader(System.IO.TextReader r) { reader = r; }
		public override int read() { try { return reader.Read(); } catch (System.IO.IOException e) { throw Charsets.wrap(e); } }
		public override int read(char[] c, int off, int len) { if (len == 0) return 0; try { int n = reader.Read(c, off, len); return n == 0 ? -1 : n; } catch (System.IO.IOException e) { throw Charsets.wrap(e); } }
		public override bool ready() { return reader.Peek() >= 0; }
		public override void close() { reader.Dispose(); }
	}

	public partial class InputStreamReader : TextReaderReader
	{
		public InputStreamReader(InputStream i) : base(new System.IO.StreamReader(i.ToStream(), Charsets.Default, false)) { }
		public InputStreamReader(InputStream i, string enc) : base(new System.IO.StreamReader(i.ToStream(), Charsets.get(enc), false)) { }
		/// <summary>
		/// Gives the .NET web name such as utf-8, whereas Java returns its historical name such as
		/// UTF8.
		/// </summary>
		public virtual string getEncoding() { return ((System.IO.StreamReader)reader).CurrentEncoding.WebName; }
	}

	public partial class FileReader : InputStreamReader
	{
		public FileReader(string name) : base(new FileInputStream(name)) { }
		public FileReader(File f) : base(new FileInputStream(f)) { }
	}

	public partial class StringReader : TextReaderReader
	{
		public StringReader(string s) : base(new System.IO.StringReader(s)) { }
	}

	public partial class BufferedReader : Reader
	{
		private readonly Reader r; private int peeked = -2;
		public BufferedReader(Reader r) { this.r = r; }
		/// <summary>
		/// The size is ignored and nothing is buffered, so each read goes straight to the wrapped
		/// reader, and a size of zero or less does not throw as it does in Java.
		/// </summary>
		public BufferedReader(Reader r, int size) { this.r = r; }
		private int next() { if (peeked != -2) { int c = peeked; peeked = -2; return c; } return r.read(); }
		public override int read() { return next(); }
		public override int read(char[] c, int off, int len)
		{
			if (len == 0) return 0;
			if (peeked != -2) { int p = next(); if (p < 0) return -1; c[off] = (char)p; int n = len > 1 ? r.read(c, off + 1, len - 1) : 0; return 1 + (n < 0 ? 0 : n); }
			return r.read(c, off, len);
		}
		public virtual string readLine()
		{
			int c = next(); if (c < 0) return null;
			var sb = new StringBuilder();
			while (c >= 0 && c != '\n' && c != '\r') { sb.Append((char)c); c = next(); }
			if (c == '\r') { int d = next(); if (d != '\n') peeked = d; }
			return sb.ToString();
		}
		public override bool ready() { return peeked >= 0 || r.ready(); }
		public override void close() { r.close(); }
	}

	public partial class StringWriter : Writer
	{
		private readonly java.lang.StringBuffer buf = new java.lang.StringBuffer();
		public StringWriter() { }
		public StringWriter(int size) { }
		public override void write(char[] c, int off, int len) { buf.append(c, off, len); }
		public override void write(int c) { buf.append((char)c); }
		public override void write(string s) { buf.append(s); }
		public virtual java.lang.StringBuffer getBuffer() { return buf; }
		public override void flush() { }
		public override void close() { }
		public override string ToString() { return buf.ToString(); }
	}

	// A Writer over a .NET TextWriter.
	public partial class TextWriterWriter : Writer
	{
		protected System.IO.TextWriter writer;
		public TextWriterWriter(System.IO.TextWriter w) { writer = w; }
		public override void write(char[] c, int off, int len) { try { writer.Write(c, off, len); } catch (System.IO.IOException e) { throw Charsets.wrap(e); } }
		public override void write(string s) { try { writer.Write(s); } catch (System.IO.IOException e) { throw Charsets.wrap(e); } }
		public override void flush() { try { writer.Flush(); } catch (System.IO.IOException e) { throw Charsets.wrap(e); } }
		public override void close() { writer.Dispose(); }
	}

	public partial class OutputStreamWriter : TextWriterWriter
	{
		private readonly OutputStream os;
		public OutputStreamWriter(OutputStream o) : this(o, Charsets.Default) { }
		public OutputStreamWriter(OutputStream o, string enc) : this(o, Charsets.get(enc)) { }
		private OutputStreamWriter(OutputStream o, Encoding e) : base(new System.IO.StreamWriter(new OutStream(o), e)) { os = o; }
		/// <summary>
		/// Gives the .NET web name such as utf-8, whereas Java returns its historical name such as
		/// UTF8.
		/// </summary>
		public virtual string getEncoding() { return writer.Encoding.WebName; }
		public override void close() { writer.Flush(); os.close(); }
	}

	public partial class FileWriter : OutputStreamWriter
	{
		public FileWriter(string name) : base(new FileOutputStream(name)) { }
		public FileWriter(string name, bool append) : base(new FileOutputStream(name, append)) { }
		public FileWriter(File f) : base(new FileOutputStream(f)) { }
	}

	public partial class BufferedWriter : Writer
	{
		private readonly Writer w;
		public BufferedWriter(Writer w) { this.w = w; }
		/// <summary>
		/// The size is ignored and nothing is buffered, so each write goes straight to the wrapped
		/// writer, and a size of zero or less does not throw as it does in Java.
		/// </summary>
		public BufferedWriter(Writer w, int size) { this.w = w; }
		public override void write(char[] c, int off, int len) { w.write(c, off, len); }
		public override void write(string s) { w.write(s); }
		public override void flush() { w.flush(); }
		public override void close() { w.close(); }
	}

	public partial class PrintWriter : Writer
	{
		protected Writer @out;
		private readonly bool autoFlush; private bool error;
		public PrintWriter(Writer w) : this(w, false) { }
		public PrintWriter(Writer w, bool autoFlush) { @out = w; this.autoFlush = autoFlush; }
		public PrintWriter(OutputStream o) : this(new OutputStreamWriter(o), false) { }
		public PrintWriter(OutputStream o, bool autoFlush) : this(new OutputStreamWriter(o), autoFlush) { }
		public override void write(char[] c, int off, int len) { try { @out.write(c, off, len); } catch (IOException) { error = true; } }
		public override void write(string s) { try { @out.write(s); } catch (IOException) { error = true; } }
		public override void write(int c) { try { @out.write(c); } catch (IOException) { error = true; } }
		public override void flush() { try { @out.flush(); } catch (IOException) { error = true; } }
		public override void close() { try { @out.close(); } catch (IOException) { error = true; } }
		public virtual bool checkError() { flush(); return error; }
		public virtual void print(string s) { write(s ?? "null"); }
		public virtual void print(object o) { write(com.ms.vjsharp.lang.StringImpl.valueOf(o)); }
		public virtual void print(char c) { write(c); }
		public virtual void print(char[] c) { write(c); }
		public virtual void print(bool b) { write(b ? "true" : "false"); }
		public virtual void print(int i) { write(i.ToString()); }
		public virtual void print(long l) { write(l.ToString()); }
		public virtual void print(float f) { write(java.lang.Float.toString(f)); }
		public virtual void print(double d) { write(java.lang.Double.toString(d)); }
		public virtual void println() { write(java.lang.System.getProperty("line.separator")); if (autoFlush) flush(); }
		public virtual void println(string s) { print(s); println(); }
		public virtual void println(object o) { print(o); println(); }
		public virtual void println(char c) { print(c); println(); }
		public virtual void println(char[] c) { print(c); println(); }
		public virtual void println(bool b) { print(b); println(); }
		public virtual void println(int i) { print(i); println(); }
		public virtual void println(long l) { print(l); println(); }
		public virtual void println(float f) { print(f); println(); }
		public virtual void println(double d) { print(d); println(); }
	}

	public partial class File : java.lang.Comparable, Serializable
	{
		public static readonly char separatorChar = System.IO.Path.DirectorySeparatorChar;
		public static readonly string separator = separatorChar.ToString();
		private readonly string path;
		public File(string path) { if (path == null) throw new java.lang.NullPointerException(); this.path = normalize(path); }
		public File(string parent, string child) { path = normalize(parent == null ? child : join(normalize(parent), child)); }
		public File(File parent, string child) : this(parent == null ? null : parent.path, child) { }
		private static string join(string p, string c) { return p.Length == 0 ? separator + c : p.EndsWith(separator) ? p + c : p + separator + c; }
		private static string normalize(string p)
		{
			// Unlike Java, repeated separators such as a//b are kept; only the other separator
			// character is swapped and trailing separators stripped, so a/ becomes a.
			p = p.Replace(separatorChar == '/' ? '\\' : '/', separatorChar);
			while (p.Length > 1 && p.EndsWith(separator)) p = p.Substring(0, p.Length - 1);
			return p;
		}
		public virtual string getPath() { return path; }
		public virtual string getName() { int i = path.LastIndexOf(separatorChar); return i < 0 ? path : path.Substring(i + 1); }
		public virtual string getParent() { int i = path.LastIndexOf(separatorChar); return i < 0 ? null : i == 0 ? separator : path.Substring(0, i); }
		public virtual File getParentFile() { string p = getParent(); return p == null ? null : new File(p); }
		public virtual string getAbsolutePath() { return System.IO.Path.GetFullPath(path.Length == 0 ? "." : path); }
		public virtual File getAbsoluteFile() { return new File(getAbsolutePath()); }
		public virtual bool exists() { return System.IO.File.Exists(path) || System.IO.Directory.Exists(path); }
		public virtual bool isDirectory() { return System.IO.Directory.Exists(path); }
		public virtual bool isFile() { return System.IO.File.Exists(path); }
		public virtual long length() { return isFile() ? new System.IO.FileInfo(path).Length : 0; }
		public virtual bool mkdirs() { if (exists()) return false; try { System.IO.Directory.CreateDirectory(path); return true; } catch (System.Exception) { return false; } }
		public virtual bool delete()
		{
			try
			{
				if (System.IO.File.Exists(path)) { System.IO.File.Delete(path); return true; }
				if (System.IO.Directory.Exists(path)) { System.IO.Directory.Delete(path, false); return true; }
			}
			catch (System.Exception) { }
			return false;
		}
		public virtual string[] list()
		{
			if (!isDirectory()) return null;
			return Array.ConvertAll(System.IO.Directory.GetFileSystemEntries(path), System.IO.Path.GetFileName);
		}
		public virtual File[] listFiles() { string[] l = list(); return l == null ? null : Array.ConvertAll(l, n => new File(this, n)); }
		/// <summary>
		/// A null filter fails here, whereas Java keeps every entry when the filter is null.
		/// </summary>
		public virtual File[] listFiles(FileFilter f) { File[] l = listFiles(); return l == null ? null : Array.FindAll(l, f.accept); }
		/// <summary>
		/// A null filter fails as soon as an entry is tested, whereas Java returns every name when
		/// the filter is null.
		/// </summary>
		public virtual string[] list(FilenameFilter f) { string[] l = list(); return l == null ? null : Array.FindAll(l, n => f.accept(this, n)); }
		public virtual java.net.URL toURL()
		{
			string p = getAbsolutePath().Replace(separatorChar, '/');
			if (!p.StartsWith("/")) p = "/" + p;
			if (isDirectory() && !p.EndsWith("/")) p += "/";
			return new java.net.URL("file", "", p);
		}
		public static File createTempFile(string prefix, string suffix) { return createTempFile(prefix, suffix, null); }
		public static File createTempFile(string prefix, string suffix, File dir)
		{
			string d = dir == null ? System.IO.Path.GetTempPath() : dir.path;
			// Java rejects a prefix shorter than three characters with IllegalArgumentException;
			// no such check is made here.
			string p = System.IO.Path.Combine(d, prefix + Guid.NewGuid().ToString("N").Substring(0, 12) + (suffix ?? ".tmp"));
			System.IO.File.Create(p).Dispose();
			return new File(p);
		}
		/// <summary>
		/// Compares ordinally and with case, whereas Java on Windows compares paths ignoring case.
		/// </summary>
		public virtual int compareTo(object o) { return string.CompareOrdinal(path, ((File)o).path); }
		/// <summary>
		/// Equality is case-sensitive, whereas Java on Windows treats paths that differ only in
		/// case as equal.
		/// </summary>
		public override bool Equals(object o) { return o is File f && f.path == path; }
		public override int GetHashCode() { return path.GetHashCode() ^ 1234321; }
		public override string ToString() { return path; }
	}

	public partial interface FileFilter { bool accept(File f); }
	public partial interface FilenameFilter { bool accept(File dir, string name); }
}
