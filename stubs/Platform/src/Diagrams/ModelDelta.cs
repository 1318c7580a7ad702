// Stands in for the platform's model delta (Elrevia.Together.OpenAPI3.Model.Elements.ModelDelta):
// what changed in the model since the diagrams were last brought up to date, found by comparing
// the model with the state recorded at the last update and by the properties set since then, and the
// references taken off each diagram since then.
namespace Elrevia.Together.OpenAPI3.Model.Elements
{
  using System;
  using System.Collections;
  using System.Text;

  public partial interface IIdEnumerator
  {
    bool MoveNext();
    int CurrentId { get; }
  }

  public enum ElementDeltaDetailType
  {
    PROPERTY_CHANGED, ELEMENT_CHANGED
  }

  public partial class ElementDeltaDetail
  {
    public ElementDeltaDetail(ElementDeltaDetailType type, int id, object detail)
    {
      DetailType = type;
      ElementId = id;
      Detail = detail;
    }

    public ElementDeltaDetailType DetailType { get; private set; }
    public int ElementId { get; private set; }
    public object Detail { get; private set; }
  }

  public partial class PropertyChangedDetail
  {
    public PropertyChangedDetail(string propertyName)
    {
      PropertyName = propertyName;
    }

    public string PropertyName { get; private set; }
  }

  public partial class ElementDeltaDetailEnumeration
  {
    private IList details;
    private int index = 0;

    public ElementDeltaDetailEnumeration(IList details)
    {
      this.details = details;
    }

    public bool hasMoreElements() { return index < details.Count; }
    public ElementDeltaDetail next() { return (ElementDeltaDetail)details[index++]; }
  }

  /// <summary>
  /// The changes of one diagram: ids of the references added, removed, moved to another parent
  /// and changed (their own properties, or their element's).
  /// </summary>
  public partial class ElementDelta
  {
    internal ArrayList newIds = new ArrayList();
    internal ArrayList deletedIds = new ArrayList();
    internal ArrayList movedIds = new ArrayList();
    internal ArrayList changedIds = new ArrayList();

    private class IdEnumerator : IIdEnumerator
    {
      private IList ids;
      private int index = -1;
      public IdEnumerator(IList ids) { this.ids = ids; }
      public bool MoveNext() { return ++index < ids.Count; }
      public int CurrentId { get { return (int)ids[index]; } }
    }

    public IIdEnumerator getNewElements() { return new IdEnumerator(newIds); }
    public IIdEnumerator getDeletedElements() { return new IdEnumerator(deletedIds); }
    public IIdEnumerator getMovedElements() { return new IdEnumerator(movedIds); }
    public IIdEnumerator getChangedElements() { return new IdEnumerator(changedIds); }
  }

  public partial class ModelDelta
  {
    private Hashtable entities = new Hashtable();
    private Hashtable diagrams = new Hashtable();
    private Hashtable deltas = new Hashtable();
    private ArrayList details = new ArrayList();
    private Hashtable removed = new Hashtable();
    private bool total = true, computed;
    // When a property of each element was last set, by a count; one set after the last update is changed.
    private Hashtable stamps = new Hashtable();
    private long stamp, computedAt;
    private System.Runtime.CompilerServices.ConditionalWeakTable<object, object> taken = new System.Runtime.CompilerServices.ConditionalWeakTable<object, object>();

    /// <summary>A property of the element was set, also to the value it had: its references are changed at the next update.</summary>
    internal void propertySet(Element e)
    {
      stamps[e.getUniqueName().getID()] = ++stamp;
    }

    /// <summary>The model's snapshot was taken (before a command).</summary>
    internal void snapshotTaken(object snapshot)
    {
      taken.Remove(snapshot);
      taken.Add(snapshot, stamp);
    }

    /// <summary>The snapshot was put back (an undo): the elements whose properties were set since it was taken are set back, their references changed at the next update.</summary>
    internal void snapshotRestored(object snapshot)
    {
      object at;
      if (taken.TryGetValue(snapshot, out at))
        foreach (object id in new ArrayList(stamps.Keys))
          if ((long)stamps[id] > (long)at)
            stamps[id] = ++stamp;
    }

    /// <summary>The reference taken off the diagram is among its removed ones at the next update, also one shown since the last.</summary>
    internal void referenceRemoved(ReferenceCollection diagram, Reference r)
    {
      ArrayList ids = removed[diagram.getUniqueName().getID()] as ArrayList;
      if (ids == null)
        removed[diagram.getUniqueName().getID()] = ids = new ArrayList();
      ids.Add(r.getUniqueName().getID());
    }

    public bool isTotalUpdateRequired() { return total; }

    public ElementDelta getReferenceCollectionDelta(int id)
    {
      ElementDelta d = deltas[id] as ElementDelta;
      return d != null ? d : new ElementDelta();
    }

    public ElementDeltaDetailEnumeration getChangedElementsDetail()
    {
      return new ElementDeltaDetailEnumeration(details);
    }

