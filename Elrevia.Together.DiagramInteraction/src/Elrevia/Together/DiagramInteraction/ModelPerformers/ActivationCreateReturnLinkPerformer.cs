using System;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Creates a return link from an activation, ordered after the activation's messages; an
	/// activation returns once, as a message's ReturnArrow makes no second return link.
	/// </summary>
	public class ActivationCreateReturnLinkPerformer : DMCreateLinkPerformer
	{
		protected override bool CanCreate(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
		{
			return base.CanCreate(parent, childMetaclass, template, source, destination) && !InteractionModelUtil.HasReturnLink(parent);
		}

		protected override UniqueNameDescriptor Create(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
		{
			Entity link = CreateLinkTemplate(parent, destination);
			System.Collections.Hashtable props = new System.Collections.Hashtable();
			props["OrderNumber"] = InteractionModelUtil.GetAvailableMessageOrder(parent).ToString();
			link.setObjectPropertyValue("ElementProperties", props);
			parent.createChildEntity(childMetaclass, link);
			return link.getObjectPropertyValue("UNDescriptor") as UniqueNameDescriptor;
		}
	}
}
