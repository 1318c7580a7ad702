/*
 * Represents one signed 32-bit value as a single-point integral domain: both bounds return it, and
 * its masks mark every bit as known. IntegralConstant builds these through makeConstant for
 * value-type code 5.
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
    
    public class I4Constant : IntegralConstant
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
            // The zero mask is the 64-bit complement of the value: -8 gives 7.
            return (long)_value ^ -1;
        }

        public override long getOnesBitMask()
        {
            return (long)_value;
        }

        public override long minTypeValue()
        {
            return -2147483648L;
        }

        public override long maxTypeValue()
        {
            return 2147483647L;
        }

        public override long typeValueMask()
        {
            return 4294967295L;
        }

        public override int bitSize()
        {
            return 32;
        }

        public override AptType frontEndType()
        {
            return AptTypeImpl.Int;
        }

        public override int getValueType()
        {
            // Code 5 also makes IntegralConstant.doUnsignedShiftRight shift through uint, so zeros
            // enter at bit 31.
            return 5;
        }

        public I4Constant(int value)
        {
            _value = value;
        }

        public virtual int getValue()
        {
            return _value;
        }

        private int _value;
    }
}
