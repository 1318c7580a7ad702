/*
 * A string constant that folds concatenation. Adding two string constants yields a new constant
 * holding the joined text, while adding a string set or anything else yields a non-constant
 * StringDomain. doADD treats this constant as the left operand and doADDLeft treats it as the
 * right one. Both return an operand unchanged when the other one is the empty string.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class StringConstant : com.elrevia.velbero.@internal.dataflow.values.ObjectConstant
	{
		public StringConstant(com.elrevia.velbero.apt.AptType type, string valInit) : base(type, valInit)
		{
		}
		
		public override bool isStringDomain()
		{
			return true;
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doADD(com.elrevia.velbero.dataflow.values.AptValueDomain domain)
		{
			if (domain is com.elrevia.velbero.@internal.dataflow.values.StringConstant)
			{
				com.elrevia.velbero.@internal.dataflow.values.StringConstant obj = ((com.elrevia.velbero.@internal.dataflow.values.StringConstant) domain);
				// Concatenating the empty string changes nothing, so the existing constant object
				// is returned rather than a copy.
				if (com.ms.vjsharp.lang.StringImpl.equals("", obj.getValue()))
				{
					return this;
				}
				else if (com.ms.vjsharp.lang.StringImpl.equals("", (string) getValue()))
				{
					return domain;
				}
				// For example, "ab" added to "cd" gives a new StringConstant "abcd", typed with
				// this constant's runtime type.
				return new com.elrevia.velbero.@internal.dataflow.values.StringConstant(this.runtimeType, new java.lang.StringBuffer().append(((string) this.value)).append(((string) obj.getValue())).ToString());
			}
			else if (domain is com.elrevia.velbero.@internal.dataflow.values.StringDomain)
			{
				com.elrevia.velbero.@internal.dataflow.values.StringDomain other = ((com.elrevia.velbero.@internal.dataflow.values.StringDomain) domain);
				int newMask = 8;
				// The concatenation result may be non-null (8). May-be-null (4) is added only when
				// this constant holds null and the other set may be null.
				if (getValue() == null && other.mayBeNull())
				{
					newMask |= 4;
				}
				return new com.elrevia.velbero.@internal.dataflow.values.StringDomain(newMask, this.runtimeType, other.frontEndType());
			}
			// Any other operand gives mask 10, a surely non-null string set.
			return new com.elrevia.velbero.@internal.dataflow.values.StringDomain(10, this.runtimeType, this.runtimeType);
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doADDLeft(com.elrevia.velbero.dataflow.values.AptValueDomain domain)
		{
			if (domain is com.elrevia.velbero.@internal.dataflow.values.StringConstant)
			{
				com.elrevia.velbero.@internal.dataflow.values.StringConstant obj = ((com.elrevia.velbero.@internal.dataflow.values.StringConstant) domain);
				if (com.ms.vjsharp.lang.StringImpl.equals("", obj.getValue()))
				{
					return this;
				}
				else if (com.ms.vjsharp.lang.StringImpl.equals("", (string) getValue()))
				{
					return domain;
				}
				// The operand order is reversed: with this holding "ab" and the domain holding
				// "x", the result is "xab".
				return new com.elrevia.velbero.@internal.dataflow.values.StringConstant(this.runtimeType, new java.lang.StringBuffer().append(((string) obj.getValue())).append(((string) this.value)).ToString());
			}
			else if (domain is com.elrevia.velbero.@internal.dataflow.values.StringDomain)
			{
				com.elrevia.velbero.@internal.dataflow.values.StringDomain other = ((com.elrevia.velbero.@internal.dataflow.values.StringDomain) domain);
				int newMask = 8;
				if (getValue() == null && other.mayBeNull())
				{
					newMask |= 4;
				}
				return new com.elrevia.velbero.@internal.dataflow.values.StringDomain(newMask, this.runtimeType, other.frontEndType());
			}
			return new com.elrevia.velbero.@internal.dataflow.values.StringDomain(10, this.runtimeType, this.runtimeType);
		}
	}
}
