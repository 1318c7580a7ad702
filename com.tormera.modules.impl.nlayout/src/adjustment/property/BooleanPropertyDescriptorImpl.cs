namespace com.tormera.modules.impl.nlayout.adjustment.property
{
	/// <summary>
	/// Yes/no option descriptor. Every string is accepted as a value, and parsing maps anything but
	/// "true" to false.
	/// </summary>
	public class BooleanPropertyDescriptorImpl:PropertyDescriptorImpl, com.tormera.modules.nlayout.adjustment.BooleanPropertyDescriptor
	{
		/**
		* Default value
		*/
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public bool myDefaultValue;

		/// <summary>
		/// A new boolean descriptor starts with a default of true.
		/// </summary>
		public const bool DEFAULT_DEFAULT_VALUE = true;

		public BooleanPropertyDescriptorImpl(System.String name):base(name, 0)
		{
			myDefaultValue = DEFAULT_DEFAULT_VALUE;
		}

		/**
		* For additional explanation see BooleanPropertyDescriptor.
		* @return the defaultValue
		* #see BooleanPropertyDescriptor
		*/
		public virtual bool getDefaultValue()
		{
			return myDefaultValue;
		}

		/**
		* For additional explanation see BooleanPropertyDescriptor.
		* @param defaultValue - default value
		* #see BooleanPropertyDescriptor
		*/
		public virtual void setDefaultValue(bool defaultValue)
		{
			myDefaultValue = defaultValue;
		}

		/**
		* @see PropertyDescriptorImpl#validateValue(String)
		*/
		public override bool validateValue(System.String claimantOptionValue)
		{
			// Every string is accepted here, because parseValue never fails and falls back to
			// false.
			return true;
		}

		/**
		* @see PropertyDescriptorImpl#getDefaultValueString()
		*/
		public override System.String getDefaultValueString()
		{
			return myDefaultValue?"true":"false";
		}

		/**
		* @see PropertyDescriptorImpl#parseValue(String)
		*/
		public override System.Object parseValue(System.String claimantOptionValue)
		{
			// Boolean.valueOf ignores case, so "TRUE" parses to true, while null or "yes" parse to
			// false.
			return (System.Object) (java.lang.Boolean.valueOf(claimantOptionValue));
		}
	}
}
