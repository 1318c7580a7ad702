// Stands in for the platform's element id registry (Elrevia.Together.OpenAPI3.Model.Utils): for an
// element id, the ids of the elements whose cached properties depend on it, so that a change or
// deletion of the one can clear the caches of the others.
namespace Elrevia.Together.OpenAPI3.Model.Utils
{
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial class ElementIdRegistry
  {
    private static readonly ElementIdRegistry s_instance = new ElementIdRegistry();
    private readonly Hashtable m_dependents = new Hashtable();

    public static ElementIdRegistry GetInstance() { return s_instance; }

    public void Put(int id, int dependentId)
    {
      lock (m_dependents)
      {
        ArrayList list = (ArrayList)m_dependents[id];
        if (list == null)
          m_dependents[id] = list = new ArrayList();
        if (!list.Contains(dependentId))
          list.Add(dependentId);
      }
    }

    public IIdEnumerator Get(int id)
    {
      lock (m_dependents)
      {
        ArrayList list = (ArrayList)m_dependents[id];
        return new Ids(list == null ? new ArrayList() : new ArrayList(list));
      }
    }

    public void Remove(int id)
    {
      lock (m_dependents)
        m_dependents.Remove(id);
    }

    public void Remove(int id, int dependentId)
    {
      lock (m_dependents)
      {
        ArrayList list = (ArrayList)m_dependents[id];
        if (list != null)
          list.Remove(dependentId);
      }
    }

    private class Ids : IIdEnumerator
    {
      private readonly IList m_ids;
      private int m_index = -1;
      public Ids(IList ids) { m_ids = ids; }
      public bool MoveNext() { return ++m_index < m_ids.Count; }
      public int CurrentId { get { return (int)m_ids[m_index]; } }
    }
  }
}
