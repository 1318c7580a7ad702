/*
 * Nullable domain for one compile type that always reports empty. Its constructor passes 0 and a
 * null third argument to NullableDomain.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using AptType = com.elrevia.velbero.apt.AptType;
	
	public class EmptyNullableDomain:NullableDomain
	{
		override public bool isEmpty()
		{
			return true;
		}
		public EmptyNullableDomain(AptType compileType):base(0, compileType, null)
		{
		}
	}
}
