// Stands in for the platform parts the pattern module (DesignPatterns) builds on: dynamic action lists,
// toolbox action state, element chooser filtering, the design model's property/delete performers
// and its diagram-storage element. Called members only.
namespace Elrevia.Together.OpenAPI3.Actions
{
	/// <summary>An action that stands for a list of actions made when the menu opens.</summary>
	public partial interface IDynamicAction
	{
		IAction[] Actions(IActionContext objContext);
	}
}

namespace Elrevia.Together.OpenAPI3.Actions.ToolBox
{
	/// <summary>A toolbox action that tells whether its tool is enabled.</summary>
	public partial interface IToolboxActionState
	{
		bool IsEnabled(IActionContext context);
	}
}

namespace Elrevia.Together.InternalAPI.UI.Choosers
{
	using Elrevia.Together.OpenAPI3.Model.Elements;

	public partial class ElementChooser
	{
		public ElementChooser(string title, string helpKeyword) : this(Elrevia.Together.InternalAPI.UI.Trees.ElementTreeView.OfModel())
		{
			Text = title;
			HelpKeyword = helpKeyword;
		}

		/// <summary>Whether the element may be chosen; every element may, unless a chooser narrows it.</summary>
		protected virtual bool CanSelectElement(Element element)
		{
			return element != null;
		}
	}
}

namespace Elrevia.Together.DesignModel.DSModel
{
	/// <summary>A node or link of the diagram storage.</summary>
	public partial interface IDSDiagramElement : IDSElement
	{
		void setProperty(string name, string value);
	}
}

namespace Elrevia.Together.ModelBasics.DesignPerformers
{
	using Elrevia.Together.DesignModel.DSModel;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

	/// <summary>Reads and sets the properties of design elements.</summary>
	public partial class PropertiesPerformer : PropertyPerformer
	{
	}

	/// <summary>Deletes a design element.</summary>
	public partial class DMDeletePerformer
	{
		protected virtual bool Delete(Entity entity)
		{
			entity.delete();
			return entity.isDeleted();
		}
	}

	public partial class DMCreateLinkPerformer
	{
		/// <summary>The name of a link new in the diagram storage: its metaclass, numbered among the source's children.</summary>
		protected virtual UniqueNameDescriptor createUNDescriptor(IDSDiagramElement newDSLink, string linkMetaclass, Entity source, Entity destination)
		{
			return base.Create(source, linkMetaclass, null, source, destination);
		}
	}

	public partial class DMPerformerUtil
	{
		/// <summary>The diagram-storage element behind a model element, if the element is kept there.</summary>
		public static object FindDSElement(Entity entity)
		{
			return entity as IDSDiagramElement;
		}
	}

