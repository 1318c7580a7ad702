using System;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// Deleting a reference on an interaction diagram deletes the element it shows: sequence views hold no shortcuts.
	/// </summary>
	public class CheatingReferenceDeletePerformer : DMDeletePerformer
	{
	}
}
