/*
 * A set of possible strings: an object domain with value type code 16 whose doADD derives the null
 * facts of a concatenation. The sum may be null only when both operands may be. It is always
 * marked may be non-null against a constant, and for two domains only when either may be. A
 * non-string operand gives mask 10.
 */
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
 
namespace com.elrevia.velbero.@internal.dataflow.values
{
 
	public class StringDomain:ObjectDomain
	{
		
		public StringDomain(int mask, AptType compileType, AptType runtimeType):base(mask, compileType, runtimeType)
		{
		}
		
		public StringDomain(AptType compileType, AptType runtimeType):base(compileType, runtimeType)
		{
		}
		
		public override bool isStringDomain()
		{
			return true;
		}
		
		public virtual AptValueDomain doADD(AptValueDomain domain)
		{
			if (domain is StringConstant)
			{
				StringConstant c = (StringConstant) domain;
                int p_mask = 8;
				if (c.getValue() == null && mayBeNull())
					p_mask |= 4;
				return new StringDomain(p_mask, compileType, c.frontEndType());
			}
			if (domain is StringDomain)
			{
				StringDomain d = (StringDomain) domain;
				int p_mask = 0;
				if (mayBeNull() && d.mayBeNull())
					p_mask = 4;
				if (mayBeNonNull() || d.mayBeNonNull())
					p_mask |= 8;
				// Goes through build, so the result is a StringDomain only when the other
				// front-end type is a string; e.g. masks 12 and 8 give 8.
				return ObjectDomain.build(p_mask, compileType, d.frontEndType());
			}
			return new StringDomain(10, compileType, compileType);
		}
		
		public static ObjectDomain getEmpty(AptType type)
		{
			return new EmptyStringDomain(type);
		}
		
		public static ObjectDomain getDefault(AptType type)
		{
			return new StringDomain(12, type, type);
		}
		
		public override int getValueType()
		{
			return 16;
		}
	}
}
