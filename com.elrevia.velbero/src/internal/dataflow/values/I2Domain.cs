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

		private short l;
		private short h;
		private short c;
		private short s;

		public override int bitSize()
		{
			return 16;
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

		public static IntegralDomain build(short l, short h, short c, short s)
		{
			if (l >= 0)
			{
				// For a non-negative low bound, the complement of IntegralDomain.valueMask(h)
				// joins the known-zero bits.
				int mask = IntegralDomain.valueMask(h);
				c |= (short) (mask ^ - 1);
			}
			if (h < 0)
			{
				// A negative high bound makes the sign bit 1 << 15, which is -32768 as a short, a
				// known one.
				s |= unchecked((short) (1 << 15));
			}
			if (h > (c ^ - 1) && (h ^ c) < 0)
			{
				h = (short) (c ^ - 1);
			}
			if (l < s && (l ^ s) >= 0)
			{
				l = s;
			}
			// When every bit is known zero or one, s alone is the value, e.g. c = -6 and s = 5
			// give I2Constant(5).
			if ((c | s) == - 1)
			{
				return new I2Constant(s);
			}

			// handle constants
			else if (l == h)
			{
				return new I2Constant(l);
			}
			return new I2Domain(l,h,c,s);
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

		public I2Domain(short l, short h, short c, short s)
		{
			this.l = l;
			this.h = h;
			this.c = c;
			this.s = s;
		}
	}
}
