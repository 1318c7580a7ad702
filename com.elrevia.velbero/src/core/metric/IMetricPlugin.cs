/*
 * Code inspector that builds metrics from analyzer descriptors and measures a project, from either
 * ready metrics or descriptors, returning an IMetricSurvey tree.
 */
namespace com.elrevia.velbero.core.metric
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/core/ICodeInspector;")]
	public interface IMetricPlugin : ICodeInspector
	{
		IMetric getMetric(IAnalyzerDescriptor descriptor);
		IMetricSurvey measure(IProject project, IMetric[] metrics, JobControl jobControl);
		IMetricSurvey measure(IProject project, IAnalyzerDescriptor[] analyzers, JobControl jobControl);
	}
}
