/*
 * Node of a survey tree over declarations. Each node has children, a subject and the results of
 * running the given metrics over it.
 */
namespace com.elrevia.velbero.core.metric
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IMetricSurvey
	{
		IMetricSurvey[] getChildren();
		com.elrevia.velbero.apt.AptDeclaration getSubject();
		IMetricResult[] getResults();
		IMetricResult getResult(string id);
		void survey(IMetric[] metrics, JobControl jobControl);
		IMetricResult[] getNestedResults(string id);
		int numClasses();
	}
}
