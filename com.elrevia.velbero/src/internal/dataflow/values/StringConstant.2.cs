/*
 * A string constant whose doADD folds concatenation. Two constants give a new constant with the
 * joined text. A constant plus a string domain gives a domain that may be non-null and may be null
 * only if both sides may.
 */
using System;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
 
namespace com.elrevia.velbero.@internal.dataflow.values
{
 
	public class StringConstant:ObjectConstant
	{
		
		public StringConstant(AptType type, System.String valInit):base(type, valInit)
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
                // When either value equals the empty string, the other operand is returned and no
                // new constant is built.
                if (StringImpl.equals("", c.getValue()))
					return this;
                if (StringImpl.equals("", getValue()))
					return domain;
				return new StringConstant(runtimeType, "" + (System.String) value + c.getValue());
			}
			if (domain is StringDomain)
			{
				StringDomain d = (StringDomain) domain;
				int p_mask = 8;
				if (getValue() == null && d.mayBeNull())
                    p_mask |= 4;
				return new StringDomain(p_mask, runtimeType, d.frontEndType());
			}
			// Operands that are not strings give a surely non-null string set (mask 10).
			return new StringDomain(10, runtimeType, runtimeType);
		}
	}
}
