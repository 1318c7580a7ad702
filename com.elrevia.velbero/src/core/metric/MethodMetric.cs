/*
 * Fixes a metric to method scope: getKind reports M_METHOD and the model, class and package
 * measure overloads are empty, so a subclass supplies only measure(AptMethod).
 */
namespace com.elrevia.velbero.core.metric
{
    /// <summary> 
    /// Metric with method granularity.
    /// </summary>
    public abstract class MethodMetric : Metric
    {
        public override int getKind()
        {
            return M_METHOD;
        }

        public override void measure(com.elrevia.velbero.apt.AptModel model, IMetricResult result)
        {
        }

        public override void measure(com.elrevia.velbero.apt.AptClass cls, IMetricResult result)
        {
        }

        public override void measure(com.elrevia.velbero.apt.AptPackage pkg, IMetricResult result)
        {
        }
    }
}
