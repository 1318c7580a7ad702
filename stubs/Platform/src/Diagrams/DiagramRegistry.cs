// Stands in for the platform's diagram registries and the diagram extension provider
// (Elrevia.Together.OpenAPI3.ModuleManager.Basics.DiagramExtensionProvider): modules add
// viewmaps, updaters, tool factories, in-place editors, decorators, sorters, option setters,
// option handlers and filters; the diagram service looks them up.
namespace Elrevia.Together.OpenAPI3.Diagram.Shape
{
  public class HandleType
  {
    public const int MIDDLE_NORTH = 1;
    public const int NORTH_EAST = 2;
    public const int MIDDLE_EAST = 3;
    public const int SOUTH_EAST = 4;
    public const int MIDDLE_SOUTH = 5;
    public const int SOUTH_WEST = 6;
    public const int MIDDLE_WEST = 7;
    public const int NORTH_WEST = 8;
    public const int LINK_ROUTE = 12;
    public const int LINK_END_ROUTE = 13;
    public const int DESTINATIONHANDLE = 13;
    public const int LINK_BENDPOINT_REGULAR = 14;
    public const int LINK_FIXED = 15;
    public const int MOVE_LINK_FROM = 16;
    public const int MOVE_LINK_TO = 17;
    public const int EXPAND_JUNCTION_TYPE = 18;
  }
}

namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
  using System;
  using System.Collections;
  using Elrevia.Together.InternalAPI.Diagram;

  public partial class DiagramExtensionProvider
  {
    public virtual void addViewmap(params object[] data) { DiagramRegistry.Add(DiagramRegistry.Viewmaps, data); }
    public virtual void addInplaceEditor(params object[] data) { DiagramRegistry.Add(DiagramRegistry.InplaceEditors, data); }
    public virtual void addDecorator(params object[] data) { DiagramRegistry.Add(DiagramRegistry.Decorators, data); }
    public virtual void addToolFactory(params object[] data) { DiagramRegistry.Add(DiagramRegistry.ToolFactories, data); }
    public virtual void addNodeUpdater(params object[] data) { DiagramRegistry.Add(DiagramRegistry.NodeUpdaters, data); }
    public virtual void addLinkUpdater(params object[] data) { DiagramRegistry.Add(DiagramRegistry.LinkUpdaters, data); }
    public virtual void addDiagramUpdater(params object[] data) { DiagramRegistry.Add(DiagramRegistry.DiagramUpdaters, data); }
    public virtual void addOptionSetter(params object[] data) { DiagramRegistry.Add(DiagramRegistry.OptionSetters, data); }
    public virtual void addOptionHandler(params object[] data) { DiagramRegistry.Add(DiagramRegistry.OptionHandlers, data); }
    public virtual void addFilter(params object[] data) { DiagramRegistry.Add(DiagramRegistry.Filters, data); }
  }
}

namespace Elrevia.Together.InternalAPI.Diagram
{
  using System;
  using System.Collections;

  /// <summary>
  /// Each entry is the keys a module gave followed by the handler, last.
  /// </summary>
  public class DiagramRegistry
  {
    public static ArrayList Viewmaps = new ArrayList();
    public static ArrayList InplaceEditors = new ArrayList();
    public static ArrayList Decorators = new ArrayList();
    public static ArrayList ToolFactories = new ArrayList();
    public static ArrayList NodeUpdaters = new ArrayList();
    public static ArrayList LinkUpdaters = new ArrayList();
    public static ArrayList DiagramUpdaters = new ArrayList();
    public static ArrayList OptionSetters = new ArrayList();
    public static ArrayList OptionHandlers = new ArrayList();
    public static ArrayList Filters = new ArrayList();
    public static ArrayList Sorters = new ArrayList();

    public static void Add(ArrayList table, object[] data)
    {
      if (data != null && data.Length > 0)
        table.Add(data);
    }

    /// <summary>
    /// The handler whose keys match the most values of the query (a null key matches any value);
    /// entries with fewer keys act as defaults, and a later entry replaces an earlier one with the same keys.
    /// </summary>
    public static object Find(ArrayList table, params string[] query)
    {
      object best = null;
      int bestScore = -1;
      foreach (object[] entry in table)
      {
        int keys = entry.Length - 1;
        if (keys > query.Length)
          continue;
        bool match = true;
        int score = 0;
        for (int i = 0; i < keys && match; i++)
        {
          match = entry[i] == null || Equals(entry[i] as string, query[i]);
          if (entry[i] != null)
            score++;
        }
        if (match && score >= bestScore)
        {
          best = entry[keys];
          bestScore = score;
        }
      }
      return best;
    }

    public static ArrayList All(ArrayList table, string key)
    {
      ArrayList result = new ArrayList();
      foreach (object[] entry in table)
        if (entry.Length > 1 && Equals(entry[0] as string, key))
          result.Add(entry[entry.Length - 1]);
      return result;
    }
  }
}
