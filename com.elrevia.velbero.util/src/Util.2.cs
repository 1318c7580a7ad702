/*
 * Turns exceptions into java.lang.Throwable values. A Throwable that already has a StackTrace is
 * returned itself, one without it is wrapped in WrappedThrowable, and any System.Exception is
 * wrapped in WrappedException. Both wrappers answer Message, StackTrace and every printStackTrace
 * overload from the wrapped object, so callers see its message and trace.
 */
using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.util
{
	public class Util
	{
	    public static java.lang.Throwable wrapException(java.lang.Throwable e)
		{
			// Only a Throwable without a StackTrace is wrapped, so the wrapper can build the trace
			// text from printStackTrace.
			if (e.StackTrace != null)
				return e;

            return new WrappedThrowable(e);
		}

		public static java.lang.Throwable wrapException(System.Exception e)
		{
			return new WrappedException(e);
		}

		[com.ms.vjsharp.cor.JavaFlags(42)]
		private class WrappedThrowable : java.lang.Throwable
		{
			private java.lang.Throwable wrapped;
			
			/// <summary>
			/// The base message is e.ToString(), but Message is overridden below to return
			/// wrapped.getMessage(), so the two can differ.
			/// </summary>
			[com.ms.vjsharp.cor.JavaFlags(0)]
			public WrappedThrowable(java.lang.Throwable e)	
				:base(e.ToString()) // er, hack
			{
				this.wrapped = e;
			}

			public override void printStackTrace()
			{
				wrapped.printStackTrace();
			}

			public override void printStackTrace(java.io.PrintStream s)
			{
				wrapped.printStackTrace(s);
			}

			public override void printStackTrace(java.io.PrintWriter s)
			{
				wrapped.printStackTrace(s);
			}

			public override System.String Message
			{
				get { return wrapped.getMessage(); }
			}

		    public override System.String StackTrace
		    {
		        get
		        {
		            // The trace text is what the wrapped Throwable prints into an in-memory
		            // writer, so it matches its printStackTrace output.
		            java.io.StringWriter writer = new java.io.StringWriter();
		            wrapped.printStackTrace(new java.io.PrintWriter(writer));
		            return writer.getBuffer().ToString();
		        }
		    }

		    [com.ms.vjsharp.cor.JavaFlags(4227076)]
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public override System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
		}

		[com.ms.vjsharp.cor.JavaFlags(42)]
		private class WrappedException : java.lang.Throwable
		{
			private System.Exception wrapped;

			[com.ms.vjsharp.cor.JavaFlags(0)]
			public WrappedException(System.Exception wrapped)	
				: base(wrapped.ToString()) // er, hack
			{
				this.wrapped = wrapped;
			}

			public override void printStackTrace()
			{
				printStackTrace(java.lang.System.err);
			}

			public override void printStackTrace(java.io.PrintStream s)
			{
				// Writes only the wrapped exception's StackTrace text, without its type or
				// message.
				s.println(wrapped.StackTrace);
			}

			public override void printStackTrace(java.io.PrintWriter s)
			{
				s.println(wrapped.StackTrace);
			}

			public override System.String Message
			{
				get
				{
					return wrapped.Message;
				}
			}

			public override System.String StackTrace
			{
				get
				{
					return wrapped.StackTrace;
				}
			}

			[com.ms.vjsharp.cor.JavaFlags(4227076)]
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public override System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return (System.String) com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			// The copy returned is the shallow one from base.MemberwiseClone, made only after
			// ObjectImpl.clone(this) returns without throwing.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
