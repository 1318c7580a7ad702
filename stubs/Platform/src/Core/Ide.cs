// Stands in for the platform's IDE-core API (Elrevia.Together.OpenAPI3.IDECore.*,
// InternalAPI.IDEInterop, InternalAPI.UI.*): output, progress, projects, the IDE service and the
// client service that receives the IDE's events, message panes, undo.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.IDECore.Output;
using Elrevia.Together.OpenAPI3.IDECore.Progress;
using Elrevia.Together.OpenAPI3.IDECore.Project;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.OpenAPI3.IDECore.Output
{
	public partial interface IIdeOutputPane
	{
		void OutputText(string text);
		void OutputText(string text, bool activate);
		void Activate();
		void Clear();
	}

	public partial interface IIdeOutput
	{
		IIdeOutputPane DefaultPane { get; }
		IIdeOutputPane this[string name] { get; }
		IIdeOutputPane Add(string name);
		bool Visible { get; set; }
	}
}

namespace Elrevia.Together.OpenAPI3.IDECore.Progress
{
	public partial interface IIdeProgress
	{
		bool CancelRequested { get; set; }
		int Count { get; set; }
		string Label { get; set; }
		void SetProgress(int count, string label);
		void Stop();
		bool Started { get; set; }
	}

	public partial interface IIdeProgressIndicator
	{
		IIdeProgress Start(bool cancelable, int total, string messageFormat, int delay, bool animated);
		IIdeProgress Start(bool cancelable, int total, string messageFormat, int delay);
		IIdeProgress Start(bool cancelable, int total, string messageFormat);
	}
}

namespace Elrevia.Together.OpenAPI3.IDECore.Project
{
	public partial interface IIdeProjectFolder
	{
		string Name { get; }
		string FullName { get; }
		int SubFolderCount { get; }
		IIdeProjectFolder this[int index] { get; }
		bool Contains(string fileName);
	}

	public partial interface IIdeProject
	{
		object NativeProject { get; }
		string FileName { get; }
		string Name { get; }
		string Path { get; }
		int FileCount { get; }
		string GetFileName(int index);
		bool Contains(string fileName);
		IIdeProjectFolder FindProjectFolder(string folderFileName);
		int FolderCount { get; }
		IIdeProjectFolder GetFolder(int index);
		string Language { get; }
		string RootNamespace { get; }
		void IncludeFile(string file);
		void ExcludeFile(string file);
		void ExcludeAndDeleteFile(string file);
		void RenameFile(string oldPath, string newName);
		void IncludeFolder(string folder);
		bool ExcludeFolder(string folder);
	}

	/// <summary>A set of IDE projects, looked up by name or project file.</summary>
	public partial class IdeProjectGroup
	{
		private readonly ArrayList m_projects = new ArrayList();

		public int ProjectCount { get { return m_projects.Count; } }
		public IIdeProject this[int index] { get { return (IIdeProject)m_projects[index]; } }

		public IIdeProject GetProject(string nameOrFile)
		{
			foreach (IIdeProject p in m_projects)
				if (p.Name == nameOrFile || p.FileName == nameOrFile)
					return p;
			return null;
		}

		internal void Add(IIdeProject project) { if (GetProject(project.FileName) == null) m_projects.Add(project); }
		internal void Remove(IIdeProject project) { m_projects.Remove(project); }
		internal void Clear() { m_projects.Clear(); }
	}

	/// <summary>The IDE's projects, and those of them that have model support.</summary>
	public partial class IdeProjectManager
	{
		public readonly IdeProjectGroup IdeGroup = new IdeProjectGroup();
		public readonly IdeProjectGroup SupportedGroup = new IdeProjectGroup();

		/// <summary>The model project of a supported IDE project.</summary>
		public Entity GetModelProject(IIdeProject project)
		{
			foreach (Entity p in ModelAccess.getInstance().Projects)
				if (p.getPropertyValue("$path") == project.Path && p.getPropertyValue("$name") == project.Name)
					return p;
			return null;
		}
	}

