/*
 * Keeps registry items in one Hashtable keyed by UPID and answers lookups, filtered sorted lists
 * and handler queries over it. A handler is any item whose Parent equals the given UPID. Loading,
 * saving and synchronizing each create a new reader, writer or builder that is handed this
 * registry, and AddItem is how items enter the table. HasItems checks a result cache in the
 * shortcut repository before scanning and stores its answer there afterwards.
 */
using System;
using System.Collections;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

class PatternRegistry2 : IPatternRegistry
{
  //
  // external
  //
  private Hashtable m_v_htRegistryItems = new Hashtable ();

  public PatternRegistry2 ()
  {
  }

  public IRegistryItemCollection Items 
  {
    // Each read builds a new, unfiltered snapshot sorted by name and then by UPID.
    get {return new SortedItemList (m_v_htRegistryItems, null);}
  }

  /// <summary>
  /// Answers from the result cache when it holds an entry (0 or 1); otherwise a filter hit counts
  /// only if its UPID is also in the cache's full UPID set, and the answer is cached.
  /// </summary>
  public bool HasItems (IRegistryItemFilter objFilter)
  {
    int nPreresult = PatternRegistry.GetShortcutRepository().HasItemsResult (objFilter);
    // A negative value means the cache holds no answer for this filter yet.
    if (nPreresult >= 0)
    {
      return nPreresult == 1;
    }
    
    Hashtable ht_upids = null;
    IDictionaryEnumerator enumerator = m_v_htRegistryItems.GetEnumerator ();
    while (enumerator.MoveNext ())
    {
      IRegistryItem objItem = enumerator.Value as IRegistryItem;
      if (objFilter.CanPass (objItem))
      {
        // The UPID set is fetched once, and only when some item passes the filter.
        if (ht_upids == null)
        {
          ht_upids = PatternRegistry.GetShortcutRepository().GetAllUpids ();
        }
        if (ht_upids.ContainsKey (objItem.UPID))
        {
          PatternRegistry.GetShortcutRepository().AddItemsResult (objFilter, 1);
          return true;
        }
      }
    }

    PatternRegistry.GetShortcutRepository().AddItemsResult (objFilter, 0);
    return false;
  }

  public IRegistryItemCollection getFilteredItems (IRegistryItemFilter objFilter) 
  {
    return new SortedItemList (m_v_htRegistryItems, objFilter);
  }

  public IRegistryItem FindItem (string sUPID)
  {
    // An unknown UPID gives null, and a null UPID makes the Hashtable indexer throw
    // ArgumentNullException.
    return m_v_htRegistryItems [sUPID] as IRegistryItem;
  }

  public bool HasHandlers (string sUPID)
  {
    if (sUPID != null)
    {
      IDictionaryEnumerator enumerator = m_v_htRegistryItems.GetEnumerator ();
      while (enumerator.MoveNext ())
      {
        IRegistryItem value = enumerator.Value as IRegistryItem;
        // Equals is called on sUPID, so items with a null Parent never match.
        if (sUPID.Equals (value.Parent))
        {
          return true;
        }
      }
    }
    return false;
  }

  public IRegistryItem [] FindHandlers (string sUPID)
  {
    // Keyed by name plus UPID so handlers come out sorted by name and same-named handlers do not
    // collide.
    SortedList arrHandlers = new SortedList (new SortedItemList.NameUpidComparer ());
    
    IDictionaryEnumerator enumerator = m_v_htRegistryItems.GetEnumerator ();
    while (enumerator.MoveNext ())
    {
      IRegistryItem value = enumerator.Value as IRegistryItem;
      if (sUPID.Equals (value.Parent))
      {
        // The "" + prefix turns a null UPID into an empty string inside the sort key.
        arrHandlers.Add (new string[] {value.Name, "" + value.UPID}, value);
      }
    }
    
    // Values are copied out in the SortedList's key order, which is by name and then by UPID.
    IRegistryItem[] result = new IRegistryItem [arrHandlers.Count];
    for (int i = 0; i < arrHandlers.Count; i ++)
    {
      result [i] = arrHandlers.GetByIndex (i) as IRegistryItem;
    }
    return result;
  }


  public bool HasItem (string sUPID)
  {
    return m_v_htRegistryItems.ContainsKey (sUPID);
  }

  public void Synchronize ()
  {
    PatternRegistryBuilder loader = new PatternRegistryBuilder (this);
    loader.Refresh ();
  }

  public bool Save ()
  {
    PatternRegistryWriter saver = new PatternRegistryWriter (this);
    bool bResult = saver.SavePatterns ();
    return bResult;
  }

  public IShortcutView CreateView (IRegistryItemFilter objFilter)
  {
    return new RegistryView (this, objFilter);
  }

  public bool Load ()
  {
    PatternRegistryReader init = new PatternRegistryReader (this);
    bool bResult = init.LoadPatterns ();
    return bResult;
  }

  //
  // internal
  //
  internal void AddItem (PatternItem objRegistryItem)
  {
    // Assigning through the indexer replaces an existing item with the same UPID instead of
    // throwing.
    m_v_htRegistryItems [objRegistryItem.UPID] = objRegistryItem;
  }
}
