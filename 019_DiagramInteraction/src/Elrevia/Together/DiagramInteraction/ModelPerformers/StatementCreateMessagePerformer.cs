using System;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Creates a message inside a conditional block: the block sends it and holds it.
	/// </summary>
	public class StatementCreateMessagePerformer : ActivationCreateMessagePerformer
	{
		protected override UniqueNameDescriptor Create(Entity parent, string childMetaclass, Entity template, Entity source, Entity destination)
		{
			return base.Create(parent, childMetaclass, template, source, destination);
		}
	}
}
