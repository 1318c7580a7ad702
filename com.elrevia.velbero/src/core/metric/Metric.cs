/*
 * Base for source metrics. A metric declares its scope through getKind, one of M_PROJECT to
 * M_METHOD, and offers a measure overload for each tree level that writes into an IMetricResult.
 * Descriptor, reference cache and top-scope survey are plain settable fields, all null until their
 * setters run. Limits and aggregation are read from the descriptor's parameter registry on every
 * call, so the descriptor must be set first.
 */
namespace com.elrevia.velbero.core.metric
{
    /// <summary> 
    /// Source code metric. This object must be overriden by all implementations of
    /// an source code metric.
    /// </summary>
    public abstract class Metric : IMetric
    {
        /// <summary> 
        /// Project metric scope.
        /// </summary>
        public const int M_PROJECT = 0;
        /// <summary> 
        /// Package metric scope.
        /// </summary>
        public const int M_PACKAGE = 1;
        /// <summary> 
        /// Class metric scope.
        /// </summary>
        public const int M_CLASS = 2;
        /// <summary> 
        /// Method metric scope.
        /// </summary>
        public const int M_METHOD = 3;

        /// <summary> 
        /// Aggregation parameter identifier. This parameter is used to define
        /// how to aggregate results of this metric in child scopes.
        /// </summary>
        public const string AGGR_PARAM_ID = "Aggregation";
        public static readonly string[] AGGR_IDS = new string[]{"sum", "avg", "min", "max"};

        /// <summary> 
        /// Metric descriptor.
        /// </summary>
        private IAnalyzerDescriptor descriptor;
        /// <summary>
        /// Reference cache handed in by setReferenceCache; this class only stores and returns it.
        /// </summary>
        private IReferenceCache referenceCache;

        /// <summary> 
        /// Metric survey on top scope.
        /// </summary>
        private IMetricSurvey topScope;

        /// <summary>
        /// Returns the scope constant; the scope base classes fix it to one of 0 to 3.
        /// </summary>
        public abstract int getKind();

        /// <summary>
        /// One measure overload per level; each scope base class implements the other levels as
        /// empty, so only its own level does work.
        /// </summary>
        public abstract void measure(com.elrevia.velbero.apt.AptModel model, IMetricResult result);

        public abstract void measure(com.elrevia.velbero.apt.AptPackage pkg, IMetricResult result);

        public abstract void measure(com.elrevia.velbero.apt.AptClass cls, IMetricResult result);

        public abstract void measure(com.elrevia.velbero.apt.AptMethod mth, IMetricResult result);

        public virtual IAnalyzerDescriptor getDescriptor()
        {
            return this.descriptor;
        }

        public virtual void  setDescriptor(IAnalyzerDescriptor descriptor)
        {
            this.descriptor = descriptor;
        }

        public virtual IReferenceCache getReferenceCache()
        {
            return this.referenceCache;
        }

        public virtual void  setReferenceCache(IReferenceCache referenceCache)
        {
            this.referenceCache = referenceCache;
        }

        public virtual IMetricSurvey getTopScope()
        {
            return this.topScope;
        }

        public virtual void  setTopScope(IMetricSurvey topScope)
        {
            this.topScope = topScope;
        }

        /// <summary> 
        /// Return lower limit for statistics in packages.
        /// </summary>
        /// <returns>Lower limit for statistics in packages.</returns>
        public virtual int getLowerPackageLimit()
        {
            // Reads the integer parameter PackageLowerLimit, falling back to 0, and narrows the
            // long to int. This goes through getDescriptor, so an override of that getter changes
            // where all six limits come from.
            return (int) this.getDescriptor().getParameterRegistry().getIntegerValue("PackageLowerLimit", 0L);
        }

        /// <summary> 
        /// Return lower limit for statistics in classes.
        /// </summary>
        /// <returns>Lower limit for statistics in classes.</returns>
        public virtual int getLowerClassLimit()
        {
            // Same lookup with ClassLowerLimit and a default of 0.
            return (int) this.getDescriptor().getParameterRegistry().getIntegerValue("ClassLowerLimit", 0L);
        }

        /// <summary> 
        /// Return lower limit for statistics in methods.
        /// </summary>
        /// <returns>Lower limit for statistics in methods.</returns>
        public virtual int getLowerMethodLimit()
        {
            // Same lookup with MethodLowerLimit and a default of 0.
            return (int) this.getDescriptor().getParameterRegistry().getIntegerValue("MethodLowerLimit", 0L);
        }

        /// <summary> 
        /// Return upper limit for statistics in packages.
        /// </summary>
        /// <returns>Upper limit for statistics in packages.</returns>
        public virtual int getUpperPackageLimit()
        {
            // Upper limits also default to 0 when the parameter is absent.
            return (int) this.getDescriptor().getParameterRegistry().getIntegerValue("PackageUpperLimit", 0L);
        }

        /// <summary> 
        /// Return upper limit for statistics in classes.
        /// </summary>
        /// <returns>Upper limit for statistics in classes.</returns>
        public virtual int getUpperClassLimit()
        {
            // Same lookup with ClassUpperLimit.
            return (int) this.getDescriptor().getParameterRegistry().getIntegerValue("ClassUpperLimit", 0L);
        }

        /// <summary> 
        /// Return upper limit for statistics in methods.
        /// </summary>
        /// <returns>Upper limit for statistics in methods.</returns>
        public virtual int getUpperMethodLimit()
        {
            // Same lookup with MethodUpperLimit.
            return (int) this.getDescriptor().getParameterRegistry().getIntegerValue("MethodUpperLimit", 0L);
        }

        public virtual IEnumParameter getAggregation()
        {
            // Uses the descriptor field directly, unlike the limit getters, and casts the fetched
            // parameter to IEnumParameter; a parameter of another type makes the cast throw
            // InvalidCastException.
            return (IEnumParameter) this.descriptor.getParameterRegistry().getParameter(AGGR_PARAM_ID, 4);
        }
    }
}
