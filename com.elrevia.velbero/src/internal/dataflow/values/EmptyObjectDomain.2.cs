/*
 * Represents an object domain built with mask 0 and the given compile and runtime types. Its
 * propagateEQ and propagateNE each return BooleanDomain.getEmpty, the mask-0 boolean domain,
 * rather than a possible true or false outcome.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptBooleanDomain = com.elrevia.velbero.dataflow.values.AptBooleanDomain;
	using AptObjectDomain = com.elrevia.velbero.dataflow.values.AptObjectDomain;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	public class EmptyObjectDomain : ObjectDomain
	{
		public EmptyObjectDomain(AptType compileType, AptType runtimeType) : base(0, compileType, runtimeType)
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
