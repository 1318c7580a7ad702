/*
 * Binds one property of a model element to a node shape for in-place editing. PropertyShapeInplace
 * takes its bounds and font from the shape. It reads the value from the referenced entity, or from
 * the shape's own text when no reference or property name is set, and passes it through an
 * optional converter for display. On finish it converts the edit back and writes it through
 * InplaceUtils.setPropertyValue, which skips equal values and reports refused ones.
 * NameShapeInplace fixes the property to "$name".
 */
namespace Elrevia.Together.DiagramBasics.InplaceEditor
{
  using System;
  using System.Drawing;
  using Elrevia.Together.OpenAPI3.Diagram.Element;
  using Elrevia.Together.OpenAPI3.Diagram.Shape;
  using Elrevia.Together.OpenAPI3.Inspector;
  using Elrevia.Together.OpenAPI3.Model.Elements;

  /// <summary>
  /// Edits one model property in place over a node shape; the value is shown through the
  /// converter, when one is given, and written back to the element on finish.
  /// </summary>
  public class PropertyShapeInplace : IShapeInplace
  {
    private INodeShape shape;
    /// <summary>
    /// Constructors that take no editor type keep "TextField".
    /// </summary>
    private string editorType = "TextField";
    private string propertyName;
    private IPropertyValueConverter converter;
    private Reference reference;
    private IDiagramOptions options;

    public PropertyShapeInplace(string propertyName) : this(propertyName, null)
    {
    }

    public PropertyShapeInplace(string propertyName, IPropertyValueConverter converter)
    {
      this.propertyName = propertyName;
      this.converter = converter;
    }

    /// <summary>
    /// Leaves converter null, so the value is shown and stored unchanged.
    /// </summary>
    public PropertyShapeInplace(INodeShape shape, string propertyName) : this(propertyName, null)
    {
      this.shape = shape;
    }

    public PropertyShapeInplace(INodeShape shape, string editorType, string propertyName)
      : this(shape, editorType, propertyName, null)
    {
    }

    public PropertyShapeInplace(INodeShape shape, string editorType, string propertyName, IPropertyValueConverter converter)
      : this(propertyName, converter)
    {
      this.shape = shape;
      this.editorType = editorType;
    }

    public INodeShape Shape
    {
      get { return shape; }
      set { shape = value; }
    }

    public string Type
    {
      get { return editorType; }
    }

    public string PropertyName
    {
      get { return propertyName; }
    }

    public Reference Reference
    {
      get { return reference; }
      set { reference = value; }
    }

    public IDiagramOptions Options
    {
      get { return options; }
      set { options = value; }
    }

    public IDiagramOptions getOptions()
    {
      return options;
    }

    /// <summary>
    /// Bounds and Font read through shape, so it must be set by a constructor or the Shape setter
    /// first; the constructors taking only a property name leave it null.
    /// </summary>
    public virtual Rectangle Bounds
    {
      get { return shape.DisplayBox; }
    }

    public virtual Font Font
    {
      get { return shape.Style.Font; }
    }

    public virtual string Text
    {
      get
      {
        string value = null;
        // The entity value wins; the shape's text is used only when reference or propertyName is
        // null.
        if (reference != null && propertyName != null)
          value = reference.getEntity().getPropertyValue(propertyName);
        else if (shape is ITextShape)
          value = ((ITextShape)shape).Text;
        if (value != null && converter != null)
          value = converter.ConvertToDisplayValue(value);
        // A null value is shown as an empty string.
        return value == null ? "" : value;
      }
    }

    public virtual void OnEditFinished(string newValue)
    {
      // The new value is compared with the displayed, converted text, so an unchanged edit writes
      // nothing; without a reference an edit is dropped even when shape text was shown.
      if (reference == null || propertyName == null || newValue == Text)
        return;
      // Converts display text back into the stored form before InplaceUtils compares it with the
      // current value.
      string value = converter != null ? converter.ConvertToValue(newValue) : newValue;
      InplaceUtils.setPropertyValue(reference, propertyName, value);
    }
  }

  /// <summary>
  /// Edits the element's name on its name label.
  /// </summary>
  public class NameShapeInplace : PropertyShapeInplace
  {
    /// <summary>
    /// Goes through the two-argument constructor, so the editor type stays "TextField" and there is
    /// no converter.
    /// </summary>
    public NameShapeInplace(INodeShape shape) : base(shape, "$name")
    {
    }
  }
}
