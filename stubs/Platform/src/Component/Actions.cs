// Stands in for the platform's action descriptor slots and use areas under the names the component,
// deployment and use case diagram modules give them.
namespace Elrevia.Together.OpenAPI3.Actions
{
  public partial class ActionUIResource
  {
    public static readonly ActionUIResource CaptionAuxiliary = new ActionUIResource("CaptionAuxiliary");
    public static readonly ActionUIResource CaptionConstructive = new ActionUIResource("CaptionConstructive");
    public static readonly ActionUIResource CaptionOriginal = new ActionUIResource("CaptionOriginal");
    public static readonly ActionUIResource HugeImage = new ActionUIResource("HugeImage");
    public static readonly ActionUIResource ImageMedium = new ActionUIResource("ImageMedium");
    public static readonly ActionUIResource ImageSmall = new ActionUIResource("ImageSmall");
    public static readonly ActionUIResource LABEL = new ActionUIResource("LABEL");
    public static readonly ActionUIResource LARGE_IMAGE = new ActionUIResource("LARGE_IMAGE");
    public static readonly ActionUIResource LargeImage = new ActionUIResource("LargeImage");
    public static readonly ActionUIResource MEDIUM_IMAGE = new ActionUIResource("MEDIUM_IMAGE");
    public static readonly ActionUIResource SMALL_IMAGE = new ActionUIResource("SMALL_IMAGE");
    public static readonly ActionUIResource SmallIconText = new ActionUIResource("SmallIconText");
    public static readonly ActionUIResource StatusBarDescription = new ActionUIResource("StatusBarDescription");
    public static readonly ActionUIResource TEXT = new ActionUIResource("TEXT");
    public static readonly ActionUIResource TOOL_TIP = new ActionUIResource("TOOL_TIP");
    public static readonly ActionUIResource TopLevelMenuText = new ActionUIResource("TopLevelMenuText");
  }

  public partial class ActionUseArea
  {
    public static readonly ActionUseArea CREATE_MENU = new ActionUseArea("CREATE_MENU");
    public static readonly ActionUseArea DiagramBrowser = new ActionUseArea("DiagramBrowser");
    public static readonly ActionUseArea DiagramCreatorMenu = new ActionUseArea("DiagramCreatorMenu");
    public static readonly ActionUseArea DiagramView = new ActionUseArea("DiagramView");
    public static readonly ActionUseArea MODEL = new ActionUseArea("MODEL");
    public static readonly ActionUseArea Menu = new ActionUseArea("Menu");
    public static readonly ActionUseArea PALETTE = new ActionUseArea("PALETTE");
    public static readonly ActionUseArea Shortcut = new ActionUseArea("Shortcut");
    public static readonly ActionUseArea ShortcutMenu = new ActionUseArea("ShortcutMenu");
    public static readonly ActionUseArea Toolbar = new ActionUseArea("Toolbar");
  }
}

namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
  using Elrevia.Together.OpenAPI3.Resources;

  public partial class ResourceExtensionProvider
  {
    /// <summary>An icon of one view type (e.g. the "interface" view of a Component) of a metaclass.</summary>
    public void registerResource(string name, string viewtype, BitmapType type, string resourceName)
    {
      registerResource(name, null, viewtype, type, resourceName);
    }
  }
}

namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
  using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

  public partial class ModelExtensionProvider
  {
    /// <summary>A property performer: the property (null for any), the element kind and the kind of the element it joins.</summary>
    public void addPerformer(PerformerCategory category, string key, string metaclass, string otherMetaclass, object performer)
    {
      addPerformer(new object[] { category, key, metaclass, otherMetaclass, performer });
    }
  }
}
