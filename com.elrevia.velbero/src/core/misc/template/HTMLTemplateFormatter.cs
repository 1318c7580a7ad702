/*
 * Adds HTML-oriented keys to the template formatter. Key 'A' renders an analyzer as its name plus
 * id, wrapped in a link to its documentation page when qualified output is asked for and a page is
 * found. Key 'U' yields the base URL of the inspector's docs folder. All other keys fall through
 * to the parent formatter.
 */
using java.io;
using java.net;

namespace com.elrevia.velbero.core.misc.template
{
	using IAnalyzerDescriptor = com.elrevia.velbero.core.IAnalyzerDescriptor;
	using IExtensionDescriptor = com.elrevia.velbero.core.IExtensionDescriptor;


	public class HTMLTemplateFormatter : TemplateFormatter
	{
		private const string DOC_PATH = "docs/";
		private const string DOC_EXT = ".html";

		public HTMLTemplateFormatter(int language) : base(language)
		{

		}

		/// <summary>
		/// Looks up "docs/" + analyzer id + ".html" through the analyzer's inspector and returns
		/// the file part of the found URL; it returns null when the analyzer has no inspector.
		/// </summary>
		public virtual string getDocPath(IAnalyzerDescriptor analyzer)
		{
			IExtensionDescriptor inspector = analyzer.getInspector();
			if (inspector != null)
			{
				return inspector.find(DOC_PATH + analyzer.getId() + DOC_EXT).getFile();
			}
			else
			{
				return null;
			}
		}

		public override string format(bool isQualified, char key, object printObject)
		{
			switch (key)
			{
				case 'A':
				{
					IAnalyzerDescriptor analyzer = (IAnalyzerDescriptor) printObject;
					// For example, name "Unused Variable" with id "UV01" gives "Unused Variable
					// (UV01)".
					string analyzerName = analyzer.getName() + " (" + analyzer.getId() + ")";
					// getDocPath runs twice here: once to test for a page and once to build the
					// link.
					if (isQualified && getDocPath(analyzer) != null)
					{
						return "<A HREF=\"" + getDocPath(analyzer) + "\"> " + analyzerName + "</a>";
					}

					return analyzerName;
				}
				case 'U':
				{
					IAnalyzerDescriptor apluginDescr = (IAnalyzerDescriptor) printObject;
					IExtensionDescriptor inspectorDescr = apluginDescr.getInspector();
					if (inspectorDescr != null)
					{
						URL baseURL = inspectorDescr.getLocalizedLocation();
						// Prefers the localized location, and falls back to the plain location
						// when there is no localized URL or no docs folder exists beside it on
						// disk.
						if (null == baseURL || (new File(baseURL.getFile() + DOC_PATH)).exists() == false)
						{
							baseURL = inspectorDescr.getLocation();
						}
						return (baseURL.ToString() + DOC_PATH);
					}
					else
					{
						return null;
					}
				}
				default:
				{
					return base.format(isQualified, key, printObject);
				}
			}
		}
	}
}
