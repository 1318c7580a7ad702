/*
 * A PropertyDescriptor for a double setting with settable minimum, maximum and default values and
 * a bounds test.
 */
namespace com.tormera.modules.nlayout.adjustment
{
	public interface DoublePropertyDescriptor : com.tormera.modules.nlayout.adjustment.PropertyDescriptor
	{
		double getMaxValue();
		void setMaxValue(double maxVal);
		double getMinValue();
		void setMinValue(double minVal);
		bool valueIsInBounds(double value);
		double getDefaultValue();
		void setDefaultValue(double defaultValue);
	}
}

namespace com.tormera.modules.nlayout.adjustment
{
	public abstract class DoublePropertyDescriptor_Fields
	{
		/// <summary>
		/// These two bounds together span every finite double, from the most negative to the
		/// largest.
		/// </summary>
		public const double DEFAULT_MAX_VALUE = System.Double.MaxValue;
		public const double DEFAULT_MIN_VALUE = -System.Double.MaxValue;
	}
}