	/// <summary>Receives the IDE's events.</summary>
	public partial interface IIdeClientService
	{
		void ReferenceAdded(object reference, string projectName, string name, string path);
		void ReferenceChanged(object reference, string projectName, string name, string path);
		void ReferenceRemoved(object reference, string projectName, string name, string path);
		void BeforeDocumentClosing(object document, string fileName);
		void DocumentOpened(object document, string fileName);
		void BeforeDocumentOpening(string fileName, bool useEditor);
		void DocumentSaved(object document, string fileName);
		void AfterSolutionClosing();
		void BeforeSolutionClosing();
		void SolutionOpened(IIdeProject[] projects);
		void ProjectsAdded(IIdeProject[] projects);
		void ProjectRemoved(string projectFileName);
		void ProjectRenamed(string projectFileName, string name);
		void ProjectItemAdded(object item, string projectName, string name, string path);
		void ProjectItemRemoved(object item, string projectName, string name, string path);
		void ProjectItemRenamed(object item, string projectName, string name, string path, string oldName);
		void TextEditorLineChanged(object startPoint, object endPoint, int hint);
		void WindowFocusLost(string filePath);
		void WindowFocusGot(string filePath);
		void UpdateProjectSupportState(StringCollection supportedProjects);
	}
}

namespace Elrevia.Together.OpenAPI3.IDECore
{
	public partial class IdeCoreAccess
	{
		public static IIdeOutput IdeOutput { get; set; }
		public static IIdeProgressIndicator IdeProgressIndicator { get; set; }
		public static readonly IdeProjectManager ProjectManager = new IdeProjectManager();
	}
}

namespace Elrevia.Together.InternalAPI.IDEInterop
{
	using Elrevia.Together.OpenAPI3.IDECore;
	using Elrevia.Together.OpenAPI3.Notify;

	public enum RootMenu { File, Edit, View, Project, Build, Debug, Tools, CodeWindow }
	public delegate void MenuItemClickHandler();
	public enum QueryEditResult { QER_EditOK, QER_NoEdit }
	[Flags] public enum QueryEditFlags { QEF_None = 0 }
	[Flags] public enum QueryEditResultFlags { QER_None = 0, QER_INMEMORY = 1 }
	public enum QuerySaveResult { QSR_SaveOK, QSR_NoSave }
	public enum SaveChanges { SAVE, DISCARD, PROMPT }

	/// <summary>What the IDE does for the platform.</summary>
	public partial interface IIdeService
	{
		int ToolBox_GetSelectedItemCode();
		void ToolBox_ResetToPointer();
		void ToolBox_Refresh();
		void ToolBox_ActionCompleted();
		int Menu_AddItem(RootMenu Where, String Text, int Position, bool BeginGroup, MenuItemClickHandler ClickHandler);
		int Menu_AddGroup(RootMenu Where, String Text, int Position, bool BeginGroup);
		int Menu_AddItem(int MenuGroupId, String Text, int Position, bool BeginGroup, MenuItemClickHandler ClickHandler);
		void Menu_EnableItem(int MenuItemId, bool Enable);
		void Menu_RemoveItem(int MenuItemId);
		QueryEditResult QEQS_QueryEditFile(String FileName, QueryEditFlags Flags, bool NoSaveAs, out QueryEditResultFlags ResultFlags);
		QuerySaveResult QEQS_QuerySaveFile(String FileName, bool NoSaveAs);
		void RefreshPropertyBrowser();
		bool CheckOutFile(String FullFileName);
		void ActivateLastActiveWindow();
		void RemoveProjectItem(string file);
		string GetActiveDocumentProjectName();
		string GetSolutionPath();
		string GetSolutionFolder();
		string GetSolutionName();
		bool CheckOutProjectFor(Element Element);
		bool FileMonitoringEnable { set; }
		void ShowModelExplorer(bool Activate);
		void ShowHelpTopicFromKeyword(String Keyword);
		void ShowErrorMessageBox(String Caption, String Text);
		DialogResult CloseDiagram(String FileName, SaveChanges SaveFlag);
		void DisableWindowsModal(bool fEnable);
		void AssignParent(Control DialogControl);
		void OpenURLInInternalBrowser(String URL);
		void SelectElement(object Element, int StartOffset, int EndOffset);
		void SelectElement(object Element, int StartOffset);
		bool IsTextEditorActive();
		void GetTextEditorContext(out string FileQualifiedName, out int StartOffset, out int EndOffset);
		void OpenDiagram(String fileName);
	}

	public partial class IdeService
	{
		public static IIdeService Instance
		{
			get { return Elrevia.Together.OpenAPI3.ServiceProvider.ServiceProvider.Instance.GetService(typeof(IIdeService)) as IIdeService; }
		}
	}

	/// <summary>
	/// The platform's receiver of the IDE's events: keeps the IDE's projects, opens the model of the
	/// projects with model support and closes it with them. Project changes and the supported group's
	/// closing go out under SUPPORT, the connection's end under EVCAT_SUPPORT.
	/// </summary>
	public partial class IdeClientService : IIdeClientService
	{
		public static readonly IdeClientService Instance = new IdeClientService();
		private static readonly string[] s_languages = { "csharp", "vbnet" };

