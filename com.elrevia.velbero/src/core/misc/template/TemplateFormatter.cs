/*
 * Adds keys for program-model objects. Methods, variables, fields, classes and packages print
 * their qualified or short name depending on isQualified. Key 't' prints a type name in the
 * formatter's language, and 'd' always prints the short declaration name. Other keys go to
 * SimpleTemplateFormatter. printObject must be of the type its key expects, or the cast throws an
 * InvalidCastException.
 */
namespace com.elrevia.velbero.core.misc.template
{
	using AptClass = com.elrevia.velbero.apt.AptClass;
	using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
	using AptMethod = com.elrevia.velbero.apt.AptMethod;
	using AptPackage = com.elrevia.velbero.apt.AptPackage;
	using AptType = com.elrevia.velbero.apt.AptType;

	public class TemplateFormatter : SimpleTemplateFormatter
	{
		/// <summary>
		/// Fixed at construction and passed to getTypeName for key 't'.
		/// </summary>
		private readonly int language;
		public TemplateFormatter(int language)
		{
			this.language = language;
		}
		public override string format(bool isQualified, char key, object printObject)
		{
			switch (key)
			{
				case 'm':
					return isQualified ? ((AptMethod) printObject).getQualifiedName() : ((AptMethod) printObject).getName();
				case 'v':
				case 'f':
					return isQualified ? ((AptDeclaration) printObject).getQualifiedName() : ((AptDeclaration) printObject).getName();
				case 't':
					return ((AptType) printObject).getTypeName(language);
				case 'c':
					return isQualified ? ((AptClass) printObject).getQualifiedName() : ((AptClass) printObject).getName();
				case 'p':
					return isQualified ? ((AptPackage) printObject).getQualifiedName() : ((AptPackage) printObject).getName();
				case 'd':
					return ((AptDeclaration) printObject).getName();
				default:
					return base.format(isQualified, key, printObject);
			}
		}
	}
}
