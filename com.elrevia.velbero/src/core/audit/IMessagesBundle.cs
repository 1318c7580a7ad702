/*
 * Looks up a message string by its key.
 */
namespace com.elrevia.velbero.core.audit
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IMessagesBundle
	{
		string getString(string key);
	}
}
