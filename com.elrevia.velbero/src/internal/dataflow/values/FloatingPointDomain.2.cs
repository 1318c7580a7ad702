/*
 * Shared base of the floating-point value domains. Subclasses supply the bounds, the type limits,
 * the front-end type, the value-type code and a full-range domain through selfDefault, and this
 * class builds the rest on those. Emptiness and equality are read from the bounds alone. As
 * written here, intersect, join and each arithmetic operation return selfDefault, each comparison
 * returns BooleanDomain.getDefault, and every infinity, NaN and zero query answers false. build
 * turns a type code and double bounds into a float or double domain.
 */
using java.io;
using java.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.dataflow.values;
using com.ms.com;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.dataflow.values
{

    [JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptFloatingPointDomain;")]
    public abstract class FloatingPointDomain : ValueDomain, AptFloatingPointDomain
    {
        /// <summary>
        /// Subclasses return their full-range domain. Each arithmetic, intersect and join default
        /// below is routed through it, so changing it changes all of those results.
        /// </summary>
        public abstract AptFloatingPointDomain selfDefault();
        public abstract override AptType frontEndType();
        public abstract double getHighValue();
        public abstract double getLowValue();
        public abstract override int getValueType();
        public abstract double maxTypeValue();
        public abstract double minTypeValue();
        public override bool isNumeric()
        {
            return true;
        }

        public override bool isFloatingPoint()
        {
            return true;
        }

        public override AptFloatingPointDomain asFloatingPoint()
        {
            return this;
        }

        public override bool isFullDomain()
        {
            return false;
        }

        /// <summary>
        /// Empty means low above high, as FloatDomain.getEmpty sets up. A NaN bound makes the
        /// comparison false, so such a domain never counts as empty.
        /// </summary>
        public override bool isEmpty()
        {
            {
                return (getLowValue() > ((AptFloatingPointDomain)this).getHighValue() ? 1 : 0) != 0;
            }
        }

        /// <summary>
        /// Only the type of domain matters. The cast needs a FloatingPointDomain, and the result is
        /// that type's full range whatever low and high are.
        /// </summary>
        public static AptValueDomain intersectRange(AptFloatingPointDomain domain, double low, double high)
        {
            return ((FloatingPointDomain)domain).selfDefault();
        }

        public virtual AptValueDomain intersect0(AptFloatingPointDomain domain)
        {
            return ((FloatingPointDomain)((AptFloatingPointDomain)this)).selfDefault();
        }

        public virtual AptValueDomain join0(AptFloatingPointDomain domain)
        {
            return ((FloatingPointDomain)((AptFloatingPointDomain)this)).selfDefault();
        }

        /// <summary>
        /// Arithmetic widens to the full range of this domain's type rather than computing bounds
        /// from the operands.
        /// </summary>
        public virtual AptFloatingPointDomain doADD(AptFloatingPointDomain domain)
        {
            return selfDefault();
        }

        public virtual AptFloatingPointDomain doDEC()
        {
            return selfDefault();
        }

        public virtual AptFloatingPointDomain doDIV(AptFloatingPointDomain domain)
        {
            return selfDefault();
        }

        /// <summary>
        /// Comparisons take no account of either operand's bounds and answer with
        /// BooleanDomain.getDefault.
        /// </summary>
        public virtual AptBooleanDomain doEQ(AptFloatingPointDomain domain)
        {
            return BooleanDomain.getDefault();
        }

        public virtual AptBooleanDomain doGE(AptFloatingPointDomain domain)
        {
            return BooleanDomain.getDefault();
        }

        public virtual AptBooleanDomain doGT(AptFloatingPointDomain domain)
        {
            return BooleanDomain.getDefault();
        }

        public virtual AptFloatingPointDomain doINC()
        {
            return selfDefault();
        }

        public virtual AptBooleanDomain doLE(AptFloatingPointDomain domain)
        {
            return BooleanDomain.getDefault();
        }

        public virtual AptBooleanDomain doLT(AptFloatingPointDomain domain)
        {
            return BooleanDomain.getDefault();
        }

        public virtual AptFloatingPointDomain doMOD(AptFloatingPointDomain domain)
        {
            return selfDefault();
        }

        public virtual AptFloatingPointDomain doMUL(AptFloatingPointDomain domain)
        {
            return selfDefault();
        }

        public virtual AptBooleanDomain doNE(AptFloatingPointDomain domain)
        {
            return BooleanDomain.getDefault();
        }

        public virtual AptFloatingPointDomain doNEG()
        {
            return selfDefault();
        }

        public virtual AptFloatingPointDomain doSUB(AptFloatingPointDomain domain)
        {
            return selfDefault();
        }

        /// <summary>
        /// These infinity, NaN and zero queries all answer false at this level; subclasses may
        /// override them.
        /// </summary>
        public virtual bool mayBePositiveInfinity()
        {
            return false;
        }

        public virtual bool mayBeNegativeInfinity()
        {
            return false;
        }

        public virtual bool mayBeNaN()
        {
            return false;
        }

        public virtual bool containsPositiveInfinity()
        {
            return false;
        }

        public virtual bool containsNegativeInfinity()
        {
            return false;
        }

        public virtual bool containsNaN()
        {
            return false;
        }

        public virtual bool containsZero()
        {
            return false;
        }

        /// <summary>
        /// Type code 11 goes to DoubleDomain. Any other code, including the 10 that FloatDomain
        /// reports, goes to FloatDomain with both bounds narrowed to float. Type 10 with bounds 1.5
        /// and 1.5 gives FloatConstant(1.5f), and double bounds beyond the float range become
        /// infinity on the cast.
        /// </summary>
        public static AptFloatingPointDomain build(int type, int mask, double lowValue, double highValue)
        {
            {
                if (type == 11)
                {
                    return DoubleDomain.build(mask, lowValue, highValue);
                }
                else
                {
                    return FloatDomain.build(mask, (float)lowValue, (float)highValue);
                }
            }
        }

        public virtual int getStateMask()
        {
            return 0;
        }

        /// <summary>
        /// Writes nothing to the stream.
        /// </summary>
        public override void printBrief(PrintStream stream)
        {
        }

        /// <summary>
        /// Two domains are equal when both bounds match. Because NaN != NaN is true, a domain with
        /// a NaN bound never equals any domain, itself included.
        /// </summary>
        [JavaFlags(0)]
        public virtual bool equals0(AptFloatingPointDomain domain)
        {
            {
                int result;
                if (((AptFloatingPointDomain)this).getHighValue() != domain.getHighValue() || ((AptFloatingPointDomain)this).getLowValue() != domain.getLowValue())
                {
                    result = 0;
                }
                else
                {
                    result = 1;
                }
                return result != 0;
            }
        }
    }
}
