/*
 * Creates, from a name, a descriptor for one of four kinds of setting: int, double, boolean, or a
 * choice among values. Each result is a PropertyDescriptor subtype.
 */
namespace com.tormera.modules.nlayout.adjustment
{
	public interface PropertyDescriptorFactory
	{
		com.tormera.modules.nlayout.adjustment.IntPropertyDescriptor createIntPropertyDescriptor(System.String name);
		com.tormera.modules.nlayout.adjustment.DoublePropertyDescriptor createDoublePropertyDescriptor(System.String name);
		com.tormera.modules.nlayout.adjustment.BooleanPropertyDescriptor createBooleanPropertyDescriptor(System.String name);
		com.tormera.modules.nlayout.adjustment.SelectPropertyDescriptor createSelectPropertyDescriptor(System.String name);
	}
}