	/// <summary>The unique name of an element already in the diagram storage.</summary>
	public partial class DesignUniqueNameDescriptorAdapter : UniqueNameDescriptor
	{
		public DesignUniqueNameDescriptorAdapter(IDSDiagramElement element) : base(((Entity)element).getUniqueName().getMetaclass(), ((Entity)element).getUniqueName().getName())
		{
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Actions
{
	public partial class ActionUIResource
	{
		public static readonly ActionUIResource ActionText = new ActionUIResource("ActionText");
		public static readonly ActionUIResource ActionImage = new ActionUIResource("ActionImage");
		public static readonly ActionUIResource MnemonicText = new ActionUIResource("MnemonicText");
		public static readonly ActionUIResource POPUPActionImage = new ActionUIResource("POPUPActionImage");
		public static readonly ActionUIResource ToolboxBitmap = new ActionUIResource("ToolboxBitmap");
		public static readonly ActionUIResource ToolboxText = new ActionUIResource("ToolboxText");
		public static readonly ActionUIResource BitmapSmall = new ActionUIResource("BitmapSmall");
	}

	public partial class ActionUseArea
	{
		public static readonly ActionUseArea Menubar = new ActionUseArea("Menubar");
		public static readonly ActionUseArea DiagramElement = new ActionUseArea("DiagramElement");
		public static readonly ActionUseArea ModelElement = new ActionUseArea("ModelElement");
	}
}

namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
	using System.Collections;

	public partial class MetaData
	{
		public MetaData(string metaclass, string category) : this(metaclass)
		{
			Category = category;
		}

		public string Category { get; private set; }
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	using System.Collections;
	using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

	public partial class MetaInfo
	{
		private MetaData Data { get { return TheMetaType == null ? null : MetaDataRegistry.Get(TheMetaType.Substring(TheMetaType.LastIndexOf(':') + 1)); } }

		/// <summary>The metaclasses a node of this kind may hold.</summary>
		public string[] ChildNodes
		{
			get { MetaData data = Data; return data == null ? null : (string[])data.m_children.ToArray(typeof(string)); }
		}

		/// <summary>The link kinds that may start at a node of this kind.</summary>
		public string[] OutgoingLinks
		{
			get
			{
				MetaData data = Data;
				if (data == null)
					return null;
				ArrayList links = new ArrayList(data.m_outgoing.Keys);
				foreach (string link in data.m_selfLinks)
					if (!links.Contains(link))
						links.Add(link);
				return (string[])links.ToArray(typeof(string));
			}
		}

		/// <summary>The metaclasses a link of the given kind may end at, from a node of this kind.</summary>
		public string[] getLinkDestinations(string linkMetaclass)
		{
			MetaData data = Data;
			if (data == null)
				return null;
			ArrayList destinations = data.m_outgoing[linkMetaclass] == null ? new ArrayList() : new ArrayList((ArrayList)data.m_outgoing[linkMetaclass]);
			if (data.m_selfLinks.Contains(linkMetaclass) && !destinations.Contains(data.Metaclass))
				destinations.Add(data.Metaclass);
			return (string[])destinations.ToArray(typeof(string));
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	using System.Collections;
	using Elrevia.Together.OpenAPI3.Model.Enums;

	public partial class ReferenceCollection
	{
		/// <summary>Every reference on this diagram that shows the entity.</summary>
		public ReferenceEnumeration FindReferencesForOrigin(Entity origin)
		{
			ArrayList found = new ArrayList();
			ReferenceEnumeration all = references();
			while (all.hasMoreElements())
			{
				Reference r = all.next();
				if (origin != null && r.getEntity() == origin)
					found.Add(r);
			}
			return new ReferenceList(found);
		}
	}

	public partial class Element
	{
		/// <summary>Whether the model lets the element be deleted (the element is there and is no project).</summary>
		public bool canDelete()
		{
			Entity entity = this as Entity;
			return !isDeleted() && (entity == null || ModelAccess.getInstance().canDelete(entity));
		}
	}
}

namespace Elrevia.Together.InternalAPI.Util.XmlUtil
{
	using System.Collections;
	using System.Xml;

	public partial class XDocument
	{
		public XDocument(string file, string rootName) : this(file, rootName, "utf-8") { }

		/// <summary>An existing XML file whose root is taken as it is.</summary>
		public XDocument(string file) : this(file, "document", "utf-8") { }
	}

	public partial class XDocNode
	{
		/// <summary>Removes the node's children and attributes.</summary>
		public void Clear()
		{
			m_element.RemoveAll();
		}

		/// <summary>All child elements.</summary>
		public XDocNodes GetChilds()
		{
			XDocNodes nodes = new XDocNodes();
			foreach (XmlNode child in m_element.ChildNodes)
				if (child is XmlElement)
					nodes.Add(new XDocNode((XmlElement)child));
			return nodes;
		}

		/// <summary>Puts each child element's attribute of the given name into the table, under the child's name.</summary>
		public void CollectProperties(string attribute, IDictionary properties)
		{
			foreach (XmlNode child in m_element.ChildNodes)
				if (child is XmlElement && ((XmlElement)child).HasAttribute(attribute))
					properties[child.Name] = ((XmlElement)child).GetAttribute(attribute);
		}
	}

	public partial class XDocNodes
	{
		/// <summary>Keeps only the nodes whose parent is the given node (when only is set).</summary>
		public void SetParentFilter(XDocNode parent, bool only)
		{
			if (!only)
				return;
			for (int i = m_nodes.Count - 1; i >= 0; i--)
				if (((XDocNode)m_nodes[i]).m_element.ParentNode != parent.m_element)
					m_nodes.RemoveAt(i);
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Diagram.Shape
{
	public partial interface IElementLinkShape
	{
		/// <summary>Whether the link's start may be moved to another node.</summary>
		bool StartReroutable { set; }
		/// <summary>Whether the link's end may be moved to another node.</summary>
		bool EndReroutable { set; }
	}
}

namespace Elrevia.Together.InternalAPI.UI
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public partial class VsStyleMenuItem
	{
		public VsStyleMenuItem(string text, EventHandler onClick, Shortcut shortcut) : base(text, onClick, shortcut) { }

		/// <summary>The image shown beside the item's text.</summary>
		public Image Icon { get; set; }
	}
}
