/*
 * Holds a 16-bit signed range plus known-zero and known-one bit masks, and build normalises them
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
	public class I2Domain : IntegralDomain
	{
		private const short valueMask = -1;

		private short low;
		private short high;
		private short zeroBits;
		private short oneBits;

		public override int bitSize()
		{
			return 16;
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
			return System.Int16.MaxValue;
		}

		public override long minTypeValue()
		{
			return System.Int16.MinValue;
		}

		public override long typeValueMask()
		{
			// -1 masked to sixteen bits gives 65535.
			return (long) I2Domain.valueMask & 0xFFFF;
		}

		public override AptType frontEndType()
		{
			return AptTypeImpl.Short;
		}

		public override int getValueType()
		{
			return (int) IntegralTypeConstants.INT16;
		}

		public static IntegralDomain build(short low, short high, short zeroBits, short oneBits)
		{
			if (low >= 0)
			{
				// For a non-negative low bound, the complement of IntegralDomain.valueMask(high)
				// joins the known-zero bits.
				int mask = IntegralDomain.valueMask(high);
				zeroBits |= (short) (mask ^ - 1);
			}
			if (high < 0)
			{
				// A negative high bound makes the sign bit 1 << 15, which is -32768 as a short, a
				// known one.
				oneBits |= unchecked((short) (1 << 15));
			}
			if (high > (zeroBits ^ - 1) && (high ^ zeroBits) < 0)
			{
				high = (short) (zeroBits ^ - 1);
			}
			if (low < oneBits && (low ^ oneBits) >= 0)
			{
				low = oneBits;
			}
			// When every bit is known zero or one, oneBits alone is the value, e.g. zeroBits = -6 and oneBits = 5
			// give I2Constant(5).
			if ((zeroBits | oneBits) == - 1)
			{
				return new I2Constant(oneBits);
			}

			// handle constants
			else if (low == high)
			{
				return new I2Constant(low);
			}
			return new I2Domain(low,high,zeroBits,oneBits);
		}

		public static I2Domain getEmpty()
		{
			// Reversed bounds mark the empty domain.
			return new I2Domain(System.Int16.MaxValue, System.Int16.MinValue, (short) 0, (short) 0);
		}

		public static I2Domain getDefault()
		{
			return new I2Domain(System.Int16.MinValue, System.Int16.MaxValue, (short) 0, (short) 0);
		}

		public I2Domain(short low, short high, short zeroBits, short oneBits)
		{
			this.low = low;
			this.high = high;
			this.zeroBits = zeroBits;
			this.oneBits = oneBits;
		}
	}
}
