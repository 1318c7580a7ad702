/*
 * Gets the IDE event source objects and attaches or detaches VSEventsListener's handlers to them
 * in matched pairs. SetupDocumentEvents must run first, because every Hookup and Unhook method
 * reads the fields it fills. Each Unhook method removes exactly the handlers its Hookup added.
 * Removing with newly made delegates works because delegates compare equal by target and method.
 * Reference events are handled per project by ReferenceEventsListener, which holds its own event
 * object.
 */
using System;
using EnvDTE;
using VSLangProj;

namespace Elrevia.Together.IDECoreImpl.Project
{
	public partial class VSEventsListener
	{
		private partial class ReferenceEventsListener
		{
			/// <summary>
			/// Keeps the project and its ReferencesEvents object in fields, so UnHook detaches from
			/// the same object the handlers were added to and that object stays referenced while
			/// hooked.
			/// </summary>
			public ReferenceEventsListener(VSProject vsProject, EnvDTE.Project project)
			{
				m_project = project;
				m_events = vsProject.Events.ReferencesEvents;
				m_events.ReferenceAdded += new _dispReferencesEvents_ReferenceAddedEventHandler(OnReferenceAdded);
				m_events.ReferenceChanged += new _dispReferencesEvents_ReferenceChangedEventHandler(OnReferenceChanged);
				m_events.ReferenceRemoved += new _dispReferencesEvents_ReferenceRemovedEventHandler(OnReferenceRemoved);
			}

			public void UnHook()
			{
				m_events.ReferenceAdded -= new _dispReferencesEvents_ReferenceAddedEventHandler(OnReferenceAdded);
				m_events.ReferenceChanged -= new _dispReferencesEvents_ReferenceChangedEventHandler(OnReferenceChanged);
				m_events.ReferenceRemoved -= new _dispReferencesEvents_ReferenceRemovedEventHandler(OnReferenceRemoved);
			}
		}

		/// <summary>
		/// Gets the event objects of the IDE; C# and VB projects raise their item events on separate objects.
		/// </summary>
		private void SetupDocumentEvents()
		{
			// The event objects are stored in fields rather than used once: an EnvDTE event object
			// that is no longer referenced can be collected, and its handlers then stop being
			// called.
			Events events = m_dte.Events;
			// Passing null asks for the events of every document rather than one; the text editor
			// and window calls below do the same for all text documents and all windows.
			m_docEvents = events.get_DocumentEvents(null);
			m_soltuionEvents = events.SolutionEvents;
			m_buildEvents = events.BuildEvents;
			m_textEvents = events.get_TextEditorEvents(null);
			m_windEvents = events.get_WindowEvents(null);
			// The C# object goes to m_projItemsEvents and the VB one to m_projEvents; the hook and
			// unhook loops skip either one that is null.
			m_projItemsEvents = (ProjectItemsEvents)events.GetObject("CSharpProjectItemsEvents");
			m_projEvents = (ProjectItemsEvents)events.GetObject("VBProjectItemsEvents");
		}

		private void HookupDocumentEvents()
		{
			// A handler added here but left out of UnhookDocumentEvents would keep being called
			// after unhooking, so the two lists must stay equal.
			m_docEvents.DocumentClosing += new _dispDocumentEvents_DocumentClosingEventHandler(VSDocsCloseing);
			m_docEvents.DocumentOpened += new _dispDocumentEvents_DocumentOpenedEventHandler(VSDocsOpened);
			m_docEvents.DocumentOpening += new _dispDocumentEvents_DocumentOpeningEventHandler(VSDocsOpening);
			m_docEvents.DocumentSaved += new _dispDocumentEvents_DocumentSavedEventHandler(VSDocsSaved);
			m_textEvents.LineChanged += new _dispTextEditorEvents_LineChangedEventHandler(VSTextEdLineChanged);
			m_windEvents.WindowActivated += new _dispWindowEvents_WindowActivatedEventHandler(VSWindowActivated);
		}

		private void UnhookDocumentEvents()
		{
			m_docEvents.DocumentClosing -= new _dispDocumentEvents_DocumentClosingEventHandler(VSDocsCloseing);
			m_docEvents.DocumentOpened -= new _dispDocumentEvents_DocumentOpenedEventHandler(VSDocsOpened);
			m_docEvents.DocumentOpening -= new _dispDocumentEvents_DocumentOpeningEventHandler(VSDocsOpening);
			m_docEvents.DocumentSaved -= new _dispDocumentEvents_DocumentSavedEventHandler(VSDocsSaved);
			m_textEvents.LineChanged -= new _dispTextEditorEvents_LineChangedEventHandler(VSTextEdLineChanged);
			m_windEvents.WindowActivated -= new _dispWindowEvents_WindowActivatedEventHandler(VSWindowActivated);
		}

