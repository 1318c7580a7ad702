/*
 * Saves every analyzer's parameter settings as an XML tree. The root node carries a version
 * attribute and has one analyzer child per descriptor, holding its id and inspector id. Under each
 * analyzer, a settings node has one parameter child per parameter, recording its id, its numeric
 * type and a value encoded by type. List parameters nest their sub-parameters as children instead
 * of storing a value.
 */
using java.io;

namespace com.elrevia.velbero.core.misc
{
	using IAnalyzerDescriptor = com.elrevia.velbero.core.IAnalyzerDescriptor;
	using IBooleanParameter = com.elrevia.velbero.core.IBooleanParameter;
	using IEnumParameter = com.elrevia.velbero.core.IEnumParameter;
	using IIntegerParameter = com.elrevia.velbero.core.IIntegerParameter;
	using IListParameter = com.elrevia.velbero.core.IListParameter;
	using IParameter = com.elrevia.velbero.core.IParameter;
	using IParameterRegistry = com.elrevia.velbero.core.IParameterRegistry;
	using IRealParameter = com.elrevia.velbero.core.IRealParameter;
	using IStringParameter = com.elrevia.velbero.core.IStringParameter;
	using XMLMemento = com.elrevia.velbero.util.XMLMemento;


	public partial class XMLConfigStorage
	{
		private const string ROOT_NODE = "analyzer-configuration";
		private const string VERSION_ID = "version";
		private const string VERSION_VALUE = "1.0";
		private const string RULE_ID = "analyzer";
		private const string INSPECTOR_ID = "inspector";
		private const string ID_ID = "id";
		private const string PARAMETERS_NODE_ID = "settings";
		private const string PARAMETER_ID = "parameter";
		private const string TYPE_ID = "type";
		private const string VALUE_ID = "value";

		/// <summary>
		/// Returns true whenever it completes; there is no path that returns false.
		/// </summary>
		public static bool saveSettings(File configFile, IAnalyzerDescriptor[] descriptors)
		{
			XMLMemento rootMemento = XMLMemento.createWriteRoot(ROOT_NODE);
			rootMemento.putString(VERSION_ID, VERSION_VALUE);
			createMemento(rootMemento, descriptors);
			rootMemento.save(configFile);
			return true;
		}

		private static void createMemento(XMLMemento parent, IAnalyzerDescriptor[] descriptors)
		{
			for (int i = 0; i < descriptors.Length; i++)
			{
				IAnalyzerDescriptor descriptor = descriptors[i];
				XMLMemento child = parent.createChild(RULE_ID);
				child.putString(ID_ID, descriptor.getId());
				// Every descriptor needs an inspector, because getId is called on it here without
				// a null check.
				child.putString(INSPECTOR_ID, descriptor.getInspector().getId());

				IParameterRegistry registry = descriptor.getParameterRegistry();
				IParameter[] parameters = registry.getParameters(true);
				XMLMemento settingsMementoNode = child.createChild(PARAMETERS_NODE_ID);
				createMementoParameters(settingsMementoNode, parameters);
			}
		}

		private static void createMementoParameters(XMLMemento pa, IParameter[] parameters)
		{
			for (int i = 0; i < parameters.Length; i++)
			{
				XMLMemento memento = pa.createChild(PARAMETER_ID);
				memento.putString(ID_ID, parameters[i].getId());
				// The numeric type is stored beside the value, so the value's encoding can be told
				// apart per parameter.
				memento.putInteger(TYPE_ID, parameters[i].getType());
				switch (parameters[i].getType())
				{
					case IParameter_Fields.STRING:
						memento.putString(VALUE_ID, ((IStringParameter)parameters[i]).getValue());
						break;
					case IParameter_Fields.BOOLEAN:
						// Booleans go through java.lang.Boolean, so the stored text is "true" or
						// "false".
						java.lang.Boolean b = new java.lang.Boolean(((IBooleanParameter)parameters[i]).getValue());
						memento.putString(VALUE_ID, b.ToString());
						break;
					case IParameter_Fields.INTEGER:
						int val = (int) ((IIntegerParameter)parameters[i]).getValue();
						memento.putInteger(VALUE_ID, val);
						break;
					case IParameter_Fields.REAL:
						double dval = ((IRealParameter)parameters[i]).getValue();
						// Real values are stored as float and keep only single precision; for
						// example, 0.1 is saved as the float nearest to 0.1.
						memento.putFloat(VALUE_ID, (float) dval);
						break;
					case IParameter_Fields.ENUM:
						// Enums are saved by ordinal position, not by name, so the stored number
						// depends on the order of the enum's choices.
						memento.putInteger(VALUE_ID, ((IEnumParameter)parameters[i]).getOrdinalValue());
						break;
					case IParameter_Fields.LIST:
						// Recursion: list members become parameter children of this parameter
						// node, so lists can nest to any depth. Types not matched by any case
						// write only their id and type.
						createMementoParameters(memento, ((IListParameter)parameters[i]).getParameters(true));
						break;
				}
			}
		}
	}
}
