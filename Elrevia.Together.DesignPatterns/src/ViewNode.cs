/*
 * One node of a filtered view tree: it refers to its PatternShortcut and holds only the children
 * the view shows, so its child indexes can differ from the shortcut's own.
 */
using System.Collections;

class ViewNode : IShortcutTreeNode
{
  private ViewNode m_v_objParent;
  private PatternShortcut m_v_objOrigin;
  private ArrayList m_v_arrChild = new ArrayList ();

  public ViewNode (ViewNode objParent, PatternShortcut objOrigin)
  {
    m_v_objParent = objParent;
    m_v_objOrigin = objOrigin;
  }

  public IShortcutItem Shortcut
  {
    get {return m_v_objOrigin;}
  }

  public IShortcutTreeNode Parent
  {
    get {return m_v_objParent;}
  }

  public int Count
  {
    get {return m_v_arrChild.Count;}
  }

  public IShortcutTreeNode this [int nIndex]
  {
    get {return m_v_arrChild [nIndex] as IShortcutTreeNode;}
  }

  public int IndexOfNode (IShortcutTreeNode objNode)
  {
    int nIndex = -1;
    for (int i = 0; i < Count; i ++)
    {
      // Nodes match by their shortcut's Id, not by reference, so a different ViewNode for the same
      // shortcut is still found; the result is -1 when no child matches.
      if (this [i].Shortcut.Id == objNode.Shortcut.Id)
      {
        nIndex = i;
        break;
      }
    }
    return nIndex;
  }

  public void AddChild (ViewNode objChild)
  {
    m_v_arrChild.Add (objChild);
  }

  public void InsertChild (ViewNode objChild, int nIndex)
  {
    // nIndex may range from 0 to Count, and Count appends the child at the end.
    m_v_arrChild.Insert (nIndex, objChild);
  }

  public bool RemoveChild (ViewNode objChild)
  {
    bool bResult = false;

    int nIndex = IndexOfNode (objChild);
    if (nIndex >= 0)
    {
      m_v_arrChild.RemoveAt (nIndex);
      bResult = true;
    }

    return bResult;
  }

  public void ClearChildren ()
  {
    m_v_arrChild.Clear ();
  }
}