		public void SolutionOpened(Elrevia.Together.OpenAPI3.IDECore.Project.IIdeProject[] projects)
		{
			ProjectsAdded(projects);
		}

		public void ProjectsAdded(Elrevia.Together.OpenAPI3.IDECore.Project.IIdeProject[] projects)
		{
			foreach (Elrevia.Together.OpenAPI3.IDECore.Project.IIdeProject p in projects)
			{
				IdeCoreAccess.ProjectManager.IdeGroup.Add(p);
				if (Array.IndexOf(s_languages, p.Language) >= 0)
					SetSupport(p, true);
			}
			NotificationDispatcher.Instance.SendNotification(new NotificationEventArgs(EVENT_CATEGORY.SUPPORT, SUPPORT_EVENTS.PROJECTS_CHANGED, null));
		}

		public void ProjectRemoved(string projectFileName)
		{
			Elrevia.Together.OpenAPI3.IDECore.Project.IIdeProject p = IdeCoreAccess.ProjectManager.IdeGroup.GetProject(projectFileName);
			if (p == null)
				return;
			SetSupport(p, false);
			IdeCoreAccess.ProjectManager.IdeGroup.Remove(p);
			NotificationDispatcher.Instance.SendNotification(new NotificationEventArgs(EVENT_CATEGORY.SOLUTION_EVENTS, SOLUTION_EVENTS.SOLUTION_EVENTS_PROJECT_CLOSE, p));
		}

		public void BeforeSolutionClosing()
		{
			NotificationDispatcher.Instance.SendNotification(new NotificationEventArgs(EVENT_CATEGORY.SUPPORT, SUPPORT_EVENTS.SUPPORTED_GROUP_CLOSING, null));
		}

		public void AfterSolutionClosing()
		{
			Elrevia.Together.OpenAPI3.IDECore.Project.IdeProjectGroup group = IdeCoreAccess.ProjectManager.IdeGroup;
			while (group.ProjectCount > 0)
				ProjectRemoved(group[0].FileName);
			NotificationDispatcher.Instance.SendNotification(new NotificationEventArgs(EVENT_CATEGORY.EVCAT_SUPPORT, SUPPORT_EVENTS.CONNECTION_TERMINATED, null));
		}

		/// <summary>The names of the projects that keep model support; every other project loses it.</summary>
		public void UpdateProjectSupportState(StringCollection supportedProjects)
		{
			Elrevia.Together.OpenAPI3.IDECore.Project.IdeProjectGroup group = IdeCoreAccess.ProjectManager.IdeGroup;
			for (int i = 0; i < group.ProjectCount; i++)
				SetSupport(group[i], supportedProjects.Contains(group[i].Name));
			NotificationDispatcher.Instance.SendNotification(new NotificationEventArgs(EVENT_CATEGORY.SUPPORT, SUPPORT_EVENTS.PROJECTS_CHANGED, null));
		}

		private static void SetSupport(Elrevia.Together.OpenAPI3.IDECore.Project.IIdeProject p, bool supported)
		{
			Elrevia.Together.OpenAPI3.IDECore.Project.IdeProjectManager manager = IdeCoreAccess.ProjectManager;
			Entity model = manager.GetModelProject(p);
			if (supported && model == null)
			{
				manager.SupportedGroup.Add(p);
				ModelAccess.getInstance().OpenProject(p.Path, p.Language).m_properties["$name"] = p.Name;
			}
			else if (!supported && model != null)
			{
				manager.SupportedGroup.Remove(p);
				if (ModelAccess.getInstance().IsChanged)
					ModelAccess.getInstance().SaveProject(model);
				ModelAccess.getInstance().CloseProject(model);
			}
		}

		public void ProjectRenamed(string projectFileName, string name) { }
		public void ReferenceAdded(object reference, string projectName, string name, string path) { }
		public void ReferenceChanged(object reference, string projectName, string name, string path) { }
		public void ReferenceRemoved(object reference, string projectName, string name, string path) { }
		public void BeforeDocumentClosing(object document, string fileName) { }
		public void DocumentOpened(object document, string fileName) { }
		public void BeforeDocumentOpening(string fileName, bool useEditor) { }
		public void DocumentSaved(object document, string fileName) { }
		public void ProjectItemAdded(object item, string projectName, string name, string path) { }
		public void ProjectItemRemoved(object item, string projectName, string name, string path) { }
		public void ProjectItemRenamed(object item, string projectName, string name, string path, string oldName) { }
		public void TextEditorLineChanged(object startPoint, object endPoint, int hint) { }
		public void WindowFocusLost(string filePath) { }
		public void WindowFocusGot(string filePath) { }
	}
}

