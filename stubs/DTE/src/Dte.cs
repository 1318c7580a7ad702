// Stands in for the Visual Studio automation object (EnvDTE.DTE) with one solution made of project
// folders: projects, their files and folders, documents with a caret, the Output window (to the
// console), the status bar (progress to the console), the undo context, and the events the IDE raises.
using System;
using System.Collections;
using System.IO;
using EnvDTE;

namespace Elrevia.Stubs.DTE
{
	public partial class Dte
	{
		public const string OutputWindowKind = "{34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3}";
		public const string CSharpLanguage = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
		public const string VBLanguage = "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";
		public const string FolderKind = "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}";
		public const string FileKind = "{6BB5F8EE-4483-11D3-8BCF-00C04F8EC28C}";

		public readonly DteSolution SolutionObject;
		public readonly DteWindow OutputWindowObject;
		public readonly DteEvents EventsObject = new DteEvents();
		private readonly ArrayList m_windows = new ArrayList();
		private DteUndoContext m_undo = new DteUndoContext();
		private DteStatusBar m_statusBar;
		private readonly TextWriter m_console;
		/// <summary>Where the Output window and the status bar write: the console unless a writer was given.</summary>
		internal TextWriter Console { get { return m_console ?? System.Console.Out; } }
		internal DteDocument m_activeDocument;
		internal DteWindow m_activeWindow;

		public Dte(TextWriter console)
		{
			m_console = console;
			SolutionObject = new DteSolution(this);
			Elrevia.SCI.VS.ClsModel.Instance.Solution = Solution;
			m_statusBar = new DteStatusBar(this);
			OutputWindowObject = new DteWindow(this, OutputWindowKind, "Output", new DteOutputWindow(this), null);
			m_windows.Add(OutputWindowObject);
		}

		public _DTE View { get { return AutomationProxy.As<_DTE>(this); } }

		public Solution Solution { get { return AutomationProxy.As<Solution>(SolutionObject); } }
		public Document ActiveDocument { get { return AutomationProxy.As<Document>(m_activeDocument); } }
		public Window ActiveWindow { get { return AutomationProxy.As<Window>(m_activeWindow); } }
		public Windows Windows { get { return AutomationProxy.As<Windows>(this); } }
		public StatusBar StatusBar { get { return AutomationProxy.As<StatusBar>(m_statusBar); } }
		public UndoContext UndoContext { get { return AutomationProxy.As<UndoContext>(m_undo); } }
		public ItemOperations ItemOperations { get { return AutomationProxy.As<ItemOperations>(this); } }
		public Events Events { get { return AutomationProxy.As<Events>(EventsObject); } }

		/// <summary>Windows.Item: a window by kind or caption.</summary>
		public Window Item(object index)
		{
			foreach (DteWindow w in m_windows)
				if (Equals(w.ObjectKind, index) || Equals(w.Caption, index))
					return AutomationProxy.As<Window>(w);
			throw new ArgumentException("No window " + index);
		}

		public int Count { get { return m_windows.Count; } }

		/// <summary>ItemOperations.OpenFile: opens a document window on a file.</summary>
		public Window OpenFile(string fileName, string viewKind)
		{
			DteProjectItem item = SolutionObject.FindItem(fileName);
			return AutomationProxy.As<Window>(OpenDocument(fileName, item));
		}

		/// <summary>Opens a document with the caret at a zero-based offset, as a user clicking into it.</summary>
		public DteWindow OpenDocumentAt(string fileName, int offset)
		{
			if (!File.Exists(fileName))
				return null;
			DteWindow window = OpenDocument(fileName, SolutionObject.FindItem(fileName));
			window.DocumentObject.SelectionObject.MoveToAbsoluteOffset(offset + 1, false);
			return window;
		}

		internal DteWindow OpenDocument(string fileName, DteProjectItem item)
		{
			foreach (DteWindow w in m_windows)
				if (w.DocumentObject != null && w.DocumentObject.FullName == fileName)
					return Activate(w);
			DteDocument doc = new DteDocument(this, fileName, item);
			DteWindow window = new DteWindow(this, "Document", Path.GetFileName(fileName), null, doc);
			doc.WindowObject = window;
			m_windows.Add(window);
			EventsObject.Source.RaiseDocumentOpened(AutomationProxy.As<Document>(doc));
			return Activate(window);
		}

		internal DteWindow Activate(DteWindow window)
		{
			DteWindow previous = m_activeWindow;
			m_activeWindow = window;
			if (window.DocumentObject != null)
				m_activeDocument = window.DocumentObject;
			if (previous != window)
				EventsObject.Source.RaiseWindowActivated(AutomationProxy.As<Window>(window), AutomationProxy.As<Window>(previous));
			return window;
		}

