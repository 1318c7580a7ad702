// Stands in for the platform's performer helpers (Elrevia.Together.ModelPerformers.Basics.SciUtils):
// the source element behind a model element, and the switching of its language modifiers.
namespace Elrevia.Together.ModelPerformers.Basics
{
  using Elrevia.SCI;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial class SciUtils
  {
    public static SciElement FindCodeElement(Element element)
    {
      return Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindSciElement(element);
    }

    /// <summary>A live element in a live container may have a modifier switched.</summary>
    public static bool CanSetSciProperty(SciElement element, SciElement container, SciProperty property, bool value)
    {
      return element != null && !element.Deleted && (container == null || !container.Deleted);
    }

    public static bool SetSciProperty(SciElement element, SciProperty property, bool value)
    {
      if (element == null || element.Deleted)
        return false;
      element.SciProperties[property] = value;
      return true;
    }
  }
}

namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
  using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

  public partial class ModelExtensionProvider
  {
    public void addPerformer(PerformerCategory category, string key1, string key2, string key3, string key4, object performer)
    {
      addPerformer(new object[] { category, key1, key2, key3, key4, performer });
    }

    public void addPerformer(PerformerCategory category, string key1, string key2, string key3, string key4, string key5, object performer)
    {
      addPerformer(new object[] { category, key1, key2, key3, key4, key5, performer });
    }
  }

  public partial class MetaData
  {
    /// <summary>Links of that kind may go from this element to elements of the given kinds.</summary>
    public void addOutgoing(string linkMetaclass, string[] destinations)
    {
      System.Collections.ArrayList list = (System.Collections.ArrayList)m_outgoing[linkMetaclass];
      if (list == null)
        m_outgoing[linkMetaclass] = list = new System.Collections.ArrayList();
      foreach (string destination in destinations)
        if (!list.Contains(destination))
          list.Add(destination);
    }
  }
}
