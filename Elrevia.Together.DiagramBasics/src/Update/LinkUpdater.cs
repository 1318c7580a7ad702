/*
 * Keeps a diagram link in step with its model reference: updateElement resolves the reference's
 * source and destination to connectable elements on the same diagram and removes the link when
 * either end cannot be found. It rebuilds the link when an end now resolves to a different
 * element, and otherwise only refreshes the viewmap. A rebuild, which addElement also uses, adds
 * the link under the container reached by climbing from both ends until they meet. It then creates
 * the shape through the viewmap, restores saved points via DesignPropUtil and registers the link
 * as movable with a category derived from visibility and placement. The protected virtual methods
 * let subclasses change how ends, container, view mode and placement are resolved.
 */
using System;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DiagramBasics.Util;

namespace Elrevia.Together.DiagramBasics.Update
{
  /// <summary>
  /// UML diagram LinkUpdater. Processing real diagram link updates.
  /// </summary>
  public class LinkUpdater : ElementUpdater, ILinkUpdater
  {
    /// <summary>
    /// Values compared against getLinkViewMode; in this class only InFrontOfAll has an effect, by
    /// setting the new shape's InFront flag.
    /// </summary>
    protected struct LinkViewMode
    {
      public const int InFrontOfAll = 1;
      public const int InFrontOfParticipants = 2;
    }


    /// <summary>
    /// Protected internal, so instances come only from this assembly or from subclasses.
    /// </summary>
    protected internal LinkUpdater()
    {
    }

    /// <summary>
    /// OpenAPI3 processing method for element update.
    /// </summary>
    /// <param name="diagLink">diagram element</param>
    public virtual void updateElement(IDiagramLink diagLink)
    {
      Reference reference = diagLink.ElementReference;
      bool needUpdate = false;
      bool isElementDeleted = false;
      // The link counts as deleted when the reference's Source is not itself a Reference, or when
      // an end resolves to nothing or to a shape that is not connectable.
      Reference linkSource = reference.Source as Reference;
      if (linkSource == null)
      {
        isElementDeleted = true;
      }
      else
      {
        IDiagramElement source = resolveSourceElement(diagLink.Diagram, reference);
        if (source == null)
        {
          isElementDeleted = true;
        }
        else
        {
          // The source is switched before the destination is checked, so a link later removed for
          // a missing destination may already hold the new source.
          if (source != diagLink.Source)
          {
            changeSource(diagLink, source);
            needUpdate = true;
          }
          Reference linkDest = reference.Destination as Reference;
          if (linkDest == null)
          {
            isElementDeleted = true;
          }
          else
          {
            IDiagramElement dest = resolveDestinationElement(diagLink.Diagram, reference);
            if (dest == null)
            {
              isElementDeleted = true;
            }
            else if (dest != diagLink.Destination)
            {
              changeDestination(diagLink, dest);
              needUpdate = true;
            }
          }
        }
      }
      // Exactly one path runs: removal wins over a rebuild, and a rebuild wins over a plain
      // viewmap refresh; saved design properties are then loaded in every case.
      if (isElementDeleted)
      {
        removeElement(diagLink);
      }
      else if (needUpdate)
      {
        updateDiagramLink(diagLink);
      }
      else
      {
        updateViewmap(diagLink);
      }

      DesignPropUtil.Load(diagLink);
    }

    /// <summary>
    /// OpenAPI3 processing method for element add.
    /// </summary>
    /// <param name="diagram">diagram</param>
    /// <param name="reference">element reference</param>
    /// <returns>diagram element</returns>
    public virtual IDiagramLink addElement(IDiagram diagram, Reference reference)
    {
      IDiagramLink diagLink = diagram.createDiagramLink(reference);
      bool success = addDiagramLink(diagLink);
      // On failure the caller gets null and processVisibility is skipped.
      if (!success)
      {
        diagLink = null;
      }
      else
      {
        processVisibility(diagLink);
      }
      return diagLink;
    }

    /// <summary>
    /// OpenAPI3 processing method for element remove.
    /// </summary>
    /// <param name="diagElem">diagram element</param>
    public virtual void removeElement(IDiagramLink diagElem)
    {
      diagElem.Diagram.unregisterMovableElement(diagElem);
      diagElem.Diagram.removeDiagramElement(diagElem);
    }

    /// <summary>
    /// Both ends are assigned even when they resolve to null; updateDiagramLink then reports
    /// failure.
    /// </summary>
    protected virtual bool addDiagramLink(IDiagramLink diagLink)
    {
      Reference reference = diagLink.ElementReference;

      IDiagramElement source = resolveSourceElement(diagLink.Diagram, reference);
      changeSource(diagLink, source);

      IDiagramElement dest = resolveDestinationElement(diagLink.Diagram, reference);
      changeDestination(diagLink, dest);

      return updateDiagramLink(diagLink);
    }

