/*
 * Fixes a metric to package scope: getKind reports M_PACKAGE and the model, class and method
 * measure overloads are empty, so a subclass supplies only measure(AptPackage).
 */
namespace com.elrevia.velbero.core.metric
{
    /// <summary> 
    /// Metric with package granularity.
    /// </summary>
    public abstract class PackageMetric : Metric
    {
        public override int getKind()
        {
            return M_PACKAGE;
        }

        public override void measure(com.elrevia.velbero.apt.AptModel model, IMetricResult result)
        {
        }

        public override void measure(com.elrevia.velbero.apt.AptClass cls, IMetricResult result)
        {
        }

        public override void measure(com.elrevia.velbero.apt.AptMethod mth, IMetricResult result)
        {
        }
    }
}
