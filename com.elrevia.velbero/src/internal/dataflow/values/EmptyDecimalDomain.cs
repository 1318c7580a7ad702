/*
 * Decimal domain that differs from DecimalDomain only in reporting isEmpty as true.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	
	public class EmptyDecimalDomain : DecimalDomain
	{
		override public bool isEmpty()
		{
			return true;
		}
	}
}
