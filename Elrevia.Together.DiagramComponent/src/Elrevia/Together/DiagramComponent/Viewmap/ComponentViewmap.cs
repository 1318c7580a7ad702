/*
 * Connects diagram elements to their shapes. Each viewmap's createShape returns a new shape, and
 * updateCustomProperties copies entity properties into it through setPropertyValue. A component's
 * name label shows "name:type", built by ComponentTranslator.getDisplayString. Editing that label
 * in place ends in ComponentInplace.OnEditFinished, which calls parseDisplayString to write
 * "@stereotype", "$name" and "$type" back through InplaceUtils. The supports link shows only an
 * "@label" label.
 */
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.DiagramComponent.Shapes;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramComponent.Viewmap {
  public class ComponentViewmap : BaseViewmap {
    public ComponentViewmap() {
    }

    protected override IElementShape createShape(IDiagramElement diagel) {
      return new ComponentShape();
    }

    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel) {
      // The shown name joins name and type. For example, name "Parser" with type "dll" gives
      // "Parser:dll", and a blank or null type gives just "Parser".
      shape.setPropertyValue("$name", ComponentTranslator.getDisplayString(diagel.ElementReference));
            
      //General Properties
      string stereotype = diagel.getEntityProperty("@stereotype");
      // A null stereotype is not passed on, so the shape keeps its current stereotype text and
      // circle state.
      if (stereotype != null) {
        shape.setPropertyValue("@stereotype", stereotype);
      }
      // The explanation is always passed on; null or empty hides the shape's explanation box.
      shape.setPropertyValue("$explanation", diagel.getEntityProperty("$explanation"));
    }
  }

  public class ComponentInplace : PropertyShapeInplace {
    public ComponentInplace(TextShape shape) : base((NodeShape)shape, null) { }

    public override void OnEditFinished(string newValue) {
      string current = this.Text;
      // Parsing runs when the displayed text is empty or differs from the new value; an unchanged
      // non-empty label writes nothing to the model.
      if ((current == null || current.Length == 0) || (current.Equals(newValue) == false)) {
        ComponentTranslator.parseDisplayString(newValue, this.Reference);
      }
    }

    public override string Text {
      get {
        // The comparison text is what the label currently displays, which is the "name:type"
        // string and not the bare name.
        return ((TextShape)this.Shape).Text;
      }
    }
  }


  //Helper class used by the ComponentViewmap to parse diplay string for the Component shape
  public class ComponentTranslator {
    public static string getDisplayString(Reference reference) {
      System.Text.StringBuilder display = new System.Text.StringBuilder();
            
      string name = reference.getEntity().getPropertyValue("$name");
      string type = reference.getEntity().getPropertyValue("$type");
      display.Append(name);
      if (type != null && type.Trim().Length > 0) {
        display.Append(":" + type);
      }
            
      return display.ToString();
    }
        
    public static void parseDisplayString(string display, Reference reference) {
      // The text is split at every colon, but only the first two parts are used. For example,
      // "A:B:C" stores name "A" and type "B", and "C" is dropped.
      string[] values = display.Split(':');
      if (values.Length > 0) {
              
        string name = values[0];
        // When the name part carries a stereotype, InplaceUtils separates it: index 0 is stored as
        // "@stereotype" and index 1 becomes the name.
        if (Elrevia.Together.DiagramBasics.InplaceEditor.InplaceUtils.stereotypeIsPresent(name)) {
          string[] stereoName = Elrevia.Together.DiagramBasics.InplaceEditor.InplaceUtils.getNameAndStereotype(name);
          Elrevia.Together.DiagramBasics.InplaceEditor.InplaceUtils.setPropertyValue(reference, "@stereotype", stereoName[0]);
          name = stereoName[1];
        }
                  
        Elrevia.Together.DiagramBasics.InplaceEditor.InplaceUtils.setPropertyValue(reference, "$name", name.Trim());
      }
        
      // Text without a colon leaves "$type" untouched. Editing "Parser:dll" to "Parser" keeps the
      // old type, so the label shows "Parser:dll" again.
      if (values.Length > 1) {
        Elrevia.Together.DiagramBasics.InplaceEditor.InplaceUtils.setPropertyValue(reference, "$type", values[1].Trim());
      }
    }
  }

  public class SubsystemViewmap : BaseViewmap {
    public SubsystemViewmap() { }
        
    protected override IElementShape createShape(IDiagramElement diagel) {
      return new SubsystemShape();
    }
        
    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel) {
      shape.setPropertyValue("$name", diagel.getEntityProperty("$name"));
      // Unlike ComponentViewmap, the stereotype is passed on even when null, and SubsystemShape
      // hands it to its base shape.
      shape.setPropertyValue("@stereotype", diagel.getEntityProperty("@stereotype"));
      shape.setPropertyValue("$explanation", diagel.getEntityProperty("$explanation"));
    }
  }

  public class SupportsLinkViewmap : LinkViewmap {
    public SupportsLinkViewmap() { }

    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel) {
      this.updateLabels(diagel, shape as ILinkShape);
    }

    //Handle the '@label' property
    private void updateLabels(IDiagramElement diagel, ILinkShape shape) {
      string labelValue = diagel.getEntityProperty("@label");     
      // The label is attached under the "@label" key, with an in-place editor bound to the same
      // property.
      shape.attachLabel("@label", labelValue, 2, new PropertyShapeInplace("@label"));
    }
  }
}
