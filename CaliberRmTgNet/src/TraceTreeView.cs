using System.Windows.Forms;

/// <summary>
/// a tree of the pane: one labelled root node holding what the view shows
/// </summary>
class TraceTreeView : TreeView
{
	public TreeNode RootNode()
	{
		return Nodes.Count == 0 ? null : Nodes[0];
	}

	public TreeNode GetRootNode()
	{
		return RootNode();
	}
}
