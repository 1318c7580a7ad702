/*
 * A tree of model nodes that backs the editor's TreeView, where each node holds a kind, optional
 * data, a parent link and a list of children. CreateRoot builds the fixed five-section root.
 * AddToTree mirrors a subtree into WinForms nodes whose Tags point back at the model nodes. Detach
 * unlinks a node from its parent. Callers keep the model and the TreeView in step by changing
 * both.
 */
using System;
using System.Collections;
using System.Windows.Forms;

internal partial class DesignTreeNode
{
	private NodeData data;
	private DesignTreeNode parent;
	private ArrayList children;

	/// <summary>
	/// The root always has General, Input, Output, Locals and Body as its children, in that order;
	/// code that reads children by index depends on this.
	/// </summary>
	public static DesignTreeNode CreateRoot()
	{
		DesignTreeNode root = new DesignTreeNode(null, NodeKind.Root, null);
		root.children.Add(new DesignTreeNode(root, NodeKind.General, null));
		root.children.Add(new DesignTreeNode(root, NodeKind.Input, null));
		root.children.Add(new DesignTreeNode(root, NodeKind.Output, null));
		root.children.Add(new DesignTreeNode(root, NodeKind.Locals, null));
		root.children.Add(new DesignTreeNode(root, NodeKind.Body, null));
		return root;
	}

	protected DesignTreeNode(DesignTreeNode objParent, DesignTreeNode.NodeKind enKind, NodeData objData)
	{
		data = null;
		parent = null;
		// A new node always starts with no children, so ChildCount is zero until something adds to
		// this list.
		children = new ArrayList();
		parent = objParent;
		kind = enKind;
		data = objData;
	}

	public DesignTreeNode Parent
	{
		get
		{
			return parent;
		}
	}

	public int ChildCount
	{
		get
		{
			return children.Count;
		}
	}

	public DesignTreeNode GetChild(int index)
	{
		return children[index] as DesignTreeNode;
	}

	public DesignTreeNode.NodeKind Kind
	{
		get
		{
			return kind;
		}
	}

	public NodeData Data
	{
		get
		{
			return data;
		}
	}

	/// <summary>
	/// With addSelf false, this node's children go straight under targetNode, so a caller can
	/// supply an existing TreeNode for this node, as LoadTree does for the root; each recursive
	/// call passes true.
	/// </summary>
	public void AddToTree(TreeNode targetNode, bool addSelf)
	{
		TreeNode node = null;
		if (addSelf)
		{
			node = targetNode.Nodes.Add(this.GetCaption());
			node.Tag = this;
		}
		else
		{
			node = targetNode;
		}
		for (int i = 0; i < this.ChildCount; i++)
		{
			this.GetChild(i).AddToTree(node, true);
		}
	}

	/// <summary>
	/// Only the model link is removed; the matching TreeNode has to be removed separately.
	/// </summary>
	public void Detach()
	{
		if (this.Parent != null)
		{
			this.Parent.children.Remove(this);
		}
	}

	/// <summary>
	/// Returns the largest child offset plus 10. Text that fails to parse counts as 0. Example:
	/// values "10", "x" and "30" give 30 + 10 = 40, and no children give 10.
	/// </summary>
	private int GetNextOffset()
	{
		int maxOffset = 0;
		for (int i = 0; i < this.ChildCount; i++)
		{
			DesignTreeNode child = this.GetChild(i);
			string text = (child.Data as ValueNodeData).Value;
			int offset = 0;
			try
			{
				// int.Parse throws on null, empty, non-numeric or overflowing text; the catch
				// leaves offset at 0 then.
				offset = int.Parse(text);
			}
			catch (Exception)
			{
			}
			if (offset >= maxOffset)
			{
				maxOffset = offset;
			}
		}
		return maxOffset + 10;
	}
}
