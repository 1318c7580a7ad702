/*
 * Collects small helpers: literal string replacement, tick-based timing with a seconds formatter,
 * and wrapping of exceptions so either kind can be reported through the Java Throwable API.
 * JavaException gives a Java exception that lacks a .NET stack trace one built from its Java
 * trace. NetException presents a .NET exception's message and stack trace through Java's
 * printStackTrace methods.
 */
using DateTime = System.DateTime;
using String = System.String;

namespace com.elrevia.velbero.util
{
   /// <summary>Utility methods for executing timing and some other stuff </summary>
   public class Util
   {

      /// <summary>Flag indicating whether this is a debugging run </summary>
      public const bool TestMode = false;

      /// <summary>Number formatter to format times.</summary>
      private static java.text.NumberFormat ourFormat = null;

      public static String replaceAll(String str, String from, String to)
      {
         // Replaces every occurrence of from literally; no regular expression is involved.
         return str.Replace(from, to);
      }

      /// <summary>Returns the current time in 100-nanosecond ticks </summary>
      public static long nanoTime()
      {
         // Ticks are 100-nanosecond units of UTC time; the difference between two calls can be
         // passed to nanoToString.
         return System.DateTime.UtcNow.Ticks;
      }

      /// <summary>Formats a number of 100-nanosecond ticks as seconds </summary>
      public static String nanoToString(long t)
      {
         if (ourFormat == null)
         {
            // Lazy initialization
            ourFormat = java.text.NumberFormat.getNumberInstance();
            // The formatter is shared by all callers: at least one integer digit, exactly four
            // decimals, no grouping separators, and the default locale's decimal mark.
            ourFormat.setMaximumIntegerDigits(int.MaxValue);
            ourFormat.setMinimumIntegerDigits(1);
            ourFormat.setMaximumFractionDigits(4);
            ourFormat.setMinimumFractionDigits(4);
            ourFormat.setGroupingUsed(false);
         }

         // Divides by 10,000,000 ticks per second: 12,345,678 ticks gives 1.2345678 seconds, shown
         // as 1.2346.
         return ourFormat.format((double) t / (10 * 1000 * 1000));
      }

      /// <summary>
      /// Wraps a Java exception that has no .NET stack trace so that
      /// its Java stack trace is reported.
      /// </summary>
      public static java.lang.Throwable wrapException(java.lang.Throwable e)
      {
         // A Java exception that already has a .NET stack trace is returned as is; only one
         // without it is wrapped.
         if (e.StackTrace != null)
            return e;
         return new JavaException(e);
      }

      /// <summary>
      /// Wraps a .NET exception as a Java Throwable.
      /// </summary>
      public static java.lang.Throwable wrapException(System.Exception e)
      {
         return new NetException(e);
      }

      private class JavaException:java.lang.Throwable
      {
         private java.lang.Throwable e;
         /// <summary>
         /// The wrapped exception's ToString becomes the message passed to the base constructor,
         /// while the Message property below returns the inner getMessage instead.
         /// </summary>
         public JavaException(java.lang.Throwable e):base(e.ToString())
         {
            this.e = e;
         }

         public override void printStackTrace()
         {
            e.printStackTrace();

            // System.Exception.StackTrace may not include the inner exception's stack trace
			System.Exception ie = e.GetBaseException();
            // GetBaseException returns the innermost exception, or the exception itself when there
            // is none. So the Caused by block appears only when that exception has a .NET stack
            // trace.
            if (ie != null && ie.StackTrace != null) 
               java.lang.System.err.println("Caused by:\n" + ie.StackTrace);
         }
    
         public override void printStackTrace(java.io.PrintStream s)
         {
            e.printStackTrace(s);

            // System.Exception.StackTrace may not include the inner exception's stack trace
			System.Exception ie = e.GetBaseException();
            if (ie != null && ie.StackTrace != null) 
               s.println("Caused by:\n" + ie.StackTrace);
         }

         public override void printStackTrace(java.io.PrintWriter s)
         {
            e.printStackTrace(s);

            // System.Exception.StackTrace may not include the inner exception's stack trace
			System.Exception ie = e.GetBaseException();
            if (ie != null && ie.StackTrace != null) 
               s.println("Caused by:\n" + ie.StackTrace);
         }

         public override System.String Message
         {
            get
            {
               return e.getMessage();
            }
         }

         public override System.String StackTrace
         {
            get
            {
               java.io.StringWriter sw = new java.io.StringWriter();
               java.io.PrintWriter pw = new java.io.PrintWriter(sw);
               e.printStackTrace(pw);

               // System.Exception.StackTrace may not include the inner exception's stack trace
			   System.Exception ie = e.GetBaseException();
               if (ie != null && ie.StackTrace != null) 
                  pw.println("Caused by:\n" + ie.StackTrace);
                                  
               // Builds the same text as printStackTrace(PrintWriter) into a string, so code
               // reading StackTrace sees the Java trace.
               return sw.getBuffer().ToString();
            }
         }
      }

      private class NetException:java.lang.Throwable
      {
         private System.Exception e;
         public NetException(System.Exception e):base(e.ToString())
         {
            this.e = e;
         }

         public override void printStackTrace()
         {
            // Sends the output to the standard error stream through the PrintStream overload.
            printStackTrace(java.lang.System.err);
         }

         public override void printStackTrace(java.io.PrintStream s)
         {
            // Prints only the .NET stack trace text, not the message.
            s.println(e.StackTrace);
         }

         public override void printStackTrace(java.io.PrintWriter s)
         {
            s.println(e.StackTrace);
         }

         public override System.String Message
         {
            get
            {
               return e.Message;
            }
         }

         public override System.String StackTrace
         {
            get
            {
               return e.StackTrace;
            }
         }
      }

   }
}
