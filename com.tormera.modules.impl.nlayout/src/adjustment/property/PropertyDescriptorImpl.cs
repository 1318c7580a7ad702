using System;
namespace com.tormera.modules.impl.nlayout.adjustment.property
{
	/// <summary>
	/// Base for every option descriptor. It holds the name and a type code that subclasses pass to
	/// the constructor: 0 boolean, 1 int, 2 double, 8 select, 4 string.
	/// </summary>
	public abstract class PropertyDescriptorImpl:com.tormera.modules.nlayout.adjustment.PropertyDescriptor
	{
		/**
		* This field holds the unique property descriptor name.
		*/
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public System.String myName;

		/**
		* This field holds the type of a descriptor. It should separate different
		* property descriptors types.
		*/
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public sbyte myType;

		/**
		* this function is to be overriden by derived descriptors
		* that return true iff the given string is a VALID option value.
		* @param claimantOptionValue - option value
		* @return true if this option is valid
		*/
		public abstract bool validateValue(System.String claimantOptionValue);

		/**
		* this function is to be overriden by derived descriptors
		* that return a string representation of a valid default option value.
		* @return string representation of a default option value
		*/
		public abstract System.String getDefaultValueString();

		/**
		* this function is to be overriden by derived descriptors
		* that returns valid parsed object depending on PropertyDescriptor's
		* type.
		* @param claimantOptionValue - option value string
		* @return parsed value
		*/
		public abstract System.Object parseValue(System.String claimantOptionValue);

		/**
		* Creates new a property descriptor with specified name and type.
		* @param name - name for a descriptor.
		*/
		public PropertyDescriptorImpl(System.String name, sbyte type)
		{
			// Name and type are fixed here and have no setters, so a descriptor keeps its type for
			// life.
			myName = name;
			myType = type;
		}

		//from com.tormera.modules.nlayout.adjustment.PropertyDescriptor

		/**
		* For additional explanation see PropertyDescriptor.
		* @return name
		* #see PropertyDescriptor
		*/
		public virtual System.String getName()
		{
			return myName;
		}

		/**
		* For additional explanation see PropertyDescriptor.
		* @return type
		* #see PropertyDescriptor
		*/
		public virtual sbyte getType()
		{
			return myType;
		}

		/**
		* Returns a type string, to be used in a descriptor report.
		* @param type - descriptor type
		* @return type string, e.g int, double, boolean, select
		*/
		private static System.String getTypeString(sbyte type)
		{
			// These codes must stay in step with the values the subclass constructors pass. An
			// unlisted code reports "unknown" instead of failing.
			switch (type)
			{
				case 0: 
					return "boolean";

				case 1: 
					return "int";

				case 2: 
					return "double";

				case 8: 
					return "select";

				case 4: 
					return "string";

				default:
					return "unknown";
			}
		}
	}
}
