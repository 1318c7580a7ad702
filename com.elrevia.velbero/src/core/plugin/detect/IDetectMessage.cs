using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.core.plugin.detect
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	* Defines an interface for describing messages associated with detection problems.
	*/
	
	[JavaInterfaces("1;com/elrevia/velbero/core/plugin/audit/IAuditMessage;")]
	public interface IDetectMessage:com.elrevia.velbero.core.plugin.audit.IAuditMessage
	{
		/// The metric results associated with the detection.
		public const System.String PROP_METRIC_RESULTS = "MetricResults";
	
		/// The metric results associated with the detection.
		com.elrevia.velbero.core.plugin.metric.IMetricResult[] getResults();
	}

}
