using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.core.plugin.metric
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	*  A metric result interface is an interface to an object that represents the
	*  results of a code metric.
	*/
	public interface IMetricResult
	{
		/// Retrieves the survey that created this metric result.
		IMetricSurvey getSurvey();
		/// Gets all sub-results that were used in the computation of this result.
		IMetricResult[] getResults();
		/// Resets the values to indicate no result is available.
		void  setVoid();
		/// Sets a metric score with an integer.
		void  setValue(int value);
		/// Sets a metric score using fractional bar graphs.
		void  setValue(int numerator, int denominator);
		/// Retrieves the metric score.
		int getValue();
		/// The metric upper limit.
		int getUpperLimit();
		/// The metric lower limit.
		int getLowerLimit();
	}

}
