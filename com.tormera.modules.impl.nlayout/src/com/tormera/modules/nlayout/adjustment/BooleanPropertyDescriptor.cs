/*
 * A PropertyDescriptor for a boolean setting with a settable default.
 */
namespace com.tormera.modules.nlayout.adjustment
{
	public interface BooleanPropertyDescriptor : com.tormera.modules.nlayout.adjustment.PropertyDescriptor
	{
		bool getDefaultValue();
		void setDefaultValue(bool defaultValue);
	}
}
