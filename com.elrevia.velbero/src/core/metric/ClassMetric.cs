/*
 * Fixes a metric to class scope: getKind reports M_CLASS and the model, method and package measure
 * overloads do nothing, leaving only measure(AptClass) for a subclass to write.
 */
namespace com.elrevia.velbero.core.metric
{
    /// <summary> 
    /// Metric with class granularity.
    /// </summary>
    public abstract class ClassMetric : Metric
    {
        public override int getKind()
        {
            return M_CLASS;
        }

        public override void measure(com.elrevia.velbero.apt.AptModel model, IMetricResult result)
        {
        }

        public override void measure(com.elrevia.velbero.apt.AptMethod mth, IMetricResult result)
        {
        }

        public override void measure(com.elrevia.velbero.apt.AptPackage pkg, IMetricResult result)
        {
        }
    }
}
