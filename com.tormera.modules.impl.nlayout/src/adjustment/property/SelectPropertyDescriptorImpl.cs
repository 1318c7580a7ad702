namespace com.tormera.modules.impl.nlayout.adjustment.property
{
	/// <summary>
	/// Choice-list descriptor. Valid values are the strings in myValues, and the default is chosen
	/// by its index in that list.
	/// </summary>
	public class SelectPropertyDescriptorImpl:PropertyDescriptorImpl, com.tormera.modules.nlayout.adjustment.SelectPropertyDescriptor
	{
		/**
		* this vector holds all valid values as strings
		*/
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public java.util.ArrayList myValues;

		/**
		* this index shows which item among all valid values is deafult;
		* @see #setDefaultValueIndex(int)
		*/
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public int myDefaultValueIndex;

		public const int DEFAULT_INDEX = 0;

		public const string WRONG_VALUE = "no value";

		public SelectPropertyDescriptorImpl(System.String name):base(name, 8)
		{
			myDefaultValueIndex = DEFAULT_INDEX;
		}

		/**
		* For additional explanation see SelectPropertyDescriptor.
		* @return String
		* #see SelectPropertyDescriptor
		*/
		public virtual System.String getDefaultValue()
		{
			// With no list, or an index that falls outside the list after setValues replaced it,
			// the default reads as the "no value" marker.
			if (false == indexIsValid(myDefaultValueIndex))
			{
				return WRONG_VALUE;
			}
			return (System.String) myValues.get(myDefaultValueIndex);
		}

		/**
		* For additional explanation see SelectPropertyDescriptor.
		* @param index  - index for default value
		* #see SelectPropertyDescriptor
		*/
		public virtual void setDefaultValueIndex(int index)
		{
			// An out-of-range index, or any index while myValues is null, is ignored silently and
			// the old index is kept. Call setValues first.
			if (true == indexIsValid(index))
			{
				myDefaultValueIndex = index;
			}
		}

		/**
		* For additional explanation see SelectPropertyDescriptor.
		* @return  the default val  index
		* #see SelectPropertyDescriptor
		*/
		public virtual int getDefaultValueIndex()
		{
			return myDefaultValueIndex;
		}

		/**
		* For additional explanation see SelectPropertyDescriptor.
		* @param index - index of value in a descriptor
		*/
		public virtual bool indexIsValid(int index)
		{
			// A null list makes every index invalid, so index 0 on a fresh descriptor is invalid
			// too.
			if (null == myValues || index < 0 || index >= myValues.size())
			{
				return false;
			}
			return true;
		}

		/**
		* For additional explanation see SelectPropertyDescriptor.
		* @param value - value to be tested against valid values vector
		*/
		public virtual bool valueIsValid(System.String value)
		{
			if (null == myValues)
			{
				return false;
			}
			// Matching uses equals, so it is case-sensitive.
			return myValues.contains(value);
		}

		/**
		* @see PropertyDescriptorImpl#validateValue(String)
		*/
		public override bool validateValue(System.String claimantOptionValue)
		{
			return valueIsValid(claimantOptionValue);
		}

		/**
		* @see PropertyDescriptorImpl#parseValue(String)
		*/
		public override System.Object parseValue(System.String claimantOptionValue)
		{
			if (valueIsValid(claimantOptionValue))
			{
				return claimantOptionValue;
			}
			// An unknown value falls back to the default string, which may be the "no value"
			// marker.
			return getDefaultValue();
		}

		/**
		* @see PropertyDescriptorImpl#getDefaultValueString()
		*/
		public override System.String getDefaultValueString()
		{
			return getDefaultValue();
		}

		/**
		* For additional explanation see SelectPropertyDescriptor.
		* @param values - values to set:
		*
		* #see SelectPropertyDescriptor
		*/
		public virtual void setValues(java.util.ArrayList values)
		{
			// Stores the caller's list itself, so later changes to it change the valid values, and
			// can leave the default index out of range.
			myValues = values;
		}

		/**
		* For additional explanation see SelectPropertyDescriptor.
		* @return the values
		* #see SelectPropertyDescriptor
		*/
		public virtual java.util.ArrayList getValues()
		{
			return myValues;
		}
	}
}
