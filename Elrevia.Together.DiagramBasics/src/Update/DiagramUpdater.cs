using System;
using System.Collections;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Utils;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.DiagramBasics.Sorting;

namespace Elrevia.Together.DiagramBasics.Update
{
	/// <summary>
	/// DiagramUpdate class updates, deletes and adds element from model
	/// to a diagram.
	/// This class includes diagram nodes, links, children nodes and children links from node.
	///
	/// Although element can be deleted and added using removeElement and addElement methods,
	/// this class is designed to update diagram elements. If you have to add or delete single
	/// element use its parent element updater.
	///</summary>
	public class DiagramUpdater:NodeUpdater, IDiagramUpdater
	{
		/// <summary>
		///
		/// Creates a diagram updater.
		///
		/// </summary>
		protected internal DiagramUpdater()
		{
		}
		
		/// <summary>
		///
		/// This method updates viewmaps for all elements of the root node of the
		/// diagram the given element belongs to, recursively to the children elements.
		///
		/// </summary>
		/// <param name="diagElem">element whose diagram is used, must be a valid diagram element
		///
		/// </param>
		public override void  updateViewmap(IDiagramElement diagElem)
		{
			// The passed element only selects the diagram; every element under its root is
			// refreshed recursively.
			foreach (IDiagramElement absElem in diagElem.Diagram.RootDiagramNode.Elements)
			{
				updateViewmap(absElem, true);
			}
		}
		
		/// <summary>
		///
		/// This method updates selected diagram totally. It means updating
		/// elements regardless change information.
		///
		/// Diagram may have already been created and it will be updated.
		/// After updating diagram nodes - links are updated, too.
		///
		/// </summary>
		/// <param name="diagram">IDiagram instance where total update will happen
		/// </param>
		///
		public virtual void  updateTotal(IDiagram diagram)
		{
			// Passing true means link visibility is not refreshed per link. afterTotalUpdate runs
			// only on this public path, not when updateByDelta falls back to a total update.
			updateTotal(diagram, true);
			afterTotalUpdate();
		}
		
		/// <summary>
		///
		/// Updates diagram by delta information. Delta changes period contains
		/// information for changes (added, deleted or modified elements).
		/// If a total update is required, it does total update of the diagram.
		/// Elements with "autohidden" annotation are always deleted from diagram.
		/// Order of update:
		/// 1. removed elements
		/// 2. added elements
		/// 3. moved elements
		/// 4. modified diagram elements
		/// 5. collected links
		///
		/// </summary>
		/// <param name="diagram">diagram for selected top-level model element
		/// </param>
		public virtual void  updateByDelta(IDiagram diagram)
		{
			Elrevia.Together.OpenAPI3.Model.Elements.ModelDelta delta = ModelAccess.getInstance().getModelDelta();
			
			// When a total update is required, the delta lists are ignored.
			if (delta.isTotalUpdateRequired())
			{
				updateTotal(diagram, false);
			}
			else
			{
				ModelAccess.getInstance().getModel();
				// Only changes recorded for this diagram's reference collection are applied.
				ElementDelta deltaTcl = delta.getReferenceCollectionDelta(diagram.DiagramReference.getUniqueName().getID());
				// One table is shared by all steps, so links are applied once at the end, after
				// their end nodes have been added, moved or changed.
				Hashtable links = new Hashtable();

				// remove deleted elements from diagram
				IIdEnumerator deletedIds = deltaTcl.getDeletedElements();
				// Deletions run first; addElement returns early for ids still present in the
				// diagram, so a stale element would block re-adding.
				while (deletedIds.MoveNext())
				{
					deleteElement(deletedIds.CurrentId, diagram);
				}

				// Update and add new elements
				ArrayList addedOrChangedNodes = new ArrayList();
				IIdEnumerator newIds = deltaTcl.getNewElements();
				while (newIds.MoveNext())
				{
					addElement(newIds.CurrentId, diagram, links, addedOrChangedNodes);
				}

				// remove moved elements from diagram
				IIdEnumerator movedIds = deltaTcl.getMovedElements();
				// Moved elements are removed and then re-added under their new parent. If that
				// parent is not in the diagram, the element simply disappears.
				while (movedIds.MoveNext())
				{
					deleteElement(movedIds.CurrentId, diagram);
				}
				// add moved elements to diagram
				// we meed to add one by one as they may have child nodes,
				// and we want to insert them in order.
				IIdEnumerator movedAgainIds = deltaTcl.getMovedElements();
				while (movedAgainIds.MoveNext())
				{
					addElement(movedAgainIds.CurrentId, diagram, links, addedOrChangedNodes);
				}
				// Selection runs after additions and moves but before modifications, so it picks
				// the first node added rather than a changed one.
				afterAddNewElements(diagram, addedOrChangedNodes);

				// update changed elements
				IIdEnumerator changedIds = deltaTcl.getChangedElements();
				while (changedIds.MoveNext())
				{
					modifyElement(changedIds.CurrentId, diagram, links, addedOrChangedNodes);
				}

				// false here means each link's visibility is refreshed individually.
				updateLinks(diagram, links, false);

				// Sorting runs last so added, moved and changed nodes are all in place before
				// their containers are reordered.
				sortNodesInContainers(diagram, addedOrChangedNodes);

				afterDeltaUpdate();
			}
		}
		
