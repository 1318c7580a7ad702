namespace com.tormera.modules.impl.nlayout.adjustment.property
{
	/// <summary>
	/// Decimal option descriptor with an inclusive min..max range and a default. The setters do not
	/// check that min &lt;= default &lt;= max.
	/// </summary>
	public partial class DoublePropertyDescriptorImpl:PropertyDescriptorImpl, com.tormera.modules.nlayout.adjustment.DoublePropertyDescriptor
	{
		/**
		* Maximum valid value
		* #see  DoublePropertyDescriptorImpl#setMaxValue(double)
		*/
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public double myMaxValue;

		/**
		* Minimum valid value
		* #see  DoublePropertyDescriptorImpl#setMinValue(double)
		*/
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public double myMinValue;

		/**
		* Default value
		* #see  DoublePropertyDescriptorImpl#setDefaultValue(double)
		*/
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public double myDefaultValue;

		/// <summary>
		/// The default of 0 is not checked against the range set by the constructor.
		/// </summary>
		public const double DEFAULT_DEFAULT_VALUE = 0d;

		/// <summary>
		/// Type code 2 must match the "double" case in getTypeString.
		/// </summary>
		public DoublePropertyDescriptorImpl(System.String name):base(name, 2)
		{
			myMaxValue = com.tormera.modules.nlayout.adjustment.DoublePropertyDescriptor_Fields.DEFAULT_MAX_VALUE;
			myMinValue = com.tormera.modules.nlayout.adjustment.DoublePropertyDescriptor_Fields.DEFAULT_MIN_VALUE;
			myDefaultValue = DEFAULT_DEFAULT_VALUE;
		}

		/**
		* For additional explanation see DoublePropertyDescriptor.
		* @return the maxValue
		* #see DoublePropertyDescriptor
		*/
		public virtual double getMaxValue()
		{
			return myMaxValue;
		}

		/**
		* For additional explanation see DoublePropertyDescriptor.
		* @param maxVal - maximum value;
		* #see DoublePropertyDescriptor
		*/
		public virtual void setMaxValue(double maxVal)
		{
			myMaxValue = maxVal;
		}

		/**
		* For additional explanation see DoublePropertyDescriptor.
		* @return the minValue
		* #see DoublePropertyDescriptor
		*/
		public virtual double getMinValue()
		{
			return myMinValue;
		}

		/**
		* For additional explanation see DoublePropertyDescriptor.
		* @param minVal - minimum value};
		* #see DoublePropertyDescriptor
		*/
		public virtual void setMinValue(double minVal)
		{
			myMinValue = minVal;
		}

		/**
		* For additional explanation see DoublePropertyDescriptor.
		* @param value - double value to be tested against 
		* min..max bounds;
		* @return  false if this value is < min or > max;
		* #see DoublePropertyDescriptor
		*/
		public virtual bool valueIsInBounds(double value)
		{
			// Both ends are inclusive, so a value equal to min or max counts as in bounds. NaN
			// fails both comparisons and is never in bounds.
			return myMinValue <= value && value <= myMaxValue;
		}

		/**
		* For additional explanation see DoublePropertyDescriptor.
		* @return the defaultValue
		* #see DoublePropertyDescriptor
		*/
		public virtual double getDefaultValue()
		{
			return myDefaultValue;
		}

		/**
		* For additional explanation see DoublePropertyDescriptor.
		* @param defaultValue - default value};
		* #see DoublePropertyDescriptor
		*/
		public virtual void setDefaultValue(double defaultValue)
		{
			myDefaultValue = defaultValue;
		}

		/**
		* @see PropertyDescriptorImpl#getDefaultValueString()
		*/
		public override System.String getDefaultValueString()
		{
			return java.lang.Double.toString(myDefaultValue);
		}

		/// <summary>
		/// Clamps into the range: with min 0 and max 10, an input of -3 gives 0, 12 gives 10 and 5
		/// gives 5. No code shown calls it.
		/// </summary>
		private double normalize(double input)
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
