/*
 * Represents one signed 8-bit value as a single-point integral domain: both bounds return it, and
 * the two bit masks together mark every bit as known. IntegralConstant builds these through
 * makeConstant for value-type code 1.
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
    
    public class I1Constant : IntegralConstant
    {
        public override long getLowValue()
        {
            return (long)_value;
        }

        public override long getHighValue()
        {
            return (long)_value;
        }

        /// <summary>
        /// The complement over 64 bits marks each bit clear in the value as known zero: 5 gives -6.
        /// </summary>
        public override long getZeroBitMask()
        {
            return (long)_value ^ -1;
        }

        /// <summary>
        /// Keeps only the low eight bits, so -1 reports 255 as its ones mask while its zero mask is
        /// 0.
        /// </summary>
        public override long getOnesBitMask()
        {
            return (long)_value & 255;
        }

        public override long minTypeValue()
        {
            return -128L;
        }

        public override long maxTypeValue()
        {
            return 127L;
        }

        public override long typeValueMask()
        {
            return 255L;
        }

        public override int bitSize()
        {
            return 8;
        }

        public override AptType frontEndType()
        {
            return AptTypeImpl.Byte;
        }

        public override int getValueType()
        {
            return 1;
        }

        public I1Constant(sbyte value)
        {
            _value = value;
        }

        public virtual sbyte getValue()
        {
            return _value;
        }

        private sbyte _value;
    }
}
