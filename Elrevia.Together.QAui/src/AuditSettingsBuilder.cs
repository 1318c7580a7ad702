/*
 * Walks the registry tree below qaRoot and keeps its ITEM nodes; qaRoot itself is never added.
 * With selected true only enabled ITEM nodes are kept, otherwise all of them. GetAnalyzers returns
 * the sources of the kept nodes that are IAnalyzerDescriptor instances as a java.util.List. The
 * constructor gathers the nodes first, then builds the list model and the log listener that Root
 * returns.
 */
using System.Collections;
using com.elrevia.velbero.core;

class AuditSettingsBuilder
{
	private ArrayList descriptors;
	private AuditListModel model;
	private AuditLogListener logListener;

	public AuditSettingsBuilder(AuditRegistryItem qaRoot, bool selected) 
	{
		this.Select(qaRoot, selected);
		this.CreateViolationsDataModel();
	}

	public AuditLogListener Root 
	{
		get 
		{
			return this.logListener;
		}
	}

	private void CreateViolationsDataModel()
	{
		this.model = new AuditListModel(this.model);
		this.logListener = new AuditLogListener(this.model);
	}

	private void Select(AuditRegistryItem qaRoot, bool selected) 
	{
		this.descriptors = new ArrayList();
		for ( int i = 0; i < qaRoot.ChildCount; i++ )
		{
			AuditRegistryItem child = qaRoot.GetChild(i);
			this.SelectChild(child, selected);
		}
	}

	private void SelectChild(AuditRegistryItem node, bool selected) 
	{
		if ( node.ItemType == AuditItemType.ITEM) 
		{
			// Equivalent to !selected || node.IsEnabled.
			if ( ( selected && node.IsEnabled ) || ( !selected ) ) 
			{
				this.descriptors.Add(node);
			}
		}
		// Children are visited whatever the node's type, so ITEM nodes below other nodes are still
		// found, in pre-order.
		for ( int i = 0; i < node.ChildCount; i++ )
		{
			AuditRegistryItem child = node.GetChild(i);
			this.SelectChild(child, selected);
		}
	}

	public java.util.List GetAnalyzers()
	{
		java.util.ArrayList l = new java.util.ArrayList();
		for ( int i = 0; i < this.descriptors.Count; i++ ) 
		{
			AuditRegistryItem node = descriptors[i] as AuditRegistryItem;
			if ( ( node.Source != null) && 
				( node.Source is IAnalyzerDescriptor ))
			{
				l.add(node.Source);
			}
		}
		return l;
	}

}
