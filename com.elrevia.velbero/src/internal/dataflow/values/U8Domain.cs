/*
 * Holds the possible values of an unsigned 64-bit variable as four parts: a low bound, a high
 * bound, a mask of bits known to be zero and a mask of bits known to be one. build returns a
 * U8Constant when those parts fix one value and a U8Domain otherwise. getEmpty and getDefault give
 * the starting extremes.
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
	public class U8Domain : IntegralDomain
	{
		private const long valueMask = -1L;
		private long low, high, zeroBits, oneBits;
		
		public override int bitSize()
		{
			return 64;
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
			// -1 has all 64 bits set, which read as unsigned is the largest value of the type.
			return -1L;
		}
	
		public override long minTypeValue()
		{
			return 0L;
		}

		public override long typeValueMask()
		{
			return -1L;
		}

		public override AptType frontEndType()
		{
			return AptTypeImpl.ULong;
		}

		public override int getValueType()
		{
			return 8;
		}

		public static IntegralDomain build(long low, long high, long zeroBits, long oneBits)
		{
			// Uses the masks exactly as passed. If every bit is known to be zero or one, the value
			// is oneBits; if the bounds are equal, the low bound is the value; otherwise all four parts
			// are stored unchanged.
			if ((zeroBits | oneBits) == -1L)
			{
				return new U8Constant(oneBits);
			}
			else if (low == high)
			{
				return new U8Constant(low);
			}
			return new U8Domain(low, high, zeroBits, oneBits);
		}

		public static U8Domain getEmpty()
		{
			// The low bound is above the high bound, which marks the empty range.
			return new U8Domain(long.MaxValue, 0L,0L, 0L);
		}

		public static U8Domain getDefault()
		{
			// Both masks are zero, so no bit is known in the default domain.
			return new U8Domain(0L, long.MaxValue, 0L, 0L);
		}

		public U8Domain(long low, long high, long zeroBits, long oneBits)
		{
			this.low = low;
			this.high = high;
			this.zeroBits = zeroBits;
			this.oneBits = oneBits;
		}
	}
}
