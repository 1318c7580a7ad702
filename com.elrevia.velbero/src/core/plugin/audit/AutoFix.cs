/*
 * Turns a list of fixes into one string and back, with a NUL character between entries.
 * encodeAutoFixes writes the string form of each ESAutoFix, and decodeAutoFixes passes each token
 * to ESAutoFix.fromString.
 */
namespace com.elrevia.velbero.core.plugin.audit
{
	abstract public class AutoFix
	{
		abstract public string getName();
		abstract public bool fix(java.io.InputStream @in, java.io.OutputStream @out);
		abstract public bool fix();
		abstract public IEditingSequence[] getEditingSequence();
		public static AutoFix[] decodeAutoFixes(string s)
		{
			System.Collections.ArrayList result = new System.Collections.ArrayList();
			// StringTokenizer returns no empty tokens, so the empty slot left by a skipped
			// non-ESAutoFix entry ("a\0\0b") decodes to just a and b. A null from fromString is
			// dropped.
			for (java.util.StringTokenizer stk = new java.util.StringTokenizer(s, "\0"); stk.hasMoreTokens(); )
			{
				AutoFix e = com.elrevia.velbero.@internal.core.plugin.audit.ESAutoFix.fromString(stk.nextToken());
				if (e != null)
					result.Add(e);
			}
			return (AutoFix[]) ((System.Collections.ArrayList)result).ToArray(typeof(AutoFix));
		}

		public static string encodeAutoFixes(AutoFix[] fixes)
		{
			if (fixes == null || fixes.Length == 0)
				return null;
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			for (int i = 0; i < fixes.Length; i++)
			{
				if (i > 0)
					result.Append('\0');
				if (fixes[i] is com.elrevia.velbero.@internal.core.plugin.audit.ESAutoFix)
					result.Append(fixes[i].ToString());
			}
			return result.ToString();
		}
	}
}
