namespace Elrevia.Together.XMIExchange.util
{
	/// <summary>
	/// Thrown when the user cancels an export or import; it ends the whole run.
	/// </summary>
	public class CancelException : java.lang.RuntimeException
	{
		public CancelException(string message) : base(message)
		{
		}
	}
}
