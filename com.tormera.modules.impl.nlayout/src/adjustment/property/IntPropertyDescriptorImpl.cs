using System;
namespace com.tormera.modules.impl.nlayout.adjustment.property
{
	/// <summary>
	/// Whole-number option descriptor with an inclusive min..max range and a default. The setters
	/// do not keep min &lt;= max.
	/// </summary>
	public partial class IntPropertyDescriptorImpl:PropertyDescriptorImpl, com.tormera.modules.nlayout.adjustment.IntPropertyDescriptor
	{
		/**
		* Maximum valid value
		* #see  IntPropertyDescriptorImpl#setMaxValue(int)
		*/
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public int myMaxValue;

		/**
		* Minimum valid value
		* #see  IntPropertyDescriptorImpl#setMinValue(int)
		*/
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public int myMinValue;

		/**
		* Default value
		* #see  IntPropertyDescriptorImpl#setDefaultValue(int)
		*/
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public int myDefaultValue;

		public const int DEFAULT_DEFAULT_VALUE = 0;

		/// <summary>
		/// Type code 1 must match the "int" case in getTypeString.
		/// </summary>
		public IntPropertyDescriptorImpl(System.String name):base(name, 1)
		{
			// The full Int32 range leaves a new descriptor unbounded until setMinValue or
			// setMaxValue narrows it.
			myMaxValue = System.Int32.MaxValue;
			myMinValue = System.Int32.MinValue;
			myDefaultValue = DEFAULT_DEFAULT_VALUE;
		}

		/**
		* For additional explanation see IntPropertyDescriptor.
		* @return the maxValue
		* #see IntPropertyDescriptor
		*/
		public virtual int getMaxValue()
		{
			return myMaxValue;
		}

		/**
		* For additional explanation see IntPropertyDescriptor.
		* @param maxVal - maxValue
		* #see IntPropertyDescriptor
		*/
		public virtual void setMaxValue(int maxVal)
		{
			myMaxValue = maxVal;
		}

		/**
		* For additional explanation see IntPropertyDescriptor.
		* @return the minValue
		* #see IntPropertyDescriptor
		*/
		public virtual int getMinValue()
		{
			return myMinValue;
		}

		/**
		* For additional explanation see IntPropertyDescriptor.
		* @param minVal - minimum value
		* #see IntPropertyDescriptor
		*/
		public virtual void setMinValue(int minVal)
		{
			myMinValue = minVal;
		}

		/**
		* For additional explanation see IntPropertyDescriptor.
		* @param value - int value to be tested against min..max
		* range of valid values;
		* @return false if this value is < than minValue or > than maxValue;
		* #see IntPropertyDescriptor
		*/
		public virtual bool valueIsInBounds(int value)
		{
			// This equals min <= value && value <= max, so both ends are inclusive. If min is set
			// above max, no value is in bounds.
			return !(myMinValue > value || value > myMaxValue);
		}

		/**
		* For additional explanation see IntPropertyDescriptor.
		* @return the defaultValue
		* #see IntPropertyDescriptor
		*/
		public virtual int getDefaultValue()
		{
			return myDefaultValue;
		}

		/**
		* For additional explanation see IntPropertyDescriptor.
		* @param defaultValue - default value
		* #see IntPropertyDescriptor
		*/
		public virtual void setDefaultValue(int defaultValue)
		{
			myDefaultValue = defaultValue;
		}

		/**
		* @see PropertyDescriptorImpl#getDefaultValueString()
		*/
		public override System.String getDefaultValueString()
		{
			return java.lang.Integer.toString(myDefaultValue);
		}

		/// <summary>
		/// Clamps into the range: with min 1 and max 5, an input of 0 gives 1 and 9 gives 5. No
		/// code shown calls it.
		/// </summary>
		private int normalize(int input)
		{
			if (input < myMinValue)
			{
				return myMinValue;
			}
			else if (input > myMaxValue)
			{
				return myMaxValue;
			}
			else
			{
				return input;
			}
		}
	}
}
