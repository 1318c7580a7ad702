/*
 * Fills a template string with an array of values and returns the resulting text.
 */
namespace com.elrevia.velbero.core
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface ITemplateFormatter
	{
		string format(string template, object[] values);
	}
}
