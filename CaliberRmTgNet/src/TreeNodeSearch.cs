using System.Windows.Forms;

/// <summary>
/// recursive descent and search for nodes in a tree
/// </summary>
internal class TreeNodeSearch
{
	/// <summary>
	/// Recursively apply a callback to a tree node and to all its children.
	/// When the callback returns true, the recusive descent will be cancelled.
	/// </summary>
	/// <param name="treeNode">root node to recursively descent</param>
	/// <param name="callback">callback to apply for each node</param>
	/// <returns>true if the callback returned true for a node</returns>
	public static bool FindNode(TreeNode treeNode, ITreeNodeFilter callback)
	{
		// The node itself is tested before its children, so a match on the root stops the search
		// without visiting any child.
		bool isCallbackNode = callback.OnNode(treeNode);
		if (isCallbackNode)
			return true;
		{
			foreach (TreeNode childNode in treeNode.Nodes)
			{
				isCallbackNode = FindNode(childNode, callback);
				if (isCallbackNode)
					return true;
			}
		}
		return false;
	}
}
