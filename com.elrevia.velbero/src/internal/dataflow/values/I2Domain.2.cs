/*
 * Signed 16-bit range domain: an interval plus masks of bits known zero and bits known one, stored
 * as short and widened to long by the getters. The constructor stores its arguments as given.
 * build first tightens the bounds and masks against each other and returns an I2Constant once a
 * single value remains, while getEmpty and getDefault give the inverted and full ranges.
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
    
    public class I2Domain : IntegralDomain
    {
        public override int bitSize()
        {
            return 16;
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
            return 32767L;
        }

        public override long minTypeValue()
        {
            return -32768L;
        }

        public override long typeValueMask()
        {
            return 65535L;
        }

        public override AptType frontEndType()
        {
            return AptTypeImpl.Short;
        }

        public override int getValueType()
        {
            return 3;
        }

        public static IntegralDomain build(short l, short h, short c, short s)
        {
            // With a non-negative low bound, every bit outside IntegralDomain.valueMask(h) joins
            // the known-zero mask c.
            if (l >= 0)
            {
                int mask = IntegralDomain.valueMask((int)h);
                c = (short)((short)c | mask ^ -1);
            }
            // A negative high bound makes every value negative, so the sign bit, 32768 before the
            // cast to short, becomes known one.
            if (h < 0)
            {
                s = (short)((short)s | 32768);
            }
            // High is held to the bits not known zero and low to at least the known-one bits,
            // where the bound and the mask share a sign, narrowing the range to what the masks
            // allow.
            if (h > (c ^ -1) && (h ^ c) < 0)
            {
                // For example, h = 1000 with c = -256 (the upper byte known zero) gives ~c = 255,
                // and h drops to 255.
                h = (short)(c ^ -1);
            }
            if (l < s && (l ^ s) >= 0)
            {
                // For example, l = 1 with known-one bits s = 4 raises l to 4.
                l = s;
            }
            // When every bit is known one way or the other, s is the value: c = -6 and s = 5 give
            // -1 here and an I2Constant(5).
            if ((short)((short)c | (short)s) == -1)
            {
                return new I2Constant((short)s);
            }
            else
            {
                if (l == h)
                {
                    return new I2Constant(l);
                }
                else
                {
                    return new I2Domain(l, h, c, s);
                }
            }
        }

        /// <summary>
        /// Low 32767 above high -32768 marks the range empty; no bits are known.
        /// </summary>
        public static I2Domain getEmpty()
        {
            return new I2Domain(32767, -32768, 0, 0);
        }

        public static I2Domain getDefault()
        {
            return new I2Domain(-32768, 32767, 0, 0);
        }

        private short _low;
        private short _high;
        private short _zeroBits;
        private short _oneBits;

        public I2Domain(short l, short h, short c, short s)
        {
            _low = l;
            _high = h;
            _zeroBits = c;
            _oneBits = s;
        }
    }
}
