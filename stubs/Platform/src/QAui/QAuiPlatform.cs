// Stands in for the platform parts the QA user interface (Elrevia.Together.QAui) calls: the plug-in base class
// (OpenAPI3.Extensibility.TogetherPlugin), the XML document helper (InternalAPI.Util.XmlUtil),
// the property sheet (InternalAPI.UI.PropertySheet), the undo manager contract, the diagram paint
// options, the VS-style menu item and the list sort order.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml;

namespace Elrevia.Together.OpenAPI3.Extensibility
{
	/// <summary>A plug-in with the platform's load stages; Install runs OnInstall.</summary>
	public abstract partial class TogetherPlugin : ITogetherPlugin
	{
		public virtual void OnPreload() { }
		public virtual void OnInstall() { }
		public virtual void OnLoad() { }
		public virtual void OnUnload() { }
		public void Install() { OnInstall(); }
	}
}

namespace Elrevia.Together.InternalAPI.Util.XmlUtil
{
	/// <summary>An XML file with a named root element, read when it exists (either path separator is taken).</summary>
	public partial class XDocument
	{
		private readonly string m_file;
		private readonly string m_rootName;
		private readonly string m_encoding;
		private XmlDocument m_doc;

		public XDocument(string file, string rootName, string encoding)
		{
			m_file = file == null ? null : file.Replace(System.IO.Path.DirectorySeparatorChar == '/' ? '\\' : '/', System.IO.Path.DirectorySeparatorChar);
			m_rootName = rootName;
			m_encoding = encoding;
			m_doc = new XmlDocument();
			if (m_file != null && System.IO.File.Exists(m_file))
				m_doc.Load(m_file);
			if (m_doc.DocumentElement == null)
				Clear();
		}

		public XDocNode Root { get { return new XDocNode(m_doc.DocumentElement); } }

		public void Clear()
		{
			m_doc = new XmlDocument();
			m_doc.AppendChild(m_doc.CreateXmlDeclaration("1.0", m_encoding, null));
			m_doc.AppendChild(m_doc.CreateElement(m_rootName));
		}

		public bool Save()
		{
			try
			{
				m_doc.Save(m_file);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}

	public partial class XDocNode
	{
		internal readonly XmlElement m_element;

		internal XDocNode(XmlElement element) { m_element = element; }

		public string Name { get { return m_element.Name; } }

		public XDocNode AddNode(string name)
		{
			return new XDocNode((XmlElement)m_element.AppendChild(m_element.OwnerDocument.CreateElement(name)));
		}

		/// <summary>The attribute's text, or null when it is absent.</summary>
		public string GetAttribute(string name)
		{
			return m_element.HasAttribute(name) ? m_element.GetAttribute(name) : null;
		}

		public string GetAttribute(string name, string defaultValue)
		{
			return m_element.HasAttribute(name) ? m_element.GetAttribute(name) : defaultValue;
		}

		public void SetAttribute(string name, string value) { m_element.SetAttribute(name, value); }

		/// <summary>The child elements with the given name.</summary>
		public XDocNodes GetChilds(string name)
		{
			XDocNodes nodes = new XDocNodes();
			foreach (XmlNode child in m_element.ChildNodes)
				if (child is XmlElement && child.Name == name)
					nodes.Add(new XDocNode((XmlElement)child));
			return nodes;
		}

		public override bool Equals(object obj)
		{
			XDocNode other = obj as XDocNode;
			return other != null && other.m_element == m_element;
		}

		public override int GetHashCode() { return m_element.GetHashCode(); }
	}

	public partial class XDocNodes
	{
		private readonly ArrayList m_nodes = new ArrayList();
		private int m_onlyCount;

		internal void Add(XDocNode node) { m_nodes.Add(node); }

		public int Count { get { return m_nodes.Count; } }

		public XDocNode this[int index] { get { return (XDocNode)m_nodes[index]; } }

		/// <summary>The count of nodes the last filtered enumerator yields.</summary>
		public int OnlyCount { get { return m_onlyCount; } }

		/// <summary>The nodes whose parent is the given node (only) or all of them.</summary>
		public IEnumerator GetParentFilteredEnumerator(XDocNode parent, bool only)
		{
			ArrayList list = new ArrayList();
			foreach (XDocNode node in m_nodes)
				if (!only || node.m_element.ParentNode == parent.m_element)
					list.Add(node);
			m_onlyCount = list.Count;
			return list.GetEnumerator();
		}
	}
}

namespace Elrevia.Together.InternalAPI.Util.Gui.List
{
	public enum SortOrder { None, Ascending, Descending }
}

namespace Elrevia.Together.InternalAPI.Undo
{
	public partial interface IUndoUnit
	{
		string Description { get; }
	}

