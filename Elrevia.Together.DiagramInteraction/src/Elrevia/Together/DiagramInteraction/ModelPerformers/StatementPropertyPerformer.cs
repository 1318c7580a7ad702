/*
 * Serves only StatementExpression and trims the condition text before the base performer stores
 * it.
 */
using System;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// The condition of a conditional block, kept trimmed.
	/// </summary>
	public class StatementPropertyPerformer : PropertyPerformer
	{
		public StatementPropertyPerformer() : base("StatementExpression") { }

		protected override Property SetValue(Element element, string propName, string propValue)
		{
			// So "  x > 0 " is stored as "x > 0"; whitespace-only text becomes empty, and null
			// stays null.
			return base.SetValue(element, propName, propValue == null ? null : propValue.Trim());
		}
	}
}
