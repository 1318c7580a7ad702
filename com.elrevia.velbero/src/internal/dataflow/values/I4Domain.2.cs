/*
 * Signed 32-bit range domain: an interval plus masks of bits known zero and bits known one, stored
 * as int and widened to long by the getters. The constructor stores its arguments as given. build
 * first tightens the bounds and masks against each other and returns an I4Constant once a single
 * value remains, while getEmpty and getDefault give the inverted and full ranges.
 */
using java.io;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.util;
using com.ms.com;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.dataflow.values
{
    
    public class I4Domain : IntegralDomain
    {
        public override int bitSize()
        {
            return 32;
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
            return 2147483647L;
        }

        public override long minTypeValue()
        {
            return -2147483648L;
        }

        public override long typeValueMask()
        {
            return 4294967295L;
        }

        public override AptType frontEndType()
        {
            return AptTypeImpl.Int;
        }

        public override int getValueType()
        {
            return 5;
        }

        public static IntegralDomain build(int l, int h, int c, int s)
        {
            // With a non-negative low bound, every bit outside IntegralDomain.valueMask(h) joins
            // the known-zero mask c.
            if (l >= 0)
            {
                int mask = IntegralDomain.valueMask(h);
                c = (int)(c | mask ^ -1);
            }
            // A negative high bound makes the sign bit known one; the long mask is narrowed back
            // to int by the cast.
            if (h < 0)
            {
                s = (int)(s | -2147483648L);
            }
            // Known bits clamp the bounds where the bound and the mask share a sign: high is held
            // to the bits not known zero and low to at least the known ones.
            if (h > (c ^ -1) && (h ^ c) < 0)
            {
                // For example, h = 70000 with c = -65536 (the upper half known zero) gives ~c =
                // 65535, and h drops to 65535.
                h = c ^ -1;
            }
            // For example, l = 1 with known-one bits s = 4 raises l to 4.
            if (l < s && (l ^ s) >= 0)
            {
                l = s;
            }
            // When every bit is known one way or the other, s is the value: c = -11 and s = 10
            // give -1 here and an I4Constant(10).
            if ((int)((int)c | (int)s) == -1)
            {
                return new I4Constant((int)s);
            }
            else
            {
                if (l == h)
                {
                    return new I4Constant(l);
                }
                else
                {
                    return new I4Domain(l, h, c, s);
                }
            }
        }

        /// <summary>
        /// Low int.MaxValue above high int.MinValue marks the range empty; no bits are known.
        /// </summary>
        public static I4Domain getEmpty()
        {
            return new I4Domain(int.MaxValue, int.MinValue, 0, 0);
        }

        public static I4Domain getDefault()
        {
            return new I4Domain(int.MinValue, int.MaxValue, 0, 0);
        }

        private int _low;
        private int _high;
        private int _zeroBits;
        private int _oneBits;

        public I4Domain(int l, int h, int c, int s)
        {
            _low = l;
            _high = h;
            _zeroBits = c;
            _oneBits = s;
        }
    }
}