	public partial interface IUndoManager : IDisposable
	{
		bool CanUndo();
		bool CanRedo();
		void Undo();
		void Undo(int count);
		void Redo();
		void Redo(int count);
		IUndoUnit[] GetUndoUnits();
		IUndoUnit[] GetRedoUnits();
	}
}

namespace Elrevia.Together.DrawingSurface
{
	/// <summary>How a drawing is painted: to the screen, to a printer or to an image.</summary>
	public partial class PaintOptions
	{
		public bool Printing;
		public bool Image;
	}
}

namespace Elrevia.Together.InternalAPI.UI
{
	/// <summary>A context-menu item in the IDE's style (a plain menu item here).</summary>
	public partial class VsStyleMenuItem : MenuItem
	{
		public VsStyleMenuItem(string text, EventHandler onClick) : base(text, onClick) { }
	}
}

namespace Elrevia.Together.InternalAPI.UI.PropertySheet
{
	public delegate void PropertyChangedEventHandler(ITgPropertyGrid sender, IPropertySheetItem item);

	public partial interface IPropertySheetItem
	{
		string Name { get; }
		object Value { get; set; }
	}

	/// <summary>One row of a property sheet: name, value type, value, label, converter, editor.</summary>
	public partial class PropertySheetItem : IPropertySheetItem
	{
		public PropertySheetItem(string name, Type type, object value, string displayName, string category, string description)
		{
			Name = name;
			Type = type;
			Value = value;
			DisplayName = displayName;
			Category = category;
			Description = description;
		}

		public string Name { get; private set; }
		public Type Type { get; private set; }
		public object Value { get; set; }
		public string DisplayName { get; private set; }
		public string Category { get; private set; }
		public string Description { get; private set; }
		public TypeConverter Converter { get; set; }
		public UITypeEditor Editor { get; set; }
	}

	public partial interface ITgPropertyGrid
	{
		IList Items { get; }
		PropertyGrid PropertyGridControl { get; }
		event PropertyChangedEventHandler OnPropertyChanged;
	}

	/// <summary>A WinForms property grid showing the sheet's items.</summary>
	public partial class PropertySheet
	{
		private readonly SheetGrid m_grid = new SheetGrid();

		public ITgPropertyGrid TgPropertyGrid { get { return m_grid; } }

		private class SheetGrid : ITgPropertyGrid, ICustomTypeDescriptor
		{
			private readonly ItemList m_items;
			private readonly PropertyGrid m_control = new PropertyGrid();

			public SheetGrid()
			{
				m_items = new ItemList(this);
				m_control.ToolbarVisible = false;
				m_control.PropertySort = PropertySort.NoSort;
			}

			public IList Items { get { return m_items; } }
			public PropertyGrid PropertyGridControl { get { return m_control; } }
			public event PropertyChangedEventHandler OnPropertyChanged;

			internal void Changed() { m_control.SelectedObject = this; }

			internal void Fire(PropertySheetItem item)
			{
				if (OnPropertyChanged != null)
					OnPropertyChanged(this, item);
			}

			public PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return GetProperties(); }

			public PropertyDescriptorCollection GetProperties()
			{
				ArrayList list = new ArrayList();
				foreach (PropertySheetItem item in m_items)
					list.Add(new ItemDescriptor(this, item));
				return new PropertyDescriptorCollection((PropertyDescriptor[])list.ToArray(typeof(PropertyDescriptor)));
			}

