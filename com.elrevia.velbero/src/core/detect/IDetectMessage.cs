/*
 * Audit message that also carries the metric results behind the finding.
 */
namespace com.elrevia.velbero.core.detect
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/core/audit/IAuditMessage;")]
	public interface IDetectMessage : com.elrevia.velbero.core.audit.IAuditMessage
	{
		com.elrevia.velbero.core.metric.IMetricResult[] getResults();
		string getMessage();
		string getMessage(bool isXML);
	}

	/// <summary>
	/// Key for storing metric results through the inherited setProperty.
	/// </summary>
	public static class IDetectMessage_Fields
	{
		public const string PROP_METRIC_RESULTS = "MetricResults";
	}
}
