using System;
using Elrevia.Together.DesignPatterns.InternalAPI;
using Elrevia.Together.DesignPatterns.Core.Registry;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

/// <summary>
/// Owns the shortcut tree, its ids, the open filtered views and a cache of "has items" answers
/// keyed by filter; the cache is cleared whenever the tree may have changed.
/// </summary>
internal class PatternOrganizer : IShortcutRepository
{
	private PatternShortcut m_root = null;
	private int m_lastId = 0;
	private System.Collections.Hashtable m_views = new System.Collections.Hashtable();
	private System.Collections.Hashtable m_itemsResults = new System.Collections.Hashtable();
	public PatternOrganizer()
	{
		// The root always takes id 1, since m_lastId starts at 0; later ids come from NextId so
		// they stay unique within this organizer.
		m_root = new PatternShortcut(this, null);
		m_lastId++;
		m_root.SetId(m_lastId);
		m_root.Type = PatternShortcutType.Folder;
		m_root.Name = PatternResources.GetString("$dlg_pattern_orginizer_root_name"); //$NON-NLS-1$
	}
	
	/// <summary>
	/// Gets the root folder
	/// </summary>
	public IShortcutItem Root
	{
		get 
		{
			return m_root;
		}
	}
	/// <summary>
	/// Saves the shortcut folder to persistent storage
	/// </summary>
	public bool Save()
	{
		// Cached item answers are dropped before writing so later queries are computed again.
		m_itemsResults.Clear();
		ShortcutRegistryWriter save = new ShortcutRegistryWriter(this);
		return save.Save();
	}


	/// <summary>
	/// Creates a shortcut repository view
	/// </summary>
	public IShortcutTree CreateView(IShortcutFilter objFilter)
	{
		ShortcutView view = null;
		// Picks the smallest free view id starting at 1, so ids of removed views are reused; with
		// views 1 and 3 open the new view gets 2.
		int nId = 1;
		for(; m_views.ContainsKey(nId); nId++);
		view = new ShortcutView(nId, this, objFilter);
		m_views[nId] = view;
		return view;
	}


	/// <summary>
	/// Removes the given view from the repository
	/// </summary>
	public void RemoveView(IShortcutTree objView)
	{
		// The view must be a ShortcutView made by CreateView, otherwise the cast gives null and
		// GetViewId throws.
		ShortcutView view = objView as ShortcutView;
		m_views.Remove(view.GetViewId());
	}


	/// <summary>
	/// Finds the shortcut folder/item by given id
	/// </summary>
	public IShortcutItem Find(int nId)
	{
		return Root.FindAll(nId);
	}
	

	/// <summary>
	/// Finds the shortcut folder/item by given upid
	/// </summary>
	public IShortcutItem Find(string upid)
	{
		return Root.FindAll(upid);
	}
	

	/// <summary>
	/// Gets all the upids hosted by the repository entities
	/// </summary>
	/// <returns>Return a hashmap( maped by upid)</returns>
	public System.Collections.Hashtable GetAllUpids()
	{
		System.Collections.Hashtable allUpids = new System.Collections.Hashtable();
		
		// Only descendants of the root are collected; the root's own UPID is never added. Items
		// without a UPID are skipped, and a later item with the same UPID overwrites an earlier
		// one.
		for(int i = 0; i < Root.Count; i++)
		{
			// buile the collection for all upids
			IShortcutItem child = Root[i];
			string upid = child.UPID;
			if (null != upid && (upid.Length > 0))
			{
				allUpids[upid] = child;
			}

			GetAllUpids(Root[i], allUpids);
		}
		return allUpids;
	}


	/// <summary>
	/// recursively find all upid exist in every of it's children
	/// </summary>
	private void GetAllUpids(IShortcutItem folder, System.Collections.Hashtable upidMap)
	{
		for(int i = 0; i < folder.Count; i++)
		{
			// buile the collection for all upids
			IShortcutItem child = folder[i];
			string upid = child.UPID;
			if (null != upid && (upid.Length > 0))
			{
				upidMap[upid] = child;
			}

			GetAllUpids(folder[i], upidMap);
		}
	}
			

	/// <summary>
	/// Removes the shortcut folder
	/// </summary>
	public void Clear()
	{
		// Children are copied first because Delete is expected to remove each item from m_root,
		// which would shift the indices of a loop over m_root.
		System.Collections.ArrayList array= new System.Collections.ArrayList();
		for(int i = 0; i < m_root.Count; i++)
		{
			array.Add(m_root[i]);
		}
		for(int i = 0; i < array.Count; i++)
		{
			IShortcutItem p = array[i] as IShortcutItem;
			p.Delete();
		}
		m_itemsResults.Clear();
	}
	

	/// <summary>
	/// Determines wether the elements has items
	/// </summary>
	/// <returns>-1:no chacked,0:no,1:yes</returns>
	public int HasItemsResult(IRegistryItemFilter objFilter)
	{
		string key = objFilter.GetKey();
		if (m_itemsResults.ContainsKey(key))
		{
			// Returns -1 when this filter key has no cached answer, else the stored 0 or 1.
			return (int)m_itemsResults[key];
		}
		return -1;
	}


	public void AddItemsResult(IRegistryItemFilter objFilter, int has)
	{
		string key = objFilter.GetKey();
		m_itemsResults[key] = has;
	}


	internal int NextId()
	{
		m_lastId++;
		return m_lastId;
	}


	public bool SaveAll()
	{
		bool save= false;
		ShortcutRegistryReader refresh = new ShortcutRegistryReader(this);
		save= refresh.Load();
		// After reloading, ids are assigned again from the current counter and the counter moves
		// past the highest id given out.
		m_lastId = m_root.AssignIds(m_lastId);
		m_itemsResults.Clear();
		return save;
	}


	public void MoveNodes(PatternShortcut objOldFolder, PatternShortcut objNewFolder)
	{
		// Every open view is told about the move so its tree stays in step with the repository.
		System.Collections.IDictionaryEnumerator iter= m_views.GetEnumerator();
		while(iter.MoveNext())
		{
			ShortcutView view= iter.Value as ShortcutView;
			view.GetTreeBuilder().AddNode(objOldFolder, objNewFolder);
		}
		m_itemsResults.Clear();
	}


	public void RemoveNodes(PatternShortcut objNewFolder)
	{
		System.Collections.IDictionaryEnumerator iter= m_views.GetEnumerator();
		while(iter.MoveNext())
		{
			ShortcutView view= iter.Value as ShortcutView;
			view.GetTreeBuilder().RemoveNode(objNewFolder);
		}
		m_itemsResults.Clear();
	}

}