			public AttributeCollection GetAttributes() { return AttributeCollection.Empty; }
			public string GetClassName() { return null; }
			public string GetComponentName() { return null; }
			public TypeConverter GetConverter() { return null; }
			public EventDescriptor GetDefaultEvent() { return null; }
			public PropertyDescriptor GetDefaultProperty() { return null; }
			public object GetEditor(Type editorBaseType) { return null; }
			public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
			public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }
			public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
		}

		private class ItemList : ArrayList
		{
			private readonly SheetGrid m_grid;
			public ItemList(SheetGrid grid) { m_grid = grid; }
			public override int Add(object value)
			{
				int i = base.Add(value);
				m_grid.Changed();
				return i;
			}
		}

		private class ItemDescriptor : PropertyDescriptor
		{
			private readonly SheetGrid m_grid;
			private readonly PropertySheetItem m_item;

			public ItemDescriptor(SheetGrid grid, PropertySheetItem item) : base(item.Name, null)
			{
				m_grid = grid;
				m_item = item;
			}

			public override string DisplayName { get { return m_item.DisplayName ?? m_item.Name; } }
			public override string Description { get { return m_item.Description; } }
			public override string Category { get { return m_item.Category; } }
			public override TypeConverter Converter { get { return m_item.Converter ?? base.Converter; } }
			public override object GetEditor(Type editorBaseType)
			{
				return m_item.Editor != null && editorBaseType == typeof(UITypeEditor) ? m_item.Editor : base.GetEditor(editorBaseType);
			}
			public override Type ComponentType { get { return typeof(SheetGrid); } }
			public override bool IsReadOnly { get { return false; } }
			public override Type PropertyType { get { return m_item.Type; } }
			public override bool CanResetValue(object component) { return false; }
			public override object GetValue(object component) { return m_item.Value; }
			public override void ResetValue(object component) { }
			public override bool ShouldSerializeValue(object component) { return false; }
			public override void SetValue(object component, object value)
			{
				m_item.Value = value;
				m_grid.Fire(m_item);
			}
		}
	}
}

namespace Elrevia.Together.InternalAPI.QA
{
	/// <summary>The service that holds the QA chart documents the IDE opens, by file name.</summary>
	public partial interface IQADocumentManager
	{
		Elrevia.Together.InternalAPI.Diagram.IDiagramDocument getDocument(string fileName);
	}
}

namespace Elrevia.Together
{
	using Elrevia.Together.InternalAPI.IDEInterop;

	/// <summary>
	/// The IDE services the QA views call beyond IIdeService. Without an IDE (no service
	/// registered) they do nothing, and dialogs get no owner window.
	/// </summary>
	public static partial class IdeServiceQAExtensions
	{
		extension(IIdeService ide)
		{
			/// <summary>The IDE's main window: the first open form of the process, if any.</summary>
			public IWin32Window MainIDEWindow
			{
				get { return ide == null || Application.OpenForms.Count == 0 ? null : Application.OpenForms[0]; }
			}

			/// <summary>Text shown in the IDE's status bar (written to the console here).</summary>
			public string StatusBarText
			{
				set { Console.WriteLine(value); }
			}

			/// <summary>Applies the IDE's user-interface language to this thread.</summary>
			public void InitLocale()
			{
			}

			/// <summary>Shows the element in the editor with the given text selected.</summary>
			public void SelectElementInCenter(object element, int startOffset, int endOffset)
			{
				if (ide != null)
					ide.SelectElement(element, startOffset, endOffset);
			}

			/// <summary>Opens the file a source object stands in.</summary>
			public void OpenSourceFile(object sourceObject)
			{
				if (ide != null)
					ide.SelectElement(sourceObject, 0);
			}
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Actions.Utils
{
	public abstract partial class AbstractAction
	{
		/// <summary>Whether the action applies to a selection of several elements at once.</summary>
		public virtual bool CanProcessSeveralSubjects { get { return false; } }
	}
}

namespace Elrevia.Together.OpenAPI3.SCI
{
	using Elrevia.SCI;
	using Elrevia.Together.OpenAPI3.Model.Elements;

	public partial class SciHelper
	{
		/// <summary>The source project of the element's project (same name), or null.</summary>
		public SciProject FindSciProject(Entity entity)
		{
			Entity project = entity == null || "Project".Equals(entity.getUniqueName().getMetaclass()) ? entity : entity.Project;
			return project == null ? null : FindSciProject(project.getPropertyValue("$name"));
		}

