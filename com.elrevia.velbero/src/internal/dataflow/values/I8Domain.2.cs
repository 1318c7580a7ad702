/*
 * Signed 64-bit range domain: an interval plus masks of bits known zero and bits known one, all
 * held as long. The constructor stores its arguments as given. build first tightens the bounds and
 * masks against each other and returns an I8Constant once a single value remains, while getEmpty
 * and getDefault give the inverted and full ranges.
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
    
    public class I8Domain : IntegralDomain
    {
        public override int bitSize()
        {
            return 64;
        }

        public override long getHighValue()
        {
            return _high;
        }

        public override long getLowValue()
        {
            return _low;
        }

        public override long getOnesBitMask()
        {
            return _oneBits;
        }

        public override long getZeroBitMask()
        {
            return _zeroBits;
        }

        public override long maxTypeValue()
        {
            return 9223372036854775807L;
        }

        public override long minTypeValue()
        {
            return long.MinValue;
        }

        public override long typeValueMask()
        {
            return -1L;
        }

        public override AptType frontEndType()
        {
            return AptTypeImpl.Long;
        }

        public override int getValueType()
        {
            return 7;
        }

        public static IntegralDomain build(long l, long h, long c, long s)
        {
            // With a non-negative low bound, every bit outside IntegralDomain.valueMask(h) joins
            // the known-zero mask c.
            if (l >= 0L)
            {
                long mask = IntegralDomain.valueMask(h);
                c |= mask ^ -1L;
            }
            // A negative high bound makes every value negative, so long.MinValue, the sign bit
            // alone, joins the known-one mask.
            if (h < 0L)
            {
                s |= long.MinValue;
            }
            // Known bits clamp the bounds where the bound and the mask share a sign: high is held
            // to the bits not known zero and low to at least the known ones.
            if (h > (c ^ -1L) && (h ^ c) < 0L)
            {
                // For example, h = 1000000 with c = -4096 (every bit above the low twelve known
                // zero) gives ~c = 4095, and h drops to 4095.
                h = c ^ -1L;
            }
            // For example, l = 1 with known-one bits s = 4 raises l to 4.
            if (l < s && (l ^ s) >= 0L)
            {
                l = s;
            }
            // When every bit is known one way or the other, s is the value: c = -2 and s = 1 give
            // -1 here and an I8Constant(1).
            if ((c | s) == -1L)
            {
                return new I8Constant(s);
            }
            else
            {
                if (l == h)
                {
                    return new I8Constant(l);
                }
                else
                {
                    return new I8Domain(l, h, c, s);
                }
            }
        }

        /// <summary>
        /// Low long.MaxValue above high long.MinValue marks the range empty; no bits are known.
        /// </summary>
        public static I8Domain getEmpty()
        {
            return new I8Domain(long.MaxValue, long.MinValue, 0L, 0L);
        }

        public static I8Domain getDefault()
        {
            return new I8Domain(long.MinValue, long.MaxValue, 0L, 0L);
        }

        private long _low;
        private long _high;
        private long _zeroBits;
        private long _oneBits;

        public I8Domain(long l, long h, long c, long s)
        {
            _low = l;
            _high = h;
            _zeroBits = c;
            _oneBits = s;
        }
    }
}
