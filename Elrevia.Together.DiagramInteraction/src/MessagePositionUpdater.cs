/*
 * Keeps message links attached to collaboration links on every view except "Sequence". After links
 * update, each "Message Link" is matched to a "Collaboration Link" joining the same two nodes in
 * either direction. The message's shape is then assigned to that link's shape, with a flag saying
 * whether the directions agree. Each distinct collaboration link recomputes its message positions
 * once. After new elements are added, the first one that is neither an Activation nor a
 * Collaboration Link becomes the only selection and is scrolled into view.
 */
using System.Collections;

using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.DiagramBasics.Update;
using Elrevia.Together.DiagramInteraction.Shapes;
using Element = Elrevia.Together.OpenAPI3.Model.Elements.Element;

internal class MessagePositionUpdater : DiagramUpdater  {
  protected override void afterLinksUpdate(IDiagram diagram, IList diagLinks, bool isTotal) {
    // The view type is read from the property map of the entity behind the diagram's reference.
    string diagramType = ((PropertyMap)((Reference)((IDiagramService)diagram).DiagramReference).getEntity()).getPropertyValue(
      "ViewType");
    if ("Sequence".Equals(diagramType)) {
      return;
    }
    IList updatedLinks = new ArrayList();
    for(int i = 0; i < diagLinks.Count; i++) {
      IDiagramLink link = diagLinks[i] as IDiagramLink;
      if ((link != null)
          && (((IDiagramElement)link).Metaclass.Equals("Message Link"))) {
        IDiagramLink collaborationLink = findCollaborationLink(diagram, link);
        // Deduplication means updateMessagePositions runs once per collaboration link even when
        // several messages share it, while assignMessage still runs for each message.
        if ((collaborationLink != null) && !updatedLinks.Contains(collaborationLink)) {
          updatedLinks.Add(collaborationLink);
        }
      }
    }
    // Positions are recomputed only after every message has been assigned, so each shape sees its
    // full set of messages.
    for(int i = 0; i < updatedLinks.Count; i++) {
      ((CollaborationLinkShape)((IDiagramLink)updatedLinks[i]).LinkShape).updateMessagePositions();
    }
  }

  private IDiagramLink findCollaborationLink(IDiagram diagram, IDiagramLink messageLink) {
    bool ordered = true;
    IDiagramLink collaborationLink = findCollaborationLink(diagram, messageLink.Source as IDiagramNode,
                                                           messageLink.Destination as IDiagramNode, ref ordered);
    if (collaborationLink != null) {
      ((CollaborationLinkShape)collaborationLink.LinkShape).assignMessage(messageLink.LinkShape, ordered);
    }
    return collaborationLink;
  }

  private IDiagramLink findCollaborationLink(IDiagram diagram, IDiagramNode sourceNode, IDiagramNode destNode,
                                             ref bool ordered) {
    // For a message A→B, this first looks for a collaboration link from A ending at B. If there is
    // none, it tries B→A and sets ordered to false. The flag is irrelevant when both searches
    // return null.
    IDiagramLink link = findCollaborationLink(diagram, sourceNode, destNode);
    if (link == null) {
      link = findCollaborationLink(diagram, destNode, sourceNode);
      ordered = false;
    }
    return link;
  }

  private IDiagramLink findCollaborationLink(IDiagram diagram, IDiagramNode sourceNode, IDiagramNode destNode) {
    if (sourceNode == null) return null;
    // Only references whose metaclass is "Collaboration Link" are considered. Each is resolved to
    // a diagram element by its ID, and the first one whose Destination is destNode wins.
    ReferenceEnumeration iter = sourceNode.ElementReference.references();
    while (iter.hasMoreElements()) {
      Reference reference = iter.next();
      if ("Collaboration Link" != reference.getUniqueName().getMetaclass()) continue;
      IDiagramLink link = diagram.getDiagramElement(reference.getUniqueName().getID()) as IDiagramLink;
      if ((link != null) && (link.Destination == destNode)) return link;
    }
    return null;
  }

  protected override void afterAddNewElements(IDiagram diagram, IList newElements) {
    for(int i = 0; i < newElements.Count; i++) {
      IDiagramElement newElement = newElements[i] as IDiagramElement;
      if (("Activation" == newElement.Metaclass)
          || ("Collaboration Link" == newElement.Metaclass)) {
        continue;
      }
      diagram.DiagramSelection.clearSelection();
      diagram.DiagramSelection.addSelection(newElement);
      newElement.Shape.ensureShown();
      // Returning here limits the selection to one element. If every new element is an Activation
      // or a Collaboration Link, the selection is left unchanged.
      return;
    }
  }
}
