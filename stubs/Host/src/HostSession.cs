// The program's start, doing the IDE's part: the package's licence start (Integration through License), the IDE's
// automation object and service, the IDE core start (IDECoreImpl, which starts the platform and loads every
// plug-in), the package's message panes, a project folder opened as the solution, actions listed and
// run on model elements, on the diagrams that hold them or at a caret in a file, and main menu ids
// dispatched as the package does.
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using Elrevia.Stubs.DTE;
using Elrevia.Together.Actions;
using Elrevia.Together.IDECoreImpl;
using Elrevia.Together.IDECoreImpl.MessagePane;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.Integration;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.ToolBox;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModelView;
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

		/// <summary>
		/// What the start says once started: the licence's answer, the product's official name as the
		/// IDE asks the package (Integration) for its About box, and which plug-ins loaded or why not (a plug-in
		/// that registered no module while the licence refuses was refused by the licence).
		/// </summary>
		public static unsafe void Started(TextWriter output)
		{
			output.WriteLine("licence: " + (LicenseValid ? "valid" : "refused"));
			char* name;
			Module.InstProdOfficialName(null, &name);
			output.WriteLine("product: " + Marshal.PtrToStringBSTR((IntPtr)name));
			Marshal.FreeBSTR((IntPtr)name);
			foreach (Type plugin in Elrevia.Together.Core.Plugin.PluginManager.PluginTypes)
			{
				string failure = Elrevia.Together.Core.TogetherCore.Failures[plugin] as string;
				if (failure == null)
					output.WriteLine("loaded " + plugin.FullName);
				else if (!LicenseValid && failure == "registered no module")
					output.WriteLine("not started " + plugin.FullName + ": the licence refused it");
				else
					output.WriteLine("failed " + plugin.FullName + ": " + failure);
			}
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
		/// What the user acts on: a model element by id, name or dotted path (a node a diagram shows: the diagram's and its name), selected in the model
		/// explorer; a diagram, or an element that a diagram holds or shows, on that diagram, opened
		/// and selected there (as the diagram's selection hands it: the reference that shows it on
		/// it); or "file:offset", a document opened with the caret at that (zero-based) offset, which
		/// must lie in the file. Null for nothing.
		/// </summary>
		public static Element Subject(string element, out ReferenceCollection diagram)
		{
			diagram = null;
			if (element == null)
				return null;
			Element subject = ModelAccess.getInstance().FindByName(element) ?? OnDiagram(element);
			int colon = element.LastIndexOf(':'), offset;
			if (subject == null && colon > 0)
			{
				string file = Path.GetFullPath(element.Substring(0, colon));
				if (!int.TryParse(element.Substring(colon + 1), out offset))
					throw new ArgumentException("No offset in " + element);
				if (File.Exists(file) && (offset < 0 || offset > File.ReadAllText(file).Length))
					throw new ArgumentException("Offset " + offset + " lies outside " + file);
				DteWindow window = Dte.OpenDocumentAt(file, offset);
				if (window == null)
					throw new ArgumentException("No such element or file: " + element);
				return null;
			}
			if (subject == null)
				throw new ArgumentException("No such element: " + element);
			diagram = subject is Reference ? ((Reference)subject).getReferenceCollection() : DiagramOf(subject as Entity);
			Element selected = subject;
			if (diagram != null)
			{
				IDiagramView view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
				subject = selected = Shown(diagram, subject);
				IDiagramElement shown = view.DiagramService.getDiagramElement(selected.getUniqueName().getID());
				if (shown != null)
					view.DiagramService.DiagramSelection.setSelection(shown);
			}
			((IModelTree)ModelViewAccess.GetInstance().ModelViewTree).Selection.SetSelection(selected.getUniqueName().getID());
			return subject;
		}

		/// <summary>A node named by the dotted path of a diagram (as --png takes it) and the node's name: the reference that shows it there, the diagram opened (a default diagram filled) first.</summary>
		private static Element OnDiagram(string path)
		{
			int dot = path.LastIndexOf('.');
			ReferenceCollection diagram = dot < 0 ? null : ModelAccess.getInstance().FindByName(path.Substring(0, dot)) as ReferenceCollection;
			if (diagram == null)
				return null;
			DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			foreach (Reference r in diagram.AllReferences)
				if (!r.isDeleted() && r.getEntity().getName() == path.Substring(dot + 1))
					return r;
			return null;
		}

		/// <summary>The diagram itself, the diagram the entity lies in, or else the first diagram that shows it other than the default diagram that shows what its package holds.</summary>
		private static ReferenceCollection DiagramOf(Entity entity)
		{
			for (Element e = entity; e != null; e = e.getParent())
				if (e is ReferenceCollection)
					return (ReferenceCollection)e;
			foreach (ReferenceCollection d in ModelAccess.getInstance().Diagrams)
				if (entity != null && d.findReference(entity.getUniqueName().getID()) != null && !d.hasProperty("$defaultDiagram"))
					return d;
			return null;
		}

		/// <summary>The element's reference on the diagram, if it has one there.</summary>
		private static Element Shown(ReferenceCollection diagram, Element element)
		{
			return element is Reference || diagram == null ? element : diagram.findReference(element.getUniqueName().getID()) ?? element;
		}

		/// <summary>
		/// The context in which the IDE asks the action about the subject: in the first use area the
		/// action names that the user reaches it from (the main menu always; the model explorer and
		/// the context menus for an element; a diagram window's areas on a diagram), or, when it names
		/// none, the main menu, the model explorer or the diagram; the area also tells where the
		/// subject was selected (the diagram, an element on it, or the model). A destination makes it
		/// a link drawn from the subject to there (the link tool hands the ends' references); else an
		/// element on a diagram is where the action is dropped (the middle of its shape, as "$bounds"),
		/// and a node's create tool hands the reference that shows it there as the new node's parent.
		/// </summary>
		public static ActionContext Context(IAction action, Element subject, ReferenceCollection diagram, Element destination)
		{
			if (action is Elrevia.Together.DiagramBasics.Actions.ICreateElementAction && action.Kind == ActionKind.CREATE)
				subject = Shown(diagram, subject);
			ActionUseArea area = diagram != null ? ActionUseArea.CANVAS : subject != null ? ActionUseArea.TREE_MODEL : ActionUseArea.MainMenu;
			AbstractAction declared = action as AbstractAction;
			if (declared != null)
				foreach (ActionUseArea named in declared.UseAreas)
					if (named.Place == "menu" || named.Place == "model" && subject != null || diagram != null)
					{
						area = named;
						break;
					}
			ActionUseArea selected = subject == null ? null : subject == diagram ? ActionUseArea.Diagram : diagram != null ? ActionUseArea.DiagramElement : ActionUseArea.ModelElement;
			ActionContext context = new ActionContext(selected == null ? area : new ActionUseArea(area, selected), subject) { Diagram = diagram };
			IDiagramElement shown = diagram == null || subject == diagram ? null : DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID())
				.DiagramService.getDiagramElement(Shown(diagram, subject).getUniqueName().getID());
			if (destination != null)
			{
				context.SetParameter("Source", Shown(diagram, subject));
				context.SetParameter("Destination", Shown(diagram, destination));
			}
			else if (shown != null && shown.Shape != null)
			{
				System.Drawing.Rectangle box = shown.Shape.DisplayBox;
				context.SetParameter("$bounds", new System.Drawing.Rectangle(box.X + box.Width / 2, box.Y + box.Height / 2, 0, 0));
			}
			return context;
		}

		/// <summary>The context of the element named (see Subject) for an action that names no use area.</summary>
		public static IActionContext Context(string element)
		{
			ReferenceCollection diagram;
			Element subject = Subject(element, out diagram);
			return Context(null, subject, diagram, null);
		}

		/// <summary>"enabled" (offered and CanApply, and a toolbox action's tool enabled there), "disabled" (offered, cannot apply) or "not applicable".</summary>
		public static string State(IAction action, IActionContext context)
		{
			if (!((ActionManager)ActionsAccess.ActionRegistry).IsOffered(action, context))
				return "not applicable";
			bool canApply;
			try
			{
				canApply = action.CanApply(context) && (!(action is IToolboxActionState) || ((IToolboxActionState)action).IsEnabled(context));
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
			ReferenceCollection diagram;
			Subject(document, out diagram);
			uint state = MainMenuHelper.GetStateForMenu(menuId);
			if ((state & 16) != 0 || (state & 2) == 0)
				return menuId + ": " + ((state & 16) != 0 ? "not applicable" : "disabled");
			MainMenuHelper.ExecuteAction(menuId);
			return menuId + ": done";
		}

		public static void ListActions(string element, TextWriter output)
		{
			ReferenceCollection diagram;
			Element subject = Subject(element, out diagram);
			IActionSet actions = ActionsAccess.ActionRegistry.GetAllActions();
			for (int i = 0; i < actions.Count; i++)
				output.WriteLine(actions[i].Id + "\t" + State(actions[i], Context(actions[i], subject, diagram, null)));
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

		/// <summary>
		/// Runs an action as the IDE does when its command is chosen: only when it is enabled, as one
		/// undoable command. An action that a dynamic action offered on the element is run as its menu
		/// entry is, in the dynamic action's context, when it can apply there. A link action takes the element it is drawn to
		/// (on the same diagram) as destination. Says what the action's Apply answered, after the document
		/// the editor shows where the action opened or moved it (see Editor).
		/// </summary>
		public static string Run(string actionId, string element, string destination = null)
		{
			ReferenceCollection diagram, destinationDiagram = null;
			Element to = destination == null ? null : Subject(destination, out destinationDiagram);
			Element subject = Subject(element, out diagram);
			if (to != null && destinationDiagram != diagram)
				throw new ArgumentException(destination + " is not on the diagram of " + element);
			IActionContext context = null;
			IAction action = ActionsAccess.ActionRegistry.GetAction(actionId) ?? Offered(actionId, subject, diagram, out context);
			if (action == null)
				return "unknown action " + actionId;
			string state = context != null ? (action.CanApply(context) ? "enabled" : "disabled") : State(action, context = Context(action, subject, diagram, to));
			if (state != "enabled")
				return actionId + ": " + state;
			string editor = Editor();
			bool applied = ActionsUtil.ExecuteUndoableAction(action, context);
			if (Editor() != editor)
				Console.WriteLine(Editor());
			Element created = context.GetParameter("$created") as Element;
			return actionId + ": " + (applied ? "done" : "Apply answered false") + (created == null ? "" : " (" + ModelAccess.QualifiedName(created) + ")");
		}

		/// <summary>The document the IDE's editor shows, with the line its caret or selection starts on: "[editor] file:line: text".</summary>
		private static string Editor()
		{
			EnvDTE.Document document = Dte.ActiveDocument;
			if (document == null || !File.Exists(document.FullName))
				return null;
			string text = File.ReadAllText(document.FullName);
			int offset = Math.Min(((EnvDTE.TextSelection)document.Selection).TopPoint.AbsoluteCharOffset - 1, text.Length);
			int start = offset == 0 ? 0 : text.LastIndexOf('\n', offset - 1) + 1, end = text.IndexOf('\n', offset);
			int line = text.Substring(0, start).Split('\n').Length;
			return "[editor] " + document.FullName + ":" + line + ": " + text.Substring(start, (end < 0 ? text.Length : end) - start).Trim();
		}

		/// <summary>The action listed under the id by a dynamic action offered on the subject, with the context the dynamic action is offered in.</summary>
		private static IAction Offered(string actionId, Element subject, ReferenceCollection diagram, out IActionContext context)
		{
			IActionSet actions = ActionsAccess.ActionRegistry.GetAllActions();
			for (int i = 0; i < actions.Count; i++)
			{
				context = Context(actions[i], subject, diagram, null);
				if (actions[i] is IDynamicAction && ((ActionManager)ActionsAccess.ActionRegistry).IsOffered(actions[i], context))
					foreach (IAction offered in ((IDynamicAction)actions[i]).Actions(context))
						if (offered.Id == actionId)
							return offered;
			}
			context = null;
			return null;
		}
	}
}
