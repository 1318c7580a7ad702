using System;
using System.Collections;
using EnvDTE;
using VSLangProj;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.OpenAPI3.IDECore.Project;
using Elrevia.Together.OpenAPI3.ServiceProvider;

namespace Elrevia.Together.IDECoreImpl.Project
{
	/// <summary>
	/// Listener to events issued by the IDE
	/// </summary>
	public partial class VSEventsListener
	{
		private partial class ReferenceEventsListener
		{
			// attributes
			private EnvDTE.Project m_project = null;
			/// <summary>
			/// Kept so UnHook can detach from the project's reference events when the project is
			/// removed.
			/// </summary>
			private ReferencesEvents m_events = null;

			// private methods

			private void OnReferenceAdded(Reference refProjectRef)
			{
				// Each reference event is forwarded with the owning project's name so the core can
				// tell which project's references changed.
				IdeClientService.Instance.ReferenceAdded(refProjectRef, m_project.Name, refProjectRef.Name, refProjectRef.Path);
			}

			private void OnReferenceChanged(Reference refProjectRef)
			{
				IdeClientService.Instance.ReferenceChanged(refProjectRef, m_project.Name, refProjectRef.Name, refProjectRef.Path);
			}

			private void OnReferenceRemoved(Reference refProjectRef)
			{
				IdeClientService.Instance.ReferenceRemoved(refProjectRef, m_project.Name, refProjectRef.Name, refProjectRef.Path);
			}
		}

		private EnvDTE._DTE m_dte = null;
		private IIdeClientService m_Listener = null;
		private DocumentEvents m_docEvents = null;
		private SolutionEvents m_soltuionEvents = null;
		private BuildEvents m_buildEvents = null;
		private ProjectItemsEvents m_projItemsEvents = null;
		private ProjectItemsEvents m_projEvents = null;
		private TextEditorEvents m_textEvents = null;
        private WindowEvents m_windEvents = null;
		private Hashtable m_projectListeners = new Hashtable();

