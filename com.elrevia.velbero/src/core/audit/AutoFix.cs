/*
 * Named code fix, run either over a pair of streams or with no arguments, returning bool.
 */
namespace com.elrevia.velbero.core.audit
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface AutoFix
	{
		string getName();
		bool fix(java.io.InputStream @in, java.io.OutputStream @out);
		bool fix();
	}
}
