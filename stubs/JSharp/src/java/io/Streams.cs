// Stands in for the J# class library's java.io streams, readers, writers and File, on System.IO.
using System;
using System.Text;

namespace java.io
{
	public partial interface Serializable { }
	public partial interface Externalizable : Serializable { }

	public partial class IOException : java.lang.Exception
	{
		public IOException() { } public IOException(string m) : base(m) { }
		public IOException(string m, java.lang.Throwable c) : base(m, c) { }
	}
	public partial class FileNotFoundException : IOException { public FileNotFoundException() { } public FileNotFoundException(string m) : base(m) { } }
	public partial class EOFException : IOException { public EOFException() { } public EOFException(string m) : base(m) { } }
	public partial class UnsupportedEncodingException : IOException { public UnsupportedEncodingException() { } public UnsupportedEncodingException(string m) : base(m) { } }

	public static partial class Charsets
	{
		public static Encoding get(string name)
		{
			if (name == null) throw new java.lang.NullPointerException();
			string n = name.ToUpperInvariant().Replace("_", "-");
			if (n == "UTF8" || n == "UTF-8") return new UTF8Encoding(false);
			if (n == "ISO8859-1" || n == "ISO-8859-1" || n == "8859-1" || n == "LATIN1") return Encoding.GetEncoding(28591);
			if (n == "UTF-16" || n == "UNICODE") return new UnicodeEncoding(true, true);
			if (n == "UTF-16BE" || n == "UNICODEBIGUNMARKED") return new UnicodeEncoding(true, false);
			if (n == "UTF-16LE" || n == "UNICODELITTLEUNMARKED") return new UnicodeEncoding(false, false);
			if (n == "ASCII" || n == "US-ASCII") return Encoding.ASCII;
			if (n.StartsWith("CP") && int.TryParse(n.Substring(2), out int cp)) return Encoding.GetEncoding(cp);
			try { return Encoding.GetEncoding(name); }
			catch (ArgumentException) { throw new UnsupportedEncodingException(name); }
		}
		public static readonly Encoding Default = new UTF8Encoding(false);
		internal static IOException wrap(System.IO.IOException e)
		{
			if (e is System.IO.FileNotFoundException || e is System.IO.DirectoryNotFoundException) return new FileNotFoundException(e.Message);
			return new IOException(e.Message);
		}
	}

	public abstract partial class OutputStream
	{
		public abstract void write(int b);
		public virtual void write(sbyte[] b) { write(b, 0, b.Length); }
		public virtual void write(sbyte[] b, int off, int len) { write((byte[])(object)b, off, len); }
		public virtual void write(byte[] b) { write(b, 0, b.Length); }
		public virtual void write(byte[] b, int off, int len) { for (int i = 0; i < len; i++) write(b[off + i]); }
		public virtual void flush() { }
		public virtual void close() { }
	}

	public abstract partial class InputStream
	{
		public abstract int read();
		public virtual int read(sbyte[] b) { return read(b, 0, b.Length); }
		public virtual int read(sbyte[] b, int off, int len) { return read((byte[])(object)b, off, len); }
		public virtual int read(byte[] b) { return read(b, 0, b.Length); }
		/// <summary>
		/// When read() throws an IOException after the first byte, java.io.InputStream returns the
		/// bytes already read. This stub lets the exception escape, and those bytes are lost to the
		/// caller.
		/// </summary>
		public virtual int read(byte[] b, int off, int len)
		{
			if (len == 0) return 0;
			int c = read(); if (c < 0) return -1;
			b[off] = (byte)c; int i = 1;
			for (; i < len; i++) { c = read(); if (c < 0) break; b[off + i] = (byte)c; }
			return i;
		}
		public virtual long skip(long n) { long i = 0; while (i < n && read() >= 0) i++; return i; }
		public virtual int available() { return 0; }
		public virtual void close() { }
		internal virtual System.IO.Stream ToStream() { return new JavaStream(this); }

		private sealed class JavaStream : System.IO.Stream
		{
			private readonly InputStream s; internal JavaStream(InputStream s) { this.s = s; }
			public override bool CanRead { get { return true; } }
			public override bool CanSeek { get { return false; } }
			public override bool CanWrite { get { return false; } }
			public override long Length { get { throw new NotSupportedException(); } }
			public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
			public override void Flush() { }
			public override int Read(byte[] buffer, int offset, int count) { int n = s.read(buffer, offset, count); return n < 0 ? 0 : n; }
			public override long Seek(long o, System.IO.SeekOrigin r) { throw new NotSupportedException(); }
			public override void SetLength(long v) { throw new NotSupportedException(); }
			public override void Write(byte[] b, int o, int c) { throw new NotSupportedException(); }
		}
	}

