/*
 * Single-precision range domain: float bounds are stored and widened to double for the
 * FloatingPointDomain accessors. Its type limits are plus and minus Float.MAX_VALUE, and its
 * front-end type is AptTypeImpl.Float. build chooses between a FloatConstant and a FloatDomain,
 * and inherited arithmetic falls back to getDefault through selfDefault.
 */
using java.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.dataflow.values;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.dataflow.values
{
    
    public class FloatDomain : FloatingPointDomain
    {
        public override double minTypeValue()
        {
            return (double)(-java.lang.Float.MAX_VALUE);
        }

        public override double maxTypeValue()
        {
            return (double)java.lang.Float.MAX_VALUE;
        }

        public override double getLowValue()
        {
            return (double)_low;
        }

        public override double getHighValue()
        {
            return (double)_high;
        }

        public override AptType frontEndType()
        {
            return AptTypeImpl.Float;
        }

        public override int getValueType()
        {
            return 10;
        }

        public static FloatDomain getDefault()
        {
            return new FloatDomain(-java.lang.Float.MAX_VALUE, java.lang.Float.MAX_VALUE);
        }

        public static FloatDomain getEmpty()
        {
            // Low Float.MAX_VALUE sits above high Float.MIN_VALUE, the smallest positive float, so
            // the inherited isEmpty reports true.
            return new FloatDomain(java.lang.Float.MAX_VALUE, java.lang.Float.MIN_VALUE);
        }

        public static AptFloatingPointDomain build(float lowValue, float highValue)
        {
            return build(0, lowValue, highValue);
        }

        public static AptFloatingPointDomain build(int mask, float lowValue, float highValue)
        {
            // Equal bounds collapse to a constant: build(2f, 2f) gives FloatConstant(2f), while
            // build(1f, 2f) keeps a range. NaN bounds never compare equal, so they always yield a
            // FloatDomain.
            if (lowValue == highValue)
            {
                return new FloatConstant(lowValue);
            }
            else
            {
                return new FloatDomain(lowValue, highValue);
            }
        }

        public override AptFloatingPointDomain selfDefault()
        {
            return getDefault();
        }

        [JavaFlags(4)]
        public FloatDomain(float lowValue, float highValue)
        {
            _low = lowValue;
            _high = highValue;
        }

        private float _low;
        private float _high;
    }
}
