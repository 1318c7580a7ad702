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

		private int l;
		private int h;
		private int c;
		private int s;

		public override int bitSize()
		{
			return 32;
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

		public static IntegralDomain build(int l, int h, int c, int s)
		{
			if (l >= 0)
			{
				// For a non-negative low bound, the complement of IntegralDomain.valueMask(h)
				// joins the known-zero bits.
				int mask = IntegralDomain.valueMask(h);
				c |= (mask ^ - 1);
			}
			if (h < 0)
			{
				// A negative high bound makes the sign bit a known one; 1 << 31 is formed as a
				// long, then narrowed to int.MinValue.
				s |= unchecked((int) ((long) 1 << 31));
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
			// give I4Constant(5).
			if ((c | s) == - 1)
			{
				return new I4Constant(s);
			}
			else
			{
				// handle constants
				if (l == h)
				{
					return new I4Constant(l);
				}
			}
			return new I4Domain(l,h,c,s);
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

		public I4Domain(int l, int h, int c, int s)
		{
			this.l = l;
			this.h = h;
			this.c = c;
			this.s = s;
		}
	}
}
