/*
 * Report extension that takes a message list and returns a filtered list, naming the analyzers it
 * needs and exposing its own parameters.
 */
namespace com.elrevia.velbero.core.misc.report
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/core/IExtension;")]
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IMessageFilter : IExtension
	{
		string name();
		string description();
		string[] analyzersRequired();
		MessageList apply(MessageList list);
		IParameterRegistry getParameterRegistry();
	}
}
