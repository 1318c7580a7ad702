/*
 * Resolves the endpoints and parent of a message link's diagram reference. The endpoints start as
 * the link's Source and Destination. On a "Collaboration" view, each is replaced by the result of
 * ModelSearchHelper.FindParentByMetaclass with "Object". References are accepted only inside a
 * collection whose metaclass is "Interaction Diagram", where the source reference also becomes the
 * parent. On a "Sequence" view, validation re-points the source and destination references to the
 * link's real endpoints when they differ, and reports whether it did so.
 */
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;

using Elrevia.Together.ModelBasics.BasicUpdaters;

namespace Elrevia.Together.DiagramInteraction.Update {
  public class MessageLinkReferenceUpdater : LinkReferenceUpdater {
    public override void resolveParticipantReferenceEntities(Entity origin, ReferenceCollection refColl,
                                                             ref Entity source, ref Entity destination) {
      // With `as`, an origin whose Source or Destination is not an Entity leaves that endpoint
      // null.
      source = ((Link)origin).Source as Entity;
      destination = ((Link)origin).Destination as Entity;
      string diagramType = refColl.getPropertyValue("ViewType");
      if ("Collaboration" == diagramType) {
        source = ModelSearchHelper.FindParentByMetaclass(source, "Object");
        destination = ModelSearchHelper.FindParentByMetaclass(destination, "Object");
      }
    }

    public override bool isValidParticipantAndParentReferences(Entity origin, ReferenceCollection refColl,
                                                               Reference sourceRef, Reference destRef,
                                                               ref Reference parentRef) {
      if ("Interaction Diagram" != refColl.getUniqueName().getMetaclass()) {
        return false;
      }
      // The link reference is parented under its source participant's reference.
      parentRef = sourceRef;
      return true;
    }

    protected override bool validateLinkReference(Entity origin, ReferenceCollection refColl,
                                                  ref Reference parentRef, ref Reference sourceRef,
                                                  ref Reference destRef) {
      bool referencesChanged = false;
      string diagramType = refColl.getPropertyValue("ViewType");
      if ("Sequence" == diagramType) {
        Entity realSource = ((Link)origin).Source as Entity;
        Entity realDest = ((Link)origin).Destination as Entity;
        // The comparison is by reference identity with the link's current endpoint. On a mismatch,
        // the matching reference is looked up in the same collection.
        if (sourceRef.getEntity() != realSource) {
          sourceRef = refColl.FindReferenceForOrigin(realSource);
          referencesChanged = true;
        }
        if (destRef.getEntity() != realDest) {
          destRef = refColl.FindReferenceForOrigin(realDest);
          referencesChanged = true;
        }
        // Keeping the parent equal to the source does not by itself set referencesChanged. On
        // non-Sequence views nothing is touched and false is returned.
        if (parentRef != sourceRef) {
          parentRef = sourceRef;
        }
      }
      return referencesChanged;
    }
  }
}
