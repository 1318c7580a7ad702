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
		private long l, h, c, s;
		
		public override int bitSize()
		{
			return 64;
		}

		public override long getHighValue()
		{
			return h;
		}
	
		public override long getLowValue()
		{
			return l;
		}

		public override long getOnesBitMask()
		{
			return s;
		}

		public override long getZeroBitMask()
		{
			return c;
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

		public static IntegralDomain build(long l, long h, long c, long s)
		{
			// Uses the masks exactly as passed. If every bit is known to be zero or one, the value
			// is s; if the bounds are equal, the low bound is the value; otherwise all four parts
			// are stored unchanged.
			if ((c | s) == -1L)
			{
				return new U8Constant(s);
			}
			else if (l == h)
			{
				return new U8Constant(l);
			}
			return new U8Domain(l, h, c, s);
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

		public U8Domain(long l, long h, long c, long s)
		{
			this.l = l;
			this.h = h;
			this.c = c;
			this.s = s;
		}
	}
}
