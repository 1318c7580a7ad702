using System;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Creates an interaction diagram in a package or project; the template's ViewType picks sequence or collaboration.
	/// </summary>
	public class InteractionCreateRefCollectionPerformer : DMCreateNodePerformer
	{
		/// <summary>The module registers this performer for the packages and projects that hold interaction diagrams.</summary>
		protected override bool CanCreate(Entity parent, string childMetaclass, Entity template)
		{
			return CanCreate(parent);
		}

		protected override UniqueNameDescriptor Create(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
		{
			UniqueNameDescriptor result = base.Create(parent, childMetaclass, template, source, destination);
			string viewType = template == null ? null : template.getPropertyValue("ViewType");
			Entity diagram = FindChild(parent, result);
			if (diagram != null)
			{
				diagram.setPropertyValue("ViewType", viewType ?? "Sequence");
			}
			return result;
		}

		private static Entity FindChild(Entity parent, UniqueNameDescriptor descriptor)
		{
			for (EntityEnumeration children = parent.childEntities(); children.hasMoreElements();)
			{
				Entity child = children.next();
				if (descriptor != null && descriptor.Name == child.getUniqueName().getName())
				{
					return child;
				}
			}
			return null;
		}
	}
}
