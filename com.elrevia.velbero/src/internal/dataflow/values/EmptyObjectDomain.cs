/*
 * Object domain with no possible values, built by passing 0 with the given compile and runtime
 * types to ObjectDomain. isEmpty always answers true. Equality and inequality against any object
 * domain give the empty boolean domain.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using com.elrevia.velbero.dataflow.values;
	using AptBooleanDomain = com.elrevia.velbero.dataflow.values.AptBooleanDomain;
	using AptObjectDomain = com.elrevia.velbero.dataflow.values.AptObjectDomain;
	using AptType = com.elrevia.velbero.apt.AptType;
	
	public class EmptyObjectDomain : ObjectDomain
	{
		public EmptyObjectDomain(AptType compileType, AptType runtimeType):base(0, compileType, runtimeType)
		{
		}
        /// <summary>
        /// Returns a new BooleanDomain with mask 0, whatever the operand; the argument is never
        /// read.
        /// </summary>
        public virtual AptBooleanDomain propagateEQ(AptObjectDomain domain)
		{
            return BooleanDomain.getEmpty();
		}
        public virtual AptBooleanDomain propagateNE(AptObjectDomain domain)
		{
            return BooleanDomain.getEmpty();
		}
		override public bool isEmpty()
		{
			return true;
		}
	}
}
