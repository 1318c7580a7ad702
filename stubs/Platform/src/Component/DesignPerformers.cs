// Stands in for the design model's performers (Elrevia.Together.ModelBasics.DesignPerformers) that
// the component, deployment and use case diagram folders derive from: link creation checked against
// the model metadata of the source, link ends, pasting links, property rules, the link templates
// they compare, and the empty property list (Elrevia.Together.OpenAPI3.Model.Utils.Enums).
namespace Elrevia.Together.ModelBasics.DesignPerformers
{
  using System.Collections;
  using Elrevia.Together.DesignModel.DSModel;
  using Elrevia.Together.OpenAPI3.Model.Elements;
  using Elrevia.Together.OpenAPI3.Model.Enums;
  using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

  public partial class DMCreateNodePerformer
  {
    protected string getTemplateElementProperty(Entity template, string name)
    {
      return DMPerformerUtil.TemplateProperty(template, name);
    }

    /// <summary>The stem of a new element's name; the creation numbers it to be unique among its siblings.</summary>
    protected virtual string generateNewElementName(IDSElement dsElement, string sShapetype, Entity template)
    {
      return sShapetype;
    }

    protected override UniqueNameDescriptor Create(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
    {
      UniqueNameDescriptor d = base.Create(parent, generateNewElementName(null, childMetaclass, template), template, source, destination);
      return new UniqueNameDescriptor(childMetaclass, d.Name);
    }
  }

  /// <summary>Decides whether a link may be created from its source (the parent) to its destination.</summary>
  public partial class DMCreateLinkPerformer : Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer
  {
    public DMCreateLinkPerformer() : base(null) { }

    protected override bool CanCreate(Entity parent, string childMetaclass, Entity template)
    {
      return CanCreate(parent, childMetaclass, template,
                       DMPerformerUtil.EntityOf(template == null ? null : template.getObjectPropertyValue("Source")),
                       DMPerformerUtil.EntityOf(template == null ? null : template.getObjectPropertyValue("Destination")));
    }

    protected virtual bool CanCreate(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
    {
      return CanCreate(parent) && MetaDataRegistry.Allows(parent, childMetaclass, template);
    }

    protected string getTemplateElementProperty(Entity template, string name)
    {
      return DMPerformerUtil.TemplateProperty(template, name);
    }
  }

  /// <summary>Decides whether an existing link may join new ends, judged as creating it there.</summary>
  public partial class DMLinkPerformer
  {
    protected virtual Entity GetTemplate(Entity link)
    {
      return null;
    }

    public bool CanSetParticipants(Link link, Entity source, Entity destination)
    {
      Entity template = GetTemplate(link);
      Elrevia.Together.OpenAPI3.Model.Utils.TemplateHelper.FillTemplateForLink(template, source, destination);
      return source != null && source.canCreateChildEntity(link.getUniqueName().getMetaclass(), template);
    }
  }

  /// <summary>A link may be pasted into a container that could create it with the link's template.</summary>
  public partial class DMPasteLinkPerformer : Elrevia.Together.ModelPerformers.CopyPaste.SciPasteNodePerformer
  {
    protected virtual Entity GetTemplate(Element element, Entity template)
    {
      return template;
    }

    protected override bool CanMove(Element element, Entity container, Entity template)
    {
      return base.CanMove(element, container, template)
             && container.canCreateChildEntity(element.getUniqueName().getMetaclass(), GetTemplate(element, template));
    }
  }

  /// <summary>Reads and sets one property (or any, when no name is given) under the performer's rules.</summary>
  public partial class PropertyRules : Elrevia.Together.OpenAPI3.Model.Extension.Performers.PropertyPerformer
  {
    private readonly string m_propName;

    public PropertyRules() { }

    public PropertyRules(string propName) { m_propName = propName; }

    protected virtual string GetValue(Element element, string propName)
    {
      return element.getPropertyValue(propName);
    }

    protected virtual bool CanSetValue(Element element, string propName, string propValue)
    {
      return element.canSetPropertyValue(propName, propValue);
    }

