using System;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Creates a message sent from an activation: it takes the activation's next free message order.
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
			destination = InteractionModelUtil.FindDestinationActivation(destination, parent);
			Entity link = CreateLinkTemplate(parent, destination);
			System.Collections.Hashtable props = template.getObjectPropertyValue("ElementProperties") as System.Collections.Hashtable;
			if (props == null)
			{
				props = new System.Collections.Hashtable();
			}
			link.setObjectPropertyValue("ElementProperties", props);
			props["OrderNumber"] = InteractionModelUtil.GetAvailableMessageOrder(parent).ToString();
			link.setPropertyValue("Source_Order", InteractionModelUtil.GetAvailableActivationOrder(parent).ToString());
			link.setPropertyValue("Destination_Order", InteractionModelUtil.GetAvailableActivationOrder(destination).ToString());
			parent.createChildEntity(childMetaclass, link);
			return link.getObjectPropertyValue("UNDescriptor") as UniqueNameDescriptor;
		}
	}
}