		/// <summary>
		/// The source element a model element below a project stands for: the class, namespace or
		/// class member with the same dotted name below the project (a member's own name may hold dots,
		/// as an explicit implementation's does; of overloads, the one with the element's parameters,
		/// see Declares; of types of one name, Box and Box&lt;T&gt;, the one declared where the sources
		/// last put it); null for a project itself.
		/// </summary>
		public SciElement FindSciElement(Entity entity)
		{
			SciProject project = FindSciProject(entity);
			if (project == null || "Project".Equals(entity.getUniqueName().getMetaclass()))
				return null;
			string name = ModelAccess.QualifiedName(entity);
			name = name.Substring(name.IndexOf('.') + 1);
			com.tormera.openapi.sci.SciProject p = (com.tormera.openapi.sci.SciProject)project;
			object found = p.findClass(name);
			if (found != null && Entity.Taken(entity.getParent(), entity, entity.getUniqueName().getMetaclass(), entity.getName(), null))
				found = (object)(FindSciElementAt(entity) as com.tormera.openapi.sci.SciClass) ?? found;
			if (found == null)
				found = p.findNamespace(name);
			int dot = name.Length - entity.getName().Length - 1;
			com.tormera.openapi.sci.SciClass owner = found == null && dot > 0 ? p.findClass(name.Substring(0, dot)) : null;
			if (owner != null)
				for (java.util.Enumeration e = owner.members(); e.hasMoreElements() && found == null; )
				{
					com.tormera.openapi.sci.SciElement m = (com.tormera.openapi.sci.SciElement)e.nextElement();
					if (m.getName() == name.Substring(dot + 1) && Declares(entity, m))
						found = m;
				}
			return found as SciElement;
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	using Elrevia.Together.OpenAPI3.Model.Enums;

	/// <summary>Read access to an element's properties.</summary>
	public partial interface PropertyMap
	{
		string getPropertyValue(string key);
	}

	public partial class Element : PropertyMap
	{
	}

	/// <summary>An element holding child entities.</summary>
	public partial interface Container
	{
		EntityEnumeration childEntities();
	}

	/// <summary>What the model knows about a registration class: its meta type ("rc:Class" is "mt:Class").</summary>
	public partial class MetaInfo
	{
		public MetaInfo(string metaType) { TheMetaType = metaType; }
		public string TheMetaType { get; private set; }
	}

	/// <summary>The model: its top-level entities (the projects) and its meta information.</summary>
	public partial interface Model : Container
	{
		MetaInfo getMetaInfo(string registrationClass);
	}

	public partial class ModelAccess : Model
	{
		public EntityEnumeration childEntities() { return new ListEntityEnumeration(Projects); }

		public MetaInfo getMetaInfo(string registrationClass)
		{
			if (registrationClass == null)
				return new MetaInfo(null);
			return new MetaInfo("mt:" + registrationClass.Substring(registrationClass.IndexOf(':') + 1));
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Utils
{
	using Elrevia.Together.OpenAPI3.Model.Elements;

	public partial class ModelSearchHelper
	{
		/// <summary>The nearest enclosing entity of the given kind, the element itself included when asked.</summary>
		public static Entity FindParentByMetaclass(Element element, string metaclass, bool includeSelf)
		{
			for (Element e = element == null ? null : includeSelf ? element : element.getParent(); e != null; e = e.getParent())
				if (e is Entity && metaclass.Equals(e.getUniqueName().getMetaclass()))
					return (Entity)e;
			return null;
		}
	}
}

namespace Elrevia.Together.InternalAPI.Util
{
	using Elrevia.Together.OpenAPI3.Model.Elements;

	public partial class ProjectUtils
	{
		/// <summary>A design project is a model without source code (no source language).</summary>
		public static bool IsDesignProject(Entity project)
		{
			return project.getPropertyValue("$language") == null;
		}
	}
}

namespace Elrevia.Together.OpenAPI3.IDECore.Project
{
	using System.Collections;

	public partial interface IIdeProjectEnumerator
	{
		bool MoveNext();
		IIdeProject CurrentProject { get; }
	}

	public partial class IdeProjectGroup
	{
		public IIdeProjectEnumerator ProjectEnumerator { get { return new ProjectList(m_projects); } }

		private class ProjectList : IIdeProjectEnumerator
		{
			private readonly IEnumerator m_e;
			public ProjectList(ArrayList projects) { m_e = ((ArrayList)projects.Clone()).GetEnumerator(); }
			public bool MoveNext() { return m_e.MoveNext(); }
			public IIdeProject CurrentProject { get { return (IIdeProject)m_e.Current; } }
		}
	}

	public partial class IdeProjectManager
	{
		/// <summary>The folder that keeps the model support files of library projects.</summary>
		public string GetLibrariesModelSupportFolderPath()
		{
			return System.IO.Path.Combine(Elrevia.Together.OpenAPI3.Config.PluginConfigAccess.GetInstallationDirectory(), "Libraries");
		}
	}

	public static partial class IdeProjectQAExtensions
	{
		extension(IIdeProject project)
		{
			/// <summary>The folder the project lies in.</summary>
			public string Folder
			{
				get { return System.IO.Directory.Exists(project.Path) ? project.Path : System.IO.Path.GetDirectoryName(project.Path); }
			}
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Config
{
	public enum PluginConfigDirectory { QA_APPLICATION_HOME, QA_USER_APPLICATION_HOME, PLUGINCFGDIR_JARS, PLUGIN_CONFIG, TRANSLATIONS }

	public partial class PluginConfigAccess
	{
		/// <summary>
		/// A folder of the installation: the setting "qa.home" (default: the installation folder,
		/// which holds the audit plug-in's "audit" folder), the plug-ins' configuration folder and its
		/// translations (the setting of the same name; default: "config" in the installation folder)
		/// or "user.home" (default: the user's application data folder).
		/// </summary>
		public string getDirectory(PluginConfigDirectory directory)
		{
			if (directory == PluginConfigDirectory.QA_APPLICATION_HOME)
				return GetValue("qa.home") ?? GetInstallationDirectory();
			if (directory == PluginConfigDirectory.PLUGINCFGDIR_JARS || directory == PluginConfigDirectory.PLUGIN_CONFIG)
				return GetValue(directory.ToString()) ?? System.IO.Path.Combine(GetInstallationDirectory(), "config");
			if (directory == PluginConfigDirectory.TRANSLATIONS)
				return GetValue(directory.ToString()) ?? System.IO.Path.Combine(GetInstallationDirectory(), "config", "translations");
			return GetValue("user.home") ?? Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		}
	}
}

namespace Elrevia.Together.DrawingSurface
{
	public partial class PaintOptions
	{
		/// <summary>Scale in percent (100: actual size).</summary>
		public int Zoom = 100;
	}
}

namespace Elrevia.Together.DrawingSurface.Util
{
	public static partial class ZoomHelper
	{
		/// <summary>A length scaled by a zoom in percent, rounded.</summary>
		public static int roundScale(int value, int zoom)
		{
			return (int)Math.Round(value * zoom / 100.0);
		}

		public static System.Drawing.Size roundScale(System.Drawing.Size size, int zoom)
		{
			return new System.Drawing.Size(roundScale(size.Width, zoom), roundScale(size.Height, zoom));
		}
	}
}

namespace Elrevia.Together.InternalAPI.Diagnostics
{
	/// <summary>The platform's diagnostic log (written to standard error).</summary>
	public partial class GlobalLog
	{
		public static readonly GlobalLog Instance = new GlobalLog();

		public void Trace(int level, string module, string category, string source, string text)
		{
			Console.Error.WriteLine("[" + module + "] " + text);
		}

		public void Trace(int level, string module, string category, string source, string text, string detail)
		{
			Console.Error.WriteLine("[" + module + "] " + text + Environment.NewLine + detail);
		}

		public void TraceException(string module, string category, Exception e)
		{
			Console.Error.WriteLine("[" + module + "] " + e);
		}

		public void TraceException(string module, string category, Exception e, string text)
		{
			Console.Error.WriteLine("[" + module + "] " + text + Environment.NewLine + e);
		}
	}
}

namespace Elrevia.Together.OpenAPI3.ModuleManager
{
	using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

	public partial interface IExtensionManager
	{
		void Load(ActionExtensionProvider provider);
	}

	/// <summary>Loads a module's action provider: the provider joins the module manager as a module named after its group.</summary>
	public partial class ExtensionManagerAccess : IExtensionManager
	{
		public static readonly IExtensionManager Manager = new ExtensionManagerAccess();

		public void Load(ActionExtensionProvider provider)
		{
			BaseModule module = new BaseModule(provider.Group);
			module.registerExtensionProvider("Module.ExtType.Action", provider);
			ModuleManagerAccess.Manager.Load(module);
		}
	}
}

namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
	using System.Collections;
	using Elrevia.Together.OpenAPI3.Actions.Utils;

	public partial class ActionExtensionProvider
	{
		private readonly ArrayList m_groups = new ArrayList();

		public ActionExtensionProvider() { }
		public ActionExtensionProvider(string group) { Group = group; }

		/// <summary>The name of the module group the provider belongs to.</summary>
		public string Group { get; private set; }
		public void AddActionGroup(ActionGroup group) { m_groups.Add(group); }
	}
}

namespace Elrevia.Together.OpenAPI3.Actions.Utils
{
	using Elrevia.Together.OpenAPI3.Actions;
	using Elrevia.Together.OpenAPI3.Resources;

	/// <summary>A group of actions in a menu, at a position.</summary>
	public partial class ActionGroup
	{
		public ActionGroup(string id, int position) { Id = id; Position = position; }
		public string Id { get; private set; }
		public int Position { get; private set; }
	}

	/// <summary>The kinds of action; the folders spell the node-creating and link-creating kinds in several ways, each one value.</summary>
	public enum ActionKind
	{
		Default, State, CLICK, ActionDialog, Command, DYNAMIC, DesignTime, Flat, Idle, InvisibleAction, ModelMenu, Modifying, Normal,
		TOGGLE_ACTION, ToggleAction, Tool, UI,
		CREATE, CREATE_ELEMENT = CREATE, ActionApplication = CREATE, Create = CREATE, Creative = CREATE, PUSH_ACTION = CREATE,
		SHADOW_PATH, CREATE_LINK = SHADOW_PATH, CreateLink = SHADOW_PATH, LINK = SHADOW_PATH, Extended = SHADOW_PATH, ActionConstructiveCreateLink = SHADOW_PATH
	}

	public partial class ActionUIDescriptor
	{
		private readonly System.Collections.Hashtable m_images = new System.Collections.Hashtable();

		public void SetUIResourceText(ActionUIResource resource, string text, IResourceProvider provider)
		{
			SetUIResourceText(resource, text);
		}

		/// <summary>The image of the action, named in the provider's resources.</summary>
		public void SetUIResourceImage(ActionUIResource resource, string name, IResourceProvider provider)
		{
			m_images[resource] = name;
		}
	}

	public abstract partial class AbstractAction
	{
		protected AbstractAction() : this(new ActionInitializer()) { }

		/// <summary>Takes the id, descriptor, kind and lists of the initializer.</summary>
		protected void Initialize(ActionInitializer initializer)
		{
			m_initializer.CopyFrom(initializer);
		}

		public partial class ActionInitializer
		{
			public ActionInitializer() : this(null, null) { }

			public ActionKind Kind { get; set; }

			public ActionUIDescriptor UIDescriptor
			{
				get { return Descriptor; }
				set { SetUIDescriptor(value); }
			}

			internal void CopyFrom(ActionInitializer other)
			{
				Id = other.Id;
				Descriptor = other.Descriptor;
				Kind = other.Kind;
				UseAreas = other.UseAreas;
				Subjects = other.Subjects;
				Diagrams = other.Diagrams;
			}
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Actions
{
	public partial class ActionUIResource
	{
		public static readonly ActionUIResource Text = new ActionUIResource("Text");
		public static readonly ActionUIResource Description = new ActionUIResource("Description");
		public static readonly ActionUIResource Image = new ActionUIResource("Image");
	}

	public partial class ActionUseArea
	{
		public static readonly ActionUseArea DiagramLocalMenu = new ActionUseArea("DiagramLocalMenu");
	}
}
