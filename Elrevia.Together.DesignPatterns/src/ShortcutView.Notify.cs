partial class ShortcutView
{
  // 0: a node was added, 1: a node was removed.
  public void NotifyListeners (int nKind, ViewNode objNode)
  {
    TreeEventHandler objHandler = nKind == 0 ? OnAddNode : OnRemoveNode;
    if (objHandler != null)
    {
      objHandler (this, objNode);
    }
  }
}
