/*
 * Plug-in lifecycle with a startup call and a shutdown call.
 */
namespace com.elrevia.velbero.core.misc
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IPlugin
	{
		void startup();
		void shutdown();
	}
}
