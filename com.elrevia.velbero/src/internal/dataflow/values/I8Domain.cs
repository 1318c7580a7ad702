/*
 * Holds a 64-bit signed range plus known-zero and known-one bit masks, and build normalises them
 * before picking a constant or a range. The high bound is held to at most the complement of the
 * known-zero bits and the low bound to at least the known-one bits, where the bound and the mask
 * share a sign; no narrowing casts are needed at this width.
 */
using System;


using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.apt;
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class I8Domain : IntegralDomain
	{
		private const long valueMask = -1L;

		private long low;
		private long high;
		private long zeroBits;
		private long oneBits;

		public override int bitSize()
		{
			return 64;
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
			return System.Int64.MaxValue;
		}

		public override long minTypeValue()
		{
			return System.Int64.MinValue;
		}

		public override long typeValueMask()
		{
			// The constant -1 already covers all 64 bits.
			return (long) I8Domain.valueMask;
		}

		public override AptType frontEndType()
		{
			return AptTypeImpl.Long;
		}

		public override int getValueType()
		{
			return (int) IntegralTypeConstants.INT64;
		}

		public static IntegralDomain build(long low, long high, long zeroBits, long oneBits)
		{
			if (low >= 0)
			{
				// For a non-negative low bound, the complement of IntegralDomain.valueMask(high)
				// joins the known-zero bits.
				long mask = IntegralDomain.valueMask(high);
				zeroBits |= (mask ^ - 1);
			}
			if (high < 0)
			{
				// A negative high bound makes the sign bit, Int64.MinValue, a known one.
				oneBits |= Int64.MinValue;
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
			// give I8Constant(5).
			if ((zeroBits | oneBits) == - 1)
			{
				return new I8Constant(oneBits);
			}

			// handle constants
			else if (low == high)
			{
				return new I8Constant(low);
			}
			return new I8Domain(low,high,zeroBits,oneBits);
		}

		public static I8Domain getEmpty()
		{
			// Reversed bounds mark the empty domain.
			return new I8Domain(System.Int64.MaxValue, System.Int64.MinValue, 0, 0);
		}

		public static I8Domain getDefault()
		{
			return new I8Domain(System.Int64.MinValue, System.Int64.MaxValue, 0, 0);
		}

		public I8Domain(long low, long high, long zeroBits, long oneBits)
		{
			this.low = low;
			this.high = high;
			this.zeroBits = zeroBits;
			this.oneBits = oneBits;
		}
	}
}
