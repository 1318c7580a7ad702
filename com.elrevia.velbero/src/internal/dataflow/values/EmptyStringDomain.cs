/*
 * String domain that uses one type for both constructor arguments and always reports empty. EQ and
 * NE propagation against any object domain give a new BooleanDomain with mask 0, whose isEmpty is
 * true.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using AptBooleanDomain = com.elrevia.velbero.dataflow.values.AptBooleanDomain;
	using AptObjectDomain = com.elrevia.velbero.dataflow.values.AptObjectDomain;
	using AptType = com.elrevia.velbero.apt.AptType;
	
	public class EmptyStringDomain : StringDomain
	{
		public EmptyStringDomain(AptType type):base(type, type)
		{
		}
		override public bool isEmpty()
		{
			return true;
		}
		/// <summary>
		/// The argument is never read, so even a null operand gives the empty boolean domain.
		/// </summary>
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
