/*
 * Base formatter for template keys. Key 'h' prints a Long as hex with a "0x" prefix, 'i' and 's'
 * use ToString, and 'a' joins an object array with ", ". Unknown keys return null, so subclasses
 * can chain to this method.
 */
using System.Text;

namespace com.elrevia.velbero.core.misc.template
{
	using ITemplateFormatter = com.elrevia.velbero.core.ITemplateFormatter;

	public partial class SimpleTemplateFormatter : ITemplateFormatter
	{
		private const char ORDINARY_CHAR = '%';

		public virtual string format(string template, object[] values)
		{
			return substValues(template, values);
		}

		public virtual string format(bool isQualified, char key, object printObject)
		{
			object[] values;
			switch (key)
			{
				case 'h':
					// For example, a Long of 255 gives "0xff".
					return "0x" + java.lang.Long.toHexString(((java.lang.Long) printObject).longValue());
				case 'i':
				case 's':
					return printObject.ToString();
				case 'a':
					values = (object[]) printObject;
					StringBuilder buffer = new StringBuilder();
					for (int i = 0; i < values.Length; i++)
					{
						// The separator goes before every element except the first, so {1,2,3}
						// gives "1, 2, 3" and an empty array gives "".
						if (i > 0)
						{
							buffer.Append(", ");
						}
						buffer.Append(values[i]);
					}
					return buffer.ToString();
			}
			return null;
		}
	}
}
