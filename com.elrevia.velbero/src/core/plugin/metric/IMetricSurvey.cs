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
	/// <summary>
	/// Links a metric to its results, and each IMetricResult points back here through getSurvey.
	/// </summary>
	public interface IMetricSurvey
	{
		/// Returns the metric that defines this survey.
		IMetric getMetric();
		/// Returns the prepared results from the survey
		IMetricResult[] getResults();
	}

}
