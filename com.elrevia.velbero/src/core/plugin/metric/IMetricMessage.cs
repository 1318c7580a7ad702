/*
 * A log message that also carries the metric result it reports, so log listeners can reach the
 * measured value.
 */
using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.core.plugin.metric
{
	using IMessage = com.elrevia.velbero.core.IMessage;
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	[JavaInterfaces("1;com/elrevia/velbero/core/IMessage;")]
	public interface IMetricMessage:IMessage
	{
		IMetricResult getResult();
	}

}
