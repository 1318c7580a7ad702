/*
 * Restores analyzer parameter values from an XML file. loadSettings parses the file and walks each
 * analyzer element under the root, matching it to descriptors by both analyzer id and inspector
 * id. For each match it passes that analyzer's parameters element to loadParameters, which sets
 * each parameter by its declared type code and recurses into list parameters as nested registries.
 */
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.core.misc
{
	using IAnalyzerDescriptor = com.elrevia.velbero.core.IAnalyzerDescriptor;
	using IBooleanParameter = com.elrevia.velbero.core.IBooleanParameter;
	using IEnumParameter = com.elrevia.velbero.core.IEnumParameter;
	using IIntegerParameter = com.elrevia.velbero.core.IIntegerParameter;
	using IParameter = com.elrevia.velbero.core.IParameter;
	using IParameterRegistry = com.elrevia.velbero.core.IParameterRegistry;
	using IRealParameter = com.elrevia.velbero.core.IRealParameter;

	public partial class XMLConfigStorage
	{
		/// <summary>
		/// Reads settings written by saveSettings back into the descriptors with the same analyzer
		/// and inspector ids; analyzers and parameters the file does not name keep their values.
		/// False when the file cannot be read.
		/// </summary>
		public static bool loadSettings(java.io.File configFile, IAnalyzerDescriptor[] descriptors)
		{
			XMLParser parser = new XMLParser();
			// The isFile check comes first, so a missing path or a directory returns false without
			// being parsed.
			if (!configFile.isFile() || !parser.parse(configFile))
			{
				return false;
			}
			XMLParser.Element root = parser.getElement("/" + ROOT_NODE);
			if (root == null)
			{
				return false;
			}
			for (XMLParser.Element analyzer = root.getFirstElement(RULE_ID); analyzer != null; analyzer = analyzer.getNextElement(RULE_ID))
			{
				string id = analyzer.getAttribute(ID_ID);
				string inspector = analyzer.getAttribute(INSPECTOR_ID);
				// The loop does not stop at the first match, so every matching descriptor is
				// loaded. If two analyzer elements match, the later one overwrites values it also
				// names.
				for (int i = 0; i < descriptors.Length; i++)
				{
					if (descriptors[i].getId().Equals(id) && descriptors[i].getInspector().getId().Equals(inspector))
					{
						XMLParser.Element settings = analyzer.getFirstElement(PARAMETERS_NODE_ID);
						if (settings != null)
						{
							loadParameters(settings, descriptors[i].getParameterRegistry());
						}
					}
				}
			}
			return true;
		}

		private static void loadParameters(XMLParser.Element parent, IParameterRegistry registry)
		{
			for (XMLParser.Element p = parent.getFirstElement(PARAMETER_ID); p != null; p = p.getNextElement(PARAMETER_ID))
			{
				int type;
				// A missing or non-integer type attribute skips only this element.
				if (!int.TryParse(p.getAttribute(TYPE_ID), out type))
				{
					continue;
				}
				// The lookup uses both id and type, and a null result skips the element.
				IParameter parameter = registry.getParameter(p.getAttribute(ID_ID), type);
				if (parameter == null)
				{
					continue;
				}
				string value = p.getAttribute(VALUE_ID);
				try
				{
					// A type code not listed below matches no case and leaves the parameter
					// unchanged.
					switch (type)
					{
						case IParameter_Fields.STRING:
							parameter.setValue(value);
							break;
						// Boolean.valueOf yields false for any text other than "true" in any case,
						// so this branch never throws NumberFormatException.
						case IParameter_Fields.BOOLEAN:
							((IBooleanParameter) parameter).setValue(java.lang.Boolean.valueOf(value).booleanValue());
							break;
						case IParameter_Fields.INTEGER:
							((IIntegerParameter) parameter).setValue(java.lang.Long.parseLong(value));
							break;
						case IParameter_Fields.REAL:
							((IRealParameter) parameter).setValue(java.lang.Double.parseDouble(value));
							break;
						case IParameter_Fields.ENUM:
							((IEnumParameter) parameter).setValue(java.lang.Integer.parseInt(value));
							break;
						// The recursion reads the child parameter elements of p itself, so lists
						// can nest to any depth.
						case IParameter_Fields.LIST:
							loadParameters(p, (IParameterRegistry) parameter);
							break;
					}
				}
				catch (java.lang.NumberFormatException)
				{
					// A value that does not parse leaves the parameter as it was.
				}
			}
		}
	}
}
