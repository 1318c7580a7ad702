/*
 * A read-only, index-addressable snapshot of the registry items in a Hashtable, optionally
 * filtered and ordered by name and then by UPID; items added to the source table later do not
 * appear in it.
 */
using System.Collections;

class SortedItemList : IRegistryItemCollection
{
  //
  // external
  //
  private SortedList m_v_List = new SortedList (new NameUpidComparer ());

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
          // Sort key pairs name with UPID, so items order by name and equal names stay
          // distinct.
          m_v_List.Add (new string[] {objItem.Name, "" + objItem.UPID}, objItem);
        }
      }
      else
      {
        // With no filter every item is taken, and an item whose name and UPID both equal another's
        // makes SortedList.Add throw.
        m_v_List.Add (new string[] {objItem.Name, "" + objItem.UPID}, objItem);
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

  internal class NameUpidComparer : IComparer
  {
    public int Compare (object x, object y)
    {
      string[] a = (string[]) x;
      string[] b = (string[]) y;
      // Names are compared with the culture-aware default comparer and then UPIDs ordinally; the
      // final ordinal name check separates names that the culture comparison treats as equal.
      int n = Comparer.Default.Compare (a[0], b[0]);
      if (n == 0) n = string.CompareOrdinal (a[1], b[1]);
      if (n == 0) n = string.CompareOrdinal (a[0], b[0]);
      return n;
    }
  }
}