		/// <summary>
		/// Gets the IDE automation object and hooks up to its events.
		/// </summary>
		public VSEventsListener()
		{
			// Any failure while getting the automation object or hooking events is swallowed, so
			// construction never throws and the listener may end up only partly hooked.
			try
			{
				// Null if the service is not registered; the hookup calls that follow then fail
				// inside the try.
				m_dte = ServiceProvider.Instance.GetService(typeof(EnvDTE._DTE)) as EnvDTE._DTE;
			    SetupDocumentEvents();
			    HookupEvents();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Register listeners to be notified about some of events fired by the IDE
		/// Make sure UnhookEvents is called at some point
		/// </summary>
		private void HookupEvents()
		{
			// Every hook here must have a matching unhook in UnhookEvents, or handlers stay
			// attached to the IDE event objects.
			HookupDocumentEvents();
			HookupSolutionEvents();
			HookupProjectEvents();
			HookupProjectItemEvents();
		}

		/// <summary>
		/// Unregister listeners - basically revers to the action of HookupEvents.
		/// </summary>
		private void UnhookEvents()
		{
			UnhookDocumentEvents();
			UnhookSolutionEvents();
			UnhookProjectEvents();
			UnhookProjectItemEvents();
		}

		// private methods

		/// <summary>
		/// Document has been closed
		/// </summary>
		/// <param name="documentToClose">document to be closed</param>
		private void VSDocsCloseing(Document documentToClose)
		{
			// Sent before the close, while the document and its FullName can still be read.
			GetListener().BeforeDocumentClosing(documentToClose, documentToClose.FullName);
		}

		/// <summary>
		/// A document has been opened.
		/// </summary>
		/// <param name="document">The document that has been opened</param>
		private void VSDocsOpened(Document document)
		{
			GetListener().DocumentOpened(document, document.FullName);
		}

		/// <summary>
		///  Document is about to be opened.		
		/// </summary>
		/// <param name="fileName">The name of the file that is about to be opened..</param>
		/// <param name="useEditor">Indicates whether or not the document is open in a preview mode</param>
		private void VSDocsOpening(string fileName, bool useEditor)
		{
			GetListener().BeforeDocumentOpening(fileName, useEditor);
		}

		/// <summary>
		/// A document has been saved.
		/// </summary>
		/// <param name="SavedDocument">The document that has been saved</param>
		private void VSDocsSaved(Document SavedDocument)
		{
			GetListener().DocumentSaved(SavedDocument, SavedDocument.FullName);
		}

		/// <summary>
		/// The project has been opened.	
		/// </summary>
		/// <param name="Project">The project that has been opened.</param>
		private void VSProjOpened(string Project, string ProjectFileName, string Name, string Kind)
		{			
		}

		/// <summary>
		/// An existing project has been closed.
		/// </summary>
		private void VSProjClosed(string Project, string ProjectFileName, string Name, string Kind, bool Removed)
		{
		}

		/// <summary>
		/// The build has begun.	
		/// </summary>
		/// <param name="Scope">Scope of the build</param>
		/// <param name="Action">Action of the build</param>
		private void VSBuildBegin(vsBuildScope Scope, vsBuildAction Action)
		{
		}

		/// <summary>
		/// The build is done.
		/// </summary>
		/// <param name="Scope">Scope of the build</param>
		/// <param name="Action">Action of the build</param>
		private void VSBuildDone(vsBuildScope Scope, vsBuildAction Action)
		{
		}

		/// <summary>
		/// The solution has been closed.	
		/// </summary>
		private void VSSolutionClosed()
		{
			GetListener().AfterSolutionClosing();
		}

		/// <summary>
		/// The solution is about to be closed
		/// </summary>
		private void VSBeforeSolutionClosing()
		{
			GetListener().BeforeSolutionClosing();
		}

		/// <summary>
		/// The solution has been opened.	
		/// </summary>
		private void VSSolutionOpened()
		{
			// Solution may be null when no solution is loaded; then no SolutionOpened notification
			// is sent at all.
			if (m_dte.Solution != null)
			{
				ArrayList arrProjects = new ArrayList();
				// Only top-level projects are listed here; nested projects are reached through
				// ProcessVSProject recursion.
				foreach (EnvDTE.Project project in ((_Solution)m_dte.Solution).Projects)
					ProcessVSProject(project, arrProjects);
				// ArrayList.ToArray with a type yields a typed array; this cast fails if a
				// non-IIdeProject was added to the list.
				GetListener().SolutionOpened((IIdeProject[])arrProjects.ToArray(typeof(IIdeProject)));
			}
		}

		/// <summary>
		/// Project is about to be added
		/// </summary>
		private void VSProjectAdded(EnvDTE.Project project)
		{
			// A newly added project can hold nested sub-projects, so it goes through the same
			// recursive walk as at solution open.
			ArrayList arrProjects = new ArrayList();
			ProcessVSProject(project, arrProjects);
			GetListener().ProjectsAdded((IIdeProject[])arrProjects.ToArray(typeof(IIdeProject)));
		}

        /// <summary>
        /// Project has been removed
        /// </summary>
        private void VSProjectRemoved(EnvDTE.Project project)
        {
            // The Hashtable returns null for a project with no registered listener, such as one
            // whose language is not supported.
            ReferenceEventsListener refListener = (ReferenceEventsListener)m_projectListeners[project];
            if (refListener != null)
            {
                refListener.UnHook();
                m_projectListeners.Remove(project);
            }
            // Removal is keyed by project file name, so the core must have stored projects under
            // that same name.
            GetListener().ProjectRemoved(project.FileName);
        }

		/// <summary>
		/// Project has been renamed
		/// </summary>
		private void VSProjectRenamed(EnvDTE.Project project, string name)
		{
			GetListener().ProjectRenamed(project.FileName, name);
		}

		/// <summary>
		/// Find the correct wrapper for a project from visual studio, and add it to a list
		/// </summary>
		private void ProcessVSProject(EnvDTE.Project project, ArrayList projectList)
		{
			// Unsupported projects get no wrapper and no reference listener, but their items are
			// still walked so that supported sub-projects inside them are found.
			if (IsLanguageSupported(project))
			{
				ProjectImpl ideProject = new ProjectImpl(project);
				projectList.Add(ideProject);
				VSProject tmpProject = project.Object as VSProject;

				if (tmpProject != null)
				{
					ReferenceEventsListener refListener = new ReferenceEventsListener(tmpProject, project);
					// Indexer assignment replaces an existing listener for the same project
					// instead of throwing, as Add would.
					m_projectListeners[project] = refListener;
				}
			}

			// Recursion goes through SubProject, so solution folders and nested projects are
			// handled at any depth.
			foreach (ProjectItem projectItem in project.ProjectItems)
			{
				if (projectItem.SubProject != null)
					ProcessVSProject(projectItem.SubProject, projectList);
			}
		}

		/// <summary>
		/// Return true if the project language is supported
		/// </summary>
		/// <returns>true if the language is supported</returns>
		private bool IsLanguageSupported(EnvDTE.Project project)
		{
			bool bLanguageSupported = false;
			// Reading CodeModel can throw for some project kinds; those are then treated as
			// unsupported.
			try
			{
                if ((project != null) && (project.CodeModel != null))
                {
                    string sLanguage = project.CodeModel.Language;

                    // Only these two code-model language identifiers are accepted; any other
                    // language returns false.
                    bLanguageSupported = sLanguage == "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}" || sLanguage == "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";
                }
			}
			catch (Exception)
			{
				// just silently ignore
			}
			return bLanguageSupported;
		}

		/// <summary>
		/// A project item has been added to a project
		/// </summary>
		/// <param name="item">The project item being added</param>
		private void VSProjectItemAdded(EnvDTE.ProjectItem item)
		{
			string projectName;
			string path;
			VSProjectItemDetails(item, out projectName, out path);
			GetListener().ProjectItemAdded(item, projectName, item.Name, path);
		}

		/// <summary>
		/// A project item has been removed from a project
		/// </summary>
		/// <param name="item">The project item being removed</param>
		private void VSProjectItemRemoved(EnvDTE.ProjectItem item)
		{
			string projectName;
			string path;
			VSProjectItemDetails(item, out projectName, out path);
			GetListener().ProjectItemRemoved(item, projectName, item.Name, path);
		}

		/// <summary>
		/// A project item has been renamed
		/// </summary>
		/// <param name="item">The project item being renamed</param>
		/// <param name="oldName">Old name of the project item</param>
		private void VSProjectItemRenamed(EnvDTE.ProjectItem item, string oldName)
		{
			string projectName;
			string path;
			// The out arguments are passed in swapped order, so the local named path holds the
			// project name and projectName holds the file path.
			VSProjectItemDetails(item, out path, out projectName);
			GetListener().ProjectItemRenamed(item, path, item.Name, projectName, oldName);
		}

		/// <summary>
		/// Retrieve some information about an item - project name and physical path
		/// </summary>
		private void VSProjectItemDetails(EnvDTE.ProjectItem item, out string projectName, out string path)
		{
			// Both stay null if either lookup throws, so listeners must accept null project names
			// and paths.
			path = null;
			projectName = null;
			try
			{
				// FileNames is a one-based COM collection in this API.
				path = item.get_FileNames(1);
				projectName = item.ContainingProject.Name;
			}
			catch (Exception)
			{
				// We're only interested with the particular items that have files associated
				// We could get happy with "can't find file for oid = 0x0"
			}
		}

        /// <summary>
        /// A line in a text editor has changed. The start point, end point and hint are passed on to the listener.
        /// </summary>
        private void VSTextEdLineChanged(TextPoint startPoint, TextPoint endPoint, int hint)
		{
			GetListener().TextEditorLineChanged(startPoint, endPoint, hint);
        }

        /// <summary>
        /// The active window has been changed since VCOM does not tell us about close, instead we notify that
        /// when a old window has lost focus it, and a new window has gotten focus.  We consume that here.
        /// </summary>
        private void VSWindowActivated(Window GotFocus, Window LostFocus)
        {
            string filePath = null;

            // Focus loss is reported before focus gain, so the core sees the old window leave
            // before the new one arrives.
            if (LostFocus != null)
            {
                // Tool windows have no document, so a null path is reported for them.
                Document doc =  LostFocus.Document;
                if (doc != null)
                {
                    filePath = doc.FullName;
                }
                GetListener().WindowFocusLost(filePath);
            }

            // Reset so a path from the lost window is never reported for a gained window without a
            // document.
            filePath = null;
            if (GotFocus != null)
            {
                Document doc =  GotFocus.Document;
                if (doc != null)
                {
                    filePath = doc.FullName;
                }
                GetListener().WindowFocusGot(filePath);
            }
        }

		/// <summary>
		/// Creates the wrapper for IDE event handling
		/// </summary>
		/// <returns></returns>
		private IIdeClientService GetListener()
		{
			// Fetched lazily on first use, so IdeClientService.Instance need not exist when the
			// listener is constructed.
			if (m_Listener == null)
				m_Listener = IdeClientService.Instance;

			return m_Listener;
		}
	}
}
