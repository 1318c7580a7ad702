namespace CaliberRmTgNet
{
	/// <summary>
	/// writes a log message
	/// </summary>
	public interface ILogWriter
	{
		/// <summary>
		/// Receives one message per call.
		/// </summary>
		void Write(string Message);
	}
}
