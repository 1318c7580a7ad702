/*
 * Array object domain with no possible values. Its constructor passes 0 and the index domain from
 * IntegralDomain.defaultDomainForArrayIndex to ArrayDomain. isEmpty always answers true, and
 * equality or inequality against any object domain gives the empty boolean domain.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using com.elrevia.velbero.dataflow.values;
	using AptBooleanDomain = com.elrevia.velbero.dataflow.values.AptBooleanDomain;
	using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
	using AptObjectDomain = com.elrevia.velbero.dataflow.values.AptObjectDomain;
	using AptType = com.elrevia.velbero.apt.AptType;
	
	public class EmptyArrayDomain : ArrayDomain
	{
        public EmptyArrayDomain(AptType compileType, AptType runtimeType)
            : base(0, compileType, runtimeType, (AptIntegralDomain)IntegralDomain.defaultDomainForArrayIndex())
		{
		}
		/// <summary>
		/// Returns a new BooleanDomain with mask 0, whose isEmpty is true, whatever the operand.
		/// The argument is never read.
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
