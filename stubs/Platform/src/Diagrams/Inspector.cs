// Stands in for the platform's property inspector (Elrevia.Together.OpenAPI3.Inspector): property
// editors, categories, factories that describe one model property each, and the lists of
// properties shown per metaclass; PropertyManager holds what the modules registered.
namespace Elrevia.Together.OpenAPI3.Inspector
{
  using System;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  [Flags]
  public enum PropertyAttributes
  {
    None = 0,
    ReadOnly = 1,
    READ_ONLY = ReadOnly,
    Hidden = 2
  }

  public enum PropertyEditorType
  {
    TextField, ComboBox, ExternalEditor, DIALOG
  }

  public partial interface IProperty
  {
    IPropertyDescriptor Descriptor { get; }
    Element ModelElement { get; }
    string Value { get; set; }
    bool Hidden { get; }
    bool ReadOnly { get; }
  }

  public partial interface IPropertyDescriptor
  {
    string Id { get; }
    string PropertyName { get; }
    string EditorId { get; }
    string CategoryId { get; }
    string DisplayName { get; }
    string Description { get; }
    PropertyAttributes Attributes { get; }
    IProperty CreateProperty(Element element);
  }

  public partial interface IPropertyEditor
  {
    string Id { get; }
    PropertyEditorType EditorType { get; }
    IPropertyValueConverter Converter { get; }
  }

  public partial interface IExternalPropertyEditor
  {
    string EditValue(string value);
  }
}

namespace Elrevia.Together.OpenAPI3.Inspector.Basics
{
  using System;
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Model.Elements;
  using Elrevia.Together.OpenAPI3.Resources;

  public partial class Category
  {
    public Category(string id, string name, string description)
    {
      Id = id;
      Name = name;
      Description = description;
    }

    public string Id { get; private set; }
    public string Name { get; private set; }
    public string Description { get; private set; }
  }

  public partial class PropertyEditor : IPropertyEditor
  {
    private string id;
    private PropertyEditorType type;

    public PropertyEditor(string id, PropertyEditorType type)
    {
      this.id = id;
      this.type = type;
    }

    public string Id { get { return id; } }
    public PropertyEditorType EditorType { get { return type; } }
    public virtual IPropertyValueConverter Converter { get { return null; } }
  }

  /// <summary>
  /// Offers a fixed list of values, each shown under its resource string.
  /// </summary>
  public partial class ComboBoxEditor : PropertyEditor
  {
    private bool editable;
    private ValueConverter converter = new ValueConverter();

    public ComboBoxEditor(string id, bool editable) : base(id, PropertyEditorType.ComboBox)
    {
      this.editable = editable;
    }

    public override IPropertyValueConverter Converter { get { return converter; } }

    public ICollection Values { get { return converter.values; } }

    protected void SetValues(string[,] values, IResProvider resources)
    {
      converter.values.Clear();
      converter.display.Clear();
      for (int i = 0; i < values.GetLength(0); i++)
      {
        string shown = resources == null ? null : resources.GetString(values[i, 1]);
        converter.values.Add(values[i, 0]);
        converter.display[values[i, 0]] = shown == null ? values[i, 0] : shown;
      }
    }

    private class ValueConverter : IPropertyValueConverter
    {
      public ArrayList values = new ArrayList();
      public Hashtable display = new Hashtable();

      public string ConvertToDisplayValue(string value)
      {
        string shown = value == null ? null : display[value] as string;
        return shown == null ? (value == null ? "" : value) : shown;
      }

      public string ConvertToValue(string displayValue)
      {
        foreach (DictionaryEntry e in display)
          if (Equals(e.Value, displayValue))
            return (string)e.Key;
        return displayValue;
      }
    }
  }

  /// <summary>
  /// Describes one model property: its id, the model property it reads and writes, its editor,
  /// category, label and attributes.
  /// </summary>
  public partial class PropertyFactory : IPropertyDescriptor
  {
    private string id, propertyName, editorId, categoryId, displayName, description;
    private PropertyAttributes attributes;

    public PropertyFactory(string id, string propertyName, string categoryId, string displayName, string description)
      : this(id, propertyName, null, PropertyAttributes.None, categoryId, displayName, description)
    {
    }

    public PropertyFactory(string id, string propertyName, string editorId, string categoryId, string displayName, string description)
      : this(id, propertyName, editorId, PropertyAttributes.None, categoryId, displayName, description)
    {
    }

    public PropertyFactory(string id, string propertyName, string editorId, PropertyAttributes attributes,
                           string categoryId, string displayName, string description)
    {
      this.id = id;
      this.propertyName = propertyName;
      this.editorId = editorId;
      this.attributes = attributes;
      this.categoryId = categoryId;
      this.displayName = displayName;
      this.description = description;
    }

    public string Id { get { return id; } }
    public string PropertyName { get { return propertyName; } }
    public string EditorId { get { return editorId; } }
    public string CategoryId { get { return categoryId; } }
    public string DisplayName { get { return displayName; } }
    public string Description { get { return description; } }
    public PropertyAttributes Attributes { get { return attributes; } }

    /// <summary>The property of the element; for a node of a diagram, of the element it shows.</summary>
    public virtual IProperty CreateProperty(Element element)
    {
      return new InspectorProperty(this, Elrevia.Together.OpenAPI3.Model.Utils.ModelSearchHelper.GetEntity(element), propertyName);
    }

