// Stands in for the platform's performer library (Elrevia.Together.ModelPerformers.Properties): the
// property performers of source-code elements that the language modules (LanguageSupport.CSharp, LanguageSupport.VBNET) extend. A change
// asks CanSetValue first; SetValue stores the value and gives the property set.
namespace Elrevia.Together.OpenAPI3.Model.Utils.Properties
{
  using Elrevia.Together.OpenAPI3.Model.Elements;

  /// <summary>A property of an element, as a performer hands it back after a change.</summary>
  public partial class PropertyAdapter : Property
  {
    public PropertyAdapter(string name, string value, Element element) : base(element, name, value) { }
  }
}

namespace Elrevia.Together.ModelPerformers.Properties
{
  using System.Collections;
  using Elrevia.Together.OpenAPI3.Model.Elements;
  using Elrevia.Together.OpenAPI3.Model.Utils.Properties;

  /// <summary>Turns the model's property change into the performer's checked change.</summary>
  public abstract partial class SciPropertyChange : Elrevia.Together.OpenAPI3.Model.Extension.Performers.PropertyPerformer
  {
    public sealed override void SetValue(Element element, string key, string value)
    {
      Change(element, key, value);
    }

    protected abstract Property Change(Element element, string key, string value);
  }

  public partial class SciPropertyPerformer : SciPropertyChange
  {
    protected override Property Change(Element element, string key, string value)
    {
      return CanSetValue(element, key, value) ? SetValue(element, key, value) : null;
    }

    /// <summary>The element's property; its doc comment ("docComment") the documentation the model keeps of it ("$documentation").</summary>
    protected virtual string GetValue(Element element, string propName)
    {
      return element.getPropertyValue(propName == "docComment" ? "$documentation" : propName);
    }

    protected virtual bool CanSetValue(Element element, string propName, string propValue)
    {
      return element.canSetPropertyValue(propName, propValue);
    }

    protected new virtual Property SetValue(Element element, string propName, string propValue)
    {
      element.m_properties[propName] = propValue;
      return new PropertyAdapter(propName, propValue, element);
    }

    protected virtual IEnumerator propertyNames()
    {
      return new ArrayList().GetEnumerator();
    }
  }

  public partial class AttributePropertyPerformer : SciPropertyPerformer { }
  public partial class DelegatePropertyPerformer : SciPropertyPerformer { }
  public partial class OperatorPropertyPerformer : SciPropertyPerformer { }
}
