using System;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.XMIExchange.util
{
	/// <summary>
	/// Trace and error output of the XMI exchange. Trace lines go to the trace listeners; errors go
	/// to the error stream with the unique names of the elements they concern.
	/// </summary>
	public class Diagnostic
	{
		public static void print(string message)
		{
			System.Diagnostics.Trace.WriteLine(message);
		}

		public static void print(string key, object arg1, object arg2)
		{
			print(XMIInterchangeMessages.getFormattedString(key, arg1, arg2));
		}

		public static void printError(System.Exception exception)
		{
			printError(exception, null);
		}

		public static void printError(System.Exception exception, string context)
		{
			string message = exception is java.lang.Throwable ? ((java.lang.Throwable)exception).getMessage() : exception.Message;
			Console.Error.WriteLine(context == null ? message : context + ": " + message);
		}

		public static void printError(string message, UniqueName model, UniqueName element)
		{
			Console.Error.WriteLine(element == null ? message : message + " [" + element.ToString() + "]");
		}

		public static bool isDeveloperEnvironment()
		{
			return false;
		}
	}
}