		/// <summary>
		///
		/// This method do total update for a diagram. The main purpose of this method is in
		/// distinguishing between total update revoked from updateByDelta
		/// method and those revoked by updateTotal method.
		/// There is one difference in those update processes: updateByDelta
		/// call this method passing <code>isTotal</code> variable false, and
		/// updateTotal passing <code>isTotal</code> variable true.
		/// isTotal is passed to updateLinks, where it decides whether
		/// the visibility of updated links is refreshed.
		///
		/// </summary>
		/// <param name="diagram">diagram to update.
		/// </param>
		///
		protected virtual void  updateTotal(IDiagram diagram, bool isTotal)
		{
			Hashtable links = new Hashtable();
			
			// Update root node and subnodes
			updateElement(diagram.RootDiagramNode, links);
			
			// Update remaining links that were not traversed in updateElement
			updateLinks(diagram, links, isTotal);

			// finally, sort the elements in entire diagram
			SortingUtil.sortElementsInsideContainers(diagram, diagram.RootDiagramNode, false);
		}
		
		/// <summary>
		///
		/// Update links in a diagram. Each of links given in hashtable must have
		/// id of associated link model element as key. Updater factory must have its
		/// updater and must be ILinkUpdater for this meta type.
		///
		/// </summary>
		/// <param name="diagram">diagram
		///
		/// </param>
		/// <param name="linksToUpdate">
		/// </param>
		protected virtual void  updateLinks(IDiagram diagram, Hashtable linksToUpdate, bool isTotal)
		{
			// An empty table skips afterLinksUpdate entirely.
			if (linksToUpdate.Count == 0)
			{
				return ;
			}
			
			ArrayList diagLinks = new ArrayList();
			
			foreach (DictionaryEntry entry in linksToUpdate)
			{
				try
				{
					// A non-int key throws, and the catch skips only that entry.
					int id = (int) entry.Key;
					Reference linkRef = entry.Value as Reference;
					
					// find diagram link element
					IDiagramLink dLink = diagram.getDiagramElement(id) as IDiagramLink;
					
					if (linkRef == null)
					{
						continue;
					}

					// find link updater
					ILinkUpdater updater = getLinkUpdater(diagram, linkRef.getUniqueName().getMetaclass());
					if (updater == null)
					{
						continue;
					}

					if (dLink == null)
					{
						// A link missing from the diagram is created; a null result means the
						// updater could not place it, and no hooks run for it.
						dLink = updater.addElement(diagram, linkRef);
						if (dLink != null)
						{
							afterAddNewLink(dLink);
						}
					}
					else
					{
						updater.updateElement(dLink);
						afterChangeLink(dLink);
					}
					if (dLink != null)
					{
						if (! isTotal)
						{
							diagram.DiagramVisibility.updateVisibility(dLink);
						}
						diagLinks.Add(dLink);
					}
				}
				catch (System.Exception)
				{
				}
			}
			
			// afterLinksUpdate runs only when at least one link was added or updated.
			if (diagLinks.Count > 0)
			{
				afterLinksUpdate(diagram, diagLinks, isTotal);
			}
		}
		
		/// <summary>
		///
		/// this method must be overriden to change code for new objects.
		///
		/// </summary>
		/// <param name="diagLink">link
		///
		/// </param>
		protected virtual void  afterAddNewLink(IDiagramLink diagLink)
		{
		}
		
