using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.InternalAPI.Util;

namespace Elrevia.Together.DiagramBasics.Update
{
	/// <summary>
	/// ElementUpdater provides common utility methods for synchronizing the visual portion of 
	/// a diagram with its corresponding data elements and design properties, and handling general diagram events.
	/// </summary>
	public abstract class ElementUpdater : IElementUpdater
	{
		/// <summary>
		/// The diagram manager's facilities.
		/// </summary>
		protected IDiagramFacilities Facilities
		{
			get
			{
				return DiagramManagerAccess.Manager.Facilities;
			}
		}

		/// <summary> Update viewmap of single diagram-element </summary>
		public virtual void updateViewmap(IDiagramElement diagElem)
		{
			updateViewmap(diagElem, false);
		}

		/// <summary>
		/// Update viewmap of single diagram-element, or if <paramref name="recursive" /> is set true
		/// all elements below the element that must be updated
		/// </summary>
		protected internal virtual void updateViewmap(IDiagramElement diagElem, bool recursive)
		{
			// Elements with no viewmap for their metaclass, diagram kind and language are left
			// untouched, and their children are not visited either.
			IViewmap viewmap = getViewmap(diagElem);
			if (viewmap != null)
			{
				if (diagElem.Shape != null)
				{
					// Shape events stay locked while the viewmap, visibility and any children are
					// updated. A single changed() notification then fires at the end, instead of
					// one per property change.
					diagElem.Shape.willChange();
					diagElem.Shape.EventsLocked = true;
				}

				viewmap.updateViewmap(diagElem);
				//update visibility
				processVisibility(diagElem);
				// Recursion applies only to nodes. Each child goes through the same lock and
				// unlock pair on its own shape.
				if (recursive && diagElem is IDiagramNode)
				{
					IDiagramNode node = (diagElem as IDiagramNode);
					foreach (IDiagramElement elem in node.Elements)
					{
						updateViewmap(elem, true);
					}
				}

				if (diagElem.Shape != null)
				{
					diagElem.Shape.EventsLocked = false;
					diagElem.Shape.changed();
				}
			}
		}

		/// <summary>
		/// Use the facilities to retrieve the viewmap corresponding to the metaclass for the given diagram element.
		/// </summary>
		protected IViewmap getViewmap(IDiagramElement diagElem)
		{
			// The "$language" property picks the viewmap, so the same metaclass can look different
			// for each language.
			string lang = diagElem.ElementEntity.getPropertyValue("$language");
			return Facilities.getViewmap(diagElem.Metaclass, diagElem.Diagram.DiagramMetaclass, lang);
		}

		/// <summary>
		/// Use the facilities to retrieve the link updater corresponding to the metaclass for the given diagram element.
		/// </summary>
		protected ILinkUpdater getLinkUpdater(IDiagram diagram, string metaclass)
		{
			return Facilities.getLinkUpdater(metaclass, diagram);
		}

		/// <summary>
		/// Use the facilities to retrieve the node updater corresponding to the metaclass for the given diagram element.
		/// </summary>
		protected INodeUpdater getNodeUpdater(IDiagram diagram, string metaclass)
		{
			return Facilities.getNodeUpdater(metaclass, diagram);
		}

		/// <summary>
		/// Find the nearest diagram node parent of the given child element. Return null if none found.
		/// </summary>
		protected IDiagramNode findParentNode(IDiagram diagram, Reference childRef)
		{
			IDiagramNode parent = null;
			Reference p0 = childRef.getParentReference();
			if (p0 != null)
			{
				// The root node is matched by entity id and returned directly instead of being
				// looked up among the diagram elements.
				if (p0.getUniqueName().getID() == diagram.RootDiagramNode.EntityId)
				{
					parent = diagram.RootDiagramNode;
				}
				else
				{
					// The result is null when the parent has no node on this diagram, or when its
					// element is not a node.
					parent = diagram.getDiagramElement(p0.getUniqueName().getID()) as IDiagramNode;
				}
			}

			return parent;
		}

		/// <summary>
		/// Return true if given element is shortcut.
		/// </summary>
		protected bool isShortcut(Reference reference)
		{
			string sc = reference.getPropertyValue("Shortcut");
			// Only the exact string "True" counts. A missing property or any other value means the
			// element is not a shortcut.
			return sc != null && bool.TrueString.Equals(sc);
		}

		/// <summary>
		/// Return true if given element is the child of a shortcut
		/// </summary>
		protected bool isParentShortcut(Reference reference)
		{
			bool issc = false;
			Reference parent = reference.getParentReference();
			if (parent != null)
			{
				issc = isShortcut(parent);
				if (!issc)
				{
					// The check walks the whole ancestor chain, so a child at any depth under a
					// shortcut counts.
					issc = isParentShortcut(parent);
				}
			}

			return issc;
		}

		/// <summary>
		/// Make the element invisible if visible-property is set to false.
		/// </summary>
		protected void processVisibility(IDiagramElement diagElement)
		{
			bool visible = DesignPropUtil.GetReferenceVisibility(diagElement.ElementReference);
			// The element is marked first so that updateVisibility applies the new hidden state.
			diagElement.Diagram.DiagramVisibility.markHidddenElement(diagElement, visible);
			diagElement.Diagram.DiagramVisibility.updateVisibility(diagElement);
		}
	}
}
