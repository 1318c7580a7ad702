/*
 * Names used by the velbero registry: the root node, the registry file name, and relative file
 * paths under the audit, metric and detect folders, written with backslash separators.
 */
namespace Elrevia.Together.QAui.Core.Registry
{
	internal struct AuditsRegistryFormat
	{
		// Parent nodes
		internal const string VELBERO = "velbero";
		// Registry file names
		internal const string FILENAME = "velbero.xml";
		internal const string AUDIT = "audit";
		internal const string AUDIT_FILENAME = "audit\\velbero.xml";

    // Parent nodes
    internal const string METRIC = "metric";
    // Registry file names
    internal const string METRIC_FILENAME = "metric\\velbero.xml";

    // Parent nodes
    internal const string DETECT = "detect";
    // Registry file names
    internal const string DETECT_FILENAME = "detect\\velbero.xml";

    /// <summary>
    /// Keys for an entry's settings: the enabled flag, severity, language, dataflow use, and the
    /// filter-out and message-out options.
    /// </summary>
    internal const string ENABLED = "enabled";
		internal const string SEVERITY = "severity";
		internal const string LANGUAGE = "language";
		internal const string DATAFLOW = "use-dataflow";
		internal const string FILTER_OUT = "filter-out";
		internal const string MESSAGE_OUT = "message-out";
	}
}
