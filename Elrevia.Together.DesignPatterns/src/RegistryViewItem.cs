/// <summary>
/// Wraps one PatternItem so a view can expose it through IRegistryItemNode.
/// </summary>
internal class RegistryViewItem : IRegistryItemNode
{
	private PatternItem m_objRegItem;
	
	public RegistryViewItem( PatternItem objRegistryItem )
	{
		this.m_objRegItem = objRegistryItem;
 	}

	public IRegistryItem RegistryItem
	{
		get
		{
			return m_objRegItem;
		}
	}
}
