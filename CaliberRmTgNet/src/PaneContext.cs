/*
 * Records which of the pane's three trees has focus and looks up the selected nodes of a given
 * context. Lookups go through nodesByType, a table keyed by context type whose values are tables
 * keyed by NodeKey. Each typed getter casts the node it finds to the class paired with that key in
 * m_Roots.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CaliberRmTgNet;

internal partial class PaneContext: CommandContext
{
	/// <summary>
	/// Maps ContextType to a Hashtable of NodeKey to TreeNode; a missing type or key makes the
	/// getters return null.
	/// </summary>
	private System.Collections.Hashtable nodesByType;
	private PaneContext.ContextPaneEntry[] m_Views;
	private PaneContext.NodeKindInfo[] m_Roots;
	private ContextType m_Type;

	public PaneContext()
	{
		nodesByType = new System.Collections.Hashtable();
		// This constructor leaves views, roots and nodesByType empty, so the context reports
		// Element and its node getters return null.
		m_Views=new PaneContext.ContextPaneEntry[0]; 
		m_Roots=new PaneContext.NodeKindInfo[0]; 
		m_Type=ContextType.Element;
	}

	public PaneContext(RequirementPane Pane)
	{
		nodesByType = new System.Collections.Hashtable();
		// The first focused tree in this list decides the context type, and the list must exist
		// before GetFocusedContext runs.
		m_Views=new PaneContext.ContextPaneEntry[]{ 
													 new PaneContext.ContextPaneEntry( ContextType.SelectedElements, Pane.GetSelectedElemsTree() ),
													 new PaneContext.ContextPaneEntry( ContextType.SelectedRequirements, Pane.GetSelectedReqsTree() ),
													 new PaneContext.ContextPaneEntry( ContextType.AllRequirements, Pane.CreateTraceCommand() )
												 };
		m_Roots=new PaneContext.NodeKindInfo[]{
													new PaneContext.NodeKindInfo( NodeKey.Root, typeof(LabeledTreeNode) ),
													new PaneContext.NodeKindInfo( NodeKey.Element, typeof(ElementTreeNode) ),
													new PaneContext.NodeKindInfo( NodeKey.Baseline, typeof(BaselineNode) ),
													new PaneContext.NodeKindInfo( NodeKey.RequirementType, typeof(RequirementTypeNode) ),
													new PaneContext.NodeKindInfo( NodeKey.Requirement, typeof(RequirementNode) )
												};

		m_Type=this.GetFocusedContext( Pane );
		this.SetTreeContext( m_Type, Pane ); // set tree ctx
	}

	public ContextType Type
	{
		get { return m_Type; }
		set { m_Type=value; }
	}

	public TreeNode GetSelectedNode(ContextType CtxType)
	{
		return this.GetNode(CtxType, NodeKey.Any);
	}

	public LabeledTreeNode GetSelectedRootNode(ContextType CtxType)
	{
		return (LabeledTreeNode)this.GetNode(CtxType, NodeKey.Root);
	}

	public ElementTreeNode GetSelectedElemNode(ContextType CtxType)
	{
		return (ElementTreeNode)this.GetNode(CtxType, NodeKey.Element);
	}

	public BaselineNode GetSelectedPrjNode(ContextType CtxType)
	{
		return (BaselineNode)this.GetNode(CtxType, NodeKey.Baseline);
	}

	public RequirementTypeNode GetSelectedReqTypeNode(ContextType CtxType)
	{
		return (RequirementTypeNode)this.GetNode(CtxType, NodeKey.RequirementType);
	}

	public RequirementNode GetSelectedReqNode(ContextType CtxType)
	{
		return (RequirementNode)this.GetNode(CtxType, NodeKey.Requirement);
	}

	private ContextType GetFocusedContext(RequirementPane pane)
	{
		// If none of the trees has focus, the context defaults to Element.
		foreach (PaneContext.ContextPaneEntry entry in m_Views)
			if (entry.Tree.Focused) return entry.ContextType;
		return ContextType.Element;
	}

	private TreeNode GetNode(ContextType type, PaneContext.NodeKey key)
	{
		System.Collections.Hashtable nodes=(System.Collections.Hashtable)nodesByType[type];
		if (nodes==null) return null;
		return (TreeNode)nodes[key];
	}
}

internal class ImageTreeNode: System.Windows.Forms.TreeNode
{
	public ImageTreeNode(int ImgIndex)
	{ 
		// Using one index for the normal and selected images keeps the icon unchanged when the
		// node is selected.
		SelectedImageIndex= ImageIndex= ImgIndex;
	} 
}

internal class RequirementKey
{
	private RequirementInfo m_Requirement;
	private string m_TypeTag;
	
	public RequirementKey(string Server, int Id, string Name, string TypeTag)
	{
		m_Requirement=new RequirementInfo(Server, Id, Name);
		m_TypeTag=TypeTag;
	}

	public RequirementInfo GetRequirement() { return m_Requirement; }
	public string GetTypeTag() { return m_TypeTag; }

	public override bool Equals(object o)
	{
		if (o==null || !(o is RequirementKey)) 
			return false;
		RequirementKey other=o as RequirementKey;
		// Keys are equal when both their RequirementInfo values and their type tags are equal, and
		// a null tag equals only a null tag.
		return System.Object.Equals(other.GetRequirement(), GetRequirement()) && System.Object.Equals(other.GetTypeTag(), GetTypeTag());
	}

	public override int GetHashCode()
	{
		// Hashing XORs both parts, using 0 for a null tag, which stays consistent with Equals as
		// long as RequirementInfo's Equals and GetHashCode agree.
		return GetRequirement().GetHashCode() ^ (GetTypeTag() != null ? GetTypeTag().GetHashCode() : 0);  
	}
}
