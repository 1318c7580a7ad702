/*
 * A PropertyDescriptor whose value is chosen from a list of strings. Its default is set by an
 * index into that list, and both indexes and values can be checked for validity.
 */
namespace com.tormera.modules.nlayout.adjustment
{
	public interface SelectPropertyDescriptor : com.tormera.modules.nlayout.adjustment.PropertyDescriptor
	{
		System.String getDefaultValue();
		void setDefaultValueIndex(int index);
		int getDefaultValueIndex();
		bool indexIsValid(int index);
		bool valueIsValid(System.String value);
		void setValues(java.util.ArrayList values);
		java.util.ArrayList getValues();
	}
}
