// Stands in for the events of the Visual Studio automation object (EnvDTE.Events and the event
// objects it hands out): handlers are kept and called when the stand-in DTE raises the event.
using EnvDTE;

namespace Elrevia.Stubs.DTE
{
	public class DteEvents
	{
		internal readonly DteEventSource Source = new DteEventSource();

		public SolutionEvents SolutionEvents { get { return AutomationProxy.As<SolutionEvents>(Source); } }
		public BuildEvents BuildEvents { get { return AutomationProxy.As<BuildEvents>(Source); } }
		/// <summary>
		/// The filter is ignored here, so these objects report events of every document, text
		/// document and window; Visual Studio, given a filter, reports only that one's.
		/// </summary>
		public DocumentEvents get_DocumentEvents(Document filter) { return AutomationProxy.As<DocumentEvents>(Source); }
		public TextEditorEvents get_TextEditorEvents(TextDocument filter) { return AutomationProxy.As<TextEditorEvents>(Source); }
		public WindowEvents get_WindowEvents(Window filter) { return AutomationProxy.As<WindowEvents>(Source); }

		/// <summary>The language-specific event objects: the projects here are C# projects.</summary>
		public object GetObject(string name)
		{
			// Other names give null here, VBProjectItemsEvents among them, even though VB.NET
			// projects are stood in; Visual Studio hands that object out for them.
			return name == "CSharpProjectItemsEvents" ? AutomationProxy.As<ProjectItemsEvents>(Source) : null;
		}

	}

	/// <summary>One object for every event kind; each EnvDTE event object is a view of it.</summary>
	public class DteEventSource
	{
		public event _dispSolutionEvents_OpenedEventHandler Opened;
		public event _dispSolutionEvents_BeforeClosingEventHandler BeforeClosing;
		public event _dispSolutionEvents_AfterClosingEventHandler AfterClosing;
		public event _dispSolutionEvents_ProjectAddedEventHandler ProjectAdded;
		public event _dispSolutionEvents_ProjectRemovedEventHandler ProjectRemoved;
		public event _dispSolutionEvents_ProjectRenamedEventHandler ProjectRenamed;
		public event _dispBuildEvents_OnBuildBeginEventHandler OnBuildBegin;
		public event _dispBuildEvents_OnBuildDoneEventHandler OnBuildDone;
		public event _dispDocumentEvents_DocumentOpenedEventHandler DocumentOpened;
		public event _dispDocumentEvents_DocumentOpeningEventHandler DocumentOpening;
		public event _dispDocumentEvents_DocumentClosingEventHandler DocumentClosing;
		public event _dispDocumentEvents_DocumentSavedEventHandler DocumentSaved;
		public event _dispTextEditorEvents_LineChangedEventHandler LineChanged;
		public event _dispWindowEvents_WindowActivatedEventHandler WindowActivated;
		public event _dispProjectItemsEvents_ItemAddedEventHandler ItemAdded;
		public event _dispProjectItemsEvents_ItemRemovedEventHandler ItemRemoved;
		public event _dispProjectItemsEvents_ItemRenamedEventHandler ItemRenamed;

		internal void RaiseSolutionOpened() { if (Opened != null) Opened(); }
		internal void RaiseBeforeClosing() { if (BeforeClosing != null) BeforeClosing(); }
		internal void RaiseAfterClosing() { if (AfterClosing != null) AfterClosing(); }
		internal void RaiseDocumentOpened(Document d) { if (DocumentOpened != null) DocumentOpened(d); }
		internal void RaiseDocumentClosing(Document d) { if (DocumentClosing != null) DocumentClosing(d); }
		internal void RaiseDocumentSaved(Document d) { if (DocumentSaved != null) DocumentSaved(d); }
		internal void RaiseWindowActivated(Window got, Window lost) { if (WindowActivated != null) WindowActivated(got, lost); }
		internal void RaiseItemAdded(ProjectItem i) { if (ItemAdded != null) ItemAdded(i); }
		internal void RaiseItemRemoved(ProjectItem i) { if (ItemRemoved != null) ItemRemoved(i); }
		internal void RaiseItemRenamed(ProjectItem i, string old) { if (ItemRenamed != null) ItemRenamed(i, old); }
	}
}