	// An InputStream over a .NET stream.
	public partial class StreamInputStream : InputStream
	{
		protected System.IO.Stream stream;
		public StreamInputStream(System.IO.Stream s) { stream = s; }
		public override int read() { try { return stream.ReadByte(); } catch (System.IO.IOException e) { throw Charsets.wrap(e); } }
		public override int read(byte[] b, int off, int len) { if (len == 0) return 0; try { int n = stream.Read(b, off, len); return n == 0 ? -1 : n; } catch (System.IO.IOException e) { throw Charsets.wrap(e); } }
		public override long skip(long n) { long i = 0; while (i < n && stream.ReadByte() >= 0) i++; return i; }
		public override int available() { try { return stream.CanSeek ? (int)(stream.Length - stream.Position) : 0; } catch (NotSupportedException) { return 0; } }
		public override void close() { stream.Dispose(); }
		internal override System.IO.Stream ToStream() { return stream; }
	}

	// An OutputStream over a .NET stream.
	public partial class StreamOutputStream : OutputStream
	{
		protected System.IO.Stream stream;
		public StreamOutputStream(System.IO.Stream s) { stream = s; }
		public override void write(int b) { try { stream.WriteByte((byte)b); } catch (System.IO.IOException e) { throw Charsets.wrap(e); } }
		public override void write(byte[] b, int off, int len) { try { stream.Write(b, off, len); } catch (System.IO.IOException e) { throw Charsets.wrap(e); } }
		public override void flush() { stream.Flush(); }
		public override void close() { stream.Dispose(); }
	}

	public partial class FileInputStream : StreamInputStream
	{
		public FileInputStream(string name) : base(open(name)) { }
		public FileInputStream(File f) : this(f.getPath()) { }
		private static System.IO.Stream open(string name)
		{
			try { return new System.IO.FileStream(name, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite); }
			catch (System.IO.IOException e) { throw new FileNotFoundException(name + " (" + e.Message + ")"); }
			catch (UnauthorizedAccessException e) { throw new FileNotFoundException(name + " (" + e.Message + ")"); }
			catch (ArgumentException e) { throw new FileNotFoundException(name + " (" + e.Message + ")"); }
		}
	}

	public partial class FileOutputStream : StreamOutputStream
	{
		public FileOutputStream(string name) : this(name, false) { }
		public FileOutputStream(string name, bool append) : base(open(name, append)) { }
		public FileOutputStream(File f) : this(f.getPath(), false) { }
		public FileOutputStream(File f, bool append) : this(f.getPath(), append) { }
		private static System.IO.Stream open(string name, bool append)
		{
			try { return new System.IO.FileStream(name, append ? System.IO.FileMode.Append : System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read); }
			catch (System.IO.IOException e) { throw new FileNotFoundException(name + " (" + e.Message + ")"); }
			catch (UnauthorizedAccessException e) { throw new FileNotFoundException(name + " (" + e.Message + ")"); }
		}
	}

	public partial class ByteArrayOutputStream : OutputStream
	{
		protected System.IO.MemoryStream buf;
		public ByteArrayOutputStream() { buf = new System.IO.MemoryStream(); }
		public ByteArrayOutputStream(int size) { buf = new System.IO.MemoryStream(size); }
		public override void write(int b) { buf.WriteByte((byte)b); }
		public override void write(byte[] b, int off, int len) { buf.Write(b, off, len); }
		public virtual sbyte[] toByteArray() { return (sbyte[])(object)buf.ToArray(); }
		public virtual int size() { return (int)buf.Length; }
		public virtual void reset() { buf.SetLength(0); }
		public override string ToString() { return Charsets.Default.GetString(buf.ToArray()); }
		public virtual string toString(string enc) { return Charsets.get(enc).GetString(buf.ToArray()); }
	}

	public partial class ByteArrayInputStream : StreamInputStream
	{
		public ByteArrayInputStream(sbyte[] b) : base(new System.IO.MemoryStream((byte[])(object)b, false)) { }
		public ByteArrayInputStream(sbyte[] b, int off, int len) : base(new System.IO.MemoryStream((byte[])(object)b, off, len, false)) { }
	}

	public partial class FilterOutputStream : OutputStream
	{
		protected OutputStream @out;
		public FilterOutputStream(OutputStream o) { @out = o; }
		public override void write(int b) { @out.write(b); }
		/// <summary>
		/// java.io.FilterOutputStream writes an array one byte at a time through write(int), so a
		/// subclass that overrides only write(int) sees every byte. This stub hands the whole array
		/// to the inner stream instead, which bypasses such an override.
		/// </summary>
		public override void write(byte[] b, int off, int len) { @out.write(b, off, len); }
		public override void flush() { @out.flush(); }
		public override void close() { flush(); @out.close(); }
	}

