/*
 * A set of strings described only by nullness and types, with a concatenation rule that never
 * tracks contents. Adding a string constant, another string set or anything else produces a new
 * set whose mask comes from the operands' nullness. Because contents are not tracked, doADDLeft
 * gives the same result as doADD. getValueType reports 16 instead of the object domain's 14.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class StringDomain : com.elrevia.velbero.@internal.dataflow.values.ObjectDomain
	{
		public StringDomain(int mask, com.elrevia.velbero.apt.AptType compileType, com.elrevia.velbero.apt.AptType runtimeType) : base(mask, compileType, runtimeType)
		{
		}
		
		public StringDomain(com.elrevia.velbero.apt.AptType compileType, com.elrevia.velbero.apt.AptType runtimeType) : base(compileType, runtimeType)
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
				com.elrevia.velbero.@internal.dataflow.values.StringConstant constant = ((com.elrevia.velbero.@internal.dataflow.values.StringConstant) domain);
				int newMask = 8;
				// The result may be non-null (8). It may be null (4) only when the constant is
				// null and this set may be null. The runtime type comes from the constant.
				if (constant.getValue() == null && mayBeNull())
				{
					newMask |= 4;
				}
				return new com.elrevia.velbero.@internal.dataflow.values.StringDomain(newMask, compileType, constant.frontEndType());
			}
			else if (domain is com.elrevia.velbero.@internal.dataflow.values.StringDomain)
			{
				com.elrevia.velbero.@internal.dataflow.values.StringDomain other = ((com.elrevia.velbero.@internal.dataflow.values.StringDomain) domain);
				int newMask = 0;
				// Null survives only when both sides may be null, and non-null when either side
				// may be non-null. For example, masks 12 and 10 give 8. build then picks the
				// subclass from the other set's runtime type.
				if (mayBeNull() && other.mayBeNull())
				{
					newMask |= 4;
				}
				if ((mayBeNonNull() || other.mayBeNonNull()))
				{
					newMask |= 8;
				}
				return com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(newMask, compileType, other.frontEndType());
			}
			// A non-string operand gives a surely non-null string set (mask 10), typed by this
			// set's compile-time type.
			return new com.elrevia.velbero.@internal.dataflow.values.StringDomain(10, compileType, compileType);
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doADDLeft(com.elrevia.velbero.dataflow.values.AptValueDomain domain)
		{
			return doADD(domain);
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.ObjectDomain getEmpty(com.elrevia.velbero.apt.AptType type)
		{
			return new com.elrevia.velbero.@internal.dataflow.values.EmptyStringDomain(type);
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.ObjectDomain getDefault(com.elrevia.velbero.apt.AptType type)
		{
			// The default string set may be null or non-null (mask 12).
			return new com.elrevia.velbero.@internal.dataflow.values.StringDomain(12, type, type);
		}
		
		public override int getValueType()
		{
			return 16;
		}
	}
}
