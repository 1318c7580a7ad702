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

namespace Elrevia.Together.DiagramBasics.Update
{
	/// <summary>
	/// NodeUpdate class updates diagram nodes, and also node children.
	/// If not overridden this class recursively updates children nodes and links.
	/// 
	/// Element can be deleted and added using removeElement and addElement methods.
	/// If not overridden this class recursively adds or deletes children elements,
	/// links and nodes. Link updater is used to update links.
	/// 
	/// </summary>
	public class NodeUpdater:ElementUpdater,INodeUpdater
	{
		/// <summary>
		///
		/// If this constructor is used this method will re place node in diagram
		/// after adding. It will also update children elements.
		/// </summary>
		protected internal NodeUpdater()
		{
		}

		/// <summary>
		///
		/// Updates existing diagram element. Passed element must exist in diagram and
		/// will be updated. Children elements will be updated, too.
		/// All links from neighbour nodes are collected and put in <code>Hashtable</code>
		/// <code>linksToUpdate</code> with key id number of link's model element.
		///
		/// </summary>
		/// <param name="diagNode">diagram node to update
		/// </param>
		///
		public virtual void  updateElement(IDiagramNode diagNode, Hashtable linksToUpdate)
		{
			// Shape can be null, so locking is done only when one exists. willChange before and
			// changed after bracket the whole child update, so listeners get one change for the
			// node rather than one per child.
			if(diagNode.Shape != null)
			{
				((IShape)diagNode.Shape).willChange();
				((IShape)diagNode.Shape).EventsLocked = true;
			}
			
			// Children are refreshed while this shape's events are locked; the lock is released
			// only after every child and collected link key has been handled.
			updateChildren(diagNode, linksToUpdate);
			
			// Reset the locking
			if(diagNode.Shape != null)
			{
				((IShape)diagNode.Shape).EventsLocked = false;
				((IShape)diagNode.Shape).changed();
			}
			
		}
		
		/// <summary>
		///
		/// This method adds new element to diagram. The actual presentation of
		/// the new element is not created here. It adds new diagram node to parent
		/// node. Viewmap is set to that node and it is used to create a presentation
		/// of the new node.
		///
		/// Children elements will be added, too. All links from node are collected
		/// and put in <code>Hashtable</code> <code>linksToUpdate</code> with key
		/// is id contained in link's model element.
		///
		/// </summary>
		/// <param name="diagram">diagram where element to be added.
		///
		/// </param>
		/// <param name="childRef">reference to be added in diagram.
		///
		/// </param>
		/// <param name="linksToUpdate">Hashtable where links are collected to be updated
		/// later
		/// </param>
		/// <returns>
		/// if element is added </code>IDiagramNode</code> wrapper of the model element.
		/// Otherwise is null.
		/// </returns>
		///
		public virtual IDiagramNode addElement(IDiagram diagram, Reference childRef, Hashtable linksToUpdate)
		{
			
			// Create node and add it to parent
			IDiagramNode diagNode = ((IDiagramModel) diagram).createDiagramNode(childRef);
			
			// If the node cannot be attached to a container or no shape is produced, return null
			// so the caller skips placement, movable registration and the children.
			bool bAdded = addDiagramNode(diagNode);
			if(!bAdded)
			{
				return null;
			}
			
			// Returns false both for non-movable shapes and for movable ones whose stored layout
			// could not be loaded.
			bool shapeLayoutOK = placeNodeShape(diagNode);
			
			processVisibility(diagNode);
			
			// Status values: 0 is visible and placed, 1 is hidden, 2 is visible but without a
			// loaded position. Hidden wins, so a hidden shape with a failed layout still gets 1.
			int move_status = 0; // 0 - visible & location ok

			if(!((IShape) diagNode.Shape).Visible)
			{
				move_status = 1;
			}
			else if(! shapeLayoutOK)
			{
				// 2 - invisible location for movement
				move_status = 2;
			}
			
			// Only movable shapes are registered; removeElement unregisters under the same Movable
			// test, so the two conditions must stay matched.
			if(((IShape) diagNode.Shape).Movable)
			{
				((IDiagramModel) diagram).registerMovableElement(diagNode, move_status);
			}
			
			// Lock shape event handling
			((IShape) diagNode.Shape).EventsLocked = true;
			
			// Updates all children - children nodes are added, and links are collected
			updateChildren(diagNode, linksToUpdate);
			
			// Reset the locking
			((IShape) diagNode.Shape).EventsLocked = false;
			((IShape) diagNode.Shape).changed();
			
			return diagNode;
		}

