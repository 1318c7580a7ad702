using System;
using System.Collections;

namespace CaliberRmTgNet
{
	/// <summary>
	/// This is unified logger, which can be used for
	/// logging plug-in flow to one or more different destinations.
	/// </summary>
	public class Logger
	{
		static Logger me = new Logger();

		/// <summary>
		/// Get unified logger across plug-in.
		/// </summary>
		/// <returns>singletone instance.</returns>
		public static Logger GetInstance()
		{
			return me;
		}

		/// <summary>
		/// Higher values are more verbose. A message is written when its level is at most Level, so
		/// Warning (2) passes Error and Warning but not Debug.
		/// </summary>
		public enum LogLevel : int
		{
			Error		= 1,
			Warning	= 2,
			Info		= 3,
			Debug		= 4,
			Disabled = 0
		}

		/// <summary>
		/// Disabled (0) by default, so nothing is written until Level is raised.
		/// </summary>
		private LogLevel level = LogLevel.Disabled;
		public LogLevel Level
		{
			get { return this.level; }
			set { this.level = value; }
		}

		/// <summary>
		/// Add new log writer
		/// </summary>
		/// <param name="Writer">new log writer</param>
		public void SubmitWriter( ILogWriter Writer )
		{
			// Duplicates are allowed; a writer added twice receives each message twice, and
			// Withdraw removes one occurrence.
			this.logWriters.Add( Writer );
		}

		public void WithdrawWriter( ILogWriter Writer )
		{
			this.logWriters.Remove( Writer );
		}

		public void Debug( object Sender, string Message )
		{
			if (LogLevel.Debug <= this.Level)
				Log( LogLevel.Debug, Sender, Message );
		}

		public void Error( object Sender, string Message )
		{
			if (LogLevel.Error <= this.Level)
				Log( LogLevel.Error, Sender, Message );
		}

		public void Warning( object Sender, string Message )
		{
			if (LogLevel.Warning <= this.Level)
				Log( LogLevel.Warning, Sender, Message );
		}

		private Logger()
		{
		}

		private ArrayList logWriters = new ArrayList();

		private void Log( LogLevel Level, object Sender, string Message )
		{
			System.DateTime now = System.DateTime.Now;
			// Fields are not zero-padded, so 9:07:02.045 prints as 9:7:2.45. Sender is not
			// written.
			string pref = String.Format( "{0}/{1}/{2} {3}:{4}:{5}.{6}", now.Day, now.Month, now.Year, now.Hour, now.Minute, now.Second, now.Millisecond );
			// The enum prints by name, e.g. "Debug".
			pref += " " + Level;
			pref += " " + Message;

			// Writers are called in the order they were submitted.
			foreach( ILogWriter log in this.logWriters)
				log.Write( pref );
		}

		public bool HasWriters
		{
			get { return 0 != this.logWriters.Count; }

		}

	} //class Logger

}
