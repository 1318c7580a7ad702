/*
 * Represents a string domain that reports itself empty through isEmpty, using one type as both
 * compile-time and runtime type. Its equality and inequality propagation each return the empty
 * boolean domain with mask 0, as the other empty object domains do.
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

	public class EmptyStringDomain : StringDomain
	{
		public EmptyStringDomain(AptType type) : base(type, type)
		{
		}

		public override bool isEmpty()
		{
			return true;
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
