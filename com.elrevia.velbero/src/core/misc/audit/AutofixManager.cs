/*
 * Converts an array of automatic fixes into one encoded string and back again.
 */
namespace com.elrevia.velbero.core.misc.audit
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface AutofixManager
	{
		com.elrevia.velbero.core.audit.AutoFix[] decodeAutoFixes(string encoded);
		string encodeAutoFixes(com.elrevia.velbero.core.audit.AutoFix[] autoFixes);
	}
}
