namespace com.elrevia.velbero.core
{
	using System;
	
	using com.elrevia.velbero.@internal.core;
	
	/// <summary>
	/// A parameter factory class provides support for creation of parameter instances.
	///
	/// </summary>
	
	public class ParameterFactory
	{
		private const int TYPE_INT = 0;
		private const int TYPE_BOOL = 1;
		private const int TYPE_STRING = 2;
		private const int TYPE_REAL = 3;
		/// <summary>
		/// Value 4 has no case here, so createParameter returns null for it like any other unknown
		/// type.
		/// </summary>
		private const int TYPE_LIST = 5;
		
		private ParameterFactory()
		{
		}
		
		/// <summary>
		/// Create a new boolean parameter instance.
		/// </summary>
		
		public static IBooleanParameter createBooleanParameter(System.String id, System.String name)
		{
			// Each factory method gives the type's neutral default: false, 0, an empty string or
			// an empty list.
			return new BooleanParameter(id, name, "false");
		}
		
		/// <summary>
		/// Create a new integer parameter instance.
		/// </summary>
		
		public static IIntegerParameter createIntegerParameter(System.String id, System.String name)
		{
			// The two trailing nulls are passed for both integer and real parameters.
			return new IntegerParameter(id, name, "0", null, null);
		}
		
		/// <summary>
		/// Create a new real number parameter instance.
		/// </summary>
		
		public static IRealParameter createRealParameter(System.String id, System.String name)
		{
			return new RealParameter(id, name, "0", null, null);
		}
		
		/// <summary>
		/// Create a new string parameter instance.
		/// </summary>
		
		public static IStringParameter createStringParameter(System.String id, System.String name)
		{
			return new StringParameter(id, name, "");
		}
		
		/// <summary>
		/// Create a new enumeration parameter instance.
		/// </summary>
		
		public static IEnumParameter createEnumParameter(System.String id, System.String name, System.String[] values)
		{
			return new EnumParameter(id, name, values);
		}
		
		/// <summary>
		/// Create a new list parameter instance.
		/// </summary>
		
		public static IListParameter createListParameter(System.String id, System.String name)
		{
			return new ListParameter(id, name, new IParameter[0]);
		}
		
		public static IParameter createParameter(int type, System.String id, System.String name)
		{
			switch (type)
			{
				
				case TYPE_BOOL: 
					return createBooleanParameter(id, name);
				
				case TYPE_INT: 
					return createIntegerParameter(id, name);
				
				case TYPE_REAL: 
					return createRealParameter(id, name);
				
				case TYPE_STRING: 
					return createStringParameter(id, name);
				
				case TYPE_LIST: 
					return createListParameter(id, name);
				
				// Callers must check for null; unsupported type codes create no parameter.
				default: 
					return null;
				
			}
		}
	}
}
