/*
 * Chooses which children of a referenced entity get child references, based on the collection's
 * "ViewType" property. On a "Sequence" view it keeps every non-link child and only those link
 * children whose metaclass is "Dependency Link". On any other view it keeps every direct link
 * child, and for each non-link child it searches that child's subtree for "Message Link" entities
 * and adds them flat to the result. The gathered list is turned back into an EntityEnumeration.
 */
using System.Collections;

using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Utils.Enums;

using Elrevia.Together.ModelBasics.BasicUpdaters;

namespace Elrevia.Together.DiagramInteraction.Update {
  public class InteractionObjectReferenceUpdater : NodeReferenceUpdater {

    public override EntityEnumeration getChildReferenceEntities(Reference reference, ReferenceCollection refColl) {
      string diagramType = refColl.getPropertyValue("ViewType");

      Entity entity = reference.getEntity();
      ArrayList entities = new ArrayList();
      EntityEnumeration childs = ((Container)entity).childEntities();
      while (childs.hasMoreElements()) {
        Entity child = childs.next();
        bool isLink = LinkHelper.IsLink(child);
        if ("Sequence" == diagramType) {
          if (isLink) {
            if ("Dependency Link" == child.getUniqueName().getMetaclass()) {
              entities.Add(child);
            }
          } else {
            entities.Add(child);
          }
        } else if (isLink) {
          entities.Add(child);
        } else {
          // The non-link child itself is not added here: only the message links found below it
          // are. For example, a child X holding a nested Message Link M yields M but not X.
          findMessageLinks(child, entities);
        }
      }
      return EnumerationConverter.CreateEntityEnumeration(entities);
    }

    private void findMessageLinks(Entity entity, IList entities) {
      EntityEnumeration childs = ((Container)entity).childEntities();
      while (childs.hasMoreElements()) {
        Entity child = childs.next();
        // A deleted child is skipped along with its whole subtree.
        if (child.isDeleted()) continue;
        string metaclass = child.getUniqueName().getMetaclass();
        if ("Message Link" == metaclass) {
          entities.Add(child);
        } else if (!LinkHelper.IsLink(child)) {
          findMessageLinks(child, entities);
        }
      }
    }
  }
}
