using System;
using System.IO;

/// <summary>
/// Where the pattern data lives: the installed catalogue, templates and templets in "patterns"
/// beside the plug-in, the user's own copies under the user's application data. A file is read
/// from the user's folder when it is there, else from the installed one.
/// </summary>
internal class AppEnvironment
{
	private static AppEnvironment s_objInstance = new AppEnvironment();

	private string m_sInstallPath;
	private string m_sUserPath;

	private AppEnvironment()
	{
		m_sInstallPath = Path.Combine(Path.GetDirectoryName(typeof(AppEnvironment).Assembly.Location), "patterns");
		m_sUserPath = Environment.GetEnvironmentVariable("TOGETHER_PATTERNS_USER");
		if (m_sUserPath == null || m_sUserPath.Length == 0)
			m_sUserPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine("Together", "patterns"));
	}

	public static AppEnvironment GetInstance()
	{
		return s_objInstance;
	}

	public string GetVersion()
	{
		return typeof(AppEnvironment).Assembly.GetName().Version.ToString();
	}

	public string GetInstallPath()
	{
		return m_sInstallPath;
	}

	public string GetUserPath()
	{
		return m_sUserPath;
	}

	public string GetUserPath(string sRelative)
	{
		return Path.Combine(m_sUserPath, sRelative);
	}

	public string GetInstallFile(string sFileName)
	{
		return Path.Combine(m_sInstallPath, sFileName);
	}

	public string GetUserFile(string sFileName)
	{
		Directory.CreateDirectory(m_sUserPath);
		return Path.Combine(m_sUserPath, sFileName);
	}

	public string ResolveFile(string sFileName)
	{
		string sUserFile = Path.Combine(m_sUserPath, sFileName);
		return File.Exists(sUserFile) ? sUserFile : GetInstallFile(sFileName);
	}
}
