/*
 * Holds a filtered snapshot of a registry's items as RegistryViewItem wrappers. Refresh hands the
 * work to RegistryViewRefresher, which reads GetRegistry and Filter and refills the list through
 * ClearItems and AddItem; the snapshot changes only when Refresh runs or Filter is set.
 */
using System.Collections;

internal class RegistryView: IShortcutView
{
	private PatternRegistry2 m_objRegistry;
	private IRegistryItemFilter m_objFilter;
	private RegistryViewRefresher m_objStrategy;
	private ArrayList m_objItems = new ArrayList();

	public RegistryView( PatternRegistry2 objRegistry, 
		IRegistryItemFilter objFilter ): base()
	{
		// Both fields must be set before Refresh runs, since the refresher reads them.
		this.m_objRegistry = objRegistry;
		this.m_objFilter = objFilter;
		m_objStrategy = new RegistryViewRefresher( this );

		this.Refresh();
	}

	public IRegistryItemFilter Filter
	{
		get
		{
			return m_objFilter;
		}

		set
		{
			this.m_objFilter = value;   
            this.Refresh();
		}
	}
    
	public int Count
	{
		get
		{
			return m_objItems.Count;
		}
	}

	public IRegistryItemNode this[ int nIndex ]
	{
		get
		{
			return m_objItems[ nIndex ] as IRegistryItemNode;
		}
	}
	
	public void Refresh()
	{
		m_objStrategy.Populate();
	}
	
	internal PatternRegistry2 GetRegistry()
	{
		return m_objRegistry;
	}
	
	internal void ClearItems()
	{
		m_objItems.Clear();
	}

	internal void AddItem( RegistryViewItem objItem )
	{
		m_objItems.Add( objItem );
	}
}
