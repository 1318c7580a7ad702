/*
 * Log message that carries one metric result.
 */
namespace com.elrevia.velbero.core.metric
{
	[com.ms.vjsharp.cor.JavaInterface]
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/core/IMessage;")]
	public interface IMetricMessage : IMessage
	{
		IMetricResult getResult();
	}
}
