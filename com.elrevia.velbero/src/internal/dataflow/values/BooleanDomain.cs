/*
 * Tracks which boolean values an expression can take, using four mask bits. As the accessors read
 * them, bits 1 and 2 mean true or false may occur, and bits 4 and 8 mean true or false must occur.
 * AND, OR, XOR, NOT, intersection and join each combine the masks bit by bit. They then pass the
 * result to build, which returns a BooleanConstant whenever one of the two may-bits is missing.
 * Only masks holding both may-bits stay BooleanDomain instances. EQ and NE can only be narrowed by
 * a constant operand, so they are handed to that operand.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using System;
	using AptBooleanDomain = com.elrevia.velbero.dataflow.values.AptBooleanDomain;
	using AptBooleanConstant = com.elrevia.velbero.dataflow.values.AptBooleanConstant;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptTypeImpl = com.elrevia.velbero.@internal.apt.AptTypeImpl;
	using JavaInterfaces = com.ms.vjsharp.cor.JavaInterfaces;
	
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptBooleanDomain;")]
	public class BooleanDomain : ValueDomain, AptBooleanDomain
	{
		override public AptBooleanDomain asBoolean()
		{
			return this;
		}
		override public bool isBoolean()
		{
			return true;
		}
		override public bool isEmpty()
		{
			int isEmptyResult;
			
			// Empty means neither may-bit is set. Must-bits alone do not make the domain
			// non-empty.
			if ((mask & (3)) != (0))
			{
				isEmptyResult = 0;
			}
			else
			{
				isEmptyResult = 1;
			}
			return isEmptyResult != 0;
		}
		virtual public AptBooleanConstant asConstant()
		{
			return null;
		}
		virtual public bool containsFalse()
		{
			int containsFalseResult;
			
			if ((mask & (8)) == (0))
			{
				containsFalseResult = 0;
			}
			else
			{
				containsFalseResult = 1;
			}
			return containsFalseResult != 0;
		}
		virtual public bool containsTrue()
		{
			int containsTrueResult;
			
			if ((mask & (4)) == (0))
			{
				containsTrueResult = 0;
			}
			else
			{
				containsTrueResult = 1;
			}
			return containsTrueResult != 0;
		}
		virtual public int getMask()
		{
			return mask;
		}
		virtual public bool mayBeFalse()
		{
			int mayBeFalseResult;
			
			if ((mask & (2)) == (0))
			{
				mayBeFalseResult = 0;
			}
			else
			{
				mayBeFalseResult = 1;
			}
			return mayBeFalseResult != 0;
		}
		virtual public bool mayBeTrue()
		{
			int mayBeTrueResult;
			
			if ((mask & (1)) == (0))
			{
				mayBeTrueResult = 0;
			}
			else
			{
				mayBeTrueResult = 1;
			}
			return mayBeTrueResult != 0;
		}
		override public AptType frontEndType()
		{
			return AptTypeImpl.Boolean;
		}
		override public int getValueType()
		{
			return 13;
		}
		virtual public AptBooleanDomain doAND(AptBooleanDomain domain)
		{
			int mask2 = domain.getMask();
			int resultMask = 0;
			
			// If neither side may be false, the result gets the must-true bit 4 instead of the
			// may-false bit. Example: 3 AND 3 sets bit 2, then bit 1, giving mask 3.
			if (((mask | mask2) & (2)) != (0))
			{
				resultMask |= 2;
			}
			else
			{
				resultMask |= 4;
			}
			
			// The conjunction may be true only when both operands may be true.
			if ((mask & mask2 & (1)) != 0)
			{
				resultMask |= 1;
			}
			
			// A must-false bit on either side carries into the result.
			if (((mask | mask2) & (8)) != (0))
			{
				resultMask |= 8;
			}
			return build(resultMask);
		}
		virtual public AptBooleanDomain doEQ(AptBooleanDomain domain)
		{
			// Only a constant operand can narrow equality, so the call is handed to its doEQ with
			// this as the argument. Otherwise the answer is the full domain, mask 3.
			if (domain.isConstant())
			{
				return domain.doEQ(this);
			}
			
			return BooleanDomain.getDefault();
		}
		virtual public AptBooleanDomain doNE(AptBooleanDomain domain)
		{
			if (domain.isConstant())
			{
				return domain.doNE(this);
			}
			
			return BooleanDomain.getDefault();
		}
		virtual public AptBooleanDomain doNOT()
		{
			// Swaps every true bit with its false partner. Bits 2 and 8 shift down to 1 and 4, and
			// bits 1 and 4 shift up to 2 and 8. Example: mask 5 becomes 10, which build returns as
			// BooleanConstant(false) because bit 1 is clear.
			int resultMask = ((mask & (10)) >> 1) | ((mask & (5)) << 1);
			return build(resultMask);
		}
		virtual public AptBooleanDomain doXOR(AptBooleanDomain domain)
		{
			int mask2 = domain.getMask();
			int resultMask = 0;
			
			// Equal values XOR to false, so a may-bit shared by both operands makes the result
			// may-false. Plain assignment is enough here because resultMask is still 0.
			if ((mask & mask2 & (3)) != (0))
			{
				resultMask = 2;
			}
			
			// A must-bit shared by both sides means the result must be false.
			if ((mask & mask2 & (12)) != (0))
			{
				resultMask |= 8;
			}
			
			// Opposite may-bits (one side may be true, the other may be false) let the result be
			// true.
			if (((mask & (1)) != (0) && (mask2 & (2)) != (0)) || ((mask & (2)) != (0) && (mask2 & (1)) != (0)))
			{
				resultMask |= 1;
			}
			
			// Opposite must-bits make the result true for certain.
			if (((mask & (4)) != (0) && (mask2 & (8)) != (0)) || ((mask & (8)) != (0) && (mask2 & (4)) != (0)))
			{
				resultMask |= 4;
			}
			return build(resultMask);
		}
		virtual public AptBooleanDomain doOR(AptBooleanDomain domain)
		{
			int mask2 = domain.getMask();
			int resultMask = 0;
			
			// OR mirrors AND. The result may be true if either side may be. If neither may be
			// true, the must-false bit 8 is set in place of bit 1.
			if (((mask | mask2) & (1)) != (0))
			{
				resultMask |= 1;
			}
			else
			{
				resultMask |= 8;
			}
			
			// The disjunction may be false only if both operands may be false.
			if ((mask & mask2 & (2)) != (0))
			{
				resultMask |= 2;
			}
			
			if (((mask | mask2) & (4)) != (0))
			{
				resultMask |= 4;
			}
			return build(resultMask);
		}
		override public bool equalsValue(com.elrevia.velbero.dataflow.values.AptValueDomain domain)
		{
			int equalsValueResult;
			
			// Two domains are equal only when the argument is a BooleanDomain with the very same
			// mask.
			if (!(domain is BooleanDomain) || mask != ((BooleanDomain) domain).getMask())
			{
				equalsValueResult = 0;
			}
			else
			{
				equalsValueResult = 1;
			}
			return equalsValueResult != 0;
		}
		virtual public com.elrevia.velbero.dataflow.values.AptValueDomain intersect0(AptBooleanDomain domain)
		{
			// Intersection keeps the bits set in both operands. Example: 3 and 1 give 1, and build
			// turns that into BooleanConstant(true).
			return build((mask & domain.getMask()));
		}
		virtual public com.elrevia.velbero.dataflow.values.AptValueDomain join0(AptBooleanDomain domain)
		{
			// Join keeps every bit set in either operand.
			return build((mask | domain.getMask()));
		}
		override public System.String printBrief(int language)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.Append("Boolean domain ( true =");
			
			// The must test runs first, so a mask holding both bit 1 and bit 4 prints MUST.
			if (containsTrue())
			{
				result.Append(" MUST ");
			}
			else if (mayBeTrue())
			{
				result.Append(" MAY ");
			}
			else
			{
				result.Append(" NONE ");
			}
			
			result.Append(", false = ");
			
			if (containsFalse())
			{
				result.Append(" MUST ");
			}
			else if (mayBeFalse())
			{
				result.Append(" MAY ");
			}
			else
			{
				result.Append(" NONE ");
			}
			
			result.Append(")");
			return result.ToString();
		}
		override public bool isFullDomain()
		{
			// Full means both may-bits are set, whatever the must bits are.
			return ((mask & (3)) == (3)?1:0) != 0;
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public BooleanDomain(int mask)
		{
			this.mask = mask;
		}
		/// <summary>
		/// A mask without bit 1 becomes constant false, and this includes mask 0. A mask with bit 1
		/// but without bit 2 becomes constant true.
		/// </summary>
		public static AptBooleanDomain build(int mask)
		{
			if ((mask & 1) == (0))
			{
				return new BooleanConstant(false);
			}
			else if ((mask & 2) == (0))
			{
				return new BooleanConstant(true);
			}
			else
			{
				return new BooleanDomain(mask);
			}
		}
		public static BooleanDomain getDefault()
		{
			// Mask 3: both values may occur and neither must.
			return new BooleanDomain(3);
		}
		public static BooleanDomain getEmpty()
		{
			// Built directly rather than through build, so mask 0 stays a BooleanDomain and
			// isEmpty returns true.
			return new BooleanDomain(0);
		}
		private int mask;
	}
}
