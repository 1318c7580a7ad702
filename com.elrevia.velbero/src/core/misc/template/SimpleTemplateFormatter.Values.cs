namespace com.elrevia.velbero.core.misc.template
{
	public partial class SimpleTemplateFormatter
	{
		/// <summary>
		/// Replaces each %x of the template by the next value, printed by format for key x; an
		/// upper-case key asks for the qualified form, %% gives a percent sign. A key no formatter
		/// knows prints the value as text; a key without a value left stays as written.
		/// </summary>
		protected virtual string substValues(string template, object[] values)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			int next = 0;
			for (int i = 0; i < template.Length; i++)
			{
				char c = template[i];
				if (c != ORDINARY_CHAR || i + 1 == template.Length)
				{
					result.Append(c);
					continue;
				}
				char key = template[++i];
				if (key == ORDINARY_CHAR)
				{
					result.Append(ORDINARY_CHAR);
				}
				else if (values == null || next >= values.Length)
				{
					result.Append(ORDINARY_CHAR).Append(key);
				}
				else
				{
					object value = values[next++];
					string text = value == null ? null : format(char.IsUpper(key), char.ToLowerInvariant(key), value);
					result.Append(text != null ? text : value == null ? "null" : com.ms.vjsharp.lang.ObjectImpl.jloToString(value));
				}
			}
			return result.ToString();
		}
	}
}