		internal void CloseWindow(DteWindow window)
		{
			if (window.DocumentObject != null)
			{
				EventsObject.Source.RaiseDocumentClosing(AutomationProxy.As<Document>(window.DocumentObject));
				m_windows.Remove(window);
				if (m_activeDocument == window.DocumentObject)
					m_activeDocument = null;
				if (m_activeWindow == window)
					m_activeWindow = null;
			}
			else
				window.Visible = false;
		}
	}

	public class DteSolution
	{
		private readonly Dte m_dte;
		internal readonly ArrayList m_projects = new ArrayList();

		internal DteSolution(Dte dte) { m_dte = dte; }

		public string FullName { get; private set; }
		public Projects Projects { get { return AutomationProxy.As<Projects>(this); } }
		public int Count { get { return m_projects.Count; } }

		public Project Item(object index)
		{
			return AutomationProxy.As<Project>(index is int ? m_projects[(int)index - 1] : FindProject((string)index));
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList views = new ArrayList();
			foreach (DteProject p in m_projects)
				views.Add(AutomationProxy.As<Project>(p));
			return views.GetEnumerator();
		}

		private DteProject FindProject(string name)
		{
			foreach (DteProject p in m_projects)
				if (p.Name == name || p.FullName == name)
					return p;
			return null;
		}

		public ProjectItem FindProjectItem(string fileName) { return AutomationProxy.As<ProjectItem>(FindItem(fileName)); }

		internal DteProjectItem FindItem(string fileName)
		{
			foreach (DteProject p in m_projects)
			{
				DteProjectItem item = p.Items.Find(Path.GetFullPath(fileName));
				if (item != null)
					return item;
			}
			return null;
		}

		/// <summary>Opens a solution of one project per folder, as the IDE does when a solution is opened.</summary>
		public void Open(string[] folders)
		{
			foreach (string folder in folders)
				m_projects.Add(new DteProject(m_dte, Path.GetFullPath(folder)));
			// FullName stays empty here, while Visual Studio gives the path of the open solution
			// file; Open also takes project folders rather than a solution file.
			FullName = "";
			m_dte.EventsObject.Source.RaiseSolutionOpened();
		}

		/// <summary>Closes the solution, as the IDE does on exit.</summary>
		public void Close(bool saveFirst)
		{
			// saveFirst is ignored here; in Visual Studio a true value saves the solution before
			// it closes.
			m_dte.EventsObject.Source.RaiseBeforeClosing();
			m_projects.Clear();
			m_dte.EventsObject.Source.RaiseAfterClosing();
		}
	}

	public class DteProject
	{
		private readonly Dte m_dte;
		internal readonly DteProjectItems Items;

		/// <summary>
		/// A folder with a .vbproj file is a VB.NET project; any other folder a C# one, whose project
		/// file is the folder's .csproj (by the folder's name where it has none); no folder is refused.
		/// </summary>
		internal DteProject(Dte dte, string folder)
		{
			if (!Directory.Exists(folder))
				throw new ArgumentException("No such project folder: " + folder);
			m_dte = dte;
			Folder = folder;
			Name = Path.GetFileName(folder.TrimEnd(Path.DirectorySeparatorChar));
			string[] vbProjects = Directory.GetFiles(folder, "*.vbproj");
			string[] csProjects = Directory.GetFiles(folder, "*.csproj");
			Array.Sort(vbProjects, StringComparer.Ordinal);
			Array.Sort(csProjects, StringComparer.Ordinal);
			FullName = vbProjects.Length > 0 ? vbProjects[0] : csProjects.Length > 0 ? csProjects[0] : Path.Combine(Folder, Name + ".csproj");
			Items = new DteProjectItems(dte, this, null, folder);
		}

		private bool IsVB { get { return Path.GetExtension(FullName) == ".vbproj"; } }
		public string Folder { get; private set; }
		public string Name { get; set; }
		public string FullName { get; private set; }
		public string FileName { get { return FullName; } }
		public string Kind { get { return IsVB ? "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}" : "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}"; } }
		public ProjectItems ProjectItems { get { return AutomationProxy.As<ProjectItems>(Items); } }
		public CodeModel CodeModel { get { return AutomationProxy.As<CodeModel>(this); } }
		public string Language { get { return IsVB ? Dte.VBLanguage : Dte.CSharpLanguage; } }
		/// <summary>
		/// This is always null here, while Visual Studio gives the language project object
		/// (VSLangProj.VSProject) for C# and VB.NET projects.
		/// </summary>
		public object Object { get { return null; } }

