/*
 * Describes a char range from low to high together with two bit masks, zeroBits and oneBits, which getZeroBitMask
 * and getOnesBitMask return. build tightens a candidate's fields against each other before storing
 * them. When a single value remains, it returns a CharConstant instead of a range.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using System;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptTypeImpl = com.elrevia.velbero.@internal.apt.AptTypeImpl;
	
	public class CharDomain : IntegralDomain
	{
		override public int bitSize()
		{
			return 16;
		}
		override public long getHighValue()
		{
			return (int) high;
		}
		override public long getLowValue()
		{
			return (int) low;
		}
		override public long getOnesBitMask()
		{
			return (int) oneBits;
		}
		override public long getZeroBitMask()
		{
			return (int) zeroBits;
		}
		override public long maxTypeValue()
		{
			return 65535L;
		}
		override public long minTypeValue()
		{
			return 0L;
		}
		override public long typeValueMask()
		{
			return 65535L;
		}
		override public AptType frontEndType()
		{
			return AptTypeImpl.Char;
		}
		override public int getValueType()
		{
			return 9;
		}
		private const char valueMask = '\uFFFF';
		private char low;
		private char high;
		private char zeroBits;
		private char oneBits;
		public static IntegralDomain build(char low, char high, char zeroBits, char oneBits)
		{
			// Adds to zeroBits every bit that IntegralDomain.valueMask(high) leaves clear, and keeps the
			// result in 16 bits through the char cast.
			zeroBits = (char) (zeroBits | IntegralDomain.valueMask((int) high) ^ - 1);
			// The high bound is held to the bits not recorded in zeroBits.
			if (high > (char) (zeroBits ^ - 1))
				high = (char) (zeroBits ^ - 1);
			// The low bound is raised to at least the bits recorded in oneBits.
			if (low < oneBits)
				low = oneBits;
			// Once each of the 16 bits lies in zeroBits or oneBits, oneBits is taken as the single value. Equal
			// bounds also give a constant.
			if ((zeroBits | oneBits) == valueMask)
				return new CharConstant(oneBits);
			else if (low == high)
				return new CharConstant(low);
			else
				return new CharDomain(low, high, zeroBits, oneBits);
		}
		public static CharDomain getEmpty()
		{
			// Low bound 1 above high bound 0 encodes a range with no values.
			return new CharDomain('\u0001', '\0', '\0', '\0');
		}
		public static CharDomain getDefault()
		{
			// The whole char range, with no bit recorded in either mask.
			return new CharDomain('\0', '\uFFFF', '\0', '\0');
		}
		public CharDomain(char low, char high, char zeroBits, char oneBits)
		{
			this.low = low;
			this.high = high;
			this.zeroBits = zeroBits;
			this.oneBits = oneBits;
		}
	}
}
