using System;
using System.Windows.Forms;
using CaliberRmTgNet;
using Elrevia.Together.OpenAPI3.IDECore;

/// <summary>
/// reports failures: to the log, and to the user where a command failed
/// </summary>
internal class ErrorLogger
{
	public static void Log(object Sender, string Message, Exception Ex)
	{
		Logger.GetInstance().Error(Sender, Message + ": " + Ex.Message);
	}

	public static void LogError(object Sender, string Message, Exception Ex)
	{
		Log(Sender, Message, Ex);
	}

	public static void Bug(object Sender, string Message, Exception Ex)
	{
		Log(Sender, Message, Ex);
	}

	/// <summary>
	/// a failed command: the message goes to the IDE's output window
	/// </summary>
	public static void Error(object Sender, string Message, Exception Ex)
	{
		Log(Sender, Message, Ex);
		IdeCoreAccess.IdeOutput.DefaultPane.OutputText(StringResources.Instance().GetString("addin_title") + ": " + Message, true);
	}

	public static void ShowError(object Sender, string Message, Exception Ex)
	{
		Log(Sender, Message, Ex);
		MessageBox.Show(Message, StringResources.Instance().GetString("addin_title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
	}
}

internal class MessageFormatter
{
	public static string Format(RequirementInfo Info)
	{
		return StringResources.Instance().GetString("req_not_found") + Info.ReqId;
	}
}
