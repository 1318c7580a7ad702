/*
 * Fixes a metric to project scope: getKind reports M_PROJECT and the package, class and method
 * overloads are empty, so a subclass supplies only measure(AptModel) for the whole model.
 */
namespace com.elrevia.velbero.core.metric
{
    /// <summary> 
    /// Metric with project granularity.
    /// </summary>
    public abstract class ProjectMetric : Metric
    {
        public override int getKind()
        {
            return M_PROJECT;
        }

        public override void measure(com.elrevia.velbero.apt.AptPackage pkg, IMetricResult result)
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
