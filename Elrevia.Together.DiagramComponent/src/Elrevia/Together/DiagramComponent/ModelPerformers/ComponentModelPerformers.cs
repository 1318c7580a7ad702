/*
 * Holds the model-side rules for component diagrams. DependencyLinkPropertyPerformer decides
 * whether a dependency link's "@stereotype" may change. It builds a template for the proposed
 * stereotype, binds it to the link's ends and asks the link's parent container whether it can
 * create a child of that metaclass. The metadata classes use their constructors to declare which
 * link kinds each node type may start, which node types those links may reach, and which children
 * each node and the diagram may contain.
 */
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Utils.Enums;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramComponent.ModelPerformers {
  // It is Model action.

  public class DependencyLinkPropertyPerformer : DMLinkPropertyPerformer {
    // Checks for limitations allowed to set property value.
    protected override bool CanSetValue(Element element, string propName, string propValue) {
      // Every switch branch assigns canSet, so the result is either the container check or the
      // base rule.
      bool canSet = false;
      switch (propName) {
        case "@stereotype":
          // Only "@stereotype" goes through the container check; an element that is not an Entity
          // reaches it as null and is allowed.
          canSet = this.MarkupTableBinding(propValue, element as Entity);
          break;
        default:
          canSet = base.CanSetValue(element, propName, propValue);
          break;
      }

      return canSet;
    }

    /// <summary>
    /// Returns true when entity is null, and otherwise returns whatever the parent container's
    /// canCreateChildEntity answers for the filled template.
    /// </summary>
    private bool MarkupTableBinding(string value, Entity entity) {
      bool canChange = true;

      if (entity == null)
        return canChange;

      Entity entityParent = entity.getParent();
      Entity entityDBStereotypeFrom = DMPerformerUtil.GetTemplateForStereotype(value);
      // The template is filled with the link's source and destination before the check below, so
      // the container judges the stereotype together with the link's ends.
      TemplateHelper.FillTemplateForLink(entityDBStereotypeFrom, ((Link)entity).Source as Entity, ((Link)entity).Destination as Entity);

      canChange = ((Container)entityParent).canCreateChildEntity(entity.getUniqueName().getMetaclass(), entityDBStereotypeFrom);

      return canChange;
    }

    /// <summary>
    /// Offers an empty enumeration for every property name, so this performer supplies no fixed
    /// value list.
    /// </summary>
    protected override PropertyEnumeration Properties(Element element, string propName) {
      return EmptyEnumeration.getPropertyEnumeration();
    }
  }

  public class ComponentData : NodeMetaData {
    public ComponentData() : base("Component") {
      // A dependency link starting at a Component may end on a Subsystem or a Component; note
      // links may end only on a Note.
      this.addOutgoing("Dependency Link", new string[] { "Subsystem", "Component" });
      this.addOutgoing("Note Link", new string[] { "Note" });
      this.addSelfLink("Dependency Link");

      // A Component may nest only Components, while SubsystemData below accepts both Subsystems
      // and Components.
      this.addChild("Component");
    }
  }

  public class SubsystemData : NodeMetaData {
    public SubsystemData() : base("Subsystem") {
      this.addOutgoing("Dependency Link", new string[] { "Subsystem", "Component" });
      this.addOutgoing("Note Link", new string[] { "Note" });
      this.addSelfLink("Dependency Link");

      this.addChild("Subsystem");
      this.addChild("Component");
    }
  }

  public class SupportsLinkData : LinkMetaData {
    public SupportsLinkData() : base("Supports Link") {
    }
  }

  public class DiagramComponentData : DiagramMetaData {
    /// <summary>
    /// The diagram itself may directly hold Components, Subsystems and Notes.
    /// </summary>
    public DiagramComponentData() : base("Component Diagram") {
      this.addChild("Component");
      this.addChild("Subsystem");
      this.addChild("Note");
    }
  }
}
