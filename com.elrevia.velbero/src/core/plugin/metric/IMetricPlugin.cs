/*
 * A code inspector that computes metrics. getMetric maps an analyzer descriptor to a metric
 * object, and measure runs such metrics over a model and project under a JobControl, returning the
 * resulting surveys.
 */
using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.core.plugin.metric
{
	using AptModel = com.elrevia.velbero.apt.AptModel;
	using IProject = com.elrevia.velbero.core.IProject;
	using ICodeInspector = com.elrevia.velbero.core.ICodeInspector;
	using JobControl = com.elrevia.velbero.core.JobControl;
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	[JavaInterfaces("1;com/elrevia/velbero/core/ICodeInspector;")]
	public interface IMetricPlugin:ICodeInspector
	{
		IMetric getMetric(IAnalyzerDescriptor descriptor);
		IMetricSurvey[] measure(AptModel model, IProject project, IMetric[] metrics, JobControl jobControl);
	}

}
