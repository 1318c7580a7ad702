/*
 * Creates links between objects in an interaction diagram. A collaboration link is created only
 * when none already exists to the destination; otherwise the result stays null. A message link
 * first makes sure a collaboration link exists to the enclosing "Object" of the destination. The
 * message itself is created under a source activation, not under the parent. Its activation
 * orders, message order or chain number are taken from the free values reported by
 * InteractionModelUtil. All other metaclasses go straight to the base performer.
 */
using System;
using System.Collections;

using Elrevia.Together.DiagramInteraction;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	public class ObjectCreateLinkPerformer : DMCreateLinkPerformer
	{
		protected override UniqueNameDescriptor Create(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
		{
			UniqueNameDescriptor result = null;
			switch (childMetaclass)
			{
				case "Collaboration Link":
				{
					// When a collaboration link to this destination already exists, nothing is
					// created and null is returned.
					if (InteractionModelUtil.CheckForCollaborationLink(parent, destination))
					{
						break;
					}
					result = base.Create(parent, childMetaclass, template, source, destination);
					break;
				}
				case "Message Link":
				{
					// The destination may sit inside an object, so this walks up to the owning
					// "Object". The collaboration link is checked against that object.
					Entity entity = InteractionModelUtil.FindParentByMetaclass(destination, "Object", true);
					if (!InteractionModelUtil.CheckForCollaborationLink(parent, entity))
					{
						parent.createChildEntity("Collaboration Link", CreateLinkTemplate(parent, entity));
					}
					result = CreateMessageLink(parent, childMetaclass, template, source, destination);
					break;
				}
				default:
				{
					result = base.Create(parent, childMetaclass, template, source, destination);
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Builds a link template between a source activation and the destination activation,
		/// attaching the caller's "ElementProperties" hashtable or a new empty one. Creates the
		/// "Message Link" under that activation and returns the descriptor read back from the
		/// template's "UNDescriptor" property.
		/// </summary>
		private UniqueNameDescriptor CreateMessageLink(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
		{
			Entity entity = null;
			Entity entity2 = null;
			Hashtable hashtable = (template.getObjectPropertyValue("ElementProperties") as Hashtable);
			if (hashtable == null)
			{
				hashtable = new Hashtable();
			}
			// A "Source_Order" of 0, or a missing value, which Convert.ToInt32 turns into 0, means
			// no source activation was given. The message then either continues the bottom
			// activation or starts a new chain.
			int num = Convert.ToInt32(template.getPropertyValue("Source_Order"));
			bool flag = num == 0;
			if (flag)
			{
				// Continuing an existing activation: the message gets the next free message order
				// within that activation. The destination activation is looked up relative to it.
				Entity bottomActivationWithPredecessor = InteractionModelUtil.GetBottomActivationWithPredecessor(parent);
				if (bottomActivationWithPredecessor != null)
				{
					entity = bottomActivationWithPredecessor;
					destination = InteractionModelUtil.FindDestinationActivation(destination, entity);
					int availableMessageOrder = InteractionModelUtil.GetAvailableMessageOrder(entity);
					int availableActivationOrder = InteractionModelUtil.GetAvailableActivationOrder(entity);
					int availableActivationOrder2 = InteractionModelUtil.GetAvailableActivationOrder(destination);
					entity2 = CreateLinkTemplate(entity, destination);
					entity2.setObjectPropertyValue("ElementProperties", hashtable);
					hashtable["OrderNumber"] = availableMessageOrder.ToString();
					entity2.setPropertyValue("Source_Order", availableActivationOrder.ToString());
					entity2.setPropertyValue("Destination_Order", availableActivationOrder2.ToString());
				}
				else
				{
					// There is no activation to continue, so a new chain number is drawn from the
					// enclosing diagram. A new activation is created at the parent's next free
					// activation order.
					int availableChainNumber = InteractionModelUtil.GetAvailableChainNumber(ModelSearchHelper.FindParentDiagram(parent));
					int availableActivationOrder3 = InteractionModelUtil.GetAvailableActivationOrder(parent);
					int availableActivationOrder4 = InteractionModelUtil.GetAvailableActivationOrder(destination);
					entity = InteractionModelUtil.CreateActivation(parent, availableActivationOrder3);
					entity2 = CreateLinkTemplate(entity, destination);
					entity2.setObjectPropertyValue("ElementProperties", hashtable);
					hashtable["ChainNumber"] = availableChainNumber.ToString();
					entity2.setPropertyValue("Source_Order", availableActivationOrder3.ToString());
					entity2.setPropertyValue("Destination_Order", availableActivationOrder4.ToString());
				}
			}
			else
			{
				// A nonzero order reuses the caller's source and destination orders and creates
				// the source activation at that order.
				entity = InteractionModelUtil.CreateActivation(parent, num);
				entity2 = CreateLinkTemplate(entity, destination);
				entity2.setObjectPropertyValue("ElementProperties", hashtable);
				string propertyValue = template.getPropertyValue("Destination_Order");
				entity2.setPropertyValue("Destination_Order", propertyValue);
				entity2.setPropertyValue("Source_Order", num.ToString());
				// Ref_Chain_Number and Actual_Diagram_Id are carried onto the new link.
				// PostReferenceMessageCreatePerformer later turns them into a ChainNumber when the
				// diagram matches.
				entity2.setPropertyValue("Ref_Chain_Number", template.getPropertyValue("Ref_Chain_Number"));
				entity2.setPropertyValue("Actual_Diagram_Id", template.getPropertyValue("Actual_Diagram_Id"));
			}
			entity.createChildEntity("Message Link", entity2);
			return entity2.getObjectPropertyValue("UNDescriptor") as UniqueNameDescriptor;
		}
	}
}
