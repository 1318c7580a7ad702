/*
 * Plugs C# language support into the module manager. Both load paths end by handing the module to
 * the manager, but OnLoad first calls Startup while Install first calls Setup. Startup registers
 * four extension providers under their type keys and fills the resource and model providers. It
 * adds a project bitmap, create performers for namespaces and types, and property and child-entity
 * performers under the csharp and msil tags. It also adds paste performers that send class and
 * interface pastes through ClassPastePerformer.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.ModelPerformers.CopyPaste;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.ModelPerformers.Children;
using Elrevia.Together.ModelPerformers.Create;
using Elrevia.Together.ModelPerformers.Properties;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.Extensibility;
namespace Elrevia.Together.LanguageSupport.CSharp
{
  public class CSharpModule : BaseModule, ITogetherPlugin
  {
    public void OnLoad()
    {
      // Startup runs before the manager loads the module, so its providers and performers are
      // already registered when Load is called.
      this.Startup();
      ModuleManagerAccess.Manager.Load(this);
    }

    public void OnUnload()
    {}

    public void Install()
    {
      // Install differs from OnLoad only in calling Setup instead of Startup before the module is
      // handed to the manager.
      this.Setup();
      ModuleManagerAccess.Manager.Load(this);
    }

    public override void Startup()
    {
      this.registerExtensionProvider("Module.ExtType.Action", new CreateActionProvider());
      this.registerExtensionProvider("Module.ExtType.Property", new PropertyInfoProvider());
      // The resource provider is held in a local so the project bitmap can be added to it after
      // registration. The model provider below follows the same pattern.
      Elrevia.Together.OpenAPI3.ModuleManager.Basics.ResourceExtensionProvider resourceExtensionProvider = new Elrevia.Together.OpenAPI3.ModuleManager.Basics.ResourceExtensionProvider();
      this.registerExtensionProvider("Module.ExtType.Resource", resourceExtensionProvider);
      resourceExtensionProvider.registerResource("Project", Elrevia.Together.OpenAPI3.Resources.BitmapType.ACTION, "tb_csharp_project16", "csharp");
      Elrevia.Together.OpenAPI3.ModuleManager.Basics.ModelExtensionProvider modelExtensionProvider = new Elrevia.Together.OpenAPI3.ModuleManager.Basics.ModelExtensionProvider();
      this.registerExtensionProvider("Module.ExtType.Model", modelExtensionProvider);
      // Each CREATE entry is a seven-item array: category, element kind, the kind "Project", two
      // nulls, the csharp tag and the performer. Entries of the other categories use shorter
      // arrays with a different layout.
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Package", "Project", null, null, "csharp", new Elrevia.Together.ModelPerformers.Create.CreateNamespacePerformer() });
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Class", "Project", null, null, "csharp", new Elrevia.Together.ModelPerformers.Create.CreateClassPerformer() });
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Interface", "Project", null, null, "csharp", new Elrevia.Together.ModelPerformers.Create.CreateInterfacePerformer() });
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Struct", "Project", null, null, "csharp", new Elrevia.Together.ModelPerformers.Create.CreateStructPerformer() });
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Enum", "Project", null, null, "csharp", new Elrevia.Together.ModelPerformers.Create.CreateEnumPerformer() });
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, "Delegate", "Project", null, null, "csharp", new Elrevia.Together.ModelPerformers.Create.CreateDelegatePerformer() });
      // PROPERTY entries have six items: the second slot is null and the element kind sits in the
      // third, followed by a null, the language tag and the performer.
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Operation", null, "csharp", new Elrevia.Together.ModelPerformers.Properties.OperationPropertyPerformer() });
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Constructor", null, "csharp", new Elrevia.Together.ModelPerformers.Properties.ConstructorPropertyPerformer() });
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Property", null, "csharp", new Elrevia.Together.ModelPerformers.Properties.PropertyPropertyPerformer() });
      // The same three property performer types are registered again under the msil tag, each as a
      // fresh instance. Only msil also gets an Accessor performer.
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Operation", null, "msil", new Elrevia.Together.ModelPerformers.Properties.OperationPropertyPerformer() });
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Constructor", null, "msil", new Elrevia.Together.ModelPerformers.Properties.ConstructorPropertyPerformer() });
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Property", null, "msil", new Elrevia.Together.ModelPerformers.Properties.PropertyPropertyPerformer() });
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.PROPERTY, null, "Accessor", null, "msil", new Elrevia.Together.ModelPerformers.Properties.AccessorPropertyPerformer() });
      // The CHILD_ENTITIES entries for Project and Package carry no language tag. The Property and
      // Event entries are limited to msil and use the same performer type,
      // ChildAccessorsPerformer, as separate instances.
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.CHILD_ENTITIES, "Project", new Elrevia.Together.ModelPerformers.Children.ProjectChildNodesPerformer() });
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.CHILD_ENTITIES, "Package", new Elrevia.Together.ModelPerformers.Children.NamespaceChildEntitiesPerformer() });
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.CHILD_ENTITIES, "Property", "msil", new Elrevia.Together.ModelPerformers.Children.ChildAccessorsPerformer() });
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.CHILD_ENTITIES, "Event", "msil", new Elrevia.Together.ModelPerformers.Children.ChildAccessorsPerformer() });
      // Three paste pairings, Class/Class, Interface/Class and Interface/Struct, each get their
      // own ClassPastePerformer, so pastes of these kinds pass through its link check.
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Class", "Class", "csharp", new ClassPastePerformer() });
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Interface", "Class", "csharp", new ClassPastePerformer() });
      modelExtensionProvider.addPerformer(new object[] { Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.PASTE_ELEMENT, "Interface", "Struct", "csharp", new ClassPastePerformer() });
    }

    /// <summary>
    /// The module name string is passed to BaseModule. The constructor registers nothing itself and
    /// leaves that work to Startup.
    /// </summary>
    public CSharpModule() : base("Module.LanguageSupport.CSharp")
    {}

  }

}
