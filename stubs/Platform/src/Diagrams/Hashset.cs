// Stands in for the platform's Hashset utility (Elrevia.Together.InternalAPI.Util): a set of
// objects without order.
namespace Elrevia.Together.InternalAPI.Util
{
  using System;
  using System.Collections;

  public partial class Hashset : ICollection
  {
    private Hashtable items = new Hashtable();

    public Hashset()
    {
    }

    public Hashset(ICollection values)
    {
      foreach (object o in values)
        Add(o);
    }

    public Hashset Clone()
    {
      return new Hashset(this);
    }

    public bool Add(object o)
    {
      if (items.ContainsKey(o))
        return false;
      items[o] = o;
      return true;
    }

    public bool Contains(object o)
    {
      return o != null && items.ContainsKey(o);
    }

    public void Remove(object o)
    {
      items.Remove(o);
    }

    public void Clear()
    {
      items.Clear();
    }

    public int Count
    {
      get { return items.Count; }
    }

    public bool IsEmpty
    {
      get { return items.Count == 0; }
    }

    public object SyncRoot
    {
      get { return items.SyncRoot; }
    }

    public bool IsSynchronized
    {
      get { return false; }
    }

    public void CopyTo(Array array, int index)
    {
      items.Keys.CopyTo(array, index);
    }

    public IEnumerator GetEnumerator()
    {
      return items.Keys.GetEnumerator();
    }
  }
}
