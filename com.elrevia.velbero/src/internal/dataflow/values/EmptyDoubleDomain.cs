/*
 * Double domain built with bounds 0 and 0 that always reports isEmpty as true.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	
	public class EmptyDoubleDomain : DoubleDomain
	{
		override public bool isEmpty()
		{
			return true;
		}
		public EmptyDoubleDomain():base(0, 0)
		{
		}
	}
}
