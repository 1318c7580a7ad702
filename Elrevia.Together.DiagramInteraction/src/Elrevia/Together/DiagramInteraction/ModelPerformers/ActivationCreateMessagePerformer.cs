using System;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Creates a message sent from an activation: the receiver gets an activation of its own for it,
	/// whose predecessor the message is, and the message takes the activation's next free message
	/// order (from a branched activation, whose messages are numbered in its anchor's chain, the
	/// later messages of that chain, and the blocks of the anchor's activation that start after the message before
	/// it, each move one number on; from a block, the order after the block's messages, the later
	/// messages and blocks of its activation moving on likewise) unless it already has a number
	/// (from an activation no message started, the diagram's next free chain number, sent from a new
	/// activation of the sender below the ones it has where that activation already starts a chain).
	/// </summary>
	public class ActivationCreateMessagePerformer : DMCreateLinkPerformer
	{
		protected override UniqueNameDescriptor Create(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
		{
			Entity sender = InteractionModelUtil.FindParentByMetaclass(parent, "Object", true);
			Entity receiver = InteractionModelUtil.FindParentByMetaclass(destination, "Object", true);
			if (!InteractionModelUtil.CheckForCollaborationLink(sender, receiver))
			{
				sender.createChildEntity("Collaboration Link", CreateLinkTemplate(sender, receiver));
			}
			System.Collections.Hashtable props = template.getObjectPropertyValue("ElementProperties") as System.Collections.Hashtable;
			if (props == null)
			{
				props = new System.Collections.Hashtable();
			}
			string srcOrder = template.getPropertyValue("Source_Order");
			if (props["ChainNumber"] == null && props["OrderNumber"] == null && parent.getPropertyValue("PredecessorUin") == null && InteractionModelUtil.IsChainStarts(parent))
			{
				srcOrder = InteractionModelUtil.GetAvailableActivationOrder(sender).ToString();
				parent = InteractionModelUtil.CreateActivation(sender, Convert.ToInt32(srcOrder));
			}
			int dstOrder = Convert.ToInt32(template.getPropertyValue("Destination_Order"));
			if (dstOrder == 0)
			{
				dstOrder = InteractionModelUtil.GetAvailableActivationOrder(InteractionModelUtil.FindDestinationActivation(destination, parent));
			}
			destination = InteractionModelUtil.CreateDestinationActivation(destination, parent, dstOrder);
			Entity link = CreateLinkTemplate(parent, destination);
			link.setObjectPropertyValue("ElementProperties", props);
			if (props["ChainNumber"] == null && props["OrderNumber"] == null && !InteractionModelUtil.HasPredecessor(parent))
			{
				props["ChainNumber"] = InteractionModelUtil.GetAvailableChainNumber(ModelSearchHelper.FindParentDiagram(parent)).ToString();
			}
			else if (props["ChainNumber"] == null && props["OrderNumber"] == null)
			{
				bool inBlock = "Conditional Block".Equals(parent.getUniqueName().getMetaclass());
				int order = inBlock ? InteractionModelUtil.GetOrderNumber(parent) + InteractionModelUtil.CollectMessagesFromActivation(parent).Count + 1 : InteractionModelUtil.GetAvailableMessageOrder(parent);
				props["OrderNumber"] = order.ToString();
				if (inBlock || parent.getObjectPropertyValue("Anchor_Activation") != null)
				{
					InteractionModelUtil.ValidateMessageOrderNumbers(parent, order, true);
					Entity anchor = InteractionModelUtil.FindParentByMetaclass(inBlock ? parent : ModelAccess.getInstance().findElement((int)parent.getObjectPropertyValue("Anchor_Activation")) as Entity, "Activation", true);
					foreach (Entity block in InteractionModelUtil.GetActivationStatementBlocks(anchor, true))
					{
						if (Convert.ToInt32(block.getPropertyValue("OrderNumber")) >= order - 1)
						{
							block.setObjectPropertyValue("Affected_By_Inserted_Message", true);
						}
					}
					InteractionModelUtil.ValidateStatementOrderNumbers(anchor, true);
				}
			}
			link.setPropertyValue("Source_Order", srcOrder != null ? srcOrder : InteractionModelUtil.GetAvailableActivationOrder(parent).ToString());
			link.setPropertyValue("Destination_Order", dstOrder.ToString());
			UniqueNameDescriptor created = base.Create(parent, childMetaclass, link, parent, destination);
			if (created != null && destination.getPropertyValue("PredecessorUin") == null)
			{
				destination.setPropertyValue("PredecessorUin", created.getUin());
			}
			return created;
		}
	}
}
