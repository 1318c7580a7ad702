using System.Windows.Forms;
using Starbase.CaliberRM.Interop;
using CaliberRmTgNet;

/// <summary>
/// the requirements of the current project and baseline, as the server's tree, less those the filters drop
/// </summary>
class RequirementTreeView : TraceTreeView
{
	public RequirementTreeView()
	{
		Nodes.Add(new LabeledTreeNode(StringResources.Instance().GetString("all_reqs_node_title"), 3));
	}

	public void Reload()
	{
		string project = Config.GetInstance().GetProperty("LastProjectName", "");
		string baseline = Config.GetInstance().GetProperty("LastBaselineName", "");
		BeginUpdate();
		RootNode().Nodes.Clear();
		try
		{
			RequirementTree tree = CaliberClient.GetInstance().IsConnected() ? CaliberClient.GetInstance().GetRequirementTree(project, baseline) : null;
			if (tree != null)
				AddNode(RootNode(), tree.Root);
			if (RootNode().Nodes.Count == 0)
				RootNode().Nodes.Add(new NoRequirementsNode());
			RootNode().ExpandAll();
		}
		finally
		{
			EndUpdate();
		}
	}

	public new void Refresh()
	{
		Reload();
	}

	/// <summary>
	/// selects the node at the given full path, if the tree still has it
	/// </summary>
	public void SelectPath(string FullPath)
	{
		PathMatcher matcher = new PathMatcher(FullPath);
		TreeNodeSearch.FindNode(RootNode(), matcher);
		if (matcher.Found != null)
			SelectedNode = matcher.Found;
	}

	/// <summary>
	/// opens the node so the requirements added under it show
	/// </summary>
	public void ExpandNode(TreeNode Node)
	{
		Node.Expand();
	}

	/// <summary>
	/// shows a requirement just created on the server under the given node
	/// </summary>
	public RequirementNode AddRequirement(TreeNode Parent, RequirementKey Key)
	{
		RequirementNode node = new RequirementNode(Key, ReqLivingStatus.Alive, true);
		Parent.Nodes.Add(node);
		return node;
	}

	private void AddNode(TreeNode Parent, RequirementTreeNode SvrNode)
	{
		if (SvrNode.RequirementNode && !PassesFilters(SvrNode))
			return;
		TreeNode node = NodeFactory.CreateNode(SvrNode);
		if (node == null)
			return;
		Parent.Nodes.Add(node);
		foreach (RequirementTreeNode child in SvrNode.Children)
			AddNode(node, child);
	}

	private bool PassesFilters(RequirementTreeNode SvrNode)
	{
		if (FilterRegistry.GetInstance().AreAllFiltersOff())
			return true;
		IRequirement req = CaliberClient.GetInstance().GetSession().getRequirement(((ICaliberObjectID)SvrNode.AssociatedObjectID).IDNumber);
		return FilterRegistry.GetInstance().PassesFilters(req);
	}

	private class PathMatcher : ITreeNodeFilter
	{
		private string m_Path;
		public TreeNode Found;

		public PathMatcher(string Path) { m_Path = Path; }

		public bool OnNode(TreeNode Node)
		{
			if (Node.FullPath != m_Path)
				return false;
			Found = Node;
			return true;
		}
	}
}
