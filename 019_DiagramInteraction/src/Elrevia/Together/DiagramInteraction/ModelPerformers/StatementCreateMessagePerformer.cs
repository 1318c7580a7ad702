using System;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Creates a message inside a conditional block: it is sent from the activation that holds the block.
	/// </summary>
	public class StatementCreateMessagePerformer : ActivationCreateMessagePerformer
	{
		protected override UniqueNameDescriptor Create(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
		{
			return base.Create(InteractionModelUtil.FindParentByMetaclass(parent, "Activation", true), childMetaclass, template, source, destination);
		}
	}
}
