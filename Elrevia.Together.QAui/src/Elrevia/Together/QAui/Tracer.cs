/*
 * Gates diagnostics by severity. A message is written to GlobalLog under "QA" only when Debug is
 * on and its number is at most MIN_LEVEL, so lower numbers are more severe. With MIN_LEVEL fixed,
 * only severity 1 passes. The static constructor switches off the analyser's own ErrorLog debug
 * flag before Tracer is first used.
 */
namespace Elrevia.Together.QAui {
	using System;

	using Elrevia.Together.InternalAPI.Diagnostics;

	/// <summary>
	/// Tracer writes QA diagnostic messages to the global log.
	/// severity property of Trace method:
	/// ERROR = 1, WARNING = 2, INFO = 3, DEBUG = 4;
	/// MIN_LEVEL	 is set to ERROR.
	/// </summary>
	public class Tracer {
		
		public static int ERROR	= 1;
		public static int WARNING	= 2;
		public static int INFO	= 3;
		public static int DEBUG	= 4;
		
		public static void Trace ( int severity, String text ) {
			// E.g. INFO (3) is dropped because 3 > 1, and ERROR (1) is written.
			if (Debug && (severity <= MIN_LEVEL)) {
				GlobalLog.Instance.Trace(0, "QA", "QA", "QA", text);
			}
		}
		
		public static void Trace ( int severity, String text, String detail ) {
			if (Debug && (severity <= MIN_LEVEL)) {
				GlobalLog.Instance.Trace(0, "QA", "QA", "QA", text, detail);
			}
		}

		public static bool Debug {
			get {
				return true;
			}
		}
		
		public static int MIN_LEVEL {
			get {
				return 1;
			}
		}
		
		static Tracer() {
			//Turn off debugging for velbero, so it can't drain too much memory.
			com.elrevia.velbero.util.ErrorLog.debug = false;
		}

		public static void Trace(int severity, Exception e) {
			if (Debug && (severity <= MIN_LEVEL)) {
                GlobalLog.Instance.TraceException("QA", "QA", e);
			}
		}

		public static void Trace(int severity, String text, Exception e) {
			if (Debug && (severity <= MIN_LEVEL)) {
                GlobalLog.Instance.TraceException("QA", "QA", e, text);
			}
		}
	}
}
