/*
 * Registers the inspector properties for component diagrams. The constructor runs its registration
 * steps in a fixed order. It adds the stereotype combo-box editor first, then the property
 * factories, one of which names that editor by its "$editor.component.stereotype" key. Last come
 * the lists of property keys for the "Subsystem", "Component" and "Component Diagram" element
 * types. The two "$property.component.*" keys created by the factories appear only in the
 * Component list, beside the common keys.
 */
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramComponent.Properties {
  public class ComponentPropertyProvider : PropertyExtensionProvider {
    public ComponentPropertyProvider() {
      // The editor is added before the factories that refer to it by key.
      this.RegisterObjects();
      this.RegisterPropertyFactories();
      this.RegisterSubsystemPropertyInfo();
      this.RegisterComponentPropertyInfo();
      this.RegisterComponentDiagramPropertyInfo();
    }

    //Register the property editors
    private void RegisterObjects() {
      this.AddPropertyEditor(new ComponentStereotypeEditor());
    }

    //Register property factories for the diagram element        
    private void RegisterPropertyFactories() {
      // The display names and descriptions of both factories are looked up once, through this
      // caller resource provider.
      IResProvider resProvider = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.CallerResourceProvider();

      //Register Component stereotype property factory.
      this.AddPropertyFactory(new PropertyFactory(
        "$property.component.stereotype", "@stereotype", "$editor.component.stereotype",
        "$property.category.general", resProvider.GetString("Property.Component.Stereotype.DisplayName"),
        resProvider.GetString("Property.Component.Stereotype.Description")));

      // This factory names no editor. It maps to "$type", the same value ComponentTranslator shows
      // after the colon in a component's name label.
      this.AddPropertyFactory(new PropertyFactory(
        "$property.component.type", "$type",
        "$property.category.general", resProvider.GetString("Property.Component.Type.DisplayName"),
        resProvider.GetString("Property.Component.Type.Description")));
    }

    //register Subsystem diagram element properties.
    private void RegisterSubsystemPropertyInfo() {
      string[] properties = new string[] {
                "$property.common.name",
                "$property.common.foregroundcolor",
                "$property.common.backgroundcolor",
                "$property.common.stereotype",
                "$property.common.explanation"
      };
      // Subsystems use the common stereotype key, so they do not get the fixed component
      // stereotype list.
      this.AddPropertyInfo(properties, "Subsystem");
    }

    //register Component diagram element properties.
    private void RegisterComponentPropertyInfo() {
      string[] properties = new string[] {
                "$property.common.name",
                "$property.common.foregroundcolor",
                "$property.common.backgroundcolor",
                "$property.component.stereotype",
                "$property.component.type",
                "$property.common.explanation"
      };
      // Components use the component-specific stereotype and type keys in place of the common
      // stereotype key.
      this.AddPropertyInfo(properties, "Component");
    }

    private void RegisterComponentDiagramPropertyInfo() {
      string[] properties = new string[] {
        "$property.common.alias",
        "$property.common.name",
        "$property.common.diagram_type",
        "$property.common.diagram_stereotype"
      };
      // The key "Component Diagram" matches the name DiagramComponentData passes to its base.
      this.AddPropertyInfo(properties, "Component Diagram");
    }
  }

  /// <summary>
  /// The editor key here is the one the stereotype factory and ComponentShape's base constructor
  /// refer to.
  /// </summary>
  public class ComponentStereotypeEditor : ComboBoxEditor {
    public ComponentStereotypeEditor() : base("$editor.component.stereotype", false) {
      // Each row pairs the value stored in "@stereotype" with the resource key of its display
      // text. "interface" is the exact value ComponentShape checks before it draws the circle.
      string[,] stereoValue = new string[,]{ {"application", "Stereotype.application"},
                                   {"document", "Stereotype.document"}, 
                                   {"executable", "Stereotype.executable"}, 
                                   {"file", "Stereotype.file"},
                                   {"interface", "Stereotype.interface"}, 
                                   {"library", "Stereotype.library"}, 
                                   {"page", "Stereotype.page"},
                                   {"table", "Stereotype.table"},
                                   {"test_component", "Stereotype.testComponent"} };

      // The display texts come from the core resource provider, not from the caller provider the
      // factories use.
      base.SetValues(stereoValue, Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.CoreResourceProvider());
    }
  }
}
