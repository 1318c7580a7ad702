/*
 * Represents every object except one recorded value and answers equality tests against that set.
 * It is built from an object constant, copying the constant's value and using the constant's
 * compile-time type for both type slots. doEQ and doNE settle a result only when the other side is
 * a constant holding the same value. A comparison with another anti-constant stays unknown, and
 * any other domain is asked to decide with this as its argument.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptObjectConstant;")]
	public class ObjectAntiConstant : ObjectDomain, com.elrevia.velbero.dataflow.values.AptObjectConstant
	{
		/// <summary>
		/// The excluded value; when it is null, the set is every non-null object.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public object value;
		public override bool isAntiConstant()
		{
			return true;
		}
		
		public override bool isConstant()
		{
			return false;
		}
		
		/// <summary>
		/// Compares the excluded value with the value of a constant, cast to ObjectConstant. A null
		/// value or a non-string value compares by reference, two string domains compare by Equals,
		/// and two AptValueDomain values compare by equalsValue.
		/// </summary>
		private bool isValueEquals(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			if (value == null)
			{
				return (value == ((com.elrevia.velbero.@internal.dataflow.values.ObjectConstant)domain).getValue()) ? true : false;
			}
			if (isStringDomain() && domain.isStringDomain())
			{
				return value.Equals(((com.elrevia.velbero.@internal.dataflow.values.ObjectConstant)domain).value);
			}
			if (value is com.elrevia.velbero.dataflow.values.AptValueDomain && ((com.elrevia.velbero.@internal.dataflow.values.ObjectConstant)domain).getValue() is com.elrevia.velbero.dataflow.values.AptValueDomain)
			{
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = (com.elrevia.velbero.dataflow.values.AptValueDomain)value;
				com.elrevia.velbero.dataflow.values.AptValueDomain otherValue = (com.elrevia.velbero.dataflow.values.AptValueDomain)((com.elrevia.velbero.@internal.dataflow.values.ObjectConstant)domain).getValue();
				return valueDomain.equalsValue(otherValue);
			}
			return (value == ((com.elrevia.velbero.@internal.dataflow.values.ObjectConstant)domain).getValue()) ? true : false;
		}
		
		public override com.elrevia.velbero.dataflow.values.AptBooleanDomain doEQ(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			// Two anti-constants may or may not hold equal objects, so the answer is the unknown
			// default.
			if (domain.isAntiConstant())
			{
				return com.elrevia.velbero.@internal.dataflow.values.BooleanDomain.getDefault();
			}
			if (domain.isConstant())
			{
				// A constant equal to the excluded value can never match a member of this set, so
				// == is surely false.
				if (isValueEquals(domain))
				{
					return com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forFalse();
				}
				return com.elrevia.velbero.@internal.dataflow.values.BooleanDomain.getDefault();
			}
			// The other domain is neither a constant nor an anti-constant, so it decides, with
			// this as its argument.
			return domain.doEQ(this);
		}
		
		public override com.elrevia.velbero.dataflow.values.AptBooleanDomain doNE(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			if (domain.isAntiConstant())
			{
				return com.elrevia.velbero.@internal.dataflow.values.BooleanDomain.getDefault();
			}
			if (domain.isConstant())
			{
				if (isValueEquals(domain))
				{
					return com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forTrue();
				}
				return com.elrevia.velbero.@internal.dataflow.values.BooleanDomain.getDefault();
			}
			return domain.doNE(this);
		}
		
		public virtual string printBrief()
		{
			if (value is string)
			{
				return new java.lang.StringBuffer().append("ObjectAntiConst: ").append(((string) value)).ToString();
			}
			return new java.lang.StringBuffer().append("ObjectAntiConst: ").append((value != null) ? "non null" : "null").ToString();
		}
		
		/// <summary>
		/// A non-null excluded value gives mask 12, which may be null or non-null. Excluding null
		/// gives mask 10, a set that surely holds only non-null objects.
		/// </summary>
		public ObjectAntiConstant(com.elrevia.velbero.dataflow.values.AptObjectConstant c) : base((c.getValue() != null) ? 12 : 10, c.getCompileTimeType(), c.getCompileTimeType())
		{
			this.value = c.getValue();
		}
		
		public virtual object getValue()
		{
			return this.value;
		}
	}
}
