/*
 * Declares one operation that turns any object into a string.
 */
namespace com.tormera.modules.impl.nlayout.util.operation
{
	public interface ObjectPrinter
	{
		string print(object obj);
	}
}
