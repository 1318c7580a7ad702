/*
 * A PropertyDescriptor for an int setting with settable minimum, maximum and default values and a
 * test whether a value lies within the bounds.
 */
using System;

namespace com.tormera.modules.nlayout.adjustment
{
	public interface IntPropertyDescriptor : com.tormera.modules.nlayout.adjustment.PropertyDescriptor
	{
		int getMaxValue();
		void setMaxValue(int maxVal);
		int getMinValue();
		void setMinValue(int minVal);
		bool valueIsInBounds(int value);
		int getDefaultValue();
		void setDefaultValue(int defaultValue);
	}
}
