/*
 * Represents a single known object value, null or not, and sharpens the mask-based object domain
 * with exact comparisons. intersect0, join0 and equals0 work on the stored value when the other
 * side is also a constant, and otherwise fall back to ObjectDomain. doEQ and doNE give an exact
 * answer between two constants. Against an anti-constant of the same value they give a definite
 * result, and any other domain is left to decide.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptObjectConstant;")]
	public class ObjectConstant : ObjectDomain, com.elrevia.velbero.dataflow.values.AptObjectConstant
	{
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public object value;
		public override bool isConstant()
		{
			return true;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override com.elrevia.velbero.dataflow.values.AptObjectDomain intersect0(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			// Two equal constants intersect to the same single value; unequal ones go through the
			// base class's mask and type rules.
			if (domain.isConstant() && isValueEquals(domain))
			{
				return this;
			}
			return base.intersect0(domain);
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override com.elrevia.velbero.dataflow.values.AptValueDomain join0(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			// Joining equal constants keeps the constant. Joining two different non-null constants
			// falls back to the base join, which ORs their masks (10 | 10 = 10) and drops the
			// values.
			if (domain.isConstant() && isValueEquals(domain))
			{
				return this;
			}
			return base.join0(domain);
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override bool equals0(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			if (domain.isConstant())
			{
				return isValueEquals(domain);
			}
			return base.equals0(domain);
		}
		
		/// <summary>
		/// Null matches only a null value. When both sides are string domains, the contents are
		/// compared with Equals, so two separate "ab" strings match. Any other object must be the
		/// same reference. A constant of another kind, an array built from an initializer, is
		/// the same value only when both are null.
		/// </summary>
		private bool isValueEquals(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			if (!(domain is com.elrevia.velbero.dataflow.values.AptObjectConstant))
				return value == null && domain.isNull();
			if (value == null)
			{
				return (value == ((com.elrevia.velbero.dataflow.values.AptObjectConstant)domain).getValue()) ? true : false;
			}
			if (isStringDomain() && domain.isStringDomain())
			{
				return value.Equals(((com.elrevia.velbero.dataflow.values.AptObjectConstant)domain).getValue());
			}
			return (value == ((com.elrevia.velbero.dataflow.values.AptObjectConstant)domain).getValue()) ? true : false;
		}
		
		public override com.elrevia.velbero.dataflow.values.AptBooleanDomain doEQ(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			// Between two constants the answer is exact.
			if (domain.isConstant())
			{
				if (isValueEquals(domain))
				{
					return com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forTrue();
				}
				return com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forFalse();
			}
			else if (domain.isAntiConstant())
			{
				// Equal values mean this constant is the one the anti-constant excludes, so == is
				// false. Otherwise the anti-constant may or may not hold this value.
				if (isValueEquals(domain))
				{
					return com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forFalse();
				}
				return com.elrevia.velbero.@internal.dataflow.values.BooleanDomain.getDefault();
			}
			return domain.doEQ(this);
		}
		
		public override com.elrevia.velbero.dataflow.values.AptBooleanDomain doNE(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			if (domain.isConstant())
			{
				if (isValueEquals(domain))
				{
					return com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forFalse();
				}
				return com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forTrue();
			}
			else if (domain.isAntiConstant())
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
				return new java.lang.StringBuffer().append("ObjectConst: ").append(((string) value)).ToString();
			}
			return new java.lang.StringBuffer().append("ObjectConst: ").append((value != null) ? "non null" : "null").ToString();
		}
		
		/// <summary>
		/// A null value gives mask 5, which isNull reports as the null constant; any other value
		/// gives mask 10, surely non-null. The one type fills both the compile-time and the runtime
		/// slot.
		/// </summary>
		public ObjectConstant(com.elrevia.velbero.apt.AptType type, object value) : base((value != null) ? 10 : 5, type, type)
		{
			this.value = value;
		}
		
		public virtual object getValue()
		{
			return this.value;
		}
	}
}
