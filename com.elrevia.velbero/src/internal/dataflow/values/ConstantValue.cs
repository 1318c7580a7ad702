/*
 * Base class for single-value domains; its only rule is that isConstant returns true.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	
	public abstract class ConstantValue : ValueDomain
	{
		override public bool isConstant()
		{
			return true;
		}
	}
}
