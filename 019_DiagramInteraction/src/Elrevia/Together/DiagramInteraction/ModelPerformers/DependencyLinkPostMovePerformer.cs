using System;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// After a dependency link moves, its object refreshes the class it instantiates.
	/// </summary>
	public class DependencyLinkPostMovePerformer : PostSetParticipantsPerformer
	{
	}
}
