/*
 * Moves pasted dependency links using DMPerformerUtil's dependency-link template. After the base
 * move, a moved dependency-to-type link causes every other such link in the target container to be
 * deleted. Message operations are then reset on both the old and new parents, and messages are
 * updated on the new one.
 */
using System;

using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;

internal class PasteDependencyLinkPerformer : DMPasteLinkPerformer
{
	protected override UniqueNameDescriptor Move(Element element, ref Entity container, Entity template)
	{
		// The original parent and the dependency-to-type check are captured before base.Move, so
		// they reflect the link's state before the move.
		Entity entity = ModelSearchHelper.GetEntity(element).getParent();
		bool movedIsDependencyToType = MethodSignatureRegex.IsDependencyToType(ModelSearchHelper.GetEntity(element));
		UniqueNameDescriptor uniqueNameDescriptor = base.Move(element, ref container, template);
		EntityEnumeration entityEnumeration = container.children();
		while (entityEnumeration.hasMoreElements())
		{
			Entity entity2 = entityEnumeration.next();
			// When the moved link is a dependency-to-type link, every other such link in the new
			// container is removed, compared by uin.
			if (movedIsDependencyToType && !entity2.isDeleted() && !(entity2.getUniqueName().getUin() == uniqueNameDescriptor.getUin()) && "Dependency Link".Equals(entity2.getUniqueName().getMetaclass()) && MethodSignatureRegex.IsDependencyToType(entity2))
			{
				entity2.delete();
			}
		}
		// Both the old and the new parent are reset, because either one may have lost or gained a
		// type dependency.
		MethodSignatureRegex.ResetMessageOperations(entity, false, false);
		MethodSignatureRegex.ResetMessageOperations(container, false, false);
		MethodSignatureRegex.UpdateMessagesForObject(container);
		return uniqueNameDescriptor;
	}

	protected override Entity GetTemplate(Element element, Entity template)
	{
		return DMPerformerUtil.GetDependencyLinkTemplate(element);
	}
}