namespace Elrevia.Together.OpenAPI3.IDECore.MessagePane
{
	public partial interface IMessagePaneType
	{
		string Name { get; }
		Guid Guid { get; }
	}

	public partial interface IMessagePane
	{
		string Title { get; }
		string ToolTip { get; }
		Control Content { get; }
		ToolBar ToolBar { get; }
		void OnClose();
	}

	public partial interface IMessagePaneManager
	{
		void CreateEmptyPane(Guid PaneTypeId);
		void AddPane(IMessagePane Pane, IMessagePaneType PaneType);
		void ActivatePane(IMessagePane Pane, IMessagePaneType PaneType);
		int GetSize(IMessagePaneType PaneType);
		void RemovePane(IMessagePane Pane, IMessagePaneType PaneType);
		IMessagePane GetPane(IMessagePaneType PaneType, int PaneIndex);
		void Refresh(IMessagePaneType PaneType);
	}

	public abstract partial class MessagePaneManager
	{
		public static IMessagePaneManager Instance { get; private set; }
		protected static void SetInstance(IMessagePaneManager manager) { Instance = manager; }
	}

	/// <summary>The tabs of one message pane type: one tab per pane, its content beside its toolbar.</summary>
	public partial class MessagePaneTemplate : UserControl
	{
		private readonly TabControl m_tabs = new TabControl();
		private readonly ArrayList m_panes = new ArrayList();

		public MessagePaneTemplate(Guid paneTypeId)
		{
			PaneTypeId = paneTypeId;
			m_tabs.Dock = DockStyle.Fill;
			Controls.Add(m_tabs);
		}

		public Guid PaneTypeId { get; private set; }
		public event EventHandler Close;
		public int PaneCount { get { return m_panes.Count; } }
		public IMessagePane GetPane(int index) { return (IMessagePane)m_panes[index]; }

		public void AddPane(IMessagePane pane)
		{
			TabPage page = new TabPage(pane.Title);
			page.ToolTipText = pane.ToolTip;
			if (pane.Content != null)
			{
				pane.Content.Dock = DockStyle.Fill;
				page.Controls.Add(pane.Content);
			}
			if (pane.ToolBar != null)
			{
				pane.ToolBar.Dock = DockStyle.Left;
				page.Controls.Add(pane.ToolBar);
			}
			m_panes.Add(pane);
			m_tabs.TabPages.Add(page);
			m_tabs.SelectedTab = page;
		}

		public void ActivatePane(IMessagePane pane)
		{
			int i = m_panes.IndexOf(pane);
			if (i >= 0)
				m_tabs.SelectedIndex = i;
		}

		public void RemovePane(IMessagePane pane)
		{
			int i = m_panes.IndexOf(pane);
			if (i < 0)
				return;
			m_panes.RemoveAt(i);
			// the pane's controls go first, so the focus leaves the page before the page goes
			m_tabs.TabPages[i].Controls.Clear();
			m_tabs.TabPages.RemoveAt(i);
			pane.OnClose();
			if (m_panes.Count == 0 && Close != null)
				Close(this, EventArgs.Empty);
		}

		public void RemoveAllPanes()
		{
			while (m_panes.Count > 0)
				RemovePane((IMessagePane)m_panes[0]);
		}

		public void RefreshPanes()
		{
			foreach (IMessagePane pane in m_panes)
				if (pane.Content != null)
					pane.Content.Refresh();
		}
	}
}

namespace Elrevia.Together.InternalAPI.UI.Progress
{
	/// <summary>A cancelable progress window: a bar, a label and a Cancel button that closes it.</summary>
	public partial class ProgressDialog : Form
	{
		private readonly ProgressBar m_bar = new ProgressBar();
		private readonly Label m_label = new Label();

		public ProgressDialog(int total)
		{
			m_bar.Maximum = total;
			m_bar.Dock = DockStyle.Top;
			m_label.Dock = DockStyle.Top;
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.Dock = DockStyle.Bottom;
			cancel.Click += delegate { Close(); };
			Controls.Add(cancel);
			Controls.Add(m_bar);
			Controls.Add(m_label);
			Height = 120;
		}

		public void Progress(int count, string label)
		{
			m_bar.Value = Math.Min(Math.Max(count, m_bar.Minimum), m_bar.Maximum);
			m_label.Text = label;
		}
	}
}