	public partial class BufferedOutputStream : FilterOutputStream
	{
		public BufferedOutputStream(OutputStream o) : base(o) { }
		/// <summary>
		/// The size argument is ignored and nothing is buffered, so each write goes straight to the
		/// wrapped stream. java.io.BufferedOutputStream collects bytes in a buffer and rejects a
		/// size of zero or less.
		/// </summary>
		public BufferedOutputStream(OutputStream o, int size) : base(o) { }
	}

	public partial class FilterInputStream : InputStream
	{
		protected InputStream @in;
		public FilterInputStream(InputStream i) { @in = i; }
		public override int read() { return @in.read(); }
		public override int read(byte[] b, int off, int len) { return @in.read(b, off, len); }
		public override int available() { return @in.available(); }
		public override void close() { @in.close(); }
	}

	public partial class BufferedInputStream : FilterInputStream
	{
		public BufferedInputStream(InputStream i) : base(i) { }
		/// <summary>
		/// No buffer is kept and size is not checked, unlike java.io.BufferedInputStream, which
		/// reads ahead into a buffer and rejects a size of zero or less.
		/// </summary>
		public BufferedInputStream(InputStream i, int size) : base(i) { }
	}

	public partial class DataOutputStream : FilterOutputStream
	{
		public DataOutputStream(OutputStream o) : base(o) { }
		public void writeBytes(string s) { foreach (char c in s) write((byte)c); }
	}

	public partial class PrintStream : FilterOutputStream
	{
		private readonly System.IO.TextWriter writer;
		private readonly bool autoFlush;
		private bool error;
		public PrintStream(OutputStream o) : this(o, false) { }
		public PrintStream(OutputStream o, bool autoFlush) : this(o, autoFlush, Charsets.Default) { }
		public PrintStream(OutputStream o, bool autoFlush, string enc) : this(o, autoFlush, Charsets.get(enc)) { }
		private PrintStream(OutputStream o, bool autoFlush, Encoding e) : base(o)
		{
			this.autoFlush = autoFlush;
			writer = new System.IO.StreamWriter(new OutStream(o), e) { AutoFlush = true };
		}
		public PrintStream(System.IO.TextWriter w) : base(null) { writer = w; autoFlush = true; }
		/// <summary>
		/// java.io.PrintStream never throws IOException from its write methods and instead sets the
		/// flag that checkError reports; here an IOException from the wrapped stream propagates.
		/// With autoFlush set, Java also flushes after an array write, while this stub flushes only
		/// in println.
		/// </summary>
		public override void write(int b) { writer.Flush(); if (@out != null) @out.write(b); else writer.Write((char)b); }
		public override void write(byte[] b, int off, int len) { writer.Flush(); if (@out != null) @out.write(b, off, len); else writer.Write(Charsets.Default.GetString(b, off, len)); }
		public override void flush() { try { writer.Flush(); if (@out != null) @out.flush(); } catch (System.IO.IOException) { error = true; } }
		public override void close() { flush(); if (@out != null) @out.close(); }
		public virtual bool checkError() { flush(); return error; }
		private void w(string s) { try { writer.Write(s); } catch (System.IO.IOException) { error = true; } catch (IOException) { error = true; } }
		public virtual void print(string s) { w(s ?? "null"); }
		public virtual void print(object o) { w(com.ms.vjsharp.lang.StringImpl.valueOf(o)); }
		public virtual void print(char c) { w(c.ToString()); }
		/// <summary>
		/// A null array prints as an empty string here, because new string(null) gives "", while
		/// Java's print(char[]) throws NullPointerException.
		/// </summary>
		public virtual void print(char[] c) { w(new string(c)); }
		public virtual void print(bool b) { w(b ? "true" : "false"); }
		public virtual void print(int i) { w(i.ToString()); }
		public virtual void print(long l) { w(l.ToString()); }
		public virtual void print(float f) { w(java.lang.Float.toString(f)); }
		public virtual void print(double d) { w(java.lang.Double.toString(d)); }
		public virtual void println() { w(java.lang.System.getProperty("line.separator")); if (autoFlush) flush(); }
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

	internal sealed class OutStream : System.IO.Stream
	{
		private readonly OutputStream o; internal OutStream(OutputStream o) { this.o = o; }
		public override bool CanRead { get { return false; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return true; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public override void Flush() { o.flush(); }
		public override int Read(byte[] b, int off, int c) { throw new NotSupportedException(); }
		public override long Seek(long off, System.IO.SeekOrigin r) { throw new NotSupportedException(); }
		public override void SetLength(long v) { throw new NotSupportedException(); }
		public override void Write(byte[] b, int off, int c) { o.write(b, off, c); }
	}
}