    protected virtual PropertyEnumeration Properties(Element element, string propName)
    {
      return Elrevia.Together.OpenAPI3.Model.Utils.Enums.EmptyEnumeration.getPropertyEnumeration();
    }

    public string Value(Element element, string propName)
    {
      return GetValue(element, propName);
    }

    public bool CanSet(Element element, string propName, string propValue)
    {
      return (m_propName == null || m_propName == propName) && CanSetValue(element, propName, propValue);
    }

    public override void SetValue(Element element, string key, string value)
    {
      if (CanSet(element, key, value))
        ChangeValue(element, key, value);
    }

    protected virtual Property ChangeValue(Element element, string key, string value)
    {
      base.SetValue(element, key, value);
      return new Property(element, key, value);
    }
  }

  /// <summary>The property rules for performers that set a value and give back the property set (null when refused).</summary>
  public partial class PropertyPerformer : PropertyRules
  {
    public PropertyPerformer() { }

    public PropertyPerformer(string propName) : base(propName) { }

    protected override Property ChangeValue(Element element, string key, string value)
    {
      return SetValue(element, key, value);
    }

    protected new virtual Property SetValue(Element element, string propName, string propValue)
    {
      return base.ChangeValue(element, propName, propValue);
    }
  }

  public partial class DMLinkPropertyPerformer : PropertyRules
  {
  }

  public partial class DMPerformerUtil
  {
    internal static Entity EntityOf(object o)
    {
      return ModelSearchHelperAccess.EntityOf(o);
    }

    internal static string TemplateProperty(Entity template, string name)
    {
      if (template == null)
        return null;
      Hashtable table = template.getObjectPropertyValue("ElementProperties") as Hashtable;
      object value = table == null ? null : table[name];
      return value != null ? value.ToString() : template.getPropertyValue(name);
    }

    private static Entity TemplateWith(string name, string value)
    {
      Entity template = ModelAccess.getInstance().createEntityTemplate();
      Hashtable table = new Hashtable();
      if (value != null)
        table[name] = value;
      template.setObjectPropertyValue("ElementProperties", table);
      return template;
    }

    /// <summary>A template of the link's kind (association, aggregation, ...) as the link has it.</summary>
    public static Entity GetAssociationLinkTemplate(Element link)
    {
      return TemplateWith("@link", EntityOf(link) == null ? null : EntityOf(link).getPropertyValue("@link"));
    }

    /// <summary>A template of the dependency's stereotype as the link has it.</summary>
    public static Entity GetDependencyLinkTemplate(Element link)
    {
      return GetTemplateForStereotype(EntityOf(link) == null ? null : EntityOf(link).getPropertyValue("@stereotype"));
    }

    public static Entity GetTemplateForStereotype(string stereotype)
    {
      return TemplateWith("@stereotype", stereotype);
    }
  }
}

namespace Elrevia.Together.OpenAPI3.Model.Utils
{
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial class TemplateHelper
  {
    public static void FillTemplateForLink(Entity template, Entity source, Entity destination)
    {
      if (template == null)
        return;
      template.setObjectPropertyValue("Source", source);
      template.setObjectPropertyValue("Destination", destination);
    }
  }
}

namespace Elrevia.Together.OpenAPI3.Model.Utils.Enums
{
  using Elrevia.Together.OpenAPI3.Model.Elements;
  using Elrevia.Together.OpenAPI3.Model.Enums;

  public partial class EmptyEnumeration : PropertyEnumeration
  {
    public static PropertyEnumeration getPropertyEnumeration() { return new EmptyEnumeration(); }
    public bool hasMoreElements() { return false; }
    public Property next() { throw new System.InvalidOperationException(); }
    public int getCount() { return 0; }
  }
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
  using Elrevia.Together.DesignModel.DSModel;

  public partial class DSUtils
  {
    /// <summary>The stem of a new member's name: its metaclass.</summary>
    public static string GenerateNameForMember(IDSElement dsElement, string metaclass)
    {
      return metaclass;
    }
  }
}
