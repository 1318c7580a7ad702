/*
 * Float domain built with arguments 0 and 0 that always reports isEmpty as true.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	
	public class EmptyFloatDomain : FloatDomain
	{
		override public bool isEmpty()
		{
			return true;
		}
		public EmptyFloatDomain():base(0, 0)
		{
		}
	}
}
