/*
 * Holds an 8-bit signed range plus known-zero and known-one bit masks, and build normalises these
 * before choosing between a constant and a range. Normalisation holds the high bound to at most
 * the complement of the known-zero bits and the low bound to at least the known-one bits, where
 * the bound and the mask share a sign.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.apt;
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class I1Domain : IntegralDomain
	{
		private const sbyte valueMask = -1;

		private sbyte low;
		private sbyte high;
		private sbyte zeroBits;
		private sbyte oneBits;

		public override int bitSize()
		{
			return 8;
		}

		public override long getHighValue()
		{
			return this.high;
		}

		public override long getLowValue()
		{
			return this.low;
		}

		public override long getOnesBitMask()
		{
			return this.oneBits;
		}

		public override long getZeroBitMask()
		{
			return this.zeroBits;
		}

		public override long maxTypeValue()
		{
			return System.SByte.MaxValue;
		}

		public override long minTypeValue()
		{
			return System.SByte.MinValue;
		}

		public override long typeValueMask()
		{
			// -1 masked to eight bits gives 255.
			return (long) I1Domain.valueMask & 0xFF;
		}

		public override AptType frontEndType()
		{
			return AptTypeImpl.Byte;
		}

		public override int getValueType()
		{
			return (int) IntegralTypeConstants.INT8;
		}

		public static IntegralDomain build(sbyte low, sbyte high, sbyte zeroBits, sbyte oneBits)
		{
			// For a non-negative low bound, the complement of IntegralDomain.valueMask(high) is added
			// to the known-zero bits.
			if (low >= 0)
			{
				int mask = IntegralDomain.valueMask(high);
				zeroBits |= (sbyte)(mask ^ - 1);
			}
			// A negative high bound means every value is negative, so the sign bit 0x80 becomes a
			// known one.
			if (high < 0)
			{
				oneBits |= unchecked((sbyte)(1 << 7));
			}
			if (high > (zeroBits ^ - 1) && (high ^ zeroBits) < 0)
			{
				high = (sbyte)(zeroBits ^ - 1);
			}
			if (low < oneBits && (low ^ oneBits) >= 0)
			{
				low = oneBits;
			}
			// When every bit is known, oneBits alone is the value, e.g. zeroBits = -6 and oneBits = 5 give
			// I1Constant(5).
			if ((zeroBits | oneBits) == - 1)
			{
				return new I1Constant(oneBits);
			}

			// handle constants
			else if (low == high)
			{
				return new I1Constant(low);
			}
			return new I1Domain(low,high,zeroBits,oneBits);
		}

		public static I1Domain getEmpty()
		{
			// Reversed bounds mark the empty domain.
			return new I1Domain(System.SByte.MaxValue, System.SByte.MinValue, (sbyte) 0, (sbyte) 0);
		}

		public static I1Domain getDefault()
		{
			return new I1Domain(System.SByte.MinValue, System.SByte.MaxValue, (sbyte) 0, (sbyte) 0);
		}

		public I1Domain(sbyte low, sbyte high, sbyte zeroBits, sbyte oneBits)
		{
			this.low = low;
			this.high = high;
			this.zeroBits = zeroBits;
			this.oneBits = oneBits;
		}
	}
}
