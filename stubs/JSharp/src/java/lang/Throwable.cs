// Stands in for the J# class library's java.lang exception hierarchy (Throwable on global::System.Exception).
using System;

namespace java.lang
{
	public partial class Throwable : global::System.Exception
	{
		private Throwable cause;
		private readonly string message;
		public Throwable() { }
		/// <summary>
		/// Only the cause constructors record a cause here; AssertionError below passes its object
		/// through valueOf alone, so unlike Java's AssertionError, a Throwable argument does not
		/// also become the cause.
		/// </summary>
		public Throwable(string message) : base(message) { this.message = message; }
		public Throwable(string message, Throwable cause) : base(message, cause) { this.message = message; this.cause = cause; }
		public Throwable(Throwable cause) : base(cause == null ? null : cause.ToString(), cause) { this.message = cause == null ? null : cause.ToString(); this.cause = cause; }

		public virtual string getMessage() { return message; }
		public virtual string getLocalizedMessage() { return getMessage(); }
		public virtual void printStackTrace() { printStackTrace(System.err); }
		public virtual void printStackTrace(java.io.PrintStream s) { s.println(stackText()); }
		public virtual void printStackTrace(java.io.PrintWriter s) { s.println(stackText()); }
		private string stackText() { return ToString() + (StackTrace == null ? "" : Environment.NewLine + StackTrace); }
		public override string Message { get { return getMessage() ?? ""; } }
		public override string ToString()
		{
			string m = getLocalizedMessage();
			return Class.FromType(GetType()).getName() + (m != null ? ": " + m : "");
		}
	}

	public partial class Exception : Throwable
	{
		public Exception() { }
		public Exception(string m) : base(m) { }
		public Exception(string m, Throwable c) : base(m, c) { }
		public Exception(Throwable c) : base(c) { }
	}

	public partial class Error : Throwable
	{
		public Error() { }
		public Error(string m) : base(m) { }
		public Error(string m, Throwable c) : base(m, c) { }
		public Error(Throwable c) : base(c) { }
	}

	public partial class RuntimeException : Exception
	{
		public RuntimeException() { }
		public RuntimeException(string m) : base(m) { }
		public RuntimeException(string m, Throwable c) : base(m, c) { }
		public RuntimeException(Throwable c) : base(c) { }
	}

	public partial class NullPointerException : RuntimeException { public NullPointerException() { } public NullPointerException(string m) : base(m) { } }
	public partial class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException() { } public IllegalArgumentException(string m) : base(m) { }
		public IllegalArgumentException(string m, Throwable c) : base(m, c) { } public IllegalArgumentException(Throwable c) : base(c) { }
	}
	public partial class NumberFormatException : IllegalArgumentException { public NumberFormatException() { } public NumberFormatException(string m) : base(m) { } }
	public partial class IllegalStateException : RuntimeException
	{
		public IllegalStateException() { } public IllegalStateException(string m) : base(m) { }
		public IllegalStateException(string m, Throwable c) : base(m, c) { } public IllegalStateException(Throwable c) : base(c) { }
	}
	public partial class UnsupportedOperationException : RuntimeException { public UnsupportedOperationException() { } public UnsupportedOperationException(string m) : base(m) { } }
	public partial class ClassCastException : RuntimeException { public ClassCastException() { } public ClassCastException(string m) : base(m) { } }
	public partial class ArithmeticException : RuntimeException { public ArithmeticException() { } public ArithmeticException(string m) : base(m) { } }
	public partial class NegativeArraySizeException : RuntimeException { public NegativeArraySizeException() { } public NegativeArraySizeException(string m) : base(m) { } }
	public partial class SecurityException : RuntimeException { public SecurityException() { } public SecurityException(string m) : base(m) { } }
	public partial class IndexOutOfBoundsException : RuntimeException { public IndexOutOfBoundsException() { } public IndexOutOfBoundsException(string m) : base(m) { } }
	public partial class ArrayIndexOutOfBoundsException : IndexOutOfBoundsException
	{
		public ArrayIndexOutOfBoundsException() { } public ArrayIndexOutOfBoundsException(string m) : base(m) { }
		public ArrayIndexOutOfBoundsException(int i) : base("Array index out of range: " + i) { }
	}
	public partial class StringIndexOutOfBoundsException : IndexOutOfBoundsException
	{
		public StringIndexOutOfBoundsException() { } public StringIndexOutOfBoundsException(string m) : base(m) { }
		public StringIndexOutOfBoundsException(int i) : base("String index out of range: " + i) { }
	}
	public partial class CloneNotSupportedException : Exception { public CloneNotSupportedException() { } public CloneNotSupportedException(string m) : base(m) { } }
	public partial class InterruptedException : Exception { public InterruptedException() { } public InterruptedException(string m) : base(m) { } }
	public partial class ClassNotFoundException : Exception
	{
		public ClassNotFoundException() { } public ClassNotFoundException(string m) : base(m) { }
		public ClassNotFoundException(string m, Throwable c) : base(m, c) { }
	}
	public partial class InstantiationException : Exception { public InstantiationException() { } public InstantiationException(string m) : base(m) { } }
	public partial class IllegalAccessException : Exception { public IllegalAccessException() { } public IllegalAccessException(string m) : base(m) { } }
	public partial class NoSuchMethodException : Exception { public NoSuchMethodException() { } public NoSuchMethodException(string m) : base(m) { } }
	public partial class NoSuchFieldException : Exception { public NoSuchFieldException() { } public NoSuchFieldException(string m) : base(m) { } }
	public partial class ThreadDeath : Error { public ThreadDeath() { } }
	public partial class InternalError : Error { public InternalError() { } public InternalError(string m) : base(m) { } }
	public partial class OutOfMemoryError : Error { public OutOfMemoryError() { } public OutOfMemoryError(string m) : base(m) { } }
	public partial class StackOverflowError : Error { public StackOverflowError() { } public StackOverflowError(string m) : base(m) { } }
	public partial class AssertionError : Error { public AssertionError() { } public AssertionError(object m) : base(com.ms.vjsharp.lang.StringImpl.valueOf(m)) { } }
	public partial class LinkageError : Error { public LinkageError() { } public LinkageError(string m) : base(m) { } }
	public partial class NoClassDefFoundError : LinkageError { public NoClassDefFoundError() { } public NoClassDefFoundError(string m) : base(m) { } }
}