		public Properties Properties
		{
			// Only RootNamespace is given here, set to the folder's name and built anew on each
			// read; a Visual Studio project has many properties and reads RootNamespace from its
			// project file.
			get { return AutomationProxy.As<Properties>(new DteProperties(new DteProperty("RootNamespace", Name))); }
		}
	}

	public class DteProperties
	{
		private readonly ArrayList m_properties = new ArrayList();
		public DteProperties(params DteProperty[] properties) { foreach (DteProperty p in properties) m_properties.Add(AutomationProxy.As<Property>(p)); }
		public IEnumerator GetEnumerator() { return m_properties.GetEnumerator(); }
		public int Count { get { return m_properties.Count; } }
	}

	public class DteProperty
	{
		public DteProperty(string name, object value) { Name = name; Value = value; }
		public string Name { get; private set; }
		public object Value { get; set; }
	}

	/// <summary>The files and folders of a project folder (build output folders left out).</summary>
	public class DteProjectItems
	{
		private readonly Dte m_dte;
		private readonly DteProject m_project;
		private readonly DteProjectItem m_parent;
		internal readonly ArrayList m_items = new ArrayList();

		internal DteProjectItems(Dte dte, DteProject project, DteProjectItem parent, string folder)
		{
			m_dte = dte;
			m_project = project;
			m_parent = parent;
			// Items are read from the folder on disk, skipping bin, obj and folders whose names
			// start with a dot; Visual Studio instead lists the items that the project file names.
			string[] dirs = Directory.GetDirectories(folder);
			Array.Sort(dirs, StringComparer.Ordinal);
			foreach (string d in dirs)
				if (Array.IndexOf(new string[] { "bin", "obj" }, Path.GetFileName(d)) < 0 && !Path.GetFileName(d).StartsWith("."))
					m_items.Add(new DteProjectItem(dte, project, this, d, true));
			string[] files = Directory.GetFiles(folder);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string f in files)
				m_items.Add(new DteProjectItem(dte, project, this, f, false));
		}

		public int Count { get { return m_items.Count; } }
		public Project ContainingProject { get { return AutomationProxy.As<Project>(m_project); } }

		public ProjectItem Item(object index)
		{
			if (index is int)
				return AutomationProxy.As<ProjectItem>(m_items[(int)index - 1]);
			foreach (DteProjectItem i in m_items)
				if (i.Name == (string)index)
					return AutomationProxy.As<ProjectItem>(i);
			throw new ArgumentException("No item " + index);
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList views = new ArrayList();
			foreach (DteProjectItem i in m_items)
				views.Add(AutomationProxy.As<ProjectItem>(i));
			return views.GetEnumerator();
		}

		public ProjectItem AddFromFile(string fileName)
		{
			DteProjectItem item = new DteProjectItem(m_dte, m_project, this, Path.GetFullPath(fileName), false);
			m_items.Add(item);
			m_dte.EventsObject.Source.RaiseItemAdded(AutomationProxy.As<ProjectItem>(item));
			return AutomationProxy.As<ProjectItem>(item);
		}