		/// <summary>
		///
		/// This method may be overriden for let the user override it...
		///
		/// </summary>
		/// <param name="diagram">diagram
		///
		/// </param>
		/// <param name="diagNode">new subdiagram node
		///
		/// </param>
		protected virtual void  afterAddNewNode(IDiagram diagram, IDiagramNode diagNode)
		{
			if (DEUtil.isTopLevelElement(diagNode))
			{
				// if diagram for new node has not been saved yet
				if (DesignPropUtil.GetNodeBounds(diagNode).Width <= 0)
				{
					// save initial size of the diagram name box
					DesignPropUtil.SaveNodeBounds(diagNode, diagNode.NodeShape.DisplayBox);
				}
				if (DEUtil.isTopLevelElement(diagNode))
				{
					diagNode.setReferenceProperty("background_color", ColorUtils.getColorString(diagNode.NodeShape.Style.BackgroundColorWOOpacity));
					diagNode.setReferenceProperty("foreground_color", ColorUtils.getColorString(diagNode.NodeShape.Style.ForegroundColorWOOpacity));
				}
			}
		}

		/// <summary>
		///
		/// Do something after all new elements are added to diagram
		///
		/// </summary>
		/// <param name="diagram">diagram
		///
		/// </param>
		/// <param name="newElements">list of added nodes
		/// </param>
		protected virtual void  afterAddNewElements(IDiagram diagram, IList newElements)
		{
			if (newElements.Count == 0)
			{
				return ;
			}
			
			// Select the first inserted element
			IDiagramElement elem = newElements[0] as IDiagramElement;
			// Only a visible first element is selected. The previous selection is cleared first so
			// exactly one element ends up selected.
			if (elem != null && elem.Shape != null && ((IShape) elem.Shape).Visible)
			{
				diagram.DiagramSelection.clearSelection();
				diagram.DiagramSelection.addSelection(elem);
				((IShape) elem.Shape).ensureShown();
			}
		}
		
		/// <summary>
		///
		/// A wrapper code method, to consolidate the try's and markContent updates
		///
		/// </summary>
		protected void  deleteElement(int id, IDiagram diagram)
		{
			try
			{
				// An id with no diagram element is a no-op, and any exception from the updater is
				// swallowed.
				IDiagramElement elem = diagram.getDiagramElement(id);
				if (elem == null)
				{
					return ;
				}
				if (elem is IDiagramLink)
				{
					ILinkUpdater linkUpdater = getLinkUpdater(diagram, elem.Metaclass);
					linkUpdater.removeElement((System.Object) elem as IDiagramLink);
				}
				else
				{
					INodeUpdater nodeUpdater = getNodeUpdater(diagram, elem.Metaclass);
					nodeUpdater.removeElement((System.Object) elem as IDiagramNode);
				}
			}
			catch (System.Exception)
			{
			}
		}
		
