// Stands in for the platform's element trees and choosers as the interaction diagrams (DiagramInteraction) use them:
// a tree model whose roots are given by id and whose nodes list the children a model chooses and
// names, a tree view over it that can be sorted and selected by id, and a chooser dialog around such
// a tree that takes the selected element when the chooser accepts it (one made with a title alone,
// as DesignPatterns' NamespaceChooser, over the whole model's tree).
namespace Elrevia.Together.OpenAPI3.ModelView
{
	public enum ModelViewSortType
	{
		MODEL_SORT_OFF,
		MODEL_SORT_ON
	}
}

namespace Elrevia.Together.InternalAPI.UI.Trees
{
	using System.Windows.Forms;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.Model.Enums;
	using Elrevia.Together.OpenAPI3.ModelView;

	public partial interface IModelTreeNode
	{
		Element ModelElement { get; }
		Entity ModelElementAsEntity { get; }
	}

	public partial class ElementTreeModel
	{
		public virtual bool IsElementVisible(Element element)
		{
			return element != null && !element.isDeleted();
		}

		public virtual string GetNodeText(IModelTreeNode node)
		{
			return node.ModelElement.getPropertyValue("$name");
		}

		protected virtual Enumeration getNodeContent(IModelTreeNode node)
		{
			Entity entity = node.ModelElementAsEntity;
			return entity == null ? null : entity.childEntities();
		}

		/// <summary>Fills a tree node with the visible content the model gives for its element, each with its own.</summary>
		internal void Expand(ElementTreeNode node)
		{
			node.Nodes.Clear();
			EntityEnumeration content = getNodeContent(node) as EntityEnumeration;
			while (content != null && content.hasMoreElements())
			{
				Entity child = content.next();
				if (!IsElementVisible(child))
					continue;
				ElementTreeNode childNode = new ElementTreeNode(this, child);
				node.Nodes.Add(childNode);
				Expand(childNode);
			}
			node.Text = GetNodeText(node);
		}
	}

	internal class ElementTreeNode : TreeNode, IModelTreeNode
	{
		public ElementTreeNode(ElementTreeModel model, Element element)
		{
			ModelElement = element;
			Tag = element.getUniqueName().getID();
			Text = model.GetNodeText(this);
		}

		public Element ModelElement { get; private set; }
		public Entity ModelElementAsEntity { get { return ModelElement as Entity; } }
	}

	public partial class ElementTreeView : ITreeSelection
	{
		private int pendingSelection = -1;

		public ElementTreeView()
		{
		}

		public ElementTreeView(ElementTreeModel model)
		{
			this.model = model;
		}

		/// <summary>A tree of the whole model: the projects, each holding what it holds.</summary>
		internal static ElementTreeView OfModel()
		{
			ElementTreeModel model = new ElementTreeModel();
			foreach (Entity project in ModelAccess.getInstance().Projects)
				model.AddRoot(project.getUniqueName().getID());
			return new ElementTreeView(model);
		}

		public ModelViewSortType SortType
		{
			get { return Sorted ? ModelViewSortType.MODEL_SORT_ON : ModelViewSortType.MODEL_SORT_OFF; }
			set { Sorted = value == ModelViewSortType.MODEL_SORT_ON; }
		}

		public ITreeSelection Selection { get { return this; } }

		/// <summary>The roots as elements, each filled, once in the tree, with the content its model gives (in the tree's order when it is sorted).</summary>
		public void RebuildContent()
		{
			Nodes.Clear();
			foreach (int id in model.Roots)
			{
				Element e = ModelAccess.getInstance().findElement(id);
				if (e == null)
					continue;
				ElementTreeNode node = new ElementTreeNode(model, e);
				Nodes.Add(node);
				model.Expand(node);
			}
			if (pendingSelection != -1)
				SetSelection(pendingSelection);
		}

		public void SetSelection(int id)
		{
			TreeNode found = Find(Nodes, id);
			pendingSelection = found == null ? id : -1;
			if (found != null)
				SelectedNode = found;
		}

		public int Selected
		{
			get { return SelectedNode == null || !(SelectedNode.Tag is int) ? -1 : (int)SelectedNode.Tag; }
		}

		private static TreeNode Find(TreeNodeCollection nodes, int id)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Tag is int && (int)node.Tag == id)
					return node;
				TreeNode inner = Find(node.Nodes, id);
				if (inner != null)
					return inner;
			}
			return null;
		}
	}
}

namespace Elrevia.Together.InternalAPI.UI.Choosers
{
	using Elrevia.Together.InternalAPI.UI.Trees;
	using Elrevia.Together.OpenAPI3.Model.Elements;

	public partial class ElementChooser
	{
		/// <summary>
		/// A chooser over a tree, which has the focus and shows the element selected in it; OK is
		/// enabled while that element may be chosen, and takes it.
		/// </summary>
		public ElementChooser(ElementTreeView tree) : this()
		{
			ModelTree = tree;
			tree.Dock = System.Windows.Forms.DockStyle.Fill;
			Controls.Add(tree);
			tree.BringToFront();
			ActiveControl = tree;
			myButtonOK.Enabled = false;
			Load += delegate { tree.RebuildContent(); };
			tree.AfterSelect += delegate
			{
				Element e = ModelAccess.getInstance().findElement(tree.Selected);
				SelectedElement = CanSelectElement(e) ? e : null;
				myButtonOK.Enabled = SelectedElement != null;
			};
		}

		public ElementTreeView ModelTree { get; private set; }
	}
}

namespace Elrevia.Together.OpenAPI3.Inspector
{
	/// <summary>Decides whether a value may be set through an editor.</summary>
	public partial interface IPropertyValidator
	{
		bool CanSetValue(string value);
	}
}

namespace Elrevia.Together.OpenAPI3.Inspector.Basics
{
	public partial class PropertyEditor
	{
		public virtual IPropertyValidator Validator { get { return null; } }
	}

	public partial class InspectorProperty
	{
		/// <summary>The editor named by the property's descriptor, unless a property brings its own.</summary>
		public virtual IPropertyEditor Editor
		{
			get { return PropertyManagerAccess.PropertyManager.GetEditor(descriptor.EditorId); }
		}
	}
}
