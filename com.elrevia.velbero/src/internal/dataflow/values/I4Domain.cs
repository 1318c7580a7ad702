/*
 * Holds a 32-bit signed range plus known-zero and known-one bit masks, and build normalises them
 * before picking a constant or a range. The high bound is held to at most the complement of the
 * known-zero bits and the low bound to at least the known-one bits, where the bound and the mask
 * share a sign.
 */
using System;


using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.apt;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class I4Domain : IntegralDomain
	{
		private const int valueMask = -1;

		private int low;
		private int high;
		private int zeroBits;
		private int oneBits;

		public override int bitSize()
		{
			return 32;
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
			return System.Int32.MaxValue;
		}

		public override long minTypeValue()
		{
			return System.Int32.MinValue;
		}

		public override long typeValueMask()
		{
			// -1 masked to thirty-two bits gives 4294967295.
			return (long) I4Domain.valueMask & 0xFFFFFFFFL;
		}

		public override AptType frontEndType()
		{
			return AptTypeImpl.Int;
		}

		public override int getValueType()
		{
			return (int) IntegralTypeConstants.INT32;
		}

		public static IntegralDomain build(int low, int high, int zeroBits, int oneBits)
		{
			if (low >= 0)
			{
				// For a non-negative low bound, the complement of IntegralDomain.valueMask(high)
				// joins the known-zero bits.
				int mask = IntegralDomain.valueMask(high);
				zeroBits |= (mask ^ - 1);
			}
			if (high < 0)
			{
				// A negative high bound makes the sign bit a known one; 1 << 31 is formed as a
				// long, then narrowed to int.MinValue.
				oneBits |= unchecked((int) ((long) 1 << 31));
			}
			if (high > (zeroBits ^ - 1) && (high ^ zeroBits) < 0)
			{
				high = zeroBits ^ - 1;
			}
			if (low < oneBits && (low ^ oneBits) >= 0)
			{
				low = oneBits;
			}
			// When every bit is known zero or one, oneBits alone is the value, e.g. zeroBits = -6 and oneBits = 5
			// give I4Constant(5).
			if ((zeroBits | oneBits) == - 1)
			{
				return new I4Constant(oneBits);
			}
			else
			{
				// handle constants
				if (low == high)
				{
					return new I4Constant(low);
				}
			}
			return new I4Domain(low,high,zeroBits,oneBits);
		}

		public static I4Domain getEmpty()
		{
			// Reversed bounds mark the empty domain.
			return new I4Domain(System.Int32.MaxValue, System.Int32.MinValue, 0, 0);
		}

		public static I4Domain getDefault()
		{
			return new I4Domain(System.Int32.MinValue, System.Int32.MaxValue, 0, 0);
		}

		public I4Domain(int low, int high, int zeroBits, int oneBits)
		{
			this.low = low;
			this.high = high;
			this.zeroBits = zeroBits;
			this.oneBits = oneBits;
		}
	}
}
