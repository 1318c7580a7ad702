// Stands in for the parts of the platform's action and resource framework that the diagram
// modules use beyond the core: action kinds, groups, UI descriptor infos, images on descriptors,
// undoable execution, and string and icon registration per metaclass.
namespace Elrevia.Together.OpenAPI3.Actions
{
  using System;
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Model.Elements;


  public partial class ActionUIResource
  {
    public static readonly ActionUIResource MENU = new ActionUIResource("MENU");
    public static readonly ActionUIResource TOOLTIP = new ActionUIResource("TOOLTIP");
    public static readonly ActionUIResource DESCRIPTION = new ActionUIResource("DESCRIPTION");
    public static readonly ActionUIResource TOOLBAR16 = new ActionUIResource("TOOLBAR16");
    public static readonly ActionUIResource TOOLBAR24 = new ActionUIResource("TOOLBAR24");
  }

  public partial interface IActionUIDescriptor
  {
    int ShortcutCode { get; }
  }

  public partial interface IAction
  {
    Elrevia.Together.OpenAPI3.Actions.Utils.ActionKind Kind { get; }
  }


  public enum DescriptorInfoType
  {
    ACSG, DIAGRAM, SUBJECT, DefaultButtonAndMenu, SINGLE, ActionSpecific, PALETTE, Toolbar_Alone_NO_Border
  }

  public partial interface IUIDescriptorInfo
  {
    DescriptorInfoType InfoType { get; }
    ActionUseArea UseArea { get; }
    string Name { get; }
    IActionUIDescriptor Descriptor { get; }
  }

  public partial interface IActionRegistry
  {
    IAction[] GetActions(int shortcutCode, ActionUseArea area);
  }

  /// <summary>
  /// Runs an action the way the IDE does: only when it applies, as one undoable command on the
  /// context's diagram, then its follow-up.
  /// </summary>
  public partial class ActionsUtil
  {
    private class ActionCommand : Elrevia.Together.OpenAPI3.Commands.IUndoableCommand
    {
      private IAction action;
      private IActionContext context;
      internal bool result;

      public ActionCommand(IAction action, IActionContext context)
      {
        this.action = action;
        this.context = context;
      }

      public string Description { get { return action.Id; } }

      public Elrevia.Together.OpenAPI3.Undo.IUndoContext[] GetUndoContexts()
      {
        return new Elrevia.Together.OpenAPI3.Undo.IUndoContext[] { Elrevia.Together.InternalAPI.Util.Undo.UndoContext.CreateContextForDiagram(context.Diagram) };
      }

      public void Execute()
      {
        result = action.Apply(context);
      }
    }

    public static bool ExecuteUndoableAction(IAction action, IActionContext context)
    {
      if (!action.IsApplicable(context) || !action.CanApply(context))
        return false;
      ActionCommand command = new ActionCommand(action, context);
      Elrevia.Together.OpenAPI3.Commands.CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(command);
      if (command.result)
        action.PostApply(context);
      return command.result;
    }
  }

  /// <summary>
  /// How an action shows in one use area of one diagram kind.
  /// </summary>
  public partial class UIDescriptorInfo : IUIDescriptorInfo
  {
    public UIDescriptorInfo(DescriptorInfoType type, ActionUseArea area, string name, IActionUIDescriptor descriptor)
    {
      InfoType = type;
      UseArea = area;
      Name = name;
      Descriptor = descriptor;
    }

    public DescriptorInfoType InfoType { get; private set; }
    public ActionUseArea UseArea { get; private set; }
    public string Name { get; private set; }
    public IActionUIDescriptor Descriptor { get; private set; }
  }

  public partial interface IContextCreator
  {
    IActionContext CreateDiagramContextForToolbox(ReferenceCollection diagram);
  }
}

namespace Elrevia.Together.OpenAPI3.Actions.ToolBox
{
  public partial interface IToolboxPane
  {
    void Reset();
  }
}

namespace Elrevia.Together.Actions
{
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Actions;
  using Elrevia.Together.OpenAPI3.Actions.Utils;

  public partial class ActionManager
  {
    /// <summary>
    /// The registered actions bound to a key in a use area.
    /// </summary>
    public IAction[] GetActions(int shortcutCode, ActionUseArea area)
    {
      ArrayList result = new ArrayList();
      IActionSet all = GetAllActions();
      for (int i = 0; i < all.Count; i++)
      {
        AbstractAction a = all[i] as AbstractAction;
        if (a == null || (a.UseAreas.Count > 0 && !a.UseAreas.Contains(area)))
          continue;
        IActionUIDescriptor d = a.GetUIDescriptor(null);
        if (d != null && d.ShortcutCode == shortcutCode && shortcutCode != 0)
          result.Add(a);
      }
      return (IAction[])result.ToArray(typeof(IAction));
    }
  }
}

