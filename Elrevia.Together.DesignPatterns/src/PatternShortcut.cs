/*
 * Represents one node of the pattern organizer's tree: either a folder, or a shortcut that refers
 * to a registry item by UPID. Each node keeps its children twice, in an ordered list for indexing
 * and in a Hashtable keyed by Id for direct lookup, and AddChild, Paste and RemoveChild keep the
 * two in step. CreateFolder, CreatePattern and Copy return nodes with a fresh Id from the
 * organizer's NextId but no parent; such a node joins the tree only through Paste, which reports
 * the move to the organizer, while Cut and Delete detach a node and report its removal.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Elrevia.Together.DesignPatterns.Core.Globalization;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

class PatternShortcut : GlobalizedObject, IShortcutItem
{
  //
  // local
  //
  private PatternOrganizer m_v_objShortcutRegistry = null;
  private int m_v_nId = -1;
  private string m_v_sName = "";
  private PatternShortcutType m_v_nType = PatternShortcutType.Folder;
  private IRegistryItem m_v_objRegistryItem = null;
  private bool m_v_bVisible = true;

  private PatternShortcut m_v_objParent = null;
  private Hashtable m_v_htChilds = new Hashtable ();
  private ArrayList m_v_arrChilds = new ArrayList ();

  private string m_v_sUPID = "";

  public PatternShortcut (PatternOrganizer objShortcutRegistry, PatternShortcut objParent)
  {
    m_v_objShortcutRegistry = objShortcutRegistry;
    m_v_objParent = objParent;
  }

  [Category ("General")]
  public string Name
  {
    get {return m_v_sName;}
    set {m_v_sName = value;}
  }

  [Category ("General")]
  public bool Visible
  {
    get {return m_v_bVisible;}
    set {m_v_bVisible = value;}
  }

  [Category ("General")]
  public bool IsValid
  {
    get 
    {
      // Folders always count as valid; a shortcut is valid only when its registry item was
      // resolved and HasStatus (8) is false for that item.
      bool bResult = true;
      if (m_v_nType == PatternShortcutType.Shortcut)
      {
        bResult = false;
        if (m_v_objRegistryItem != null)
        {
          bResult = !((PatternItem) m_v_objRegistryItem).HasStatus (8);
        }
      }
      return bResult;
    }
  }

  [Browsable (false)]
  public PatternShortcutType Type
  {
    get {return m_v_nType;}
    set {m_v_nType = value;}
  }

  [Browsable (false)]
  public int Id
  {
    get {return m_v_nId;}
  }

  [Browsable (false)]
  public IRegistryItem RegistryItem
  {
    get {return m_v_objRegistryItem;}
    set 
    {
      m_v_objRegistryItem = value;
      // The UPID is cached so the node keeps it as text; the assigned value must not be null,
      // because its UPID is read here.
      m_v_sUPID = m_v_objRegistryItem.UPID;
    }
  }

  [Browsable (false)]
  public IShortcutItem Parent
  {
    get {return m_v_objParent;}
  }

  [Browsable (false)]
  public int Count
  {
    get {return m_v_arrChilds.Count;}
  }

  public IShortcutItem this [int nIndex]
  {
    get {return m_v_arrChilds [ nIndex] as IShortcutItem;}
  }

  public IShortcutItem Find (int nId)
  {
    return m_v_htChilds [nId] as IShortcutItem;
  }

  public IShortcutItem FindAll (int nId)
  {
    IShortcutItem result = null;
    
    if (Id == nId)
    {
      result = this;
    }
    else
    {
      // Direct children are checked through the Id table first, and only when none matches does
      // the search recurse depth-first into each child, returning the first hit.
      result = Find (nId);
      if (result == null)
      {
        for (int i = 0; i < Count; i ++)
        {
          result = this [i].FindAll (nId);
          if (result != null) 
          {
            break;
          }
        }
      }
    }
    return result;
  }

  public IShortcutItem FindAll (string upid)
  {
    IShortcutItem result = null;
    
    // There is no table keyed by UPID, so every node is compared in depth-first order; upid must
    // not be null.
    if (upid.Equals (UPID))
    {
      result = this;
    }
    else
    {
      for (int i = 0; i < Count; i ++)
      {
        result = this [i].FindAll (upid);
        if (result != null) 
        {
          break;
        }
      }
    }
    return result;
  }

  public IShortcutItem CreateFolder (string sName)
  {
    PatternShortcut objNode = null;
    // The new node has no parent and is not added as a child of this node; a caller attaches it
    // with Paste.
    objNode = new PatternShortcut (m_v_objShortcutRegistry, null);
    int nId = m_v_objShortcutRegistry.NextId ();
    objNode.SetId (nId);
    objNode.Type = PatternShortcutType.Folder;
    objNode.Name = sName;
    return objNode;
  }

  public IShortcutItem CreatePattern (string sName, string sUPID)
  {
    PatternShortcut objNode = null;
    objNode = new PatternShortcut (m_v_objShortcutRegistry, null);
    int nId = m_v_objShortcutRegistry.NextId ();
    objNode.SetId (nId);
    objNode.Type = PatternShortcutType.Shortcut;
    objNode.Name = sName;
    // Setting UPID looks the item up in PatternRegistry, so the shortcut is bound at once when the
    // item exists and otherwise keeps only the text.
    objNode.UPID = sUPID;
    return objNode;
  }

  public IShortcutItem Copy ()
  {
    PatternShortcut objNode = null;
    objNode = new PatternShortcut (m_v_objShortcutRegistry, null);
    int nId = m_v_objShortcutRegistry.NextId ();
    objNode.SetId (nId);
    objNode.Name = PatternResources.GetFormattedString ("$dlg_pattern_orginizer_copy_item", Name);
    objNode.Type = Type;
    // The copy gets a fresh Id and refers to the same registry item object, but this node's
    // children are not copied.
    if (RegistryItem != null)
    {
      objNode.RegistryItem = RegistryItem;
    }
    objNode.Visible = Visible;
    return objNode;
  }

  public IShortcutItem Cut ()
  {
    PatternShortcut objResult = null;

    // A node without a parent, such as the root, is left in place and null is returned.
    if (m_v_objParent != null)
    {
      m_v_objParent.RemoveChild (this);
      m_v_objShortcutRegistry.RemoveNodes (this);
      m_v_objParent = null;
      objResult = this;
    }
    return objResult;
  }


  public bool CanPaste (IShortcutItem objNode)
  {
    return m_v_nType == PatternShortcutType.Folder;
  }

  public void Paste (IShortcutItem objNode, IShortcutItem objAnchor)
  {
    if (!CanPaste (objNode)) return;

    // The node is inserted before the anchor when the anchor is a direct child matched by Id; with
    // no anchor, or one not found among the children, it goes at the end.
    int nIndex = Count;

    if (objAnchor != null)
    {
      for (int i = 0; i < Count; i ++)
      {
        if (this [i].Id == objAnchor.Id)
        {
          nIndex = i;
          break;
        }
      }
    }
    m_v_arrChilds.Insert (nIndex, objNode);
    m_v_htChilds [objNode.Id] = objNode;
    ((PatternShortcut) objNode).m_v_objParent = this;

    m_v_objShortcutRegistry.MoveNodes (objNode as PatternShortcut, objAnchor as PatternShortcut);
  }

  public void Delete ()
  {
    if (m_v_objParent != null)
    {
      m_v_objParent.RemoveChild (this);
      m_v_objShortcutRegistry.RemoveNodes (this);
    }
  }
  
  public void Sort ()
  {
    SortedList order_items = new SortedList ();
    for (int i = 0; i < Count; i ++)
    {
      IShortcutItem item = this [i];
      if (PatternShortcutType.Folder.Equals (item.Type))
      {
        // Keys start with 1 for folders and 2 for shortcuts, so folders come first and are then
        // ordered by name, and the index suffix keeps keys for equal names unique. For example,
        // folder "B" at index 0 gets "1B|0" and shortcut "A" at index 1 gets "2A|1", so the folder
        // sorts first.
        order_items.Add ("1" + item.Name + "|" + i, item);
      }
      else
      {
        order_items.Add ("2" + item.Name + "|" + i, item);
      }
    }

    for (int i = 0; i < Count; i ++)
    {
      // Only the ordered list is rewritten; the Id table needs no change, because the Ids stay the
      // same.
      m_v_arrChilds [i] = order_items.GetByIndex (i) as IShortcutItem;
    }
  }

  public override string GetPrefix ()
  {
    return "$pattern_shortcut_item_";
  }


  [ReadOnly (true)]
  public string UPID
  {
    get 
    {
      string sResult = m_v_sUPID;
      if (m_v_objRegistryItem != null)
      {
        sResult =  m_v_objRegistryItem.UPID;
      }
      return sResult;
    }
    set 
    {
      m_v_sUPID = value;
      IRegistryItem objRegistryItem = PatternRegistry.GetRegistry().FindItem (m_v_sUPID);
      if (objRegistryItem != null)
      {
        RegistryItem = objRegistryItem;
      }
    }
  }

  public void SetId (int nId)
  {
    m_v_nId = nId;
  }

  public void RemoveChild (PatternShortcut objNode)
  {
    int nId = objNode.Id;
    int nIndex = -1;

    for (int i = 0; i < Count; i ++)
    {
      if (this [i].Id == nId)
      {
        nIndex = i;
        break;
      }
    }

    if (nIndex >= 0)
    {
      m_v_arrChilds.RemoveAt (nIndex);
    }
    m_v_htChilds.Remove (nId);
  }

  public void AddChild (PatternShortcut objNode)
  {
    m_v_arrChilds.Add (objNode);
    m_v_htChilds [objNode.Id] = objNode;
  }

  internal int AssignIds (int nLastId)
  {
    // No Id is changed here: the method returns the largest of nLastId, this node's Id and every
    // Id in its subtree. For example, nLastId 3, own Id 5 and one child with Id 7 give 7.
    int nMaxId = nLastId;

    if (Id > nMaxId)
    {
      nMaxId = Id;
    }

    for (int i = 0; i < Count; i ++)
    {
      PatternShortcut child = this [i] as PatternShortcut;
      nMaxId = child.AssignIds (nMaxId);
    }
    return nMaxId;
  }
}
