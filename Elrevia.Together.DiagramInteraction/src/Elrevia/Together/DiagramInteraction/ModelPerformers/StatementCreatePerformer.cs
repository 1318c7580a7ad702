/*
 * Creates a conditional block with the base node performer, then writes the order that was free in
 * the enclosing activation into its OrderNumber.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Creates a conditional block in an activation or in another block, at the next free message order.
	/// </summary>
	public class StatementCreatePerformer : DMCreateNodePerformer
	{
		protected override UniqueNameDescriptor Create(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
		{
			Entity activation = InteractionModelUtil.FindParentByMetaclass(parent, "Activation", true);
			// Read before base.Create runs, so the number reflects the activation's contents
			// before the new block is added.
			int order = InteractionModelUtil.GetAvailableMessageOrder(activation);
			UniqueNameDescriptor result = base.Create(parent, childMetaclass, template, source, destination);
			Entity block = FindChild(parent, result);
			// If no child matches the returned name, the block gets no order number, but the
			// result is still returned.
			if (block != null)
			{
				block.setPropertyValue("OrderNumber", order.ToString());
			}
			return result;
		}

		private static Entity FindChild(Entity parent, UniqueNameDescriptor descriptor)
		{
			for (EntityEnumeration children = parent.childEntities(); children.hasMoreElements();)
			{
				Entity child = children.next();
				// The first child whose unique name equals the descriptor's Name wins; a null
				// descriptor matches nothing and gives null.
				if (descriptor != null && descriptor.Name == child.getUniqueName().getName())
				{
					return child;
				}
			}
			return null;
		}
	}
}
