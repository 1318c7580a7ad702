/*
 * Callback that receives each IMessage passed to it by a log.
 */
namespace com.elrevia.velbero.core
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface ILogListener
	{
		void receive(IMessage message);
	}
}
