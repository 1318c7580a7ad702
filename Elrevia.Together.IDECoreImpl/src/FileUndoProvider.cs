using System.Collections;

using Elrevia.SCI;
using Elrevia.SCI.VS;
using Elrevia.SCI.Ext;

using Elrevia.Together.OpenAPI3.ServiceProvider;

using Elrevia.Together.InternalAPI.Undo;
using Elrevia.Together.OpenAPI3.Notify;

/// <summary>
/// IDE specific IUndoProvider implementation.
/// </summary>
internal class FileUndoProvider: IUndoProvider, INotificationListener
{
	/// <summary>
	/// Wrapper for IDE specific file change events.
	/// </summary>
	private SciFileListener m_fileChangeListener;

	/// <summary>
	/// Wrapper for the IFileChanges implementation.
	/// </summary>
	private FileChangeSet m_currentFileChanges = null;

	/// <summary>
	/// Indicates whether IFileChanges is currently being populated with some file changes
	/// or it is available only for querying the file changes.
	/// </summary>
	private bool m_storingChanges = false;

	/// <summary>
	/// Indicates whether the file change listener has registered to the IDE.
	/// </summary>
	private bool m_undoProviderSetup = false;

	/// <summary>
	/// Contains the original content of files that are part of the same atomic
	/// unit library.
	/// We need to be able to create an artificial copy of the original sourcefile
	/// representation in non-destructive undo.
	/// </summary>
	private Hashtable m_originalFileContent = new Hashtable();

	public FileUndoProvider()
	{
		// Registration happens in the constructor, so creating the object is enough to make it
		// active; nothing else has to hold a reference to it.
		IUndoService undoService = ServiceProvider.Instance.GetService(typeof(IUndoService)) as IUndoService;
		undoService.AddUndoProvider(this);

		m_fileChangeListener = new SciFileListener(OnSciFileChanged);

		NotificationDispatcher.Instance.SubscribeToCategory(EVENT_CATEGORY.EVCAT_SUPPORT, this);
	}

	/// <summary>
	/// Initializes the file change listener. The changes reported by the listener are resnt to the IFileChanges.
	/// </summary>
	/// <returns>The wrapper implementation</returns>
	public IFileChanges StartSavingChanges()
	{
		// The change set is made once and reused; later starts keep appending to it until
		// ClearChanges is called.
		if(m_currentFileChanges == null)
		{
			m_currentFileChanges = new FileChangeSet(this);
		}

		if(!m_undoProviderSetup)
		{
			// The file listener is attached once and only when the model exists; if it is missing
			// now, a later start tries again.
			if(ClsModel.Instance != null)
			{
				ClsModel.Instance.fileChangeListener += m_fileChangeListener;
				m_undoProviderSetup = true;
			}
		}

		m_storingChanges = true;
		return m_currentFileChanges;
	}

	/// <summary>
	/// Finishes the IFileChanges. Still returns the result of the last operation performed.
	/// </summary>
	/// <param name="changes"></param>
	public void FinishSavingChanges(IFileChanges changes)
	{
		m_storingChanges = false;
	}

	/// <summary>
	/// Finds and returns the original content of files currently dirty.
	/// </summary>
	/// <param name="filePath"></param>
	/// <returns></returns>
	public string GetOriginalContentForFile(string filePath)
	{
		// Null if no original content was captured for the path. Entries are removed when the changes
		// are cleared, so the first content captured since the last clear is kept.
		return (string)m_originalFileContent[filePath];
	}

	/// <summary>
	/// Clears the recorded file changes.
	/// </summary>
	public void ClearChanges()
	{
		if(m_currentFileChanges != null)
		{
			m_currentFileChanges.Clear();
		}
		m_originalFileContent.Clear();
	}

	public void Notify(NotificationEventArgs Args)
	{
		EVENT_CATEGORY category = Args.Category;
		switch(category)
		{
			case EVENT_CATEGORY.EVCAT_SUPPORT:
			{
				SUPPORT_EVENTS support = (SUPPORT_EVENTS)Args.Message;
				switch(support)
				{					
					// When the connection ends the listener is detached and the flag cleared, so
					// the next StartSavingChanges attaches it again.
					case SUPPORT_EVENTS.CONNECTION_TERMINATED:
						if(ClsModel.Instance != null)
						{
							ClsModel.Instance.fileChangeListener -= m_fileChangeListener;
						}

						m_undoProviderSetup = false;
						ClearChanges();
						break;
				}
				break;
			}
		}
	}

	public string Id
	{
		get
		{
			return this.ToString();
		}
	}