    public bool IsEmpty
    {
      get { return !total && deltas.Count == 0 && details.Count == 0; }
    }

    private static string state(Element e)
    {
      StringBuilder b = new StringBuilder();
      ArrayList keys = new ArrayList(e.m_properties.Keys);
      keys.Sort();
      foreach (string k in keys)
        b.Append(k).Append('=').Append(e.m_properties[k]).Append('\n');
      Entity entity = e as Entity;
      if (entity != null && !(e is Reference))
        foreach (Element child in entity.m_children)
          b.Append('#').Append(child.getUniqueName().getID()).Append('\n');
      Link l = e as Link;
      if (l != null)
        b.Append("->").Append(l.Source == null ? 0 : l.Source.getUniqueName().getID()).Append(',')
         .Append(l.Destination == null ? 0 : l.Destination.getUniqueName().getID());
      return b.ToString();
    }

    /// <summary>
    /// Compares the model with the state of the previous call and keeps the differences until
    /// the next call; the first call asks for a total update. An element whose children changed
    /// (a link made or removed under it) is changed too, and so is one a property of which was set
    /// meanwhile, also to the value it had (as a message's order number is set again so that the
    /// numbers of the messages under it are drawn anew), or set back by an undo.
    /// </summary>
    public void compute(ModelAccess model)
    {
      Hashtable nowEntities = new Hashtable();
      foreach (DictionaryEntry e in model.ElementsById)
        if (!(e.Value is Reference))
          nowEntities[e.Key] = state((Element)e.Value);
      Hashtable nowDiagrams = new Hashtable();
      foreach (ReferenceCollection d in model.Diagrams)
      {
        Hashtable refs = new Hashtable();
        foreach (Reference r in d.m_allRefs)
        {
          refs[r.getUniqueName().getID()] = new string[] { r.m_parentRef.getUniqueName().getID().ToString(), state(r) };
          refEntities[r.getUniqueName().getID()] = r.getEntity().getUniqueName().getID();
        }
        nowDiagrams[d.getUniqueName().getID()] = refs;
      }
      deltas.Clear();
      details.Clear();
      foreach (DictionaryEntry e in nowEntities)
      {
        string before = entities[e.Key] as string;
        if (before != null && before != (string)e.Value)
          foreach (string key in changedKeys(before, (string)e.Value))
            details.Add(new ElementDeltaDetail(ElementDeltaDetailType.PROPERTY_CHANGED, (int)e.Key, new PropertyChangedDetail(key)));
      }
      foreach (DictionaryEntry d in nowDiagrams)
      {
        Hashtable now = (Hashtable)d.Value;
        Hashtable before = diagrams[d.Key] as Hashtable;
        if (before == null)
          before = new Hashtable();
        ElementDelta delta = new ElementDelta();
        foreach (DictionaryEntry r in now)
        {
          string[] was = before[r.Key] as string[];
          string[] is_ = (string[])r.Value;
          if (was == null)
            delta.newIds.Add(r.Key);
          else if (was[0] != is_[0])
            delta.movedIds.Add(r.Key);
          else if (was[1] != is_[1] || entityChanged(now, r.Key, nowEntities))
            delta.changedIds.Add(r.Key);
        }
        foreach (DictionaryEntry r in before)
          if (!now.ContainsKey(r.Key))
            delta.deletedIds.Add(r.Key);
        if (removed[d.Key] != null)
          foreach (object id in (ArrayList)removed[d.Key])
            if (!now.ContainsKey(id) && !delta.deletedIds.Contains(id))
              delta.deletedIds.Add(id);
        if (delta.newIds.Count + delta.movedIds.Count + delta.changedIds.Count + delta.deletedIds.Count > 0)
          deltas[d.Key] = delta;
      }
      removed.Clear();
      computedAt = stamp;
      total = !computed;
      computed = true;
      entities = nowEntities;
      diagrams = nowDiagrams;
    }

    private Hashtable refEntities = new Hashtable();

    private bool entityChanged(Hashtable refs, object refId, Hashtable nowEntities)
    {
      object entityId = refEntities[refId];
      return entityId != null && (entities[entityId] as string != nowEntities[entityId] as string || stamps[entityId] is long set && set > computedAt);
    }

    private static IList changedKeys(string before, string now)
    {
      ArrayList result = new ArrayList();
      Hashtable a = lines(before), b = lines(now);
      foreach (DictionaryEntry e in b)
        if (!Equals(a[e.Key], e.Value))
          result.Add(e.Key);
      foreach (DictionaryEntry e in a)
        if (!b.ContainsKey(e.Key))
          result.Add(e.Key);
      return result;
    }

    private static Hashtable lines(string s)
    {
      Hashtable t = new Hashtable();
      foreach (string line in s.Split('\n'))
      {
        int eq = line.IndexOf('=');
        if (eq > 0)
          t[line.Substring(0, eq)] = line.Substring(eq + 1);
      }
      return t;
    }
  }
}
