using System;
using System.Windows.Forms;
using CaliberRmTgNet;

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
	/// a failure the user has to know of: logged, then shown in a message box
	/// </summary>
	public static void Error(object Sender, string Message, Exception Ex)
	{
		Log(Sender, Message, Ex);
		MessageBox.Show(Message, StringResources.Instance().GetString("addin_title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
	}

	public static void ShowError(object Sender, string Message, Exception Ex)
	{
		Error(Sender, Message, Ex);
	}
}

internal class MessageFormatter
{
	public static string Format(RequirementInfo Info)
	{
		return StringResources.Instance().GetString("req_not_found") + Info.ReqId;
	}
}