namespace Elrevia.Together.OpenAPI3.Actions.Utils
{
  using System;
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Actions;
  using Elrevia.Together.OpenAPI3.Commands;
  using Elrevia.Together.OpenAPI3.Undo;

  public partial class ActionUIDescriptor
  {
    public ActionUIDescriptor(string group, int position, int shortcutCode) : this(group, position)
    {
      ShortcutCode = shortcutCode;
    }

    public int ShortcutCode { get; private set; }



  }

  public partial class ActionInfo
  {
    /// <summary>
    /// The action's entry in a place of the diagram kind the info names (its toolbar, palette, action
    /// zone, node part): a node's entry is offered on the diagram and on the nodes there that may
    /// hold the node; a link's entry ("..._link") on any element there, the link drawn from it.
    /// </summary>
    public ActionInfo(string actionId, IUIDescriptorInfo info)
      : this(actionId, actionId.EndsWith("_link") ? null : new NodeHolders(info.Name, Elrevia.Together.Actions.CreateElementAction.KindOf(actionId)), new string[] { info.Name })
    {
      DescriptorInfo = info;
    }

    public IUIDescriptorInfo DescriptorInfo { get; private set; }
  }

  /// <summary>
  /// The kinds a node of a kind is made in on a diagram of a kind: the diagram, and each kind it
  /// (or a kind it holds, at any depth) holds whose metadata lists the node's kind among its children.
  /// Read from the metadata when asked, as every module has given it by then.
  /// </summary>
  internal class NodeHolders : ICollection
  {
    private readonly string m_diagram;
    private readonly string m_kind;

    public NodeHolders(string diagram, string kind)
    {
      m_diagram = diagram;
      m_kind = kind;
    }

    private ArrayList Kinds()
    {
      ArrayList seen = new ArrayList();
      ArrayList holders = new ArrayList();
      holders.Add(m_diagram);
      ArrayList next = new ArrayList();
      next.Add(m_diagram);
      while (next.Count > 0)
      {
        string kind = (string)next[0];
        next.RemoveAt(0);
        Elrevia.Together.OpenAPI3.ModuleManager.Basics.MetaData data = Elrevia.Together.OpenAPI3.ModuleManager.Basics.MetaDataRegistry.Get(kind);
        if (data == null || seen.Contains(kind))
          continue;
        seen.Add(kind);
        if (data.m_children.Contains(m_kind) && !holders.Contains(kind))
          holders.Add(kind);
        next.AddRange(data.m_children);
      }
      return holders;
    }

    public int Count { get { return Kinds().Count; } }
    public bool IsSynchronized { get { return false; } }
    public object SyncRoot { get { return this; } }
    public void CopyTo(Array array, int index) { Kinds().CopyTo(array, index); }
    public IEnumerator GetEnumerator() { return Kinds().GetEnumerator(); }
  }

  public partial class ActionGroup
  {
    public ActionGroup(string id, int position, bool popup, string caption) : this(id, position, popup, caption, null) { }

    public ActionGroup(string id, int position, bool popup, string caption, string parentGroup) : this(id, position, parentGroup)
    {
      Popup = popup;
      Caption = caption;
    }

    public bool Popup { get; private set; }
    public string Caption { get; private set; }
  }

  public abstract partial class AbstractAction
  {
    /// <summary>
    /// The checks every action makes: the context's use area, subject kind and diagram kind are
    /// among those the action was set up for (an empty list allows any).
    /// </summary>
    protected bool StandardIsApplicable(IActionContext context)
    {
      return (UseAreas.Count == 0 || UseAreas.Contains(context.UseArea))
          && (Subjects.Count == 0 || Subjects.Contains(context.SubjectMetaclass))
          && (Diagrams.Count == 0 || Diagrams.Contains(context.DiagramMetaclass));
    }

    public virtual ActionKind Kind
    {
      get { return m_initializer.Kind; }
    }

    public partial class ActionInitializer
    {
      public ActionInitializer(string id, ActionKind kind, ActionUIDescriptor descriptor) : this(id, descriptor)
      {
        Kind = kind;
      }

      private readonly Hashtable m_descriptors = new Hashtable();

      public void SetUIDescriptor(ActionUseArea area, ActionUIDescriptor descriptor)
      {
        m_descriptors[area] = descriptor;
      }

      public ActionUIDescriptor GetUIDescriptor(ActionUseArea area)
      {
        ActionUIDescriptor d = m_descriptors[area] as ActionUIDescriptor;
        return d != null ? d : Descriptor;
      }
    }
  }

}

namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
  using System;
  using System.Collections;
  using System.Reflection;
  using Elrevia.Together.OpenAPI3.Actions.Utils;
  using Elrevia.Together.OpenAPI3.Resources;

  public partial class ActionExtensionProvider
  {
  }

  public partial class ResourceExtensionProvider
  {
    private readonly Hashtable m_strings = new Hashtable();

    public void registerResource(string name, BitmapType type, string resourceName)
    {
      registerResource(name, type, resourceName, null);
    }

    /// <summary>
    /// The display name of a metaclass (and view type), from a key in this module's resources.
    /// </summary>
    public void registerStringResource(string metaclass, string resourceKey)
    {
      m_strings[metaclass + "|"] = new object[] { resourceKey, null };
    }

    public void registerStringResource(string metaclass, string viewtype, string resourceKey)
    {
      m_strings[metaclass + "|" + viewtype] = new object[] { resourceKey, null };
    }

    /// <summary>
    /// The label of one property of a metaclass (in one language), from the resources of the
    /// given assembly.
    /// </summary>
    public void registerStringResource(string metaclass, string resourceKey, Assembly assembly, string propertyName)
    {
      registerStringResource(metaclass, resourceKey, assembly, propertyName, null);
    }

    public void registerStringResource(string metaclass, string resourceKey, Assembly assembly, string propertyName, string language)
    {
      m_strings[metaclass + "|" + propertyName + "|" + language] = new object[] { resourceKey, assembly };
    }

    /// <summary>
    /// The registered text for a metaclass (key "metaclass|"), view type or property.
    /// </summary>
    public string GetStringResource(string key)
    {
      object[] entry = m_strings[key] as object[];
      if (entry == null)
        return null;
      Assembly assembly = entry[1] as Assembly;
      IResProvider provider = assembly != null
        ? Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.AssemblyResourceProvider(assembly)
        : ResProvider;
      string text = provider.GetString((string)entry[0]);
      return text != null ? text : (string)entry[0];
    }
  }
}

namespace Elrevia.Together.OpenAPI3.Resources
{
  public enum ResourceType
  {
    DefaultName, DisplayName, Icon
  }

  public partial class ResourceKey
  {
    public string Metaclass { get; set; }
    public ResourceType Type { get; set; }
  }
}

namespace Elrevia.Together.OpenAPI3.Resources.Utils
{
}

namespace Elrevia.Together.OpenAPI3.Resources
{
  using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

  public partial interface IResourceManager
  {
    object GetObject(ResourceKey key);
  }

  /// <summary>
  /// The name the diagram folders give a resource provider.
  /// </summary>
  public partial interface IResProvider
  {
    string GetString(string id);
    System.Drawing.Bitmap GetBitmap(string id);
  }

  public partial interface IResourceProvider : IResProvider
  {
  }
}

namespace Elrevia.Together.Core.Resources
{
  using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
  using Elrevia.Together.OpenAPI3.Resources;

  public partial class ResourceManager
  {
    /// <summary>
    /// A resource named by key: the default name of a metaclass is its display name as a
    /// loaded module registered it.
    /// </summary>
    public object GetObject(ResourceKey key)
    {
      if (key.Type != ResourceType.DefaultName && key.Type != ResourceType.DisplayName)
        return null;
      foreach (ResourceExtensionProvider provider in Elrevia.Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager.GetExtensionProviders("Module.ExtType.Resource"))
      {
        string name = provider.GetStringResource(key.Metaclass + "|");
        if (name != null)
          return name;
      }
      return null;
    }
  }
}

namespace Elrevia.Together.Core
{
  /// <summary>
  /// Marks the platform assembly, whose resources hold the shared labels.
  /// </summary>
  public class AssemblyDetector
  {
  }
}

namespace Elrevia.Together.InternalAPI.Util
{
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial class LibraryUtils
  {
    /// <summary>
    /// An element imported from a library is marked "$libraryImport", or lies in something that is.
    /// </summary>
    public static bool IsLibraryElement(Element element)
    {
      for (Element e = element; e != null; e = e.getParent())
        if (e.getPropertyValue("$libraryImport") != null)
          return true;
      return false;
    }
  }
}

namespace Elrevia.Together.Actions.ServiceProvider
{
  using Elrevia.Together.OpenAPI3.Actions;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial class ContextCreator
  {
    /// <summary>
    /// A context for a palette tool on a diagram: the diagram is the subject and the diagram.
    /// </summary>
    public IActionContext CreateDiagramContextForToolbox(ReferenceCollection diagram)
    {
      ActionContext context = new ActionContext(ActionUseArea.Diagram, diagram);
      context.Diagram = diagram;
      return context;
    }
  }
}
