// Stands in for the platform's action descriptors as the statechart and activity modules name
// them: UI resource slots, use areas, and descriptor infos given a priority.
namespace Elrevia.Together.OpenAPI3.Actions
{
  public partial class ActionUIResource
  {
    public static readonly ActionUIResource Description_Status = new ActionUIResource("Description_Status");
    public static readonly ActionUIResource Image_Banner = new ActionUIResource("Image_Banner");
    public static readonly ActionUIResource Image_Menu = new ActionUIResource("Image_Menu");
    public static readonly ActionUIResource Image_Tool = new ActionUIResource("Image_Tool");
    public static readonly ActionUIResource Label = new ActionUIResource("Label");
    public static readonly ActionUIResource NEW_DIAGRAM = new ActionUIResource("NEW_DIAGRAM");
    public static readonly ActionUIResource TB_LARGE = new ActionUIResource("TB_LARGE");
    public static readonly ActionUIResource TB_NORMAL = new ActionUIResource("TB_NORMAL");
    public static readonly ActionUIResource TB_SMALL = new ActionUIResource("TB_SMALL");
    public static readonly ActionUIResource TB_TEXT = new ActionUIResource("TB_TEXT");
    public static readonly ActionUIResource Text_Tool = new ActionUIResource("Text_Tool");
  }

  /// <summary>The activity folder's names for the context menu, the diagram toolbox and the model tree.</summary>
  public partial class ActionUseArea
  {
    public static ActionUseArea CM { get { return ContextMenu; } }
    public static ActionUseArea TB { get { return Diagram; } }
    public static ActionUseArea TB_SMALL { get { return Diagram; } }
    public static ActionUseArea TREE { get { return TREE_MODEL; } }
    public static readonly ActionUseArea Page = new ActionUseArea("Page");
  }

  public partial class UIDescriptorInfo
  {
    public UIDescriptorInfo(DescriptorInfoType type, ActionUseArea area, string name, int priority)
      : this(type, area, name, (IActionUIDescriptor)null)
    {
      Priority = priority;
    }

    public int Priority { get; private set; }
  }
}
