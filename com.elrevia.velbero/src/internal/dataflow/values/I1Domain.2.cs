/*
 * Signed 8-bit range domain: an interval plus masks of bits known zero and bits known one, stored
 * as sbyte and widened to long by the getters. The constructor stores its arguments as given.
 * build first tightens the bounds and masks against each other and returns an I1Constant once a
 * single value remains, while getEmpty and getDefault give the inverted and full ranges.
 */
using System;
using java.io;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.util;
using com.ms.com;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.dataflow.values
{
    
    public class I1Domain : IntegralDomain
    {
        public override int bitSize()
        {
            return 8;
        }

        public override long getHighValue()
        {
            return (long)_high;
        }

        public override long getLowValue()
        {
            return (long)_low;
        }

        public override long getOnesBitMask()
        {
            return (long)_oneBits;
        }

        public override long getZeroBitMask()
        {
            return (long)_zeroBits;
        }

        public override long maxTypeValue()
        {
            return 127L;
        }

        public override long minTypeValue()
        {
            return -128L;
        }

        public override long typeValueMask()
        {
            return 255L;
        }

        public override AptType frontEndType()
        {
            return AptTypeImpl.Byte;
        }

        public override int getValueType()
        {
            return 1;
        }

        public static IntegralDomain build(sbyte l, sbyte h, sbyte c, sbyte s)
        {
            // With a non-negative low bound, every bit outside IntegralDomain.valueMask(h) joins
            // the known-zero mask c.
            if (l >= 0)
            {
                int mask = IntegralDomain.valueMask((int)h);
                c = (sbyte)((sbyte)c | mask ^ -1);
            }
            // A negative high bound makes every value negative, so the sign bit, 128 in an sbyte,
            // becomes known one.
            if (h < 0)
            {
                s = (sbyte)((sbyte)s | 128);
            }
            // Tightens the bounds with the known bits: high is held to the bits not known zero and
            // low to at least the known-one bits, where the bound and the mask share a sign.
            if (h > (c ^ -1) && (h ^ c) < 0)
            {
                // For example, h = 100 with c = -16 (the upper four bits known zero) gives ~c =
                // 15, and h drops to 15.
                h = (sbyte)(c ^ -1);
            }
            if (l < s && (l ^ s) >= 0)
            {
                // For example, l = 1 with known-one bits s = 4 raises l to 4.
                l = s;
            }
            // When every bit is known one way or the other, s is the value: c = -6 and s = 5 give
            // -1 here and an I1Constant(5).
            if ((sbyte)((sbyte)c | (sbyte)s) == -1)
            {
                return new I1Constant((sbyte)s);
            }
            else
            {
                if (l == h)
                {
                    return new I1Constant(l);
                }
                else
                {
                    return new I1Domain(l, h, c, s);
                }
            }
        }

        /// <summary>
        /// Low 127 above high -128 marks the range empty; no bits are known.
        /// </summary>
        public static I1Domain getEmpty()
        {
            return new I1Domain(127, -128, 0, 0);
        }

        public static I1Domain getDefault()
        {
            return new I1Domain(-128, 127, 0, 0);
        }

        private sbyte _low;
        private sbyte _high;
        private sbyte _zeroBits;
        private sbyte _oneBits;

        public I1Domain(sbyte l, sbyte h, sbyte c, sbyte s)
        {
            _low = l;
            _high = h;
            _zeroBits = c;
            _oneBits = s;
        }
    }
}
