/*
 * Static helpers that create analyzer parameters with fixed default values, either by kind or from
 * an integer type code.
 */
using com.elrevia.velbero.@internal.core;

namespace com.elrevia.velbero.core.misc
{
	public class ParameterFactory
	{
		private const int INTEGER = 0;
		private const int BOOLEAN = 1;
		private const int STRING = 2;
		private const int REAL = 3;
		private const int LIST = 5;

		/// <summary>
		/// The private constructor means no instances can be created outside this class.
		/// </summary>
		private ParameterFactory()
		{
		}

		public static IBooleanParameter createBooleanParameter(string id, string name)
		{
			// Booleans default to "false"; integer and real parameters default to "0" with null
			// for their last two arguments, and string parameters get an empty default.
			return new BooleanParameter(id, name, "false");
		}

		public static IIntegerParameter createIntegerParameter(string id, string name)
		{
			return new IntegerParameter(id, name, "0", null, null);
		}

		public static IRealParameter createRealParameter(string id, string name)
		{
			return new RealParameter(id, name, "0", null, null);
		}

		public static IStringParameter createStringParameter(string id, string name)
		{
			return new StringParameter(id, name, "");
		}

		public static IEnumParameter createEnumParameter(string id, string name, string[] values)
		{
			return new EnumParameter(id, name, values);
		}

		public static IListParameter createListParameter(string id, string name)
		{
			// List parameters start with no entries.
			return new ListParameter(id, name, new IParameter[0]);
		}

		public static IParameter createParameter(int type, string id, string name)
		{
			// Codes 0, 1, 2, 3 and 5 map to integer, boolean, string, real and list. Any other
			// code, including 4, returns null, so enum parameters can only be made through
			// createEnumParameter.
			switch (type)
			{
				case INTEGER:
					return createIntegerParameter(id, name);
				case STRING:
					return createStringParameter(id, name);
				case REAL:
					return createRealParameter(id, name);
				case BOOLEAN:
					return createBooleanParameter(id, name);
				case LIST:
					return createListParameter(id, name);
			}
			return null;
		}
	}
}