		/// <summary>
		/// Solution and build events are attached together here and detached together in
		/// UnhookSolutionEvents.
		/// </summary>
		private void HookupSolutionEvents()
		{
			m_soltuionEvents.Opened += new _dispSolutionEvents_OpenedEventHandler(VSSolutionOpened);
			m_soltuionEvents.BeforeClosing += new _dispSolutionEvents_BeforeClosingEventHandler(VSBeforeSolutionClosing);
			m_soltuionEvents.AfterClosing += new _dispSolutionEvents_AfterClosingEventHandler(VSSolutionClosed);
			m_buildEvents.OnBuildBegin += new _dispBuildEvents_OnBuildBeginEventHandler(VSBuildBegin);
			m_buildEvents.OnBuildDone += new _dispBuildEvents_OnBuildDoneEventHandler(VSBuildDone);
		}

		private void UnhookSolutionEvents()
		{
			m_soltuionEvents.Opened -= new _dispSolutionEvents_OpenedEventHandler(VSSolutionOpened);
			m_soltuionEvents.BeforeClosing -= new _dispSolutionEvents_BeforeClosingEventHandler(VSBeforeSolutionClosing);
			m_soltuionEvents.AfterClosing -= new _dispSolutionEvents_AfterClosingEventHandler(VSSolutionClosed);
			m_buildEvents.OnBuildBegin -= new _dispBuildEvents_OnBuildBeginEventHandler(VSBuildBegin);
			m_buildEvents.OnBuildDone -= new _dispBuildEvents_OnBuildDoneEventHandler(VSBuildDone);
		}

		private void HookupProjectEvents()
		{
			// These project events use the same solution events object as HookupSolutionEvents,
			// but they are attached and detached separately from it.
			m_soltuionEvents.ProjectAdded += new _dispSolutionEvents_ProjectAddedEventHandler(VSProjectAdded);
			m_soltuionEvents.ProjectRemoved += new _dispSolutionEvents_ProjectRemovedEventHandler(VSProjectRemoved);
			m_soltuionEvents.ProjectRenamed += new _dispSolutionEvents_ProjectRenamedEventHandler(VSProjectRenamed);
		}

		private void UnhookProjectEvents()
		{
			m_soltuionEvents.ProjectAdded -= new _dispSolutionEvents_ProjectAddedEventHandler(VSProjectAdded);
			m_soltuionEvents.ProjectRemoved -= new _dispSolutionEvents_ProjectRemovedEventHandler(VSProjectRemoved);
			m_soltuionEvents.ProjectRenamed -= new _dispSolutionEvents_ProjectRenamedEventHandler(VSProjectRenamed);
		}

		private void HookupProjectItemEvents()
		{
			// A two-element array lets one loop give the C# and VB objects the same three handlers
			// and skip a language whose object is null.
			foreach (ProjectItemsEvents events in new ProjectItemsEvents[] { m_projItemsEvents, m_projEvents })
			{
				if (events == null)
					continue;
				events.ItemAdded += new _dispProjectItemsEvents_ItemAddedEventHandler(VSProjectItemAdded);
				events.ItemRemoved += new _dispProjectItemsEvents_ItemRemovedEventHandler(VSProjectItemRemoved);
				events.ItemRenamed += new _dispProjectItemsEvents_ItemRenamedEventHandler(VSProjectItemRenamed);
			}
		}

		private void UnhookProjectItemEvents()
		{
			// Walks the same two objects as the hook loop, so each handler added there is removed
			// here.
			foreach (ProjectItemsEvents events in new ProjectItemsEvents[] { m_projItemsEvents, m_projEvents })
			{
				if (events == null)
					continue;
				events.ItemAdded -= new _dispProjectItemsEvents_ItemAddedEventHandler(VSProjectItemAdded);
				events.ItemRemoved -= new _dispProjectItemsEvents_ItemRemovedEventHandler(VSProjectItemRemoved);
				events.ItemRenamed -= new _dispProjectItemsEvents_ItemRenamedEventHandler(VSProjectItemRenamed);
			}
		}
	}
}
