/*
 * Represents one signed 64-bit value as a single-point integral domain: both bounds return it, and
 * its masks mark every bit as known. IntegralConstant builds these through makeConstant for
 * value-type code 7.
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
    
    public class I8Constant : IntegralConstant
    {
        public override long getLowValue()
        {
            return _value;
        }

        public override long getHighValue()
        {
            return _value;
        }

        public override long getZeroBitMask()
        {
            // With all 64 bits stored, the complement is exact: 0 gives -1, every bit known zero.
            return _value ^ -1L;
        }

        public override long getOnesBitMask()
        {
            return (long)_value;
        }

        public override long minTypeValue()
        {
            return long.MinValue;
        }

        public override long maxTypeValue()
        {
            return 9223372036854775807L;
        }

        public override long typeValueMask()
        {
            // -1 selects all 64 bits as value bits.
            return -1L;
        }

        public override int bitSize()
        {
            return 64;
        }

        public override AptType frontEndType()
        {
            return AptTypeImpl.Long;
        }

        public override int getValueType()
        {
            return 7;
        }

        public I8Constant(long value)
        {
            _value = value;
        }

        public virtual long getValue()
        {
            return _value;
        }

        private long _value;
    }
}
