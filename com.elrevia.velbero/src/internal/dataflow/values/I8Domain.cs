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

		private long l;
		private long h;
		private long c;
		private long s;

		public override int bitSize()
		{
			return 64;
		}

		public override long getHighValue()
		{
			return this.h;
		}

		public override long getLowValue()
		{
			return this.l;
		}

		public override long getOnesBitMask()
		{
			return this.s;
		}

		public override long getZeroBitMask()
		{
			return this.c;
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

		public static IntegralDomain build(long l, long h, long c, long s)
		{
			if (l >= 0)
			{
				// For a non-negative low bound, the complement of IntegralDomain.valueMask(h)
				// joins the known-zero bits.
				long mask = IntegralDomain.valueMask(h);
				c |= (mask ^ - 1);
			}
			if (h < 0)
			{
				// A negative high bound makes the sign bit, Int64.MinValue, a known one.
				s |= Int64.MinValue;
			}
			if (h > (c ^ - 1) && (h ^ c) < 0)
			{
				h = c ^ - 1;
			}
			if (l < s && (l ^ s) >= 0)
			{
				l = s;
			}
			// When every bit is known zero or one, s alone is the value, e.g. c = -6 and s = 5
			// give I8Constant(5).
			if ((c | s) == - 1)
			{
				return new I8Constant(s);
			}

			// handle constants
			else if (l == h)
			{
				return new I8Constant(l);
			}
			return new I8Domain(l,h,c,s);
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

		public I8Domain(long l, long h, long c, long s)
		{
			this.l = l;
			this.h = h;
			this.c = c;
			this.s = s;
		}
	}
}
