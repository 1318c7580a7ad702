// Stands in for the platform parts the QA user interface (018_QAui) calls: the plug-in base class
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
	/// <summary>An XML file with a named root element, read when it exists.</summary>
	public partial class XDocument
	{
		private readonly string m_file;
		private readonly string m_rootName;
		private readonly string m_encoding;
		private XmlDocument m_doc;

		public XDocument(string file, string rootName, string encoding)
		{
			m_file = file;
			m_rootName = rootName;
			m_encoding = encoding;
			m_doc = new XmlDocument();
			if (file != null && System.IO.File.Exists(file))
				m_doc.Load(file);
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

namespace Elrevia.Together.InternalAPI.IDEInterop
{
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
