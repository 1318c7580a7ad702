/*
 * Represents an array domain with mask 0 whose length domain comes from
 * IntegralDomain.defaultDomainForArrayIndex. Its equality and inequality propagation each yield
 * the empty boolean domain from getEmpty rather than from build, so the result is not collapsed
 * into the false constant.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptBooleanDomain = com.elrevia.velbero.dataflow.values.AptBooleanDomain;
	using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
	using AptObjectDomain = com.elrevia.velbero.dataflow.values.AptObjectDomain;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	public class EmptyArrayDomain : ArrayDomain
	{
		public EmptyArrayDomain(AptType compileType, AptType runtimeType) : base(0, compileType, runtimeType, (AptIntegralDomain) IntegralDomain.defaultDomainForArrayIndex())
		{
		}

		public virtual AptBooleanDomain propagateEQ(AptObjectDomain domain)
		{
			return BooleanDomain.getEmpty();
		}

		public virtual AptBooleanDomain propagateNE(AptObjectDomain domain)
		{
			return BooleanDomain.getEmpty();
		}
	}
}