    protected virtual bool updateDiagramLink(IDiagramLink diagLink)
    {
      // Both ends are needed, because resolveLinkContainer reads the container of each.
      if (diagLink.Destination == null || diagLink.Source == null)
      {
        return false;
      }
      IDiagramNode container = resolveLinkContainer(diagLink);

      // A link that already has a shape is unregistered first, because the same link is registered
      // again at the end of this method.
      if (diagLink.Shape != null)
      {
        diagLink.Diagram.unregisterMovableElement(diagLink);
      }
      diagLink.Diagram.addDiagramElement(diagLink, container);

      IViewmap viewmap = getViewmap(diagLink);
      if (viewmap == null)
      {
        return false;
      }

      IElementLinkShape newShape = viewmap.viewmap(diagLink) as IElementLinkShape;
      afterLinkShapeCreate(newShape);

      // EventsLocked is set only around the point restore done by placeLinkShape and is cleared
      // right after.
      diagLink.Diagram.assignShapeToElement(diagLink, newShape);
      diagLink.Shape.EventsLocked = true;
      bool topLevel = placeLinkShape(diagLink);
      diagLink.Shape.EventsLocked = false;

      // Category 1 for a hidden shape, 2 for a visible shape when placeLinkShape found no saved
      // points or the shape has no user size, otherwise 0. Example: a visible shape with stored
      // LinkPoints and UserSize "True" registers with 0.
      int category = 0;
      if (!newShape.Visible)
      {
        category = 1;
      }
      else if (!topLevel)
      {
        category = 2;
      }
      else if (!newShape.UserSize)
      {
        category = 2;
      }

      diagLink.Diagram.registerMovableElement(diagLink, category);
      newShape.changed();
      return true;
    }

    protected virtual void changeSource(IDiagramLink diagLink, IDiagramElement source)
    {
      diagLink.Source = source;
    }

    protected virtual void changeDestination(IDiagramLink diagLink, IDiagramElement dest)
    {
      diagLink.Destination = dest;
    }

    /// <summary>
    /// Climbs from both ends' containers to a shared one: the deeper side first climbs by the level
    /// difference, then both climb one step at a time, for at most minLevel steps, until they are
    /// the same node. Example: source container at level 3, destination container at level 1:
    /// difLevels is 2, the source side climbs two steps, and the loop then runs at most once.
    /// </summary>
    protected virtual IDiagramNode resolveLinkContainer(IDiagramLink diagLink)
    {
      IDiagramNode sourceContainer = diagLink.Source.ContainerHolder;
      IDiagramNode destContainer = diagLink.Destination.ContainerHolder;
      int sourceLevel = DEUtil.getElementShapeLevel(sourceContainer);
      int destLevel = DEUtil.getElementShapeLevel(destContainer);
      int minLevel = Math.Min(sourceLevel, destLevel);

      int difLevels = sourceLevel - destLevel;
      if (difLevels > 0)
      {
        sourceContainer = getParent(sourceContainer, Math.Abs(difLevels));
      }
      else if (difLevels < 0)
      {
        destContainer = getParent(destContainer, Math.Abs(difLevels));
      }

      for (int i = 0; i < minLevel; i++)
      {
        if (sourceContainer == destContainer) break;
        sourceContainer = sourceContainer.ContainerHolder;
        destContainer = destContainer.ContainerHolder;
      }
      return sourceContainer;
    }

    /// <summary>
    /// Follows ContainerHolder exactly levels times; resolveLinkContainer passes the level
    /// difference, which never exceeds the deeper node's own level.
    /// </summary>
    private IDiagramNode getParent(IDiagramNode node, int levels)
    {
        IDiagramNode curContainer = node;
        for (int i = 0; i < levels; i++)
        {
            curContainer = curContainer.ContainerHolder;
        }
        return curContainer;
    }

    /// <summary>
    /// The default mode leaves InFront unchanged; a subclass returns InFrontOfAll to bring new link
    /// shapes to the front.
    /// </summary>
    protected virtual int getLinkViewMode()
    {
      return LinkViewMode.InFrontOfParticipants;
    }

    /// <summary>
    /// getting source element according to Link specifics
    /// </summary>
    /// <param name="diagram">active diagram</param>
    /// <param name="link">link</param>
    /// <returns>Element on diagram</returns>
    protected virtual IDiagramElement resolveSourceElement(IDiagram diagram, Reference link)
    {
      return resolveParticipantElement(diagram, link.Source as Reference);
    }

    /// <summary>
    /// getting destination element according to Link specifics
    /// </summary>
    /// <param name="diagram">active diagram</param>
    /// <param name="link">link</param>
    /// <returns>Element on diagram</returns>
    protected virtual IDiagramElement resolveDestinationElement(IDiagram diagram, Reference link)
    {
      return resolveParticipantElement(diagram, link.Destination as Reference);
    }

    /// <summary>
    /// getting element on diagram according participant value specified
    /// </summary>
    /// <param name="diagram">active diagram</param>
    /// <param name="participant">connection participant</param>
    /// <returns>Element on diagram</returns>
    protected virtual IDiagramElement resolveParticipantElement(IDiagram diagram, Reference participant)
    {
      if (participant == null)
      {
        return null;
      }

      IDiagramElement diagElement = diagram.getDiagramElement(participant.getUniqueName().getID());

      // An element without a shape is still returned; only a shape that exists and is not
      // connectable is refused.
      if (diagElement != null && diagElement.Shape != null && !diagElement.Shape.Connectable)
      {
        diagElement = null;
      }

      return diagElement;
    }

    /// <summary>
    /// doing extra changes after new link shape creation
    /// </summary>
    /// <param name="shape">link shape</param>
    protected virtual void afterLinkShapeCreate(IElementLinkShape shape)
    {
      if (getLinkViewMode() == LinkViewMode.InFrontOfAll)
      {
        shape.InFront = true;
      }
    }

    /// <summary>
    /// Returns true only when the link has stored LinkPoints; updateDiagramLink uses the result as
    /// topLevel when picking the movable category.
    /// </summary>
    protected virtual bool placeLinkShape(IDiagramLink diagLink)
    {
      return DesignPropUtil.LoadLink(diagLink);
    }

  }
  /// <summary>
  /// End of UML diagram LinkUpdater.
  /// </summary>
}