    /// <summary>
    /// The values the property's editor offers, when it offers a list.
    /// </summary>
    public string[] GetValues()
    {
      ComboBoxEditor editor = Elrevia.Together.OpenAPI3.Inspector.PropertyManagerAccess.PropertyManager.GetEditor(editorId) as ComboBoxEditor;
      if (editor == null)
        return null;
      string[] values = new string[editor.Values.Count];
      editor.Values.CopyTo(values, 0);
      return values;
    }
  }

  public partial class InspectorProperty : IProperty
  {
    private IPropertyDescriptor descriptor;
    private Element element;
    private string propertyName;

    public InspectorProperty(IPropertyDescriptor descriptor, Element element, string propertyName)
    {
      this.descriptor = descriptor;
      this.element = element;
      this.propertyName = propertyName;
    }

    public IPropertyDescriptor Descriptor { get { return descriptor; } }
    public Element ModelElement { get { return element; } }
    public string PropertyName { get { return propertyName; } }
    public bool Hidden { get { return IsHidden(); } }
    public bool ReadOnly { get { return IsReadOnly(); } }

    protected virtual bool IsHidden()
    {
      return (descriptor.Attributes & PropertyAttributes.Hidden) != 0;
    }

    protected virtual bool IsReadOnly()
    {
      return (descriptor.Attributes & PropertyAttributes.ReadOnly) != 0;
    }

    public string Value
    {
      get { return element.getPropertyValue(propertyName); }
      set
      {
        if (IsReadOnly() || !element.canSetPropertyValue(propertyName, value))
          throw new InvalidOperationException("Property " + propertyName + " cannot be set to \"" + value + "\".");
        Elrevia.Together.OpenAPI3.Commands.CommandProcessorAccess.CommandProcessor.ExecuteUndoableCommand(new SetCommand(this, value));
      }
    }

    /// <summary>A value set in the inspector, as the IDE's inspector sets it: one undoable command of the diagram the element lies in or is shown on.</summary>
    private class SetCommand : Elrevia.Together.OpenAPI3.Commands.IUndoableCommand
    {
      private InspectorProperty property;
      private string value;

      public SetCommand(InspectorProperty property, string value)
      {
        this.property = property;
        this.value = value;
      }

      public string Description { get { return property.propertyName; } }

      public Elrevia.Together.OpenAPI3.Undo.IUndoContext[] GetUndoContexts()
      {
        Element e = property.element is Reference ? ((Reference)property.element).getReferenceCollection() : property.element;
        while (e != null && !(e is ReferenceCollection))
          e = e.getParent();
        return new Elrevia.Together.OpenAPI3.Undo.IUndoContext[] { Elrevia.Together.InternalAPI.Util.Undo.UndoContext.CreateContextForDiagram((ReferenceCollection)e) };
      }

      public void Execute()
      {
        property.element.setPropertyValue(property.propertyName, value);
      }
    }
  }
}

namespace Elrevia.Together.OpenAPI3.Inspector.PropertyManagerAccess
{
  using System;
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Inspector.Basics;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  public partial class PropertyManager
  {
    internal static Hashtable editors = new Hashtable();
    internal static Hashtable factories = new Hashtable();
    internal static Hashtable categories = new Hashtable();

    public static IPropertyEditor GetEditor(string id)
    {
      return id == null ? null : editors[id] as IPropertyEditor;
    }

    public static IPropertyDescriptor GetPropertyFactory(string id)
    {
      return id == null ? null : factories[id] as IPropertyDescriptor;
    }

    /// <summary>
    /// The properties the loaded modules list for the element's metaclass and language, leaving
    /// out hidden ones.
    /// </summary>
    public static IList GetProperties(Element element)
    {
      ArrayList result = new ArrayList();
      string metaclass = element.getUniqueName().getMetaclass();
      string language = element.getPropertyValue("$language");
      foreach (Elrevia.Together.OpenAPI3.ModuleManager.Basics.PropertyExtensionProvider provider in
               Elrevia.Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager.GetExtensionProviders("Module.ExtType.Property"))
      {
        string[] ids = provider.GetPropertyKeys(metaclass, language);
        if (ids == null)
          continue;
        foreach (string id in ids)
        {
          IPropertyDescriptor d = GetPropertyFactory(id);
          if (d == null)
            continue;
          IProperty p = d.CreateProperty(element);
          if (!p.Hidden)
            result.Add(p);
        }
      }
      return result;
    }
  }
}

namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
  using Elrevia.Together.OpenAPI3.Inspector;
  using Elrevia.Together.OpenAPI3.Inspector.Basics;
  using Elrevia.Together.OpenAPI3.Inspector.PropertyManagerAccess;

  public partial class PropertyExtensionProvider
  {
    public void AddPropertyEditor(IPropertyEditor editor)
    {
      PropertyManager.editors[editor.Id] = editor;
    }

    public void AddPropertyFactory(IPropertyDescriptor factory)
    {
      PropertyManager.factories[factory.Id] = factory;
    }

    public void AddCategory(Category category)
    {
      PropertyManager.categories[category.Id] = category;
    }
  }
}
