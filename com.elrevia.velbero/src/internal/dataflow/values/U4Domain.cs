/*
 * Holds the possible values of an unsigned 32-bit variable as four parts: a low bound l, a high
 * bound h, a mask c of bits known to be zero and a mask s of bits known to be one. build tightens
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
		private long l, h, c, s;

		public override int bitSize()
		{
			return 32;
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

		public static IntegralDomain build(long l, long h, long c, long s)
		{
			c |= IntegralDomain.valueMask(h) ^ -1L;
			// Holds the high bound to the bits not known to be zero, and raises the low bound to the
			// bits known to be one: with s = 4, a low bound of 0 becomes 4.
			if (h > (c ^ -1L))
			{
				h = c ^ -1L;
			}
			if (l < s)
			{
				l = s;
			}
			// When every bit is known to be either zero or one, s alone is the value. For example,
			// s = 5 with c = ~5 gives U4Constant(5).
			if ((c | s) == -1L)
			{
				return new U4Constant(s);
			}
			else if (l == h)
			{
				return new U4Constant(l);
			}
			return new U4Domain(l, h, c, s);
		}

		public static U4Domain getEmpty()
		{
			// The low bound is above the high bound, which marks a range with no values.
			return new U4Domain(4294967295L, 0L, 0L, 0L);
		}

		public static U4Domain getDefault()
		{
			// Covers the full range 0..4294967295. c = -4294967296 marks the upper 32 bits of the
			// long as known to be zero.
			return new U4Domain(0L, 4294967295L, -4294967296L, 0L);
		}

		public U4Domain(long l, long h, long c, long s)
		{
			this.l = l;
			this.h = h;
			this.c = c;
			this.s = s; 
		}
	}
}
