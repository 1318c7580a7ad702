/*
 * Keeps a ShortcutView's ViewNode tree in line with the organizer's shortcut tree. Rebuild
 * discards the view's children and copies every node that passes the view's filter. AddNode and
 * RemoveNode patch single nodes and report each change to the view through NotifyListeners, with 0
 * for an add and 1 for a remove.
 */
using System;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

class TreeBuilder
{
  private ShortcutView m_v_objView;

  public TreeBuilder (ShortcutView objView)
  {
    m_v_objView = objView;
  }

  public void Rebuild ()
  {
    ViewNode objViewParent = (ViewNode) m_v_objView.Root;
    objViewParent.ClearChildren ();

    IShortcutItem objRoot = m_v_objView.GetRegistry ().Root;
    // The organizer's root itself is not filtered; only its descendants are tested.
    for (int i = 0; i < objRoot.Count; i ++)
    {
      IShortcutItem objChild = objRoot [i];
      BuildNode (objViewParent, objChild);
    }
  }

  public void AddNode (IShortcutItem objContext, IShortcutItem objApplying)
  {
    if (!CanShow (objContext))
    {
      return;
    }
    
    // If the parent folder is not in the view, for instance because it was hidden for having no
    // visible content, nothing is added.
    ViewNode objParent = FindNode ((ViewNode) m_v_objView.Root, objContext.Parent);
    if (objParent == null)
    {
      return;
    }

    int nIndex = objParent.Count;
    ViewNode objAnchor = FindNode (objParent, objApplying);
    if (objAnchor != null)
    {
      for (int i = 0; i < objParent.Count; i ++)
      {
        if (objParent [i].Shortcut.Id == objAnchor.Shortcut.Id)
        {
          nIndex = i;
          break;
        }
      }
    }

    ViewNode objNodeView = new ViewNode (objParent, objContext as PatternShortcut);
    objParent.InsertChild (objNodeView, nIndex);
    m_v_objView.NotifyListeners (0, objNodeView);
  }

  public void RemoveNode (IShortcutItem objContext)
  {
    ViewNode objParent = FindNode ((ViewNode) m_v_objView.Root, objContext.Parent);
    if (objParent == null)
    {
      return;
    }
    ViewNode objNodeView = FindNode (objParent, objContext);
    if (objNodeView == null)
    {
      return;
    }

    // Listeners are notified only when the node was actually removed as a direct child of the
    // found parent.
    if (objParent.RemoveChild (objNodeView))
    {
      m_v_objView.NotifyListeners (1, objNodeView);
    }
  }

  private bool CanShow (IShortcutItem objNode)
  {
    bool bResult = false;
    // A folder shows only if it passes the filter and at least one descendant shows, so empty
    // folders and folders whose contents are all filtered out are hidden.
    if (objNode.Type == PatternShortcutType.Folder)
    {
      if (m_v_objView.Filter.CanPass (objNode))
      {
        for (int i = 0; i < objNode.Count; i ++)
        {
          bool bIncludeLocal = CanShow (objNode [i]);
          if (bIncludeLocal)
          {
            bResult = true;
            break;
          }
        }
      }
    }
    else
    {
      bResult = m_v_objView.Filter.CanPass (objNode);
    }
    return bResult;
  }

  private void BuildNode (ViewNode objParent, IShortcutItem objNode)
  {
    if (!CanShow (objNode)) return;

    ViewNode objNodeView = new ViewNode (objParent, objNode as PatternShortcut);
    objParent.AddChild (objNodeView);
    for (int i = 0; i < objNode.Count; i ++)
    {
      IShortcutItem objChild = objNode [i];
      BuildNode (objNodeView, objChild);
    }
  }

  private ViewNode FindNode (ViewNode objNode, IShortcutItem objCandidate)
  {
    ViewNode objResult = null;
    // Searches depth-first by Id; a null candidate, such as the parent of a top-level node's root,
    // yields null.
    if (objCandidate == null) return objResult;

    if (objNode.Shortcut.Id == objCandidate.Id)
    {
      objResult = objNode;
    }
    else
    {
      for (int i = 0; i < objNode.Count; i ++)
      {
        ViewNode objChild = objNode [i] as ViewNode;
        ViewNode objFind = FindNode (objChild, objCandidate);
        if (objFind != null)
        {
          objResult = objFind;
          break;
        }
      }
    }
    return objResult;
  }
}
