/*
 * Holds an 8-bit signed range plus known-zero and known-one bit masks, and build normalises these
 * before choosing between a constant and a range. Normalisation holds the high bound to at most
 * the complement of the known-zero bits and the low bound to at least the known-one bits, where
 * the bound and the mask share a sign.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.apt;
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class I1Domain : IntegralDomain
	{
		private const sbyte valueMask = -1;

		private sbyte l;
		private sbyte h;
		private sbyte c;
		private sbyte s;

		public override int bitSize()
		{
			return 8;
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
			return System.SByte.MaxValue;
		}

		public override long minTypeValue()
		{
			return System.SByte.MinValue;
		}

		public override long typeValueMask()
		{
			// -1 masked to eight bits gives 255.
			return (long) I1Domain.valueMask & 0xFF;
		}

		public override AptType frontEndType()
		{
			return AptTypeImpl.Byte;
		}

		public override int getValueType()
		{
			return (int) IntegralTypeConstants.INT8;
		}

		public static IntegralDomain build(sbyte l, sbyte h, sbyte c, sbyte s)
		{
			// For a non-negative low bound, the complement of IntegralDomain.valueMask(h) is added
			// to the known-zero bits.
			if (l >= 0)
			{
				int mask = IntegralDomain.valueMask(h);
				c |= (sbyte)(mask ^ - 1);
			}
			// A negative high bound means every value is negative, so the sign bit 0x80 becomes a
			// known one.
			if (h < 0)
			{
				s |= unchecked((sbyte)(1 << 7));
			}
			if (h > (c ^ - 1) && (h ^ c) < 0)
			{
				h = (sbyte)(c ^ - 1);
			}
			if (l < s && (l ^ s) >= 0)
			{
				l = s;
			}
			// When every bit is known, s alone is the value, e.g. c = -6 and s = 5 give
			// I1Constant(5).
			if ((c | s) == - 1)
			{
				return new I1Constant(s);
			}

			// handle constants
			else if (l == h)
			{
				return new I1Constant(l);
			}
			return new I1Domain(l,h,c,s);
		}

		public static I1Domain getEmpty()
		{
			// Reversed bounds mark the empty domain.
			return new I1Domain(System.SByte.MaxValue, System.SByte.MinValue, (sbyte) 0, (sbyte) 0);
		}

		public static I1Domain getDefault()
		{
			return new I1Domain(System.SByte.MinValue, System.SByte.MaxValue, (sbyte) 0, (sbyte) 0);
		}

		public I1Domain(sbyte l, sbyte h, sbyte c, sbyte s)
		{
			this.l = l;
			this.h = h;
			this.c = c;
			this.s = s;
		}
	}
}
