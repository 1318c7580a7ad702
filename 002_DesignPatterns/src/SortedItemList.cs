using System.Collections;

/// <summary>
/// A snapshot taken when built; later registry changes do not show in it.
/// </summary>
class SortedItemList : IRegistryItemCollection
{
  //
  // external
  //
  private SortedList m_v_List = new SortedList ();

  //
  // internal
  //
  private IRegistryItemFilter m_v_objFilter = null;

  public SortedItemList (Hashtable htSource, IRegistryItemFilter objFilter)
  {
    m_v_objFilter = objFilter;
    
    IDictionaryEnumerator enumerator = htSource.GetEnumerator ();
    while (enumerator.MoveNext ())
    {
      IRegistryItem objItem = enumerator.Value as IRegistryItem;
      if (objFilter != null)
      {
        if (objFilter.CanPass (objItem))
        {
          // Sort key is name followed by UPID, so items order by name and equal names stay
          // distinct.
          m_v_List.Add (objItem.Name + objItem.UPID, objItem);
        }
      }
      else
      {
        m_v_List.Add (objItem.Name + objItem.UPID, objItem);
      }
    }
  }

  public int Count
  {
    get {return m_v_List.Count;}
  }

  public IRegistryItem this [int nIndex]
  {
    get {return m_v_List.GetByIndex (nIndex) as IRegistryItem;}
  }

  public IRegistryItemFilter Filter
  {
    get {return m_v_objFilter;}
  }
}
