/*
 * Defines two constant property key strings, both prefixed with $property.activity, one for action
 * expressions and one for signal signatures.
 */
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramActivity.Properties
{
	public struct ActivityDiagramProperties {
		public const string ACTION_EXPRESSION = "$property.activity.action_expression";
		public const string SIGNAL_SIGNATURE = "$property.activity.signal_signature";
	}
}
