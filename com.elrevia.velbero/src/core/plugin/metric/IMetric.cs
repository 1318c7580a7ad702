using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
using java.lang;
namespace com.elrevia.velbero.core.plugin.metric
{
	using IEnumParameter = com.elrevia.velbero.core.IEnumParameter;
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	*  A metric interface is an interface to an object that measures information about code.
	*/
	public interface IMetric
	{
		/// Metric kind for a project
		public const int M_PROJECT = 0;
		/// Metric kind for a package
		public const int M_PACKAGE = 1;
		/// Metric kind for a class
		public const int M_CLASS = 2;
		/// Metric kind for a method
		public const int M_METHOD = 3;
	
		/// Returns the kind of metric
		int getKind();
		/// Returns the metric context
		IMetricContext getContext();
		/// Sets the metric context
		/// <param name="context">A new instance of a metric context</param>
		void  setContext(IMetricContext context);
		/// Returns the analyzer descriptor for this metric.
		IAnalyzerDescriptor getDescriptor();
		/// Sets the analyzer descriptor for this metric.
		void  setDescriptor(IAnalyzerDescriptor descriptor);
		/// Returns the lower limit for a code metric package surveyor.
		/// @see #getLowerClassLimit
		/// @see #getLowerMethodLimit
		int getLowerPackageLimit();
		/// Returns the lower limit for a code metric class surveyor.
		/// @see #getLowerClassLimit
		/// @see #getLowerMethodLimit
		int getLowerClassLimit();
		/// Returns the lower limit for a code metric method surveyor.
		/// @see #getLowerClassLimit
		/// @see #getLowerMethodLimit
		int getLowerMethodLimit();
		/// Returns the upper limit for a code metric package surveyor.
		/// @see #getLowerClassLimit
		/// @see #getLowerMethodLimit
		int getUpperPackageLimit();
		/// Returns the upper limit for a code metric class surveyor.
		/// @see #getLowerClassLimit
		/// @see #getLowerMethodLimit
		int getUpperClassLimit();
		/// Returns the upper limit for a code metric method surveyor.
		/// @see #getLowerClassLimit
		/// @see #getLowerMethodLimit
		int getUpperMethodLimit();
		/// <summary>
		/// Aggregation is an enum parameter, so its choice is one of getEnumValues. It can be read
		/// by name through getValue or as an index through getOrdinalValue, which must agree.
		/// </summary>
		IEnumParameter getAggregation();
	}

}
