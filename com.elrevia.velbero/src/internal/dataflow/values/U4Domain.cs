/*
 * Holds the possible values of an unsigned 32-bit variable as four parts: the bounds low and high,
 * a mask zeroBits of bits known to be zero and a mask oneBits of bits known to be one. build tightens
 * these parts against each other and returns a U4Constant when they pin down one value. getEmpty
 * and getDefault give the two extreme starting domains.
 */
using java.io;
using java.lang;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class U4Domain : IntegralDomain
	{
		private const int valueMask = -1;
		private long low, high, zeroBits, oneBits;

		public override int bitSize()
		{
			return 32;
		}

		public override long getHighValue()
		{
			return high;
		}

		public override long getLowValue()
		{
			return low;
		}

		public override long getOnesBitMask()
		{
			return oneBits;
		}

		public override long getZeroBitMask()
		{
			return zeroBits;
		}

		public override long maxTypeValue()
		{
			return 4294967295L;
		}

		public override long minTypeValue()
		{
			return 0L;
		}

		public override long typeValueMask()
		{
			return 4294967295L;
		}

		public override AptType frontEndType()
		{
			return AptTypeImpl.UInt;
		}

		public override int getValueType()
		{
			return 6;
		}

		public static IntegralDomain build(long low, long high, long zeroBits, long oneBits)
		{
			zeroBits |= IntegralDomain.valueMask(high) ^ -1L;
			// Holds the high bound to the bits not known to be zero, and raises the low bound to the
			// bits known to be one: with oneBits = 4, a low bound of 0 becomes 4.
			if (high > (zeroBits ^ -1L))
			{
				high = zeroBits ^ -1L;
			}
			if (low < oneBits)
			{
				low = oneBits;
			}
			// When every bit is known to be either zero or one, oneBits alone is the value. For example,
			// oneBits = 5 with zeroBits = ~5 gives U4Constant(5).
			if ((zeroBits | oneBits) == -1L)
			{
				return new U4Constant(oneBits);
			}
			else if (low == high)
			{
				return new U4Constant(low);
			}
			return new U4Domain(low, high, zeroBits, oneBits);
		}

		public static U4Domain getEmpty()
		{
			// The low bound is above the high bound, which marks a range with no values.
			return new U4Domain(4294967295L, 0L, 0L, 0L);
		}

		public static U4Domain getDefault()
		{
			// Covers the full range 0..4294967295. zeroBits = -4294967296 marks the upper 32 bits of the
			// long as known to be zero.
			return new U4Domain(0L, 4294967295L, -4294967296L, 0L);
		}

		public U4Domain(long low, long high, long zeroBits, long oneBits)
		{
			this.low = low;
			this.high = high;
			this.zeroBits = zeroBits;
			this.oneBits = oneBits; 
		}
	}
}
