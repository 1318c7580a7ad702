/*
 * A filtered view of the organizer's shortcut tree: it mirrors the organizer's nodes as ViewNode
 * objects, which its TreeBuilder fills. The whole mirror is rebuilt at construction, on Refresh
 * and whenever the filter is replaced.
 */
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

partial class ShortcutView: IShortcutTree
{
  private int m_v_nViewId;
  private PatternOrganizer m_v_objRegistry;
  private IShortcutFilter m_v_objFilter;
  private ViewNode _v_objRoot;
  private TreeBuilder _v_objSynchronizer;

  //
  // external
  //
  public  ShortcutView(int nViewId, PatternOrganizer objRegistry, IShortcutFilter objFilter)
  {
    m_v_nViewId = nViewId;
    m_v_objRegistry = objRegistry;
    m_v_objFilter = objFilter;
    // Root and filter are set before the TreeBuilder runs, because Rebuild reads Root and its
    // visibility test reads Filter.
    _v_objRoot = new ViewNode (null, objRegistry.Root as PatternShortcut);
    _v_objSynchronizer = new TreeBuilder (this);
    _v_objSynchronizer.Rebuild ();
  }

  public event TreeEventHandler OnAddNode;
  public event TreeEventHandler OnRemoveNode;

  public IShortcutTreeNode Root 
  {
    get {return _v_objRoot;}
  }

  public IShortcutFilter Filter 
  {
    get {return m_v_objFilter;}
    set 
    {
      m_v_objFilter = value;
      Refresh ();
    }
  }

  public void Refresh ()
  {
    _v_objSynchronizer.Rebuild ();
  }

  //
  // internal
  //
  public PatternOrganizer GetRegistry ()
  {
    return m_v_objRegistry;
  }

  public TreeBuilder GetTreeBuilder ()
  {
    return _v_objSynchronizer;
  }

  public int GetViewId ()
  {
    return m_v_nViewId;
  }
}
