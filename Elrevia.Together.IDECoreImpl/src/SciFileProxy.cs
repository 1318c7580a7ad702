using Elrevia.Together.InternalAPI.Undo;

using Elrevia.SCI;
using Elrevia.SCI.VS;

/// <summary>
/// IDE specific file proxy implementation.
/// </summary>
internal class SciFileProxy :IFileProxy
{
	private SciProject m_project;
	private string m_fileName;

	public SciFileProxy(SciFile sciFile)
	{
		m_fileName = sciFile.QualifiedName;
		m_project = sciFile.Project;
	}

	public SciFileProxy(string fileName, SciProject project)
	{
		m_project = project;
		m_fileName = fileName;
	}

	/// <overloads>Returns proxy's content</overloads>
	/// <summary>
	/// Gets proxied file content.
	/// </summary>
	/// <returns>File content.</returns>
	public string GetContent()
	{
		// Find returns null when the project no longer has the file, in which case the content is empty.
		SciFile file = Find();
		if(file == null)
			return "";
		
		return file.GetText();
	}
	
	/// <summary>
	/// Gets proxied file path.
	/// </summary>
	/// <value>File path.</value>
	public string FilePath
	{
		get
		{
			return m_fileName;
		}
	}

	/// <summary>
	/// Creates new file.
	/// </summary>
	public void Create()
	{
		ClsModel.Instance.CreateFile(m_project, m_fileName, "");
	}

	/// <summary>
	/// Sets proxied file content.
	/// </summary>
	/// <param name="content">Content to write to the file.</param>
	public void SetContent(string content)
	{
		SciFile file = Find();

		// Setting content on a missing file recreates it, so undo can bring back a deleted file.
		if(file != null)
			ClsModel.Instance.SetFileText(file, content);
		else
			ClsModel.Instance.CreateFile(m_project, m_fileName, content);
	}

	/// <summary>
	/// Gets whether or not proxied file represents a directory.
	/// </summary>
	/// <value><b>True</b> if the proxied file is a directory, otherwise - <b>false</b>.</value>
	public bool IsDirectory
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// Deletes file.
	/// </summary>
	public void Delete()
	{
		SciFile file = Find();
		if(file != null)
			file.Delete();
	}

	/// <summary>
	/// Prepares file for undo operations.
	/// </summary>
	public void PrepareForUndo()
	{
		//nothing to do here for VS
	}

	private SciFile Find()
	{
		return m_project.FindFile(m_fileName);
	}
}
