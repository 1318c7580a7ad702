// The program's start, doing the IDE's part: the package's licence start (015 through 013), the IDE's
// automation object and service, the IDE core start (009, which starts the platform and loads every
// plug-in), the package's message panes, a project folder opened as the solution, actions listed and
// run on model elements or at a caret in a file, and main menu ids dispatched as the package does.
using System;
using System.Collections;
using System.IO;
using Elrevia.Stubs.DTE;
using Elrevia.Together.Actions;
using Elrevia.Together.IDECoreImpl;
using Elrevia.Together.IDECoreImpl.MessagePane;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.Integration;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ServiceProvider;

namespace Elrevia.Stubs.Host
{
	public static class HostSession
	{
		public static bool LicenseValid { get; private set; }
		public static Dte Dte { get; private set; }

		/// <summary>Licence start, then the IDE core and the message panes; once per process.</summary>
		public static void Start()
		{
			if (Dte != null)
				return;
			License.Start();
			LicenseValid = License.IsValid;
			Dte = new Dte(null);
			ServiceProvider.Instance.AddService(typeof(EnvDTE._DTE), Dte.View);
			ServiceProvider.Instance.AddService(typeof(IIdeService), new HostIdeService());
			Elrevia.Together.InternalAPI.Diagram.DiagramService.Layouter = new EngineLayouter();
			IdeCoreStarter.Start(false);
			new MessagePaneManagerImpl(new MessagePaneProvider());
		}

		/// <summary>Opens the folder as the solution's one project, closing the solution open before.</summary>
		public static Entity OpenProject(string folder)
		{
			CloseProject();
			Dte.SolutionObject.Open(new string[] { folder });
			IList projects = ModelAccess.getInstance().Projects;
			return projects.Count == 0 ? null : (Entity)projects[projects.Count - 1];
		}

		/// <summary>Closes the solution: the model of each project is kept in its folder.</summary>
		public static void CloseProject()
		{
			if (Dte.SolutionObject.Count > 0)
				Dte.SolutionObject.Close(true);
		}

		/// <summary>
		/// The context of an element: a model element by id, name or dotted path; or "file:offset", a
		/// document opened with the caret at that (zero-based) offset.
		/// </summary>
		public static IActionContext Context(string element)
		{
			Element subject = null;
			if (element != null)
			{
				subject = ModelAccess.getInstance().FindByName(element);
				int colon = element.LastIndexOf(':');
				if (subject == null && colon > 0)
				{
					DteWindow window = Dte.OpenDocumentAt(Path.GetFullPath(element.Substring(0, colon)), int.Parse(element.Substring(colon + 1)));
					if (window == null)
						throw new ArgumentException("No such element or file: " + element);
				}
				else if (subject == null)
					throw new ArgumentException("No such element: " + element);
			}
			return new ActionContext(ActionUseArea.MainMenu, subject);
		}

		/// <summary>"enabled" (offered and CanApply), "disabled" (offered, cannot apply) or "not applicable".</summary>
		public static string State(IAction action, IActionContext context)
		{
			if (!((ActionManager)ActionsAccess.ActionRegistry).IsOffered(action, context))
				return "not applicable";
			bool canApply;
			try
			{
				canApply = action.CanApply(context);
			}
			catch (Exception)
			{
				canApply = false;
			}
			return canApply ? "enabled" : "disabled";
		}

		/// <summary>
		/// A main menu item as the package handles it, with the document at "file:offset" active if
		/// given: its state, and its action run when enabled.
		/// </summary>
		public static string Menu(uint menuId, string document)
		{
			if (document != null)
				Context(document);
			uint state = MainMenuHelper.GetStateForMenu(menuId);
			if ((state & 16) != 0 || (state & 2) == 0)
				return menuId + ": " + ((state & 16) != 0 ? "not applicable" : "disabled");
			MainMenuHelper.ExecuteAction(menuId);
			return menuId + ": done";
		}

		public static void ListActions(string element, TextWriter output)
		{
			IActionContext context = Context(element);
			IActionSet actions = ActionsAccess.ActionRegistry.GetAllActions();
			for (int i = 0; i < actions.Count; i++)
				output.WriteLine(actions[i].Id + "\t" + State(actions[i], context));
		}

		/// <summary>Opens a diagram as the IDE's diagram window does and draws it to a PNG file.</summary>
		public static string Png(string diagram, string file)
		{
			ReferenceCollection d = ModelAccess.getInstance().FindByName(diagram) as ReferenceCollection;
			if (d == null)
				throw new ArgumentException("No such diagram: " + diagram);
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(d.getUniqueName().getID());
			((DiagramView)view).saveAsPng(file);
			return file + ": " + view.DiagramBounds.Width + "x" + view.DiagramBounds.Height;
		}

		/// <summary>Runs an action as the IDE does when its command is chosen: only when it is enabled.</summary>
		public static string Run(string actionId, string element)
		{
			IAction action = ActionsAccess.ActionRegistry.GetAction(actionId);
			if (action == null)
				return "unknown action " + actionId;
			IActionContext context = Context(element);
			string state = State(action, context);
			if (state != "enabled")
				return actionId + ": " + state;
			if (action.Apply(context))
				action.PostApply(context);
			Element created = context.GetParameter("$created") as Element;
			return actionId + ": done" + (created == null ? "" : " (" + ModelAccess.QualifiedName(created) + ")");
		}
	}
}