	private void OnSciFileChanged(SciFile sciFile, SciFileChangeKind change)
	{
		switch(change)
		{
			// Added, removed and changed events are recorded even when no saving is in progress;
			// only the rename events are filtered by m_storingChanges.
			case SciFileChangeKind.Added:
				// This throws if an event arrives before StartSavingChanges has created the change
				// set.
				m_currentFileChanges.RecordFileCreated(sciFile);
				break;
			case SciFileChangeKind.Removed: m_currentFileChanges.RecordFileDeleted(sciFile); break;
			case SciFileChangeKind.ContentChanged: m_currentFileChanges.RecordFileModified(sciFile); break;

			case SciFileChangeKind.RenamedFile:
				if (m_storingChanges)
				{
					//we are only interested in these when we are saving
					m_currentFileChanges.RecordFileCreated(sciFile);
				}
				break;
			// A rename is recorded as deleting the old name (RenamingFile) and then creating the
			// new name (RenamedFile).
			case SciFileChangeKind.RenamingFile:
				if (m_storingChanges)
				{
					m_currentFileChanges.RecordFileDeleted(sciFile);
				}
				break;
			case SciFileChangeKind.NameChanged:
				if (m_storingChanges)
				{
					m_currentFileChanges.RecordFileModified(sciFile);
				}
				break;
		}
	}

	/// <summary>
	/// Keeps the files created, deleted and modified since the last clear.
	/// </summary>
	private class FileChangeSet : IFileChanges
	{
		private FileUndoProvider m_undoProvider;
		private Hashtable m_deletedFiles = new Hashtable();
		private Hashtable m_newFiles = new Hashtable();
		private Hashtable m_modifiedFiles = new Hashtable();
		private Hashtable m_fileProjects = new Hashtable();

		public FileChangeSet(FileUndoProvider undoProvider)
		{
			m_undoProvider = undoProvider;
		}

		public IFileProxy[] GetDeletedFiles()
		{
			IFileProxy[] proxies = new IFileProxy[m_deletedFiles.Count];
			int index = 0;
			foreach(DictionaryEntry entry in m_deletedFiles)
			{
				string fileName = entry.Key as string;
				// Deleted files are kept by name plus project, since the SciFile itself no longer
				// exists for proxy creation.
				SciProject project = m_fileProjects[fileName] as SciProject;
				proxies[index++] = new SciFileProxy(fileName, project);
			}
			return proxies;
		}

		public IFileProxy[] GetNewFiles()
		{
			return CreateProxies(m_newFiles);
		}

		public IFileProxy[] GetModifiedFiles()
		{
			return CreateProxies(m_modifiedFiles);
		}

		/// <summary>
		/// The project map is not cleared here, so old project entries for file names stay behind.
		/// </summary>
		public void Clear()
		{
			m_deletedFiles.Clear();
			m_newFiles.Clear();
			m_modifiedFiles.Clear();
		}

		/// <summary>
		/// Records that a file has been created.
		/// </summary>
		public void RecordFileCreated(SciFile sciFile)
		{
			string fileName = sciFile.QualifiedName;
			// Deleting and then creating the same file counts as a modification of the original. A
			// file that was modified and is then recreated stays modified.
			if(m_deletedFiles.ContainsKey(fileName))
			{
				m_deletedFiles.Remove(fileName);
				m_modifiedFiles[fileName] = sciFile;
			}
			else if(m_modifiedFiles.ContainsKey(fileName))
			{
				m_modifiedFiles[fileName] = sciFile;
			}
			else
			{
				m_newFiles[fileName] = sciFile;
			}
			m_fileProjects[fileName] = sciFile.Project;
		}

		/// <summary>
		/// Records that a file has been deleted and keeps its original content.
		/// </summary>
		public void RecordFileDeleted(SciFile sciFile)
		{
			string fileName = sciFile.QualifiedName;
			// A file created and then deleted within the same set leaves no trace in any list.
			if(m_newFiles.ContainsKey(fileName))
			{
				m_newFiles.Remove(fileName);
			}
			else if(m_modifiedFiles.ContainsKey(fileName))
			{
				m_modifiedFiles.Remove(fileName);
				m_deletedFiles[fileName] = sciFile;
			}
			else
			{
				m_deletedFiles[fileName] = sciFile;
			}
			m_fileProjects[fileName] = sciFile.Project;
			// Only the first captured content is kept, so undo restores the state from before the
			// earliest change.
			if(!m_undoProvider.m_originalFileContent.ContainsKey(fileName))
			{
				m_undoProvider.m_originalFileContent[fileName] = sciFile.GetText();
			}
		}

		/// <summary>
		/// Records that a file has been modified and keeps its original content.
		/// </summary>
		public void RecordFileModified(SciFile sciFile)
		{
			string fileName = sciFile.QualifiedName;
			// A file that is already new, deleted or modified is left as it is, so a later edit
			// never changes its category.
			if(!m_newFiles.ContainsKey(fileName) && !m_deletedFiles.ContainsKey(fileName) && !m_modifiedFiles.ContainsKey(fileName))
			{
				m_modifiedFiles[fileName] = sciFile;
				m_fileProjects[fileName] = sciFile.Project;
				if(!m_undoProvider.m_originalFileContent.ContainsKey(fileName))
				{
					m_undoProvider.m_originalFileContent[fileName] = sciFile.GetText();
				}
			}
		}

		private IFileProxy[] CreateProxies(Hashtable files)
		{
			IFileProxy[] proxies = new IFileProxy[files.Count];
			int index = 0;
			foreach(SciFile sciFile in files.Values)
			{
				proxies[index++] = new SciFileProxy(sciFile);
			}
			return proxies;
		}
	}
}
