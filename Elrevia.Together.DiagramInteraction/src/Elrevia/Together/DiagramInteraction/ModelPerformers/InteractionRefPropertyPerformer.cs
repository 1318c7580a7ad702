using System;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Per-reference view properties (size, bounds, look, visibility, link points) of an interaction diagram.
	/// </summary>
	public class InteractionRefPropertyPerformer : PropertyPerformer
	{
		public InteractionRefPropertyPerformer(string propName) : base(propName) { }
	}
}
