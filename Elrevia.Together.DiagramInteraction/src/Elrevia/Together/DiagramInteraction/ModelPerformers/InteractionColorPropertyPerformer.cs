using System;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Per-reference colours of an interaction diagram; an empty value clears the colour.
	/// </summary>
	public class InteractionColorPropertyPerformer : InteractionRefPropertyPerformer
	{
		public InteractionColorPropertyPerformer(string propName) : base(propName) { }

		protected override Property SetValue(Element element, string propName, string propValue)
		{
			return base.SetValue(element, propName, propValue == "" ? null : propValue);
		}
	}
}
