// Stands in for the platform's action framework (Elrevia.Together.OpenAPI3.Actions.*,
// Elrevia.Together.Actions): actions, their contexts and UI descriptors, the registry that collects
// the actions and action infos of every loaded module, and the platform's own model actions.
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.OpenAPI3.Actions
{
	public partial class ActionUseArea
	{
		private readonly string m_name;
		public ActionUseArea(string name) { m_name = name; }
		public override string ToString() { return m_name; }
		public static readonly ActionUseArea MENU = new ActionUseArea("MENU");
		public static readonly ActionUseArea MainMenu = new ActionUseArea("MainMenu");
		public static readonly ActionUseArea ContextMenu = new ActionUseArea("ContextMenu");
		public static readonly ActionUseArea AREA_MAIN_MENU = new ActionUseArea("AREA_MAIN_MENU");
		public static readonly ActionUseArea External = new ActionUseArea("External");
		public static readonly ActionUseArea Toolbox = new ActionUseArea("Toolbox");
		public static readonly ActionUseArea IN_DIAGRAM = new ActionUseArea("IN_DIAGRAM");
		public static readonly ActionUseArea CANVAS = new ActionUseArea("CANVAS");
		public static readonly ActionUseArea TREE_MODEL = new ActionUseArea("TREE_MODEL");
		/// <summary>Other spellings of the diagram canvas and the model tree.</summary>
		public static readonly ActionUseArea Diagram = CANVAS;
		public static readonly ActionUseArea Browser = TREE_MODEL;
		public static readonly ActionUseArea ACTION_ZONE = new ActionUseArea("ACTION_ZONE");
		public static readonly ActionUseArea OVERVIEW_DIAGRAM = new ActionUseArea("OVERVIEW_DIAGRAM");

		private static readonly string[] s_diagramWindow = { "CANVAS", "IN_DIAGRAM", "DiagramView", "DiagramElement", "OVERVIEW_DIAGRAM", "ACTION_ZONE",
			"Toolbox", "PALETTE", "Toolbar", "DiagramLocalMenu", "Page" };
		private static readonly string[] s_mainMenu = { "MENU", "MainMenu", "AREA_MAIN_MENU", "Menu", "Menubar", "DiagramMenus" };

		/// <summary>
		/// Where the IDE shows the area (the modules spell the areas each their own way): "diagram" for
		/// a diagram window's canvas, palette, toolbar and local menu, "menu" for the main menu and
		/// the product's menus, "model" for the model tree, the context menus and the rest.
		/// </summary>
		public string Place
		{
			get { return Array.IndexOf(s_diagramWindow, m_name) >= 0 ? "diagram" : Array.IndexOf(s_mainMenu, m_name) >= 0 ? "menu" : "model"; }
		}

		private readonly ActionUseArea m_selected;

		/// <summary>
		/// The area of a context: where the action was chosen (the menu, a toolbar, the context menu,
		/// ...), which also answers to where its subject was selected (Diagram, DiagramElement,
		/// ModelElement), as the platform's context does.
		/// </summary>
		public ActionUseArea(ActionUseArea chosen, ActionUseArea selected)
		{
			m_name = chosen.m_name;
			m_selected = selected;
		}

		public override bool Equals(object other)
		{
			ActionUseArea area = other as ActionUseArea;
			return area != null && (m_name == area.m_name || m_selected != null && m_selected.Equals(area) || area.m_selected != null && area.m_selected.Equals(this));
		}

		public override int GetHashCode() { return m_name.GetHashCode(); }
		public static bool operator ==(ActionUseArea a, ActionUseArea b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
		public static bool operator !=(ActionUseArea a, ActionUseArea b) { return !(a == b); }
	}

	public partial class ActionUIResource
	{
		private readonly string m_name;
		public ActionUIResource(string name) { m_name = name; }
		public override string ToString() { return m_name; }
		public static readonly ActionUIResource DEFAULT = new ActionUIResource("DEFAULT");
	}

	public partial interface IActionUIDescriptor
	{
		string Group { get; }
		int Position { get; }
		string GetUIResourceText(ActionUIResource resource);
	}

	public partial interface IActionContext
	{
		Element Subject { get; }
		IElementEnumerator GetSubjects();
		int SubjectCount { get; }
		string SubjectMetaclass { get; }
		ReferenceCollection Diagram { get; }
		string DiagramMetaclass { get; }
		Entity Template { get; }
		ActionUseArea UseArea { get; }
		object GetParameter(string name);
		/// <summary>Language of the subject's project.</summary>
		string Language { get; }
	}

	public partial interface IAction
	{
		string Id { get; }
		IActionUIDescriptor GetUIDescriptor(IActionContext context);
		bool IsApplicable(IActionContext context);
		bool CanApply(IActionContext context);
		bool Apply(IActionContext context);
		void PostApply(IActionContext context);
	}

	public partial interface IActionSet
	{
		int Count { get; }
		IAction this[int index] { get; }
	}

	public partial interface IActionRegistry
	{
		IAction GetAction(string id);
		/// <summary>The actions offered in a context: those whose infos match it (or that have none) and that find themselves applicable.</summary>
		IActionSet GetActions(IActionContext context);
		/// <summary>Every registered action, platform and modules.</summary>
		IActionSet GetAllActions();
	}

	public partial interface IContextCreator
	{
		IActionContext CreateContext(ActionUseArea area);
		void AddContextParameters(IActionContext context, IDictionary parameters);
	}

	public partial class ActionsAccess
	{
		public static IActionRegistry ActionRegistry { get; set; }
		public static IContextCreator ContextCreator { get; set; }
		public static Elrevia.Together.OpenAPI3.Actions.ToolBox.IToolboxManager ToolboxManager { get; set; }
	}

	public partial class ActionContext : IActionContext
	{
		private readonly ArrayList m_subjects = new ArrayList();
		private readonly Hashtable m_parameters = new Hashtable();

		public ActionContext(ActionUseArea area, params Element[] subjects)
		{
			UseArea = area;
			if (subjects != null)
				foreach (Element s in subjects)
					if (s != null) m_subjects.Add(s);
		}

		public Element Subject { get { return m_subjects.Count > 0 ? (Element)m_subjects[0] : null; } }
		public IElementEnumerator GetSubjects() { return new ListElementEnumerator(m_subjects); }
		public int SubjectCount { get { return m_subjects.Count; } }
		public string SubjectMetaclass { get { return Subject == null ? null : Subject.getUniqueName().getMetaclass(); } }
		public ReferenceCollection Diagram { get; set; }
		private string m_diagramMetaclass;
		public string DiagramMetaclass
		{
			get { return m_diagramMetaclass ?? (Diagram == null ? null : Diagram.getUniqueName().getMetaclass()); }
			set { m_diagramMetaclass = value; }
		}
		public Entity Template { get { return GetParameter("$template") as Entity; } set { SetParameter("$template", value); } }
		public ActionUseArea UseArea { get; private set; }
		public object GetParameter(string name) { return m_parameters[name]; }
		public void SetParameter(string name, object value) { m_parameters[name] = value; }
		public string Language { get { return Subject == null ? null : Subject.Language; } }
	}

	internal class ActionSet : IActionSet
	{
		private readonly ArrayList m_actions;
		public ActionSet(ArrayList actions) { m_actions = actions; }
		public int Count { get { return m_actions.Count; } }
		public IAction this[int index] { get { return (IAction)m_actions[index]; } }
	}
}

namespace Elrevia.Together.OpenAPI3.Actions.ToolBox
{
	public partial interface IToolboxPane
	{
		string Diagram { get; }
		string Caption { get; }
		IActionSet Actions { get; }
	}

	public partial interface IToolboxManager
	{
		IToolboxPane SelectedPane { get; set; }
		IAction SelectedAction { get; }
		IToolboxPane CreatePane(IActionContext context, string caption);
		bool AddPane(IToolboxPane pane);
		bool RemovePane(IToolboxPane pane);
		bool HasPane(IToolboxPane pane);
		IToolboxPane FindPane(string diagram);
		void Refresh();
		void ActionCompleted();
	}
}

namespace Elrevia.Together.OpenAPI3.Actions.Utils
{
	public partial class ActionUIDescriptor : IActionUIDescriptor
	{
		private readonly Hashtable m_texts = new Hashtable();

		public ActionUIDescriptor(string group, int position) { Group = group; Position = position; }

		public string Group { get; private set; }
		public int Position { get; private set; }
		public void SetUIResourceText(ActionUIResource resource, string text) { m_texts[resource] = text; }
		public string GetUIResourceText(ActionUIResource resource) { return m_texts[resource] as string; }
	}

	/// <summary>Tells where an action is offered: subject kinds, diagram kinds, language (null: any).</summary>
	public partial class ActionInfo
	{
		public ActionInfo(string actionId, string subject) : this(actionId, subject, null, null) { }
		public ActionInfo(string actionId, string subject, string diagram) : this(actionId, subject, diagram, null) { }

		public ActionInfo(string actionId, string subject, string diagram, string language)
			: this(actionId, subject == null ? null : new string[] { subject }, diagram == null ? null : new string[] { diagram })
		{
			Language = language;
		}

		public ActionInfo(string actionId, ICollection subjects) : this(actionId, subjects, null) { }

		public ActionInfo(string actionId, ICollection subjects, ICollection diagrams)
		{
			ActionId = actionId;
			Subjects = subjects;
			Diagrams = diagrams;
		}

		public string ActionId { get; private set; }
		public ICollection Subjects { get; private set; }
		public ICollection Diagrams { get; private set; }
		public string Language { get; private set; }

		/// <summary>
		/// The subject is of a kind named, by metaclass or registration class ("rc:Class"); inside a
		/// diagram, the diagram is of a kind named; outside any, the diagram kinds decide only where
		/// no subject kinds are named.
		/// </summary>
		public bool Matches(IActionContext context)
		{
			return (In(Subjects, context.SubjectMetaclass) || context.Subject != null && In(Subjects, context.Subject.getPropertyValue("$registrationClass")))
				&& (In(Diagrams, context.DiagramMetaclass) || Subjects != null && context.DiagramMetaclass == null)
				&& (Language == null || Language == context.Language);
		}

		private static bool In(ICollection names, string name)
		{
			if (names == null)
				return true;
			foreach (object n in names)
				if (Equals(n, name))
					return true;
			return false;
		}
	}

	public abstract partial class AbstractAction : IAction
	{
		public partial class ActionInitializer
		{
			public ActionInitializer(string id, ActionUIDescriptor descriptor)
			{
				Id = id;
				Descriptor = descriptor;
				UseAreas = new ArrayList();
				Subjects = new ArrayList();
				Diagrams = new ArrayList();
			}

			public string Id { get; set; }
			public ActionUIDescriptor Descriptor { get; private set; }
			public IList UseAreas { get; private set; }
			public IList Subjects { get; private set; }
			public IList Diagrams { get; private set; }
			public void SetUIDescriptor(ActionUIDescriptor descriptor) { Descriptor = descriptor; }
		}

		private readonly ActionInitializer m_initializer;

		protected AbstractAction(ActionInitializer initializer) { m_initializer = initializer; }

		public string Id { get { return m_initializer.Id; } }
		public IList UseAreas { get { return m_initializer.UseAreas; } }
		public IList Subjects { get { return m_initializer.Subjects; } }
		public IList Diagrams { get { return m_initializer.Diagrams; } }
		public virtual IActionUIDescriptor GetUIDescriptor(IActionContext context) { return m_initializer.Descriptor; }
		public virtual bool IsApplicable(IActionContext context) { return true; }
		public virtual bool CanApply(IActionContext context) { return true; }
		public abstract bool Apply(IActionContext context);
		public virtual void PostApply(IActionContext context) { }
	}
}

namespace Elrevia.Together.Actions.ServiceProvider
{
	using Elrevia.Together.OpenAPI3.Actions;

	/// <summary>Creates action contexts.</summary>
	public partial class ContextCreator : IContextCreator
	{
		/// <summary>
		/// A context in the area; in a diagram its subjects are what the active diagram has selected
		/// (the diagram itself when nothing is), as the diagram window's double click and keys expect.
		/// </summary>
		public IActionContext CreateContext(ActionUseArea area)
		{
			Elrevia.Together.OpenAPI3.Diagram.IDiagram diagram = area == ActionUseArea.IN_DIAGRAM ? Elrevia.Together.OpenAPI3.Diagram.DiagramManagerAccess.Manager.ActiveDiagram : null;
			if (diagram == null)
				return new ActionContext(area);
			ArrayList subjects = new ArrayList();
			foreach (Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement e in diagram.DiagramSelection.SelectedDiagramElements)
				subjects.Add(e.ElementEntity);
			return new ActionContext(new ActionUseArea(area, subjects.Count == 0 ? ActionUseArea.Diagram : ActionUseArea.DiagramElement),
				subjects.Count == 0 ? new Element[] { diagram.DiagramReference } : (Element[])subjects.ToArray(typeof(Element))) { Diagram = diagram.DiagramReference };
		}

		public void AddContextParameters(IActionContext context, IDictionary parameters)
		{
			foreach (DictionaryEntry p in parameters)
				((ActionContext)context).SetParameter((string)p.Key, p.Value);
		}
	}
}

namespace Elrevia.Together.Actions
{
	using Elrevia.Together.OpenAPI3.Actions;
	using Elrevia.Together.OpenAPI3.ModuleManager;

	/// <summary>
	/// The action registry: the platform's own actions plus the actions of every loaded module's
	/// action provider ("Module.ExtType.Action"). An id that only action infos name and that starts
	/// with "$create_" is the platform's create action for that kind.
	/// </summary>
	public partial class ActionManager : IActionRegistry
	{
		private readonly Hashtable m_platformActions = new Hashtable();

		public ActionManager()
		{
			Add(new CutAction());
			Add(new PasteAction());
			Add(new DeleteAction());
			Add(new CopyAction());
			Add(new OpenSourceAction());
			ActionsAccess.ActionRegistry = this;
			ActionsAccess.ContextCreator = new Elrevia.Together.Actions.ServiceProvider.ContextCreator();
		}

		private void Add(IAction action) { lock (m_platformActions) m_platformActions[action.Id] = action; }

		private IList Providers() { return ModuleManagerAccess.Manager.GetExtensionProviders("Module.ExtType.Action"); }

		public IAction GetAction(string id)
		{
			foreach (ActionExtensionProvider p in Providers())
				foreach (IAction a in p.Actions)
					if (a.Id == id)
						return a;
			lock (m_platformActions)
			{
				IAction action = m_platformActions[id] as IAction;
				if (action == null && id != null && id.StartsWith(CreateElementAction.PREFIX) && Infos(id).Count > 0)
					Add(action = new CreateElementAction(id));
				return action;
			}
		}

		public IList Infos(string id)
		{
			ArrayList infos = new ArrayList();
			foreach (ActionExtensionProvider p in Providers())
				foreach (ActionInfo info in p.ActionInfos)
					if (info.ActionId == id)
						infos.Add(info);
			return infos;
		}

		public IActionSet GetAllActions()
		{
			ArrayList ids = new ArrayList();
			foreach (ActionExtensionProvider p in Providers())
			{
				foreach (IAction a in p.Actions)
					if (!ids.Contains(a.Id)) ids.Add(a.Id);
				foreach (ActionInfo i in p.ActionInfos)
					if (!ids.Contains(i.ActionId)) ids.Add(i.ActionId);
			}
			lock (m_platformActions)
				foreach (string id in m_platformActions.Keys)
					if (!ids.Contains(id)) ids.Add(id);
			ArrayList actions = new ArrayList();
			foreach (string id in ids)
			{
				IAction a = GetAction(id);
				if (a != null)
					actions.Add(a);
			}
			return new ActionSet(actions);
		}

		public IActionSet GetActions(IActionContext context)
		{
			ArrayList offered = new ArrayList();
			IActionSet all = GetAllActions();
			for (int i = 0; i < all.Count; i++)
				if (IsOffered(all[i], context))
					offered.Add(all[i]);
			return new ActionSet(offered);
		}

		/// <summary>
		/// Offered in the use areas its initializer names (none named: any) where its initializer's
		/// subjects and diagrams or one of its infos match (an action that names neither and has no
		/// infos: everywhere), and the action finds itself applicable. The platform's cut, copy, paste
		/// and delete apply to every element of the model tree; infos extend them to diagram elements.
		/// </summary>
		public bool IsOffered(IAction action, IActionContext context)
		{
			AbstractAction declared = action as AbstractAction;
			if (declared != null && declared.UseAreas.Count > 0 && !declared.UseAreas.Contains(context.UseArea))
				return false;
			IList infos = Infos(action.Id);
			bool named = declared != null && (declared.Subjects.Count > 0 || declared.Diagrams.Count > 0);
			bool matched = infos.Count == 0 && !named || context.Diagram == null && (action is CutAction || action is CopyAction || action is PasteAction || action is DeleteAction);
			if (named)
				matched |= new ActionInfo(action.Id, declared.Subjects.Count == 0 ? null : declared.Subjects, declared.Diagrams.Count == 0 ? null : declared.Diagrams).Matches(context);
			foreach (ActionInfo info in infos)
				matched |= info.Matches(context);
			return matched && action.IsApplicable(context);
		}
	}

	/// <summary>The platform's create action for one kind: the CREATE performer for the kind, container (the element a reference shows) and language makes the element.</summary>
	public partial class CreateElementAction : AbstractAction
	{
		public const string PREFIX = "$create_";
		private const string Subroutine = "$create_subroutine";

		public CreateElementAction(string id) : this(id, 0) { }

		/// <summary>The create action for the kind, at that place (a module's priority) among the create actions.</summary>
		public CreateElementAction(string id, int position) : base(new ActionInitializer(id, new ActionUIDescriptor("$create", position)))
		{
			Metaclass = KindOf(id);
		}

		public string Metaclass { get; private set; }

		/// <summary>"$create_class" gives "Class", "$create_note_link" gives "Note Link", "$create_subroutine" an Operation (marked a subroutine), "$create_static_constructor" a Constructor, "$create_delegate_as_function" a Delegate (marked no subroutine), "$create_enumvalue" an EnumValue.</summary>
		public static string KindOf(string id)
		{
			if (id == Subroutine)
				return "Operation";
			if (id == "$create_static_constructor")
				return "Constructor";
			if (id == "$create_delegate_as_function")
				return "Delegate";
			if (id == "$create_enumvalue")
				return "EnumValue";
			string[] words = id.Substring(PREFIX.Length).Split('_');
			for (int i = 0; i < words.Length; i++)
				if (words[i].Length > 0)
					words[i] = char.ToUpperInvariant(words[i][0]) + words[i].Substring(1);
			return string.Join(" ", words);
		}

		private Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer Performer(IActionContext context)
		{
			Element parent = ModelSearchHelperAccess.EntityOf(context.Subject);
			return parent == null ? null : Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerRegistry.Find<Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer>(
				Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE,
				Metaclass, parent.getUniqueName().getMetaclass(), null, null, context.Language);
		}

		public override bool CanApply(IActionContext context)
		{
			Entity parent = ModelSearchHelperAccess.EntityOf(context.Subject);
			Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer performer = Performer(context);
			return parent != null && (performer == null ? !parent.isDeleted() : performer.IsCreatable(parent, Metaclass, context.Template));
		}

		public override bool Apply(IActionContext context)
		{
			Entity parent = ModelSearchHelperAccess.EntityOf(context.Subject);
			Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer performer = Performer(context);
			if (performer == null)
				performer = new Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer(Metaclass);
			Entity template = context.Template;
			if (Id == Subroutine || Id == "$create_delegate_as_function")
			{
				template = ModelAccess.getInstance().createEntityTemplate();
				template.setPropertyValue("$issubroutine", (Id == Subroutine).ToString());
			}
			Entity created = performer.PerformCreate(parent, Metaclass, template);
			ModelAccess.getInstance().applyTemplate(template, created);
			((ActionContext)context).SetParameter("$created", created);
			return created != null;
		}
	}

	/// <summary>Marks the subject (the entity a reference shows) to be moved by a later "$paste"; the model clipboard holds it cut, for a later "$paste_shortcut".</summary>
	public partial class CutAction : AbstractAction
	{
		public static Entity Clipboard;

		public CutAction() : base(new ActionInitializer("$cut", new ActionUIDescriptor("$edit", 1))) { }

		public override bool CanApply(IActionContext context)
		{
			Entity entity = ModelSearchHelperAccess.EntityOf(context.Subject);
			return entity != null && entity.getUniqueName().getMetaclass() != "Project";
		}

		/// <summary>Whether the element marked was copied ("$copy"): a later "$paste" then copies it.</summary>
		public static bool Copied;

		public override bool Apply(IActionContext context)
		{
			Clipboard = ModelSearchHelperAccess.EntityOf(context.Subject);
			Copied = false;
			ModelAccess.getInstance().getModelClipboard().Cut(new Element[] { context.Subject });
			return true;
		}
	}

	/// <summary>
	/// Moves the cut element into the subject (the entity a reference shows; for a diagram, the element it lies in unless
	/// the diagram holds elements of its kind itself, and the element is then shown on the diagram, as one made there), as the
	/// PASTE_ELEMENT performer for the two kinds and the language allows; a copied one is copied there, as that performer
	/// allows (a design node's performer copies it with the child nodes and links it takes), and a copy made in a diagram or a node it
	/// draws is drawn there with the nodes it holds.
	/// </summary>
	public partial class PasteAction : AbstractAction
	{
		public PasteAction() : base(new ActionInitializer("$paste", new ActionUIDescriptor("$edit", 2))) { }

		private static Elrevia.Together.ModelPerformers.CopyPaste.SciPasteNodePerformer Performer(Entity element, Entity container, string language)
		{
			Elrevia.Together.ModelPerformers.CopyPaste.SciPasteNodePerformer performer = Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerRegistry.Find<Elrevia.Together.ModelPerformers.CopyPaste.SciPasteNodePerformer>(
				Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT,
				element.getUniqueName().getMetaclass(), container.getUniqueName().getMetaclass(), language);
			return performer ?? new Elrevia.Together.ModelPerformers.CopyPaste.SciPasteNodePerformer();
		}

		/// <summary>The entity the subject shows, or for a diagram where it makes the element's kind (Holder): itself (as an interaction diagram holds its objects), the element it lies in, or none.</summary>
		private static Entity Container(IActionContext context)
		{
			Entity container = ModelSearchHelperAccess.EntityOf(context.Subject);
			return container is ReferenceCollection && container.getParent() != null ? (CutAction.Clipboard == null ? container.getParent() : container.Holder(CutAction.Clipboard.getUniqueName().getMetaclass())) : container;
		}

		public override bool CanApply(IActionContext context)
		{
			Entity container = Container(context);
			Entity element = CutAction.Clipboard;
			if (container == null || element == null || element.isDeleted())
				return false;
			Elrevia.Together.ModelPerformers.CopyPaste.SciPasteNodePerformer performer = Performer(element, ModelSearchHelperAccess.EntityOf(context.Subject), context.Language);
			return CutAction.Copied ? performer.IsCopyable(element, container, null) : performer.IsMovable(element, container, null);
		}

		public override bool Apply(IActionContext context)
		{
			Entity container = Container(context), pasted = CutAction.Clipboard;
			ReferenceCollection diagram = ModelSearchHelperAccess.EntityOf(context.Subject) as ReferenceCollection;
			if (CutAction.Copied)
			{
				pasted = Performer(CutAction.Clipboard, ModelSearchHelperAccess.EntityOf(context.Subject), context.Language).PerformCopy(CutAction.Clipboard, container);
				((ActionContext)context).SetParameter("$created", pasted);
			}
			else
			{
				ModelAccess.getInstance().Move(CutAction.Clipboard, container);
				CutAction.Clipboard = null;
				ModelAccess.getInstance().getModelClipboard().Clear();
			}
			Reference shown = diagram == null || pasted == null ? null : diagram.add(null, pasted, null);
			if (shown != null)
				shown.m_shownByModel = true;
			if (CutAction.Copied && pasted != null)
				ModelAccess.getInstance().showCopy(CutAction.Clipboard, pasted);
			return pasted != null;
		}
	}

	/// <summary>Marks the subject (the entity a reference shows) to be copied by a later "$paste" (the model clipboard holds it, for a later "$paste_shortcut"), where the PASTE_TO_CLIPBOARD performer for its kind and language lets it be copied.</summary>
	public partial class CopyAction : AbstractAction
	{
		public CopyAction() : base(new ActionInitializer("$copy", new ActionUIDescriptor("$edit", 1))) { }

		/// <summary>The PASTE_TO_CLIPBOARD performer for the kind and language (the modules register some for the kind, its parent's kind and language).</summary>
		private static Elrevia.Together.ModelPerformers.CopyPaste.SciCopyCutPerformer Performer(Entity entity)
		{
			Entity parent = entity.getParent();
			return Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerRegistry.Find<Elrevia.Together.ModelPerformers.CopyPaste.SciCopyCutPerformer>(
				Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_TO_CLIPBOARD, entity.getUniqueName().getMetaclass(), entity.Language)
				?? Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerRegistry.Find<Elrevia.Together.ModelPerformers.CopyPaste.SciCopyCutPerformer>(
				Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_TO_CLIPBOARD, entity.getUniqueName().getMetaclass(), parent == null ? null : parent.getUniqueName().getMetaclass(), entity.Language);
		}

		public override bool CanApply(IActionContext context)
		{
			Entity entity = ModelSearchHelperAccess.EntityOf(context.Subject);
			if (entity == null || entity.isDeleted() || entity.getUniqueName().getMetaclass() == "Project")
				return false;
			Elrevia.Together.ModelPerformers.CopyPaste.SciCopyCutPerformer performer = Performer(entity);
			return performer == null || performer.IsCopyable(entity);
		}

		public override bool Apply(IActionContext context)
		{
			CutAction.Clipboard = ModelSearchHelperAccess.EntityOf(context.Subject);
			CutAction.Copied = true;
			ModelAccess.getInstance().getModelClipboard().Copy(new Element[] { context.Subject });
			return true;
		}
	}

	/// <summary>
	/// Deletes the subjects (the entities references show) from the model, each as the DELETE
	/// performers for its kind, its parent's kind and language delete it (a declaration of the sources
	/// leaves them); what they refuse stays.
	/// </summary>
	public partial class DeleteAction : AbstractAction
	{
		public DeleteAction() : base(new ActionInitializer("$delete", new ActionUIDescriptor("$edit", 3))) { }

		public override bool CanApply(IActionContext context)
		{
			Entity entity = ModelSearchHelperAccess.EntityOf(context.Subject);
			return entity != null && !entity.isDeleted() && ModelAccess.getInstance().canDelete(entity);
		}

		public override bool Apply(IActionContext context)
		{
			bool deleted = true;
			for (IElementEnumerator e = context.GetSubjects(); e.MoveNext(); )
			{
				Entity entity = ModelSearchHelperAccess.EntityOf(e.CurrentElement);
				if (entity != null && !entity.isDeleted())
					entity.delete();
				deleted &= entity != null && entity.isDeleted();
			}
			return deleted;
		}
	}

	/// <summary>Opens the declaration of the subject (the entity a reference shows) in the IDE's editor, through the IDE service, as the QA views open a source element.</summary>
	public partial class OpenSourceAction : AbstractAction
	{
		public OpenSourceAction() : base(new ActionInitializer("$open_source", new ActionUIDescriptor("$select", 2))) { }

		private static Elrevia.SCI.SciElement Source(IActionContext context)
		{
			Entity entity = ModelSearchHelperAccess.EntityOf(context.Subject);
			Elrevia.SCI.SciElement source = entity == null ? null : Element.Source(entity);
			return source != null && source.Positions != null ? source : null;
		}

		public override bool CanApply(IActionContext context)
		{
			return Source(context) != null && Elrevia.Together.InternalAPI.IDEInterop.IdeService.Instance != null;
		}

		public override bool Apply(IActionContext context)
		{
			Elrevia.SCI.SciElement source = Source(context);
			Elrevia.Together.InternalAPI.IDEInterop.IdeService.Instance.SelectElement(source, source.Positions.StartOffset, source.Positions.StartOffset);
			return true;
		}
	}
}
