// Stands in for the platform parts the documentation generator (GenDoc) calls: model containers and
// diagram references (Elrevia.Together.OpenAPI3.Model.*), meta categories, multi-valued
// properties, the designer configuration per project (OpenAPI3.Config), the model optimizer and
// command processor (OpenAPI3.Model, OpenAPI3.Commands) and the debug monitor (InternalAPI.Diagnostics).
using System;
using System.Collections;
using System.IO;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	public partial class Element
	{
		public MetaInfo getMetaInfo() { return ModelAccess.getInstance().getMetaInfo(getPropertyValue("$registrationClass")); }

		/// <summary>
		/// The values of a multi-valued property: the N-th value's sub-properties are kept under
		/// "key[N].sub", its text under "key[N]".
		/// </summary>
		public PropertyEnumeration properties(string key)
		{
			ArrayList values = new ArrayList();
			for (int n = 0; ; n++)
			{
				string prefix = key + "[" + n + "]";
				Property p = new Property(getPropertyValue(prefix));
				foreach (DictionaryEntry e in m_properties)
					if (((string)e.Key).StartsWith(prefix + "."))
						p.m_sub[((string)e.Key).Substring(prefix.Length + 1)] = e.Value;
				if (p.Value == null && p.m_sub.Count == 0)
					break;
				values.Add(p);
			}
			return new PropertyList(values);
		}
	}

	public partial class Property
	{
		internal readonly Hashtable m_sub = new Hashtable();
		internal Property(string value) { Value = value; }
		public string Value { get; private set; }
		public PropertyMap getSubproperties() { return new SubProperties(m_sub); }

		private partial class SubProperties : PropertyMap
		{
			private readonly Hashtable m_map;
			public SubProperties(Hashtable map) { m_map = map; }
			public string getPropertyValue(string key) { return m_map[key] as string; }
		}
	}

	internal class PropertyList : PropertyEnumeration
	{
		private readonly IList m_list;
		private int m_index;
		public PropertyList(IList list) { m_list = list; }
		public bool hasMoreElements() { return m_index < m_list.Count; }
		public Property next() { return (Property)m_list[m_index++]; }
		public int getCount() { return m_list.Count; }
	}

	/// <summary>Categories by meta type: diagrams ("mt:Class Diagram"), the project, links, else nodes.</summary>
	public partial class MetaInfo
	{
		private static readonly string[] s_links = { "Association", "Generalization", "Implementation", "Dependency", "Link", "Note Link", "Message", "Transition", "Control Flow", "Object Flow" };

		public string TheMetaclass
		{
			get { return TheMetaType == null ? null : TheMetaType.Substring(TheMetaType.LastIndexOf(':') + 1); }
		}

		public string TheMetaCategory
		{
			get
			{
				string metaclass = TheMetaclass;
				if (metaclass == null)
					return null;
				if (metaclass.EndsWith("Diagram"))
					return "Category_Diagram";
				if (metaclass == "Project")
					return "Category_Project";
				return Array.IndexOf(s_links, metaclass) >= 0 || metaclass.EndsWith(" Link") ? "Category_Link" : "Category_Node";
			}
		}

		/// <summary>The platform's own bookkeeping kinds; a model of the user has none.</summary>
		public bool IsInternal { get { return false; } }
	}

	/// <summary>Children of an entity: model entities (childEntities) and diagrams (childReferenceCollections).</summary>
	public partial class Entity : Container
	{
		public EntityEnumeration childEntities()
		{
			ArrayList list = new ArrayList();
			foreach (Element child in m_children)
				if (child is Entity && !(child is Reference))
					list.Add(child);
			return new ListEntityEnumeration(list);
		}

		public ReferenceCollectionEnumeration childReferenceCollections()
		{
			ArrayList list = new ArrayList();
			foreach (Element child in m_children)
				if (child is ReferenceCollection)
					list.Add(child);
			return new ReferenceList(list);
		}

		/// <summary>The children (see children()) with the default diagram, which the model tree leaves to the entity's own node.</summary>
		internal EntityEnumeration childrenAndDefaultDiagram()
		{
			ArrayList list = new ArrayList();
			foreach (Element child in m_children)
				if (ReferenceCollection.IsDefault(child))
					list.Add(child);
			for (EntityEnumeration e = children(); e.hasMoreElements(); )
			{
				Entity child = e.next();
				if (!list.Contains(child))
					list.Add(child);
			}
			return new ListEntityEnumeration(list);
		}
	}

	public partial interface Container
	{
		ReferenceCollectionEnumeration childReferenceCollections();
	}

	public partial class ModelAccess
	{
		/// <summary>The model holds projects only.</summary>
		public ReferenceCollectionEnumeration childReferenceCollections() { return new ReferenceList(new ArrayList()); }
	}

	internal class ReferenceList : ReferenceEnumeration, ReferenceCollectionEnumeration
	{
		private readonly IList m_list;
		private int m_index;
		public ReferenceList(IList list) { m_list = list; }
		public bool hasMoreElements() { return m_index < m_list.Count; }
		Reference ReferenceEnumeration.next() { return (Reference)m_list[m_index++]; }
		ReferenceCollection ReferenceCollectionEnumeration.next() { return (ReferenceCollection)m_list[m_index++]; }
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Enums
{
	using Elrevia.Together.OpenAPI3.Model.Elements;

	public partial interface PropertyEnumeration
	{
		bool hasMoreElements();
		Property next();
		int getCount();
	}

	public partial interface ReferenceEnumeration
	{
		bool hasMoreElements();
		Reference next();
	}

	public partial interface ReferenceCollectionEnumeration
	{
		bool hasMoreElements();
		ReferenceCollection next();
	}
}

namespace Elrevia.Together.OpenAPI3.Config
{
	/// <summary>How generated documentation is navigated: frames, or one frame with anchors.</summary>
	public enum NavigationViewType { NAVIGATION_TYPE_MULTI, NAVIGATION_TYPE_SINGLE }

	public partial interface IDesignerConfigItem
	{
		object Value { get; set; }
	}

	public partial interface IDesignerConfigItems
	{
		/// <summary>The item of that name, null when there is none.</summary>
		IDesignerConfigItem this[string name] { get; }
	}

	public partial interface IDesignerConfig
	{
		IDesignerConfigItems Items { get; }
		IDesignerConfigItem CreateItem(string name, Type type, object value);
	}

	/// <summary>
	/// One level of the designer configuration (the solution, or a project). It starts with the
	/// defaults that the plug-ins ship in the installation's "config" folder as "*.defaults" files,
	/// one "Name=Type:Value" a line (Type: bool, string, or an enum of the platform).
	/// </summary>
	public partial class DesignerConfig : IDesignerConfig, IDesignerConfigItems
	{
		private readonly Hashtable m_items = new Hashtable();

		private class ConfigItem : IDesignerConfigItem
		{
			public object Value { get; set; }
		}

		public DesignerConfig()
		{
			string folder = Path.Combine(PluginConfigAccess.GetInstallationDirectory(), "config");
			if (!Directory.Exists(folder))
				return;
			foreach (string file in Directory.GetFiles(folder, "*.defaults"))
				foreach (string line in File.ReadAllLines(file))
				{
					int eq = line.IndexOf('='), colon = eq < 0 ? -1 : line.IndexOf(':', eq);
					if (eq <= 0 || colon < 0 || line.TrimStart().StartsWith("#"))
						continue;
					string type = line.Substring(eq + 1, colon - eq - 1).Trim(), text = line.Substring(colon + 1).Trim();
					object value = type == "bool" ? (object)bool.Parse(text) : type == "string" ? text
						: Enum.Parse(typeof(DesignerConfig).Assembly.GetType(type, true), text);
					CreateItem(line.Substring(0, eq).Trim(), value.GetType(), value);
				}
		}

		public IDesignerConfigItem this[string name] { get { return m_items[name] as IDesignerConfigItem; } }

		public IDesignerConfigItems Items { get { return this; } }

		public IDesignerConfigItem CreateItem(string name, Type type, object value)
		{
			ConfigItem item = new ConfigItem();
			item.Value = value;
			m_items[name] = item;
			return item;
		}
	}

	/// <summary>The solution's configuration and one per open project.</summary>
	public partial class TogetherConfigManager
	{
		private readonly Hashtable m_projects = new Hashtable();
		private DesignerConfig m_solution;

		public IDesignerConfig GetConfigForSolution()
		{
			if (m_solution == null)
				m_solution = new DesignerConfig();
			return m_solution;
		}

		/// <summary>Null when no project of that name is open.</summary>
		public IDesignerConfig GetConfigForProject(string projectName)
		{
			bool open = false;
			foreach (Elrevia.Together.OpenAPI3.Model.Elements.Entity p in Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().Projects)
				open |= p.getName() == projectName;
			if (!open)
				return null;
			if (m_projects[projectName] == null)
				m_projects[projectName] = new DesignerConfig();
			return (IDesignerConfig)m_projects[projectName];
		}
	}

	public partial class TogetherConfigManagerAccess
	{
		public static readonly TogetherConfigManager Instance = new TogetherConfigManager();
	}
}

namespace Elrevia.Together.OpenAPI3.Config
{
	public partial interface IPluginConfig
	{
		string getDirectory(PluginConfigDirectory directory);
	}

	public partial class PluginConfigAccess : IPluginConfig
	{
	}
}

namespace Elrevia.Together.OpenAPI3.Model
{
	/// <summary>Brackets a long run over the model (one process id a run).</summary>
	public partial interface IModelResourceOptimizer
	{
		void Start(string processId);
		void Finish(string processId);
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	/// <summary>The in-memory model keeps every element loaded: a run only records which processes are open.</summary>
	internal class ModelResourceOptimizer : Elrevia.Together.OpenAPI3.Model.IModelResourceOptimizer
	{
		private readonly ArrayList m_running = new ArrayList();
		public void Start(string processId) { lock (m_running) m_running.Add(processId); }
		public void Finish(string processId) { lock (m_running) m_running.Remove(processId); }
	}

	public partial class ModelAccess
	{
		private readonly ModelResourceOptimizer m_optimizer = new ModelResourceOptimizer();
		public Elrevia.Together.OpenAPI3.Model.IModelResourceOptimizer getOptimizer() { return m_optimizer; }
	}
}

namespace Elrevia.Together.InternalAPI.Diagnostics
{
	/// <summary>Debug traces, written to standard error.</summary>
	public partial class DebugMonitor
	{
		public enum TraceCategory { Info, Warning, Error }

		public static void Trace(object source, TraceCategory category, string text, string detail)
		{
			Console.Error.WriteLine("[" + category + "] " + (source == null ? "" : source.GetType().Name + ": ") + text + " " + detail);
		}
	}

	public partial class GlobalLog
	{
		public void TraceException(string module, object source, Exception e)
		{
			TraceException(module, source == null ? null : source.GetType().Name, e);
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Actions
{
	public partial class ActionUIResource
	{
		public static readonly ActionUIResource ShortText = new ActionUIResource("ShortText");
		public static readonly ActionUIResource SmallImage = new ActionUIResource("SmallImage");
	}

	public partial class ActionUseArea
	{
		public static readonly ActionUseArea DiagramMenus = new ActionUseArea("DiagramMenus");
	}

	public partial interface IActionUIDescriptorEx : IActionUIDescriptor
	{
		System.Drawing.Image GetUIResourceImage(ActionUIResource resource);
	}
}

namespace Elrevia.Together.OpenAPI3.Actions.Utils
{
	using Elrevia.Together.OpenAPI3.Actions;

	public partial class ActionUIDescriptor : IActionUIDescriptorEx
	{
		private readonly Hashtable m_bitmaps = new Hashtable();
		public void SetUIResourceImage(ActionUIResource resource, System.Drawing.Image image) { m_bitmaps[resource] = image; }
		public System.Drawing.Image GetUIResourceImage(ActionUIResource resource) { return m_bitmaps[resource] as System.Drawing.Image; }
	}

	public abstract partial class AbstractAction
	{
		public partial class ActionInitializer
		{
			public ActionInitializer(string id, IActionUIDescriptorEx descriptor) : this(id, (ActionUIDescriptor)descriptor) { }
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Resources
{
	using Elrevia.Together.OpenAPI3.Model.Elements;

	public partial interface IResourceManager
	{
		/// <summary>The image of a kind ("TransparentSmall", ...) that the modules register for the element's metaclass; null when none is.</summary>
		System.Drawing.Bitmap GetImageResource(string kind, Element element);
	}
}

namespace Elrevia.Together.Core.Resources
{
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
	using Elrevia.Together.OpenAPI3.Resources;

	public partial class ResourceManager
	{
		public System.Drawing.Bitmap GetImageResource(string kind, Element element)
		{
			string metaclass = element.getUniqueName().getMetaclass();
			foreach (ResourceExtensionProvider provider in Elrevia.Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager.GetExtensionProviders("Module.ExtType.Resource"))
			{
				string name = provider.GetResourceName(metaclass, BitmapType.MODEL, element.Language) ?? provider.GetResourceName(metaclass, BitmapType.MODEL, null);
				if (name != null)
					return provider.ResProvider.GetBitmap(name);
			}
			return null;
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	using Elrevia.Together.OpenAPI3.Model.Enums;

	public partial interface PropertyMap
	{
		bool hasProperty(string key);
		PropertyEnumeration properties(string key);
	}

	public partial class Property
	{
		private partial class SubProperties
		{
			public bool hasProperty(string key) { return m_map.ContainsKey(key); }
			public PropertyEnumeration properties(string key) { return new PropertyList(new ArrayList()); }
		}
	}

	public partial class ReferenceCollection
	{
		/// <summary>The reference on this diagram that shows the entity, null when it is not shown.</summary>
		public Reference FindReferenceForOrigin(Entity origin)
		{
			return origin == null ? null : findReference(origin.getUniqueName().getID());
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Utils
{
	using Elrevia.Together.OpenAPI3.Model.Elements;

	public partial class ModelSearchHelper
	{
		/// <summary>The nearest enclosing entity of one of the kinds.</summary>
		public static Entity FindParentByMetaclass(Element element, string[] metaclasses)
		{
			for (Entity e = element == null ? null : element.getParent(); e != null; e = e.getParent())
				if (Array.IndexOf(metaclasses, e.getUniqueName().getMetaclass()) >= 0)
					return e;
			return null;
		}

		/// <summary>
		/// The diagram an entity holds for itself: the one marked "$defaultDiagram", else its first;
		/// when it holds none, the default diagram of the package or project it lies in (a class, an
		/// interface, a pattern); null for any other (an element a diagram holds, a member).
		/// </summary>
		public static Entity FindDiagramForEntity(Entity entity)
		{
			ReferenceCollection first = null;
			for (ReferenceCollectionEnumeration e = entity.childReferenceCollections(); e.hasMoreElements(); )
			{
				ReferenceCollection diagram = e.next();
				if (diagram.hasProperty("$defaultDiagram"))
					return diagram;
				if (first == null)
					first = diagram;
			}
			Entity parent = entity.getParent();
			if (first == null && parent != null && (parent.getUniqueName().getMetaclass() == "Package" || parent.getUniqueName().getMetaclass() == "Project"))
				return FindDiagramForEntity(parent);
			return first;
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Commands
{
	public delegate void CommandHandler(object[] data);

	/// <summary>A command that runs a handler with its data.</summary>
	public partial class Command
	{
		private readonly CommandHandler m_handler;
		private readonly object[] m_data;

		public Command(CommandHandler handler) : this(handler, new object[0]) { }
		public Command(CommandHandler handler, object[] data) { m_handler = handler; m_data = data; }

		public void Execute() { m_handler(m_data); }
	}

	public partial interface ICommandProcessor
	{
		/// <summary>Runs a command that leaves no undo step.</summary>
		void ExecuteCommand(Command command);
	}
}

namespace Elrevia.Together.InternalAPI.Util.Undo
{
	public partial class CommandProcessor
	{
		public void ExecuteCommand(Elrevia.Together.OpenAPI3.Commands.Command command) { command.Execute(); }
	}
}

namespace Elrevia.Together.OpenAPI3.Diagram
{
	/// <summary>Paints a whole diagram, in diagram coordinates, on a graphics.</summary>
	public partial interface IDiagramPainter
	{
		void paintDiagram(System.Drawing.Graphics g);
	}

	public partial interface IDiagramService
	{
		/// <summary>The extent of the drawn diagram from its origin (the argument: a zoom of 0 or 100 for actual size).</summary>
		System.Drawing.Size getDiagramSize(int zoom);
		/// <summary>The area the diagram draws in: from the origin to its extent.</summary>
		System.Drawing.Rectangle getDiagramBounds(int zoom);
		IDiagramPainter DiagramPainter { get; }
	}
}

namespace Elrevia.Together.InternalAPI.Diagram
{
	using System.Drawing;
	using Elrevia.Together.OpenAPI3.Diagram;

	public partial class DiagramService
	{
		public Size getDiagramSize(int zoom)
		{
			Rectangle r = RootShape.DisplayBox;
			float scale = zoom <= 0 ? 1 : zoom / 100f;
			return new Size((int)(System.Math.Max(r.Right, 0) * scale), (int)(System.Math.Max(r.Bottom, 0) * scale));
		}

		public Rectangle getDiagramBounds(int zoom)
		{
			return new Rectangle(Point.Empty, getDiagramSize(zoom));
		}

		public IDiagramPainter DiagramPainter { get { return new Painter(this); } }

		private class Painter : IDiagramPainter
		{
			private readonly DiagramService m_diagram;
			public Painter(DiagramService diagram) { m_diagram = diagram; }

			public void paintDiagram(Graphics g)
			{
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				m_diagram.RootShape.paint(new DiagramGraphics(g));
			}
		}
	}
}