		/// <summary>
		///
		/// Removes node from diagram - children elements are removed, the movable
		/// element is unregistered and the node is removed from the diagram and from
		/// the id-to-element map.
		///
		/// </summary>
		/// <param name="diagElem">diagram node to remove
		///
		/// </param>
		public virtual void  removeElement(IDiagramNode diagElem)
		{
			// The finally block unregisters and removes this node even when removing a child
			// throws; the exception still propagates to the caller.
			try
			{
				// If Element is a Reference and is Initialized
				// to avoid a non necessary exception thrown by references()
				// for a parameter type
				if (diagElem.ElementReference.IsInitialized)
				{
					// Children are found through model references and then looked up by id in the
					// diagram; references with no diagram element are skipped.
					ReferenceEnumeration childRefsEnum = diagElem.ElementReference.references();
					
					while (childRefsEnum.hasMoreElements())
					{
						Reference childRef = childRefsEnum.next();
						
						int childId = childRef.getUniqueName().getID();
						IDiagramElement childElem = diagElem.Diagram.getDiagramElement(childId);
						if (childElem != null)
						{
							// Each child is removed by the updater the factory returns for its
							// metaclass, so link and node subclasses get their own removal logic.
							if (childElem is IDiagramLink)
							{
								ILinkUpdater linkUpdater = getLinkUpdater(diagElem.Diagram, childElem.Metaclass);
								linkUpdater.removeElement((System.Object) childElem as IDiagramLink);
							}
							else
							{
								INodeUpdater nodeUpdater = getNodeUpdater(diagElem.Diagram, childElem.Metaclass);
								nodeUpdater.removeElement((System.Object) childElem as IDiagramNode);
							}
						}
					}
				}
			}
			finally
			{
				if (diagElem.Shape.Movable)
				{
					// Remove unused placeholder snap movement shape
					((IDiagramModel) diagElem.Diagram).unregisterMovableElement(diagElem);
				}
				// Removes diagram element from diagram and from id-to-element map
				((IDiagramModel) diagElem.Diagram).removeDiagramElement(diagElem);
			}
		}
		
		/// <summary>
		///
		/// Updates existing diagram children elements, add new one and removes
		/// deleted children element. Links are collected and put in
		/// <code> Hashtable linksToUpdate</code>.
		///
		/// </summary>
		/// <param name="diagNode">diagram node
		///
		/// </param>
		/// <param name="linksToUpdate">hashtable where links are collected to be updated
		/// later.
		/// </param>
		protected virtual void  updateChildren(IDiagramNode diagNode, Hashtable linksToUpdate)
		{
			bool isNativeMethods = (diagNode.getEntityProperty("$name") == "NativeMethods");

			// Deleted children are only collected here and removed after the enumeration finishes.
			ArrayList orphans = new ArrayList();
			ReferenceEnumeration enumeration = diagNode.ElementReference.references();
			while(enumeration.hasMoreElements())
			{
				Reference childRef = enumeration.next();

				// Skip removed model elements
				if ((childRef.getEntity() != null) &&
					!childRef.isDeleted() &&
					childRef.getObjectPropertyValue("autohidden") == null)
				{
					// This is the element's unique id; it is the key for both the link table and
					// the diagram lookup.
					int metaType = childRef.getUniqueName().getID();
				
					// Links are only collected, keyed by id, so a link reached from several nodes
					// is stored once and updated once after all nodes exist.
					if (LinkHelper.IsLink(childRef))
					{
						// For links, just put it in hashtable we will update links at the end
						// Here it may not be good in cases if links are not passed but it is
						// not common.
						linksToUpdate[metaType] = childRef;
					}
					else
					{
						// For nodes update or add it
						if (!diagNode.canBeContainer())
						{
							continue;
						}
					
						IDiagramNode childNode = diagNode.Diagram.getDiagramElement(metaType) as IDiagramNode;

						// The reference can still be live while its entity is deleted; such
						// children are removed from the diagram, not updated.
						if (childRef.getEntity().isDeleted())
						{
							if (childNode != null)
							{
								orphans.Add(childNode);
							}
						}
						else
						{
							// A failure on one child is swallowed so its siblings are still
							// processed.
							try
							{
								INodeUpdater nodeUpdater = getNodeUpdater(diagNode.Diagram, childRef.getUniqueName().getMetaclass());
								// Missing children are added, which recurses into their own
								// children; existing ones get their viewmap refreshed before the
								// recursive update.
								if (childNode == null)
								{
									childNode = nodeUpdater.addElement(diagNode.Diagram, childRef, linksToUpdate);
								}
								else
								{
									nodeUpdater.updateViewmap(childNode);
									nodeUpdater.updateElement(childNode, linksToUpdate);
								}
							}
							catch (System.Exception)
							{
								// ignore this particular node as being modified, and keep going.
							}
						}
					}
				}
			}

			// remove orphans
			foreach (IDiagramNode node in orphans)
			{
				removeElement(node);
			}
		}
		
