using System.Windows.Forms;

/// <summary>
/// the view a command works on; commands name it by its number
/// </summary>
internal struct ContextType
{
	public static readonly ContextType Element = 0;
	public static readonly ContextType SelectedElements = 1;
	public static readonly ContextType SelectedRequirements = 2;
	public static readonly ContextType AllRequirements = 3;
	public static readonly ContextType ToolBar = 4;

	private int m_Number;

	public static implicit operator ContextType(int Number)
	{
		ContextType type;
		type.m_Number = Number;
		return type;
	}

	public override bool Equals(object o) { return o is ContextType && ((ContextType)o).m_Number == m_Number; }
	public override int GetHashCode() { return m_Number; }
	public override string ToString() { return m_Number.ToString(); }
}

/// <summary>
/// what a command sees of the pane: the focused view and the nodes selected in each view
/// </summary>
internal interface CommandContext
{
	ContextType Type { get; set; }
	TreeNode GetSelectedNode(ContextType CtxType);
	LabeledTreeNode GetSelectedRootNode(ContextType CtxType);
	ElementTreeNode GetSelectedElemNode(ContextType CtxType);
	BaselineNode GetSelectedPrjNode(ContextType CtxType);
	RequirementTypeNode GetSelectedReqTypeNode(ContextType CtxType);
	RequirementNode GetSelectedReqNode(ContextType CtxType);
}

partial class PaneContext
{
	internal enum NodeKey
	{
		Any,
		Root,
		Element,
		Baseline,
		RequirementType,
		Requirement
	}

	partial struct ContextPaneEntry
	{
		private ContextType contextType;
		private TreeView view;

		public ContextType ContextType { get { return contextType; } }
		public TreeView Tree { get { return view; } }
	}

	partial struct NodeKindInfo
	{
		private NodeKey nodeKind;
		private System.Type type;

		public NodeKey NodeKind { get { return nodeKind; } }
		public System.Type Type { get { return type; } }
	}

	/// <summary>
	/// Records for every view its selected node and, walking up from it, the nearest node of each kind.
	/// </summary>
	private void SetTreeContext(ContextType Type, RequirementPane Pane)
	{
		m_Type = Type;
		foreach (PaneContext.ContextPaneEntry entry in m_Views)
		{
			System.Collections.Hashtable nodes = new System.Collections.Hashtable();
			TreeNode selected = entry.Tree.SelectedNode;
			if (selected != null)
				nodes[NodeKey.Any] = selected;
			for (TreeNode node = selected; node != null; node = node.Parent)
				foreach (PaneContext.NodeKindInfo kind in m_Roots)
					if (kind.Type.IsInstanceOfType(node) && !nodes.Contains(kind.NodeKind))
						nodes[kind.NodeKind] = node;
			nodesByType[entry.ContextType] = nodes;
		}
	}
}