		internal DteProjectItem Find(string path)
		{
			foreach (DteProjectItem i in m_items)
			{
				if (i.Path == path)
					return i;
				if (i.Children != null)
				{
					DteProjectItem found = i.Children.Find(path);
					if (found != null)
						return found;
				}
			}
			return null;
		}
	}

	public class DteProjectItem
	{
		private readonly Dte m_dte;
		private readonly DteProject m_project;
		private readonly DteProjectItems m_owner;
		internal readonly DteProjectItems Children;

		internal DteProjectItem(Dte dte, DteProject project, DteProjectItems owner, string path, bool folder)
		{
			m_dte = dte;
			m_project = project;
			m_owner = owner;
			Path = path;
			if (folder)
				Children = new DteProjectItems(dte, project, this, path);
		}

		internal string Path { get; private set; }
		public string Kind { get { return Children != null ? Dte.FolderKind : Dte.FileKind; } }
		public ProjectItems ProjectItems { get { return Children == null ? null : AutomationProxy.As<ProjectItems>(Children); } }
		public Project ContainingProject { get { return AutomationProxy.As<Project>(m_project); } }
		public Project SubProject { get { return null; } }
		public short FileCount { get { return 1; } }

		/// <summary>Folders end with a separator, as the IDE gives them.</summary>
		public string get_FileNames(short index)
		{
			return Children != null ? Path + System.IO.Path.DirectorySeparatorChar : Path;
		}

		public string Name
		{
			get { return System.IO.Path.GetFileName(Path); }
			set
			{
				string old = Name;
				string path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Path), value);
				if (Children != null) Directory.Move(Path, path); else File.Move(Path, path);
				Path = path;
				m_dte.EventsObject.Source.RaiseItemRenamed(AutomationProxy.As<ProjectItem>(this), old);
			}
		}

		public void Remove()
		{
			m_owner.m_items.Remove(this);
			m_dte.EventsObject.Source.RaiseItemRemoved(AutomationProxy.As<ProjectItem>(this));
		}

		public void Delete()
		{
			if (m_owner.m_items.Contains(this))
				Remove();
			if (Children != null) Directory.Delete(Path, true); else File.Delete(Path);
		}

		public Window Open(string viewKind) { return AutomationProxy.As<Window>(m_dte.OpenDocument(Path, this)); }
	}

	public class DteDocument
	{
		private readonly Dte m_dte;
		private readonly DteProjectItem m_item;
		internal DteWindow WindowObject;
		internal readonly DteTextSelection SelectionObject;

		internal DteDocument(Dte dte, string fullName, DteProjectItem item)
		{
			m_dte = dte;
			m_item = item;
			FullName = fullName;
			SelectionObject = new DteTextSelection(this);
		}

		public string FullName { get; private set; }
		public string Name { get { return Path.GetFileName(FullName); } }
		public string Type { get { return "Text"; } }
		public object Selection { get { return AutomationProxy.As<TextSelection>(SelectionObject); } }
		public ProjectItem ProjectItem { get { return AutomationProxy.As<ProjectItem>(m_item); } }
		public Window ActiveWindow { get { return AutomationProxy.As<Window>(WindowObject); } }
		public string Text { get { return File.ReadAllText(FullName); } }

		public vsSaveStatus Save(string fileName)
		{
			// Nothing is written here and fileName is ignored: only DocumentSaved is raised and
			// success returned, while Visual Studio writes the document to disk.
			m_dte.EventsObject.Source.RaiseDocumentSaved(AutomationProxy.As<Document>(this));
			return vsSaveStatus.vsSaveSucceeded;
		}

		/// <summary>
		/// The save choice is ignored, so nothing is saved or prompted for, unlike Visual Studio.
		/// </summary>
		public void Close(vsSaveChanges save) { m_dte.CloseWindow(WindowObject); }
	}

	/// <summary>The caret and selection of a document, as one-based character offsets.</summary>
	public class DteTextSelection
	{
		private readonly DteDocument m_document;
		internal int m_anchor = 1, m_active = 1;

		internal DteTextSelection(DteDocument document) { m_document = document; }

		public TextDocument Parent { get { return AutomationProxy.As<TextDocument>(this); } }
		public VirtualPoint TopPoint { get { return Point(Math.Min(m_anchor, m_active)); } }
		public VirtualPoint BottomPoint { get { return Point(Math.Max(m_anchor, m_active)); } }
		public TextPoint StartPoint { get { return Point(1); } }
		public TextPoint EndPoint { get { return Point(m_document.Text.Length + 1); } }
		public string Text { get { return m_document.Text.Substring(TopPoint.AbsoluteCharOffset - 1, BottomPoint.AbsoluteCharOffset - TopPoint.AbsoluteCharOffset); } }

		private VirtualPoint Point(int offset) { return AutomationProxy.As<VirtualPoint>(new DtePoint(this, offset)); }

		/// <summary>Places the caret, as a user clicking at a one-based character offset.</summary>
		public void MoveToAbsoluteOffset(int offset, bool extend)
		{
			m_active = Math.Max(1, Math.Min(offset, m_document.Text.Length + 1));
			if (!extend)
				m_anchor = m_active;
		}

		public void MoveToPoint(TextPoint point, bool extend) { MoveToAbsoluteOffset(point.AbsoluteCharOffset, extend); }
		public void CharRight(bool extend, int count) { MoveToAbsoluteOffset(m_active + count, extend); }

		public void SelectLine()
		{
			string text = m_document.Text;
			int start = text.LastIndexOf('\n', Math.Max(0, m_active - 2)) + 1;
			int end = text.IndexOf('\n', m_active - 1);
			m_anchor = start + 1;
			m_active = end < 0 ? text.Length + 1 : end + 2;
		}
	}

	public class DtePoint
	{
		private readonly DteTextSelection m_selection;
		internal DtePoint(DteTextSelection selection, int offset) { m_selection = selection; AbsoluteCharOffset = offset; }
		public int AbsoluteCharOffset { get; private set; }
		public EditPoint CreateEditPoint() { return AutomationProxy.As<EditPoint>(new DtePoint(m_selection, AbsoluteCharOffset)); }
		public void MoveToAbsoluteOffset(int offset) { AbsoluteCharOffset = offset; }
		/// <summary>
		/// Nothing is scrolled or shown here; the call only answers true.
		/// </summary>
		public bool TryToShow(vsPaneShowHow how, object pointOrCount) { return true; }
	}

	public class DteWindow
	{
		private readonly Dte m_dte;
		private readonly object m_object;
		internal readonly DteDocument DocumentObject;

		internal DteWindow(Dte dte, string kind, string caption, object content, DteDocument document)
		{
			m_dte = dte;
			ObjectKind = kind;
			Caption = caption;
			m_object = content;
			DocumentObject = document;
		}

		public string ObjectKind { get; private set; }
		public string Kind { get { return DocumentObject != null ? "Document" : "Tool"; } }
		public vsWindowType Type { get { return DocumentObject != null ? vsWindowType.vsWindowTypeDocument : vsWindowType.vsWindowTypeOutput; } }
		public string Caption { get; set; }
		public bool Visible { get; set; }
		public object Object { get { return m_object is DteOutputWindow ? AutomationProxy.As<OutputWindow>(m_object) : m_object; } }
		public Document Document { get { return AutomationProxy.As<Document>(DocumentObject); } }
		public object Selection { get { return DocumentObject == null ? null : DocumentObject.Selection; } }
		public void Activate() { Visible = true; m_dte.Activate(this); }
		public void Close(vsSaveChanges save) { m_dte.CloseWindow(this); }
	}

	/// <summary>The Output window: named panes that write to the console.</summary>
	public class DteOutputWindow
	{
		private readonly Dte m_dte;
		private readonly ArrayList m_panes = new ArrayList();
		internal DteOutputWindow(Dte dte) { m_dte = dte; }

		public OutputWindowPanes OutputWindowPanes { get { return AutomationProxy.As<OutputWindowPanes>(this); } }
		public int Count { get { return m_panes.Count; } }

		public OutputWindowPane Item(object index)
		{
			foreach (DteOutputWindowPane p in m_panes)
				if (Equals(p.Name, index))
					return AutomationProxy.As<OutputWindowPane>(p);
			throw new ArgumentException("No pane " + index);
		}

		public OutputWindowPane Add(string name)
		{
			DteOutputWindowPane pane = new DteOutputWindowPane(m_dte, name);
			m_panes.Add(pane);
			return AutomationProxy.As<OutputWindowPane>(pane);
		}
	}

	public class DteOutputWindowPane
	{
		private readonly Dte m_dte;
		private bool m_lineStart = true;
		internal DteOutputWindowPane(Dte dte, string name) { m_dte = dte; Name = name; }

		public string Name { get; private set; }

		public void OutputString(string text)
		{
			foreach (char c in text)
			{
				if (m_lineStart && c != '\n')
					m_dte.Console.Write("[" + Name + "] ");
				m_dte.Console.Write(c);
				m_lineStart = c == '\n';
			}
		}

		public void Activate() { }
		/// <summary>
		/// Activate and Clear do nothing here; in Visual Studio Clear empties the pane, but text
		/// already written to the console stays.
		/// </summary>
		public void Clear() { }
	}

	/// <summary>The status bar: progress and text shown on the console when they change.</summary>
	public class DteStatusBar
	{
		private readonly Dte m_dte;
		private string m_last;
		internal DteStatusBar(Dte dte) { m_dte = dte; }

		public void Progress(bool inProgress, string label, int amountCompleted, int total)
		{
			string line = inProgress ? label + " (" + amountCompleted + "/" + total + ")" : null;
			if (line != null && line != m_last)
				m_dte.Console.WriteLine("[progress] " + line);
			m_last = line;
		}

		/// <summary>
		/// Text is only kept and Animate does nothing here, while Visual Studio shows the text and
		/// animates the status bar icon.
		/// </summary>
		public string Text { get; set; }
		public void Animate(bool on, object animationType) { }
	}

	public class DteUndoContext
	{
		public bool IsOpen { get; private set; }
		public bool IsStrict { get; private set; }
		public string Name { get; private set; }
		public int Closed { get; private set; }

		public void Open(string name, bool strict)
		{
			if (IsOpen)
				throw new InvalidOperationException("Undo context already open");
			IsOpen = true; Name = name; IsStrict = strict;
		}

		public void Close()
		{
			if (!IsOpen)
				throw new InvalidOperationException("No undo context open");
			IsOpen = false;
			Closed++;
		}
	}
}