		/// <summary>
		///
		/// Adds node to its container node in the diagram and assigns
		/// the shape created by its viewmap.
		///
		/// </summary>
		/// <param name="node">diagram node
		///
		/// </param>
		/// <returns>
		/// true if node is added,
		/// false if is not.
		/// </returns>
		protected virtual bool addDiagramNode(IDiagramNode node)
		{
			// Stays false unless a shape was actually assigned, including when any step throws.
			bool bAdded = false;
			
			try
			{
				IDiagramNode nodeContainer = resolveNodeContainer(node);
				// A null container means the parent reference has no node in this diagram.
				if (nodeContainer == null || ! nodeContainer.canBeContainer())
				{
					return false;
				}
				
				((IDiagramModel) node.Diagram).addDiagramElement(node, nodeContainer);
				
				IViewmap viewmap = getViewmap(node);
				if (viewmap != null)
				{
					
					IElementShape shape = viewmap.viewmap(node);
					
					if (shape != null)
					{
						((IDiagramModel) node.Diagram).assignShapeToElement(node, shape);
						bAdded = true;
					}
				}
			}
			catch (System.Exception)
			{
				// there is a problem to create diagram node so don't
				// add it to diagram.
			}
			// A node already put in its container but given no shape is taken out again.
			if (!bAdded && node.Diagram.getDiagramElement(node.EntityId) == node)
			{
				((IDiagramModel) node.Diagram).removeDiagramElement(node);
			}
			return bAdded;
		}
		
		/// <summary>
		///
		/// Find proper node container for element to be added to.
		/// The node of the parent reference is the container; if the parent
		/// is the diagram's root entity, the root diagram node is used.
		///
		/// </summary>
		/// <param name="diagNode">diagram node
		///
		/// </param>
		/// <returns> container node for given node.
		/// 
		/// </returns>
		protected virtual IDiagramNode resolveNodeContainer(IDiagramNode diagNode)
		{
			
			IDiagramNode container = null;
			Reference entity = diagNode.ElementReference.getParentReference();
			
			// The root entity is matched by EntityId and mapped to the root diagram node; every
			// other parent is looked up by its id.
			if (entity.getUniqueName().getID() == diagNode.Diagram.RootDiagramNode.EntityId)
			{
				container = diagNode.Diagram.RootDiagramNode;
			}
			else
			{
				container = diagNode.Diagram.getDiagramElement(entity.getUniqueName().getID()) as IDiagramNode;
			}
			return container;
		}
		
		/// <summary>
		///
		/// Movable nodes are placed in diagram at positions found in their design properties.
		/// Nodes that are not movable are not laid out.
		///
		/// </summary>
		/// <param name="diagNode">node to place
		///
		/// </param>
		/// <returns> true if layout is succesfull, false otherwise
		/// 
		/// </returns>
		protected virtual bool placeNodeShape(IDiagramNode diagNode)
		{
			// Non-movable shapes are not laid out; addElement never registers them, so the false
			// result does not lead to registration.
			if (!((IShape) diagNode.Shape).Movable)
			{
				// not a movable node, no layout needed
				return false;
			}
			return DesignPropUtil.LoadNode(diagNode);
		}
	}
}
