/*
 * Validates and completes the creation of dependency links. CanCreate takes the base answer and
 * then turns it to false if the parent already has a live "Dependency Link" with the same source
 * and destination IDs. A template that carries "ElementProperties" skips that check. BeforeCommit
 * handles a dependency-to-type link in three steps: it registers destination-to-source in
 * ElementIdRegistry, deletes the parent's other dependency-to-type links, and writes the
 * destination's qualified name into the parent's "Instantiates" property.
 */
using System;

using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using static Elrevia.Together.OpenAPI3.SCI.SciHelperAccess;

internal class DependencyLinkCreatePerformer : DMCreateLinkPerformer
{
	protected override bool CanCreate(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
	{
		bool flag = base.CanCreate(parent, childMetaclass, template, source, destination);
		// A template that carries element properties skips the duplicate check and keeps the base
		// result unchanged.
		if (template != null && template.getObjectPropertyValue("ElementProperties") != null)
		{
			return flag;
		}
		if (flag && destination != null)
		{
			EntityEnumeration entityEnumeration = parent.children();
			while (entityEnumeration.hasMoreElements())
			{
				Entity entity = entityEnumeration.next();
				if (!entity.isDeleted() && "Dependency Link".Equals(entity.getUniqueName().getMetaclass()))
				{
					int num = -1;
					int num2 = -1;
					MethodSignatureRegex.GetLinkEndpointIds(entity, ref num, ref num2);
					// The link counts as a duplicate only when both ends match. For example, an
					// existing link 12→40 blocks a new link from source 12 to destination 40, but
					// a link 12→41 is still allowed.
					if (num == source.getUniqueName().getID() && num2 == destination.getUniqueName().getID())
					{
						flag = false;
						break;
					}
				}
			}
		}
		return flag;
	}

	protected override void BeforeCommit(Entity newEntity, Entity template)
	{
		base.BeforeCommit(newEntity, template);
		Entity parent = newEntity.getParent();
		if (MethodSignatureRegex.IsDependencyToType(newEntity))
		{
			Element source = ((Link)newEntity).Source;
			Element destination = ((Link)newEntity).Destination;
			if (source != null && destination != null)
			{
				// The registry is keyed by the target's ID. PostPropertyPerformer and
				// PostDeleteCachePerformer use that key to clear the cache of this owner when the
				// target changes or is deleted.
				ElementIdRegistry.GetInstance().Put(destination.getUniqueName().getID(), source.getUniqueName().getID());
			}
			// The new link's ID is passed in so that only the older dependency-to-type links are
			// deleted.
			DeleteOtherDependencyLinks(parent, newEntity.getUniqueName().getID());
			parent.setPropertyValue("Instantiates", SciHelper.GetElementFQN(destination));
		}
	}

	private void DeleteOtherDependencyLinks(Entity parent, int keepId)
	{
		if (parent == null)
		{
			return;
		}
		EntityEnumeration entityEnumeration = parent.children();
		while (entityEnumeration.hasMoreElements())
		{
			Entity entity = entityEnumeration.next();
			if (!entity.isDeleted() && entity.getUniqueName().getID() != keepId && "Dependency Link".Equals(entity.getUniqueName().getMetaclass()) && MethodSignatureRegex.IsDependencyToType(entity))
			{
				entity.delete();
			}
		}
	}
}
