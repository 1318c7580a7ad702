/*
 * Represents one signed 16-bit value as a single-point integral domain: both bounds return it, and
 * its masks mark every bit as known. IntegralConstant builds these through makeConstant for
 * value-type code 3.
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
    
    public class I2Constant : IntegralConstant
    {
        public override long getLowValue()
        {
            return (long)_value;
        }

        public override long getHighValue()
        {
            return (long)_value;
        }

        public override long getZeroBitMask()
        {
            // The zero mask is the 64-bit complement of the value: 5 gives -6.
            return (long)_value ^ -1;
        }

        public override long getOnesBitMask()
        {
            // The ones mask is the sign-extended value, so -1 reports all 64 bits set and 32767
            // reports 32767.
            return (long)_value;
        }

        public override long minTypeValue()
        {
            return -32768L;
        }

        public override long maxTypeValue()
        {
            return 32767L;
        }

        public override long typeValueMask()
        {
            return 65535L;
        }

        public override int bitSize()
        {
            return 16;
        }

        public override AptType frontEndType()
        {
            return AptTypeImpl.Short;
        }

        public override int getValueType()
        {
            return 3;
        }

        public I2Constant(short value)
        {
            _value = value;
        }

        public virtual short getValue()
        {
            return (short)_value;
        }

        private short _value;
    }
}
