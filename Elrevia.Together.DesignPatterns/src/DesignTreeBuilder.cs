/*
 * Adds a child to the model node held in the selected TreeNode's Tag, applies the visibility
 * picked in the combo box, mirrors the new node and its direct children into the TreeView, then
 * selects and focuses it.
 */
using System.Windows.Forms;

internal partial class DesignTreeBuilder
{
	public static void PopulateChildNodes(TreeView designTree, ComboBox cmbControlVisibility)
	{
		TreeNode selectedNode = designTree.SelectedNode;
		if (selectedNode == null)
		{
			return;
		}
		DesignTreeNode nodeData = selectedNode.Tag as DesignTreeNode;
		if (nodeData == null)
		{
			return;
		}
		DesignTreeNode tmp = nodeData.AddChild();
		SetVisibility(tmp, cmbControlVisibility.SelectedIndex);
		designTree.BeginUpdate();
		TreeNode newnode = selectedNode.Nodes.Add(tmp.GetCaption());
		newnode.Tag = tmp;
		// Only one level of the new node's children is mirrored here; any deeper descendants get
		// no TreeNodes from this method.
		for (int i = 0; i < tmp.ChildCount; i++)
		{
			DesignTreeNode data = tmp.GetChild(i);
			TreeNode node = newnode.Nodes.Add(data.GetCaption());
			node.Tag = data;
		}
		designTree.EndUpdate();
		designTree.SelectedNode = newnode;
		designTree.Focus();
	}
}
