/// <summary>
/// Refills a RegistryView from its registry's getFilteredItems using the view's current filter; the
/// list is cleared first and each result is wrapped in a new RegistryViewItem.
/// </summary>
internal class RegistryViewRefresher
{
	private RegistryView m_objItemsView;
		
	public RegistryViewRefresher(RegistryView objView)
	{
		m_objItemsView = objView;
	}
	
	public void Populate()
	{
		m_objItemsView.ClearItems();
	    IRegistryItemCollection objFilteredItems =
	        m_objItemsView.GetRegistry().getFilteredItems(
					m_objItemsView.Filter );
        for(int i= 0; i< objFilteredItems.Count; i++ )
		{				
			m_objItemsView.AddItem( 
			    new RegistryViewItem( 
			        objFilteredItems[ i ] as PatternItem ) );
		}
	}
}