		/// <summary>
		///
		/// A wrapper code method, to consolidate the try's and markContent updates
		///
		/// </summary>
		protected void  addElement(int id, IDiagram diagram, Hashtable linksToUpdate, ArrayList addedOrChangedNodes)
		{
			try
			{
				Elrevia.Together.OpenAPI3.Model.Elements.Element team_element;
				// Only plain references are handled; reference collections and other element kinds
				// are ignored.
				if ((team_element = ModelAccess.getInstance().findElement(id)) is Reference == false
					|| team_element is ReferenceCollection)
				{
					return ;
				}

				Reference elemRef = team_element as Reference;
				if (elemRef.isDeleted() || elemRef.getObjectPropertyValue("autohidden") != null)
				{
					// 1. elements do not exist
					// 2. elements without proper parent
					return ;
				}
				
				// Without a parent node in the diagram there is nowhere to attach the element.
				if (findParentNode(diagram, elemRef) == null)
				{
					return ;
				}
				// An element already present is not added again, which keeps repeated ids in the
				// delta harmless.
				if (diagram.getDiagramElement(elemRef.getUniqueName().getID()) != null)
				{
					return ;
				}
				
				if (LinkHelper.IsLink(elemRef))
				{
					// we don't want to add links now. Links will be added at the end
					// means we have to assume association node was added. If not
					// we can not do anything.
					linksToUpdate[id] = elemRef;
					return ;
				}
				else
				{
					INodeUpdater nodeUpdater = getNodeUpdater(diagram, elemRef.getUniqueName().getMetaclass());
					IDiagramNode dnode = nodeUpdater.addElement(diagram, elemRef, linksToUpdate);
					if (dnode != null)
					{
						// Only nodes actually created are recorded, so they feed selection,
						// sorting and afterAddNewNode.
						addedOrChangedNodes.Add(dnode);
						afterAddNewNode(diagram, dnode);
					}
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		///
		/// Modify a single element that exists in the diagram.
		/// If the model element has an "autohidden" annotation, it is
		/// removed from the diagram.
		///
		/// </summary>
		/// <param name="id">element id.
		///
		/// </param>
		/// <param name="diagram">diagram.
		///
		/// </param>
		/// <param name="linksToUpdate">hashtable where links are collected to be updated
		/// later.
		/// 
		/// </param>
		protected void  modifyElement(int id, IDiagram diagram, Hashtable linksToUpdate, ArrayList addedOrChangedNodes)
		{
			try
			{
				Elrevia.Together.OpenAPI3.Model.Elements.Element team_element;
				if ((team_element = ModelAccess.getInstance().findElement(id)) is Reference == false
					|| team_element is ReferenceCollection)
				    {
					return ;
				    }
				
				Reference elemRef = team_element as Reference;
				
				// Skip elements that no longer exist
				IDiagramElement dnode = diagram.getDiagramElement(id);
				// Elements not in the diagram, or already marked deleted, are not modified;
				// additions are handled by addElement.
				if (dnode == null || dnode.IsDeleted())
				{
					return ;
				}
				
				// If the model ReferenceElement now has an "autohidden" annotation in the modeling project,
				// but is still in the diagram, delete the element.
				if (elemRef.getObjectPropertyValue("autohidden") != null)
				{
					if (dnode != null)
					{
						// This is no longer valid.  Remove.
						deleteElement(id, diagram);
					}
					return ;
				}
				
				// For link, just store it and update after all nodes are updated
				// otherwise update it and its style
				if (dnode is IDiagramLink)
				{
					// Changed links are queued like new ones and updated together with them in
					// updateLinks.
					linksToUpdate[id] = elemRef;
				}
				else
				{
					INodeUpdater nodeUpdater = getNodeUpdater(diagram, elemRef.getUniqueName().getMetaclass());
					// The viewmap is refreshed before stored design properties are reloaded, and
					// the node is recorded so its container is re-sorted.
					nodeUpdater.updateViewmap(dnode);
					DesignPropUtil.Load(dnode);
					afterChangeNode(dnode as IDiagramNode);
					addedOrChangedNodes.Add(dnode);
				}
			}
			catch (System.Exception)
			{
			}
		}
		
		/// <summary>
		///
		/// Sorts the elements inside the containers of the given nodes that are
		/// not top level elements, once for each container and metaclass.
		///
		/// </summary>
		private void  sortNodesInContainers(IDiagram d, IList diagElements)
		{
			IList containerList = new ArrayList();
			IList metaclassList = new ArrayList();
			
			foreach (IDiagramNode diagElement in diagElements)
			{
				// Top-level nodes are never sorted here.
				if (!DEUtil.isTopLevelElement(diagElement))
				{
					IDiagramNode container = ((IDiagramElement) diagElement).ContainerHolder;
					string metaclass = ((IDiagramElement) diagElement).Metaclass;
					
					if (!containsPair(containerList, metaclassList, container, metaclass))
					{
						SortingUtil.sortElementsInsideContainer(d, container, metaclass);
						containerList.Add(container);
						metaclassList.Add(metaclass);
					}
				}
			}
		}
		
		private static bool containsPair(IList containers, IList metaclasses, object container, string metaclass)
		{
			for (int i = 0; i < containers.Count; i++)
			{
				if (object.Equals(containers[i], container) && object.Equals(metaclasses[i], metaclass))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		///
		/// This method may be overriden for let the user override it...
		///
		/// </summary>
		/// <param name="diagElement">changed diagram node.
		///
		/// </param>
		protected virtual void  afterChangeNode(IDiagramNode diagElement)
		{
		}
		
		/// <summary>
		///
		/// This method may be overriden for let the user override it...
		///
		/// </summary>
		/// <param name="diagElement">changed diagram link.
		///
		/// </param>
		protected virtual void  afterChangeLink(IDiagramLink diagElement)
		{
		}
		
		/// <summary>
		///
		/// Do something after link update
		///
		/// </summary>
		/// <param name="diagram">diagram
		///
		/// </param>
		/// <param name="diagLinks">list of links
		///
		/// </param>
		/// <param name="isTotal">total update state
		/// </param>
		protected virtual void  afterLinksUpdate(IDiagram diagram, IList diagLinks, bool isTotal)
		{
		}
		
		/// <summary>
		///
		/// Do something after total update
		///
		/// </summary>
		protected virtual void  afterTotalUpdate()
		{
		}
		
		/// <summary>
		///
		/// Do something after delta update
		///
		/// </summary>
		protected virtual void  afterDeltaUpdate()
		{
		}
	}
}
