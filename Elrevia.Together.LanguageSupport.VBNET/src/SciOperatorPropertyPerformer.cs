/*
 * Operator property performer that adds nothing to the inherited OperatorPropertyPerformer.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils.Properties;
using Elrevia.Together.InternalAPI.Util;
using Elrevia.Together.ModelPerformers.Properties;

internal class SciOperatorPropertyPerformer: Elrevia.Together.ModelPerformers.Properties.OperatorPropertyPerformer {
}
