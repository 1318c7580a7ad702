/*
 * Metric measured at four scopes (model, package, class and method), writing each value into a
 * supplied IMetricResult. It keeps separate lower and upper int limits for the package, class and
 * method levels, along with an aggregation parameter, a reference cache and a top survey scope.
 */
namespace com.elrevia.velbero.core.metric
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IMetric
	{ 		
		int getKind();
		IAnalyzerDescriptor getDescriptor();
		void setDescriptor(IAnalyzerDescriptor descriptor);
		int getLowerPackageLimit();
		int getLowerClassLimit();
		int getLowerMethodLimit();
		int getUpperPackageLimit();
		int getUpperClassLimit();
		int getUpperMethodLimit();
		IEnumParameter getAggregation();
		IReferenceCache getReferenceCache();
		IMetricSurvey getTopScope();
		void measure(com.elrevia.velbero.apt.AptModel model, IMetricResult result);
		void measure(com.elrevia.velbero.apt.AptPackage pkg, IMetricResult result);
		void measure(com.elrevia.velbero.apt.AptClass cls, IMetricResult result);
		void measure(com.elrevia.velbero.apt.AptMethod mth, IMetricResult result);
	}
}
