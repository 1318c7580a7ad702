// Stands in for platform members the use case diagram module calls: link label positions
// (Elrevia.Together.OpenAPI3.Diagram.Shape), font style changes on a shape style, link metadata
// naming one destination, and the design model's performer for true/false properties.
namespace Elrevia.Together.OpenAPI3.Diagram.Shape
{
  /// <summary>Where a label sits along a link: on the line, or above it.</summary>
  public enum LinkLabelPosition { CENTER = 2, ABOVE = 3 }

  public partial interface IShapeStyle
  {
    void updateStyle(System.Drawing.FontStyle style, bool toAdd);
  }
}

namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
  public partial class NodeMetaData
  {
    public void addOutgoing(string linkMetaclass, string destination)
    {
      addOutgoing(linkMetaclass, new string[] { destination });
    }
  }
}

namespace Elrevia.Together.ModelBasics.DesignPerformers
{
  using Elrevia.Together.OpenAPI3.Model.Elements;

  /// <summary>A property that holds "True" or "False".</summary>
  public partial class BooleanPropertyPerformer : PropertyPerformer
  {
    public BooleanPropertyPerformer(string propName) : base(propName) { }

    protected override bool CanSetValue(Element element, string propName, string propValue)
    {
      bool value;
      return bool.TryParse(propValue, out value) && base.CanSetValue(element, propName, propValue);
    }
  }
}

namespace Elrevia.Together.InternalAPI.Diagram
{
  using System.Drawing;

  public partial class PlainStyle
  {
    /// <summary>Adds the font style bits, or removes them.</summary>
    public void updateStyle(FontStyle style, bool toAdd)
    {
      FontStyle = toAdd ? FontStyle | style : FontStyle & ~style;
    }
  }
}
