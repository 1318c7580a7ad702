/*
 * Writes error and trace messages to a log file beside the executing assembly, but only when the
 * static debug flag is set. The log methods filter by severity and hand text or exceptions to the
 * nested Tracer, which turns an exception into its message followed by its stack trace text.
 * Tracer is created once through getInstance. Its constructor deletes any old log file and writes
 * a start banner, so each run starts with an empty log.
 */
using System;

namespace com.elrevia.velbero.util
{
   /*
    * Error and event logger; writes messages to the log file 
	*/
   public partial class ErrorLog
   {
      /// <summary> Defines ERROR Error severity level /// </summary>
      public const int ERRLEVEL_ERROR = 1;

      /// <summary> Defines WARNING Error severity level /// </summary>
      public const int ERRLEVEL_WARNING = 2;

      /// <summary> Defines INFO Error severity level /// </summary>
      public const int ERRLEVEL_INFO = 3;

      /// <summary> Defines DEBUG Error severity level /// </summary>
      public const int ERRLEVEL_DEBUG = 4;

      /// <summary> Defines whether debugging is enabled. /// </summary>
      public static bool debug = false;

      /// <summary> Defines whether time duration logging is enabled. /// </summary>
      public static bool timering = false;

      /// <summary>
      /// Severity threshold: a level passes when it is at or below this value. With the default of
      /// DEBUG, all four levels are logged once debug is true, while any higher number is dropped.
      /// </summary>
      private static int MIN_LEVEL = ERRLEVEL_DEBUG;

      /*
	  * Tracer - writes the messages to the trace log
	  */
      public partial class Tracer
      {
         private static Tracer instance;

         public static void Trace(System.String text)
         {
            if (text != null)
               getInstance().DoTrace(text);
         }

         public static void Trace(java.lang.Throwable e)
         {
            java.io.StringWriter sw = new java.io.StringWriter();
            java.io.PrintWriter pw = new java.io.PrintWriter(sw);
            e.printStackTrace(pw);
            // The stack trace is written into a StringWriter first so it can be logged as one
            // block after the exception message.
            getInstance().DoTrace(e.getMessage() + "\r\n" + sw);
            pw.close();
         }

         public static void Trace(System.String text, java.lang.Throwable e)
         {
            java.io.StringWriter sw = new java.io.StringWriter();
            java.io.PrintWriter pw = new java.io.PrintWriter(sw);
            // The caller's text comes after the exception message but before the stack trace in
            // the logged entry.
            if (text != null)
               pw.println(text);
            e.printStackTrace(pw);
            getInstance().DoTrace(e.getMessage() + "\r\n" + sw);
            pw.close();
         }

         private Tracer() 
         {
            String fileName = this.getFileName();

            if (System.IO.File.Exists(fileName))
                System.IO.File.Delete(fileName);

            this.DoTrace("\r\n---------- Tracer start " 
               + System.DateTime.Now.ToShortDateString() + ' '
               + System.DateTime.Now.ToLongTimeString()
               + " ----------\r\n");
         }

         /**
          *  Get the directory of the executing assembly.
          */
         private String getTraceDir()
         {
            return System.IO.Path.GetDirectoryName(
               System.Reflection.Assembly.GetExecutingAssembly().Location);
         }

         /**
          *  Get current trace file name.
          */
         private String getFileName()
         {
            // Example: an assembly in dir\bin yields dir\bin, then the separator, then
            // _velbero.log.
            return this.getTraceDir() 
               + System.IO.Path.DirectorySeparatorChar + "_velbero.log";
         }
      }

      /*
      * These are just simple wrappers around the Tracer class.
      */
      
      private ErrorLog() { } 

      public static void log(int severity, String msg) 
	  {
         if (debug && severity <= MIN_LEVEL)
            Tracer.Trace(getPrefix(severity) + msg);
      }

      public static void log(int severity, java.lang.Throwable ex) 
	  {
         // Exception entries carry no severity prefix; the entry starts with the exception
         // message.
         if (debug && severity <= MIN_LEVEL)
            Tracer.Trace(ex);
      }

      public static void log(int severity, String msg, java.lang.Throwable ex) 
	  {
         if (debug && severity <= MIN_LEVEL)
            Tracer.Trace(msg, ex);
      }
      private static String getPrefix(int severity) 
	  {
         String prefix;
		 switch(severity) 
		 {
            case ERRLEVEL_ERROR : 
               prefix = "ERROR: ";
               break;
			case ERRLEVEL_WARNING : 
               prefix = "WARNING: ";
               break;
			case ERRLEVEL_INFO : 
               prefix = "INFO: ";
               break;
			// DEBUG and any unknown level get no prefix, so their message is logged as given.
			default : 
               prefix = "";
               break;
		}
         return prefix;
      }
   }
}
