/*
 * Derives a new integer range from one or two operand ranges for each arithmetic, shift, bitwise,
 * comparison and unary operator. Each range carries a low and high bound, a mask of bits known to
 * be zero, a mask of bits known to be one, and an out-of-bounds code. Subclasses supply the stored
 * bounds and masks and the limits of their value type. Each operator reads these from this domain
 * and from the other operand, works out new bounds, masks and a code, and hands them to the static
 * build, which picks the concrete domain class by value type and then stamps the code on it. I8,
 * U4 and U8 are worked in 64-bit arithmetic; all other types are first cut to int.
 */
using System;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	
	/// <summary>Abstract class to provide the common methods for the integral domains. This implementes
	/// the common arithmetic and logical operators. </summary>
    [JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptIntegralDomain;")]
	public abstract partial class IntegralDomain : ValueDomain, AptIntegralDomain
	{
		/// <summary>This field is used to indicate if an out of bounds error may occur *
		/// </summary>
		private int outOfBounds;

		/// <summary>The printable names of the value types, by type.
		/// </summary>
		private static java.util.HashMap ourTypes = typeNames();
		
		/// <summary> Get the number of bits in this domain's type.
		/// 
		/// </summary>
		/// <returns> the number of bits in this domain's type.
		/// </returns>
		public abstract int bitSize();
		
		/// <summary> Get the highest possible value.
		/// 
		/// </summary>
		/// <returns> the highest possible value.
		/// </returns>
		public abstract long getHighValue();
		
		/// <summary> Get the lowest possible value.
		/// 
		/// </summary>
		/// <returns> the lowest possible value.
		/// </returns>
		public abstract long getLowValue();
		
		/// <summary> This function returns the long that has bits set to 1 for all
		/// of the bits in the domain that are definitely 1, i.e., the intersection
		/// of the set of bits that are always 1 for all the members of this
		/// integral domain.
		/// 
		/// <p> The bit set to 1 in position i of the result indicates that all legal
		/// members of this domain have a 1 in the i-th position.
		/// 
		/// </summary>
		/// <returns> The set of bits that are always 1
		/// </returns>
		public abstract long getOnesBitMask();
		
		/// <summary> This function returns the long that has bits set to 0 for all
		/// of the bits in the domain that have the property that all legal members
		/// of the set have 0 in that position, i.e., the intersection of the set
		/// of bits that are always 0 for all the members of this integral domain.
		/// 
		/// <p> NOTE: This is not the complement of getOnesBitMask()
		/// 
		/// <p> The bit set to 1 in position i of the result indicates that this
		/// legal member has a 0 in the i-th position
		/// 
		/// </summary>
		/// <returns> The set of bits that are always 0
		/// </returns>
		public abstract long getZeroBitMask();
		
		/// <summary> Get the max possible value.
		/// 
		/// </summary>
		/// <returns> the max possible value.
		/// </returns>
		public abstract long maxTypeValue();
		
		/// <summary> Get the minimum possible value.
		/// 
		/// </summary>
		/// <returns> the min possible value.
		/// </returns>
		public abstract long minTypeValue();
		
		/// <summary> Get the value mask for all values (eg, 0x0000ffff for short, 0xffffffff for
		/// int, etc). This is used in performing bitwise operations.
		/// 
		/// </summary>
		/// <returns> the value mask for all values.
		/// </returns>
		public abstract long typeValueMask();
        /// <summary> Find out if this domain contains a numeric range
        /// 
        /// </summary>
        /// <returns> true </returns>
        public override bool isNumeric()
        {
            // This is a fixed answer for every subclass, since any integral range is also a
            // numeric one.
            return true;
        }
		/// <summary> Find out if this domain contains a integral range
		/// 
		/// </summary>
		/// <returns> true 
		/// </returns>
        public override bool isIntegral()
        {
            // This is also fixed for every subclass, so callers can tell integral domains apart
            // from other value domains without testing the type.
            return true;
        }
        /// <summary> Compute a join of two integral domains
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain join0(AptIntegralDomain domain)
        {
            // Joins by taking the wider bounds and keeping a known bit only where both sides agree
            // (AND of each mask). Two like codes are kept, and unlike ones give 2 (may be). For
            // example, constant 5 (ones 101) joined with constant 7 (ones 111) gives [5,7] with
            // ones 101. The result always takes this domain's value type; the other operand's type
            // is not checked.
            return build(getValueType(), min(getLowValue(), domain.getLowValue()), max(getHighValue(), domain.getHighValue()), getZeroBitMask() & domain.getZeroBitMask(), getOnesBitMask() & domain.getOnesBitMask(), getOutOfBounds() == domain.getOutOfBounds() ? getOutOfBounds() : 2);
        }
        /// <summary> Compute a intersect of two integral domains
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain intersect0(AptIntegralDomain domain)
        {
            // Intersects by taking the narrower bounds and ORing the masks; a code of 2 (may be)
            // gives way to the other side's.
            // For example, [0,10] with [5,20] gives [5,10]. Ranges that do not overlap, such as
            // [0,3] with [5,9], give low 5 and high 3, which isEmpty reports as empty.
            return build(getValueType(), max(getLowValue(), domain.getLowValue()), min(getHighValue(), domain.getHighValue()), getZeroBitMask() | domain.getZeroBitMask(), getOnesBitMask() | domain.getOnesBitMask(), getOutOfBounds() == 2 ? domain.getOutOfBounds() : getOutOfBounds());
        }
        /// <summary> Grab the highest value less than the one given in a list of values
        /// 
        ///
        /// </summary>
        /// <param name="values">The array of values 
        /// </param> 
        private static long findLow(long[] values, long v)
        {
            // Scans from the end and returns the first element below v. That element is the
            // highest value below v only when the array is sorted in ascending order. For example,
            // {0,10,100} with v=50 gives 10.
            if (values != null)
            {
                for (int index = values.Length - 1; index >= 0; index--)
                {
                    if (values[index] < v)
                        return values[index];
                }
            }
            // A null array, or one with no element below v, falls through to this sentinel, which
            // joinValues then raises to minTypeValue.
            return System.Int64.MinValue;
        }
        /// <summary> Grab the lowest value greater than the one given in a list of values
        /// 
        ///
        /// </summary>
        /// <param name="values">The array of values 
        /// </param> 
        private static long findHigh(long[] values, long v)
        {
            // Mirrors findLow but scans from the front for the first element above v. For example,
            // {0,10,100} with v=50 gives 100.
            if (values != null)
            {
                for (int index = 0; index < values.Length; index++)
                {
                    if (values[index] > v)
                        return values[index];
                }
            }
            // When no element lies above v, this sentinel is returned and joinValues cuts it down
            // to maxTypeValue.
            return System.Int64.MaxValue;
        }

        /// <summary> Joins two values 
        ///
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain joinValues(AptIntegralDomain domain, long[] values)
        {
            // An empty domain is returned unchanged, and the other operand is ignored. Otherwise
            // each bound moves only when the other domain reaches past it, and then it jumps to
            // the next listed threshold rather than to the other domain's exact bound. For
            // example, this [0,10] and other [0,12] with values {0,10,100} gives high 100. With a
            // null list it gives maxTypeValue.
            if (isEmpty())
                return this;

            long newLow = getLowValue();
            long newHigh = getHighValue();

            // The masks are ANDed as in join0, so only bits that are known on both sides stay
            // known.
            long newZeros = getZeroBitMask() & domain.getZeroBitMask();
            long newOnes = getOnesBitMask() & domain.getOnesBitMask();

            // The low bound moves only when the other operand's low is below ours. It goes to the
            // largest listed value under that low, and never below minTypeValue.
            if (newLow > domain.getLowValue())
                newLow = System.Math.Max(this.minTypeValue(), findLow(values, domain.getLowValue()));

            // The high bound moves only when the other operand's high is above ours. It goes to
            // the smallest listed value over that high, and never above maxTypeValue.
            if (newHigh < domain.getHighValue())
                newHigh = System.Math.Min(this.maxTypeValue(), findHigh(values, domain.getHighValue()));

            // A bound that moved lies outside both domains: the bits known above their bounds' width,
            // which only the narrow range gave, do not hold for it, or build would cut the new high by
            // the old zero mask (10 & 7 = 2); the bits known below it (x & 0xF0 plus 16s) stay known.
            if (newLow != getLowValue() || newHigh != getHighValue())
            {
                long span = 0L, keep = 0L;
                foreach (long bound in new long[] { getLowValue(), getHighValue(), domain.getLowValue(), domain.getHighValue() })
                    span |= bound ^ (bound >> 63);
                while (keep < span)
                    keep = keep << 1 | 1;
                newZeros &= keep;
                newOnes &= keep;
            }

            // The result always gets code 0, whatever codes the two inputs carried.
            return build(getValueType(), newLow, newHigh, newZeros, newOnes, 0);
        }

        /// <summary> Check if this domain equals the one given element
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual bool equals0(AptIntegralDomain element)
        {
            // Compares type, bounds and both masks exactly, but compares only bit 0 of the codes
            // through XOR and mask 1. Codes 0 and 2 therefore count as equal (0^2=2, 2&1=0), while
            // code 1 differs from both.
            return
                !(getValueType() != element.getValueType() ||
                getLowValue() != element.getLowValue() ||
                getHighValue() != element.getHighValue() ||
                getOnesBitMask() != element.getOnesBitMask() ||
                getZeroBitMask() != element.getZeroBitMask() ||
                ((getOutOfBounds() ^ element.getOutOfBounds()) & 0x01) != 0);
        }

        /// <summary>Determine if the domain is empty.  We need to override empty methods.
        /// 	 </summary>
        public override bool isEmpty()
        {
            // Emptiness depends only on the bounds having crossed, as intersect0 produces for
            // ranges that do not overlap. The masks play no part.
            return getLowValue() > getHighValue();
        }


        /// <summary> Computes the domain after multiplication operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain doMUL(AptIntegralDomain domain)
        {
            // The code starts at 2. It drops to 1 when even the smallest magnitudes cannot be
            // multiplied, and the later test sets it to 0 when the largest magnitudes can. Because
            // the 0 test runs second, it wins over the 1 test.
            int bounds = 2;
            IntegralDomain currentDomain = this;

            // Multiplying by constant 0 returns that constant operand itself. Multiplying by
            // constant 1 returns this domain unchanged, code included.
            if (domain.isConstant())
            {
                long constantValue = domain.getLowValue();
                if (constantValue == 0)
                    return domain;
                else if (constantValue == 1)
                    return this;
            }

            // The ffc counts of both zero masks are added, and makeMask turns the sum into that
            // many low bits. A sum below zero gives 0, and a sum at or above bitSize gives the
            // whole typeValueMask.
            long newZeros = currentDomain.makeMask(ffc(getZeroBitMask()) + ffc(domain.getZeroBitMask()));
            // When every bit of the type is known zero, the product can only be 0, so a zero
            // constant of this type is returned at once.
            if (newZeros == typeValueMask()) // multiply by 0 edge case.
            {
                return currentDomain.buildZeroConstant();
            }

            long newLow, newHigh;

            // Both bounds start at the full type range. Each sign case below replaces them only
            // when its overflow checks pass. A failed check, or an empty operand (the cases with
            // empty bodies), leaves the full range.
            newLow = minTypeValue();
            newHigh = maxTypeValue();
            // I8, U4 and U8 take the 64-bit branch. Every other type falls to the default branch,
            // which cuts the bounds to int first.
            switch (getValueType())
            {
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I8:     // long
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U4:
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U8:
                    {
                        // do long
                        long genHighValue = getHighValue();
                        long genLowValue = getLowValue();
                        long domainHighValue = domain.getHighValue();
                        long domainLowValue = domain.getLowValue();

                        // compute the "shortest" product
                        if ((genHighValue ^ genLowValue) >= 0 &&
                            (domainHighValue ^ domainLowValue) >= 0)
                        {
                            // This runs only when neither range crosses zero: a non-negative XOR
                            // of a range's two bounds means they share a sign bit. The smallest
                            // possible magnitude is then the product of each range's smallest
                            // absolute bound. If canMultiply rejects even that pair, every product
                            // overflows and the code becomes 1. For example, [3,5] times [-4,-2]
                            // tests 3×2.
                            long low = min(abs(genLowValue), abs(genHighValue));
                            long high = min(abs(domainLowValue), abs(domainHighValue));
                            if (!canMultiply(low, high))
                                bounds = 1;
                        }
                        // compute the "longest" product
                        long longestLow = max(abs(genLowValue), abs(genHighValue));
                        // Multiplies the largest absolute bounds of both ranges. When canMultiply
                        // accepts that pair, the code is set to 0. For example, [-3,5] times [2,4]
                        // tests 5×4=20, which passes.
                        long longestHigh = max(abs(domainLowValue), abs(domainHighValue));
                        if (canMultiply(longestLow, longestHigh))
                            bounds = 0;


                        // compute the new values
                        if (genHighValue < genLowValue)
                        {
                            // empty domain
                        }
                        else if (domainHighValue < domainLowValue)
                        {
                            // empty domain
                        }
                        else if (genHighValue < 0L && domainHighValue < 0L)
                        {
                            // Both ranges are negative, so every product is positive. The smallest
                            // is high×high and the largest is low×low. Note that newHighValue
                            // holds the result's low bound and newLowValue its high bound, as the
                            // assignments below show. For example, [-5,-2] times [-3,-1] gives
                            // [2,15].
                            long newHighValue = (genHighValue * domainHighValue); // this might gain a potential overflow!!!
                            long newLowValue = (genLowValue * domainLowValue);    // this might gain a potential overflow!!!
                            // Only the larger product is checked: it must be positive, and
                            // dividing it by genLowValue must give back domainLowValue. The other
                            // product is never larger in true magnitude.
                            if (newLowValue > 0 && (newLowValue / genLowValue) == domainLowValue)
                            {
                                // no overflow error
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }
                        else if (genHighValue < 0L && domainLowValue < 0L && domainHighValue >= 0L)
                        {
                            // This range is negative and the other crosses zero. genLowValue has
                            // the largest magnitude, so its products with the two ends of the
                            // other range are the extremes. For example, [-4,-1] times [-2,3]
                            // gives [-12,8].
                            long newHighValue = (genLowValue * domainHighValue); // this might gain a potential overflow!!!
                            long newLowValue = (genLowValue * domainLowValue);    // this might gain a potential overflow!!!
                            // Both products are divided back by genLowValue. Here it is negative
                            // and never zero, so the division is always defined.
                            if (newLowValue > 0 &&
                                ((newHighValue / genLowValue) == domainHighValue) &&
                                (newLowValue / genLowValue) == domainLowValue)
                            {
                                // no overflow error
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }
                        else if (genHighValue < 0L && domainLowValue >= 0L)
                        {
                            // This range is negative and the other is non-negative. The lowest
                            // product is genLow×domainHigh and the highest is genHigh×domainLow.
                            // For example, [-4,-1] times [2,3] gives [-12,-2].
                            long newHighValue = (genLowValue * domainHighValue); // this might gain a potential overflow!!!
                            long newLowValue = (genHighValue * domainLowValue);    // this might gain a potential overflow!!!
                            // Both divisors are bounds of a wholly negative range, so neither can
                            // be zero.
                            if ((newHighValue / genLowValue) == domainHighValue &&
                                (newLowValue / genHighValue) == domainLowValue)
                            {
                                // no overflow error
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }
                        else if (genLowValue < 0L && genHighValue >= 0L && domainHighValue < 0L)
                        {
                            // This range crosses zero and the other is negative. The extremes come
                            // from domainLowValue, the end with the largest magnitude. For
                            // example, [-2,5] times [-3,-1] gives [-15,6].
                            long newHighValue = (genHighValue * domainLowValue); // this might gain a potential overflow!!!
                            long newLowValue = (genLowValue * domainLowValue);    // this might gain a potential overflow!!!
                            // domainLowValue is negative here, so dividing both products by it is
                            // defined. The positive test applies to the product of two negative
                            // values.
                            if (newLowValue > 0 &&
                                ((newHighValue / domainLowValue) == genHighValue) &&
                                (newLowValue / domainLowValue) == genLowValue)
                            {
                                // no overflow error
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }
                        else if (genLowValue < 0L && genHighValue >= 0L && domainLowValue < 0L && domainHighValue >= 0L)
                        {
                            // Both ranges cross zero. The low bound is the smaller of the two
                            // mixed-sign products, and the high bound is the larger of the two
                            // same-sign products. For example, [-2,5] times [-3,4] gives lows -8
                            // and -15 and highs 20 and 6, so [-15,20].
                            long newHighValue = (genLowValue * domainHighValue); // this might gain a potential overflow!!!
                            long newLowValue = (genHighValue * domainLowValue);    // this might gain a potential overflow!!!
                            // The mixed-sign pair must pass its divide-back test before the
                            // same-sign pair is tried. A failure at either stage leaves the full
                            // type range.
                            if ((newHighValue / genLowValue) == domainHighValue &&
                                (newLowValue / domainLowValue) == genHighValue)
                            {
                                // no overflow error
                                long lowest = Math.Min(newHighValue, newLowValue);
                                long newLow1 = (genHighValue * domainHighValue); // this might gain a potential overflow!!!
                                long newHigh1 = (genLowValue * domainLowValue);    // this might gain a potential overflow!!!
                                // When genHighValue is 0, newLow1 is 0, and it cannot be divided
                                // back by genHighValue. So that case is accepted directly.
                                if (newHigh1 > 0 &&
                                    (genHighValue == 0L || newLow1 / genHighValue == domainHighValue) &&
                                    newHigh1 / domainLowValue == genLowValue)
                                {
                                    // no overflow error
                                    newLow = lowest;
                                    newHigh = Math.Max(newLow1, newHigh1);
                                }
                            }
                        }
                        else if (genLowValue < 0L && genHighValue >= 0L && domainLowValue >= 0L)
                        {
                            // This range crosses zero and the other is non-negative. The extremes
                            // both use domainHighValue. For example, [-2,5] times [1,3] gives
                            // [-6,15].
                            long newHighValue = (genLowValue * domainHighValue); // this might gain a potential overflow!!!
                            long newLowValue = (genHighValue * domainHighValue);    // this might gain a potential overflow!!!
                            // The first product is divided back by genLowValue. The second test is
                            // skipped when genHighValue is 0, which avoids dividing by zero.
                            if ((newHighValue / genLowValue) == domainHighValue &&
                                (genHighValue == 0L || newLowValue / genHighValue == domainHighValue))
                            {
                                // no overflow error
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }
                        else if (genLowValue >= 0L && domainHighValue < 0L)
                        {
                            // This range is non-negative and the other is negative. The low bound
                            // is genHigh×domainLow and the high bound is genLow×domainHigh. For
                            // example, [1,4] times [-3,-2] gives [-12,-2].
                            long newHighValue = (genHighValue * domainLowValue); // this might gain a potential overflow!!!
                            long newLowValue = (genLowValue * domainHighValue);    // this might gain a potential overflow!!!
                            // Both divisors come from a wholly negative range, so neither is zero.
                            if ((newHighValue / domainLowValue) == genHighValue &&
                                (newLowValue / domainHighValue) == genLowValue)
                            {
                                // no overflow error
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }
                        else if (genLowValue >= 0L && domainLowValue < 0L && domainHighValue >= 0L)
                        {
                            // This range is non-negative and the other crosses zero. Both extremes
                            // use genHighValue. For example, [1,4] times [-3,2] gives [-12,8].
                            long newHighValue = (genHighValue * domainLowValue); // this might gain a potential overflow!!!
                            long newLowValue = (genHighValue * domainHighValue);    // this might gain a potential overflow!!!
                            // genHighValue can be 0 when this range is [0,0], hence the guard
                            // before dividing by it.
                            if ((newHighValue / domainLowValue) == genHighValue &&
                                (genHighValue == 0L || newLowValue / genHighValue == domainHighValue))
                            {
                                // no overflow error
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }
                        else
                        {
                            // Both ranges are non-negative. The low bound is low×low and the high
                            // bound is high×high. For example, [2,3] times [4,5] gives [8,15].
                            // Only the high product gets a divide-back test, skipped when
                            // genHighValue is 0.
                            long newHighValue = (genLowValue * domainLowValue); // this might gain a potential overflow!!!
                            long newLowValue = (genHighValue * domainHighValue);    // this might gain a potential overflow!!!
                            if (genHighValue == 0 ||
                                newLowValue / genHighValue == domainHighValue)
                            {
                                // no overflow error
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }

                        // A product can fit in 64 bits yet fall outside this type's own limits. In
                        // that case the bounds fall back to the full type range.
                        if (newLow < minTypeValue() || newHigh > maxTypeValue())
                        {
                            // overflow error any way - go with the whole thing type
                            newLow = minTypeValue();
                            newHigh = maxTypeValue();
                        }

                        break;
                    }
                // This branch serves I1, I2, I4, U1, U2, CHAR and any other type. It repeats the
                // 64-bit case analysis on int copies of the bounds.
                default:
                    {
                        // The unchecked casts keep the low 32 bits without throwing.
                        int genHighValue = unchecked((int)getHighValue());
                        int genLowValue = unchecked((int)getLowValue());
                        int domainHighValue = unchecked((int)domain.getHighValue());
                        int domainLowValue = unchecked((int)domain.getLowValue());
                        long newHighValue;
                        long newLowValue;

                        // compute the "shortest" product
                        if ((genHighValue ^ genLowValue) >= 0 &&
                            (domainHighValue ^ domainLowValue) >= 0)
                        {
                            int low = min(abs(genLowValue), abs(genHighValue));
                            int high = min(abs(domainLowValue), abs(domainHighValue));

                            // low*high is computed in 32-bit int arithmetic and only then widened.
                            // A wrapped product therefore shows up when dividing it by high does
                            // not give back low. A zero product skips the division.
                            long val = low * high;
                            if (val != 0 && (val / high != low))
                                bounds = 1;
                        }
                        // compute the "longest" product
                        int longestLow = max(abs(genLowValue), abs(genHighValue));
                        int longestHigh = max(abs(domainLowValue), abs(domainHighValue));

                        // A zero product counts as a pass, which also avoids dividing by a
                        // longestHigh of 0. For example, 70000×70000 wraps in 32 bits, fails the
                        // test, and leaves the code as it was.
                        long longestVal = longestLow * longestHigh;
                        if (longestVal == 0 || longestVal / longestHigh == longestLow)
                            bounds = 0;


                        // compute the new values
                        if (genHighValue < genLowValue)
                        {
                            // empty domain
                        }
                        else if (domainHighValue < domainLowValue)
                        {
                            // empty domain
                        }
                        else if (genHighValue < 0 && domainHighValue < 0)
                        {
                            // As in the 64-bit branch, but each product is formed in int and wraps
                            // there before it is widened into the long variable. The divide-back
                            // tests then work on the widened, possibly wrapped, values.
                            newHighValue = genHighValue * domainHighValue;
                            newLowValue = genLowValue * domainLowValue;
                            if (newLowValue > 0 && (newLowValue / genLowValue) == domainLowValue)
                            {
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }
                        else if (genHighValue < 0 && domainLowValue < 0 && domainHighValue >= 0)
                        {
                            // Same extremes as the 64-bit case: genLowValue times each end of the
                            // other range. For example, [-6,-2] times [-1,4] gives [-24,6].
                            newHighValue = genLowValue * domainHighValue;
                            newLowValue = genLowValue * domainLowValue;
                            if (newLowValue > 0 &&
                                ((newHighValue / genLowValue) == domainHighValue) &&
                                (newLowValue / genLowValue) == domainLowValue)
                            {
                                // no overflow error
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }
                        else if (genHighValue < 0 && domainLowValue >= 0)
                        {
                            // For example, [-6,-2] times [3,4] gives low -6×4=-24 and high
                            // -2×3=-6.
                            newHighValue = genLowValue * domainHighValue;
                            newLowValue = genHighValue * domainLowValue;
                            if ((newHighValue / genLowValue) == domainHighValue &&
                                (newLowValue / genHighValue) == domainLowValue)
                            {
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }
                        else if (genLowValue < 0 && genHighValue >= 0 && domainHighValue < 0)
                        {
                            // For example, [-3,4] times [-5,-2] gives low 4×-5=-20 and high
                            // -3×-5=15.
                            newHighValue = genHighValue * domainLowValue;
                            newLowValue = genLowValue * domainLowValue;
                            if (newLowValue > 0 &&
                                ((newHighValue / domainLowValue) == genHighValue) &&
                                (newLowValue / domainLowValue) == genLowValue)
                            {
                                // no overflow error
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }
                        else if (genLowValue < 0 && genHighValue >= 0 && domainLowValue < 0 && domainHighValue >= 0)
                        {
                            // For example, [-3,4] times [-5,6] gives low min(-18,-20)=-20 and high
                            // max(24,15)=24.
                            newHighValue = genLowValue * domainHighValue;
                            newLowValue = genHighValue * domainLowValue;
                            if ((newHighValue / genLowValue) == domainHighValue &&
                                (newLowValue / domainLowValue) == genHighValue)
                            {
                                // no overflow error
                                long lowest = Math.Min(newHighValue, newLowValue);
                                long newLow1 = genHighValue * domainHighValue;
                                long newHigh1 = genLowValue * domainLowValue;
                                if (newHigh1 > 0 &&
                                    (genHighValue == 0 || newLow1 / genHighValue == domainHighValue) &&
                                    newHigh1 / domainLowValue == genLowValue)
                                {
                                    newLow = lowest;
                                    newHigh = Math.Max(newLow1, newHigh1);
                                }
                            }
                        }
                        else if (genLowValue < 0 && genHighValue >= 0 && domainLowValue >= 0)
                        {
                            // For example, [-3,4] times [2,5] gives low -3×5=-15 and high 4×5=20.
                            newHighValue = genLowValue * domainHighValue;
                            newLowValue = genHighValue * domainHighValue;
                            if ((newHighValue / genLowValue) == domainHighValue &&
                                (genHighValue == 0 || newLowValue / genHighValue == domainHighValue))
                            {
                                // no overflow error
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }
                        else if (genLowValue >= 0 && domainHighValue < 0)
                        {
                            // For example, [2,4] times [-5,-1] gives low 4×-5=-20 and high
                            // 2×-1=-2.
                            newHighValue = genHighValue * domainLowValue;
                            newLowValue = genLowValue * domainHighValue;
                            if ((newHighValue / domainLowValue) == genHighValue &&
                                (newLowValue / domainHighValue) == genLowValue)
                            {
                                // no overflow error
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }
                        else if (genLowValue >= 0 && domainLowValue < 0 && domainHighValue >= 0)
                        {
                            // For example, [2,4] times [-5,3] gives low 4×-5=-20 and high 4×3=12.
                            newHighValue = genHighValue * domainLowValue;
                            newLowValue = genHighValue * domainHighValue;
                            if ((newHighValue / domainLowValue) == genHighValue &&
                                (genHighValue == 0 || newLowValue / genHighValue == domainHighValue))
                            {
                                // no overflow error
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }
                        else
                        {
                            // For example, [2,4] times [3,5] gives [6,20]. As in the 64-bit
                            // branch, only the high product is checked.
                            newHighValue = genLowValue * domainLowValue;
                            newLowValue = genHighValue * domainHighValue;
                            if (genHighValue == 0 ||
                                newLowValue / genHighValue == domainHighValue)
                            {
                                // no overflow error
                                newLow = newHighValue;
                                newHigh = newLowValue;
                            }
                        }

                        if (newLow < minTypeValue() || newHigh > maxTypeValue())
                        {
                            newLow = minTypeValue();
                            newHigh = maxTypeValue();
                        }

                        break;
                    }
            }


            // The ones mask is always 0 for a product, so no bit is claimed to be known one. The
            // zero mask and code come from the steps above.
            return build(getValueType(), newLow, newHigh, newZeros, 0, bounds);
        }

        /// <summary> Computes the domain after division operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain doDIV(AptIntegralDomain domain)
        {
            IntegralDomain currentDomain = this;
            // Dividing by constant 1 returns this unchanged. There is no shortcut for a constant 0
            // divisor.
            if (domain.isConstant())
            {
                long constantValue = domain.getLowValue();
                if (constantValue == 1)
                    return this;
            }

            // An empty dividend or an empty divisor is returned as it is, so emptiness carries
            // through.
            if (getHighValue() < getLowValue())
                return this;

            if (domain.getHighValue() < domain.getLowValue())
                return domain;

            // bot is the largest dividend magnitude and top the smallest divisor magnitude. When
            // every dividend is smaller in magnitude than every divisor, truncating division gives
            // 0. For example, [-3,5] divided by [7,9] has bot 5 and top 7, so the zero constant is
            // returned.
            long bot = max(abs(getLowValue()), abs(getHighValue()));
            long top = min(abs(domain.getLowValue()), abs(domain.getHighValue()));
            // If the divisor range holds 0, top is forced to 0, so the zero shortcut can never
            // fire.
            if (domain.getLowValue() <= 0L && domain.getHighValue() >= 0L)
            {
                // Div by zero!
                top = 0L;
            }

            if (bot < top && bot != Int64.MinValue)
                return currentDomain.buildZeroConstant();

            // The bit count is ffc of this zero mask minus lfc of the divisor's. makeMask turns
            // any negative count into an empty mask.
            long newZeros = currentDomain.makeMask(ffc(getZeroBitMask()) - lfc(domain.getZeroBitMask()));
            // The result stays the full type range unless the divisor is wholly positive. Negative
            // divisors, and divisors whose range holds zero, are not refined.
            long newLow = minTypeValue();
            long newHigh = maxTypeValue();

            long newDomainLow = domain.getLowValue();
            if (newDomainLow > 0L)
            {
                long genLowValue = getLowValue();
                long genHighValue = getHighValue();
                long domainHighValue = domain.getHighValue();

                // All dividends are negative. The most negative quotient divides by the smallest
                // divisor and the least negative divides by the largest. For example, [-20,-6]
                // divided by [2,3] gives [-10,-2].
                if (genHighValue < 0L)
                {
                    // both low and high are negative
                    newLow = genLowValue / newDomainLow;
                    newHigh = genHighValue / domainHighValue;
                }
                else
                {
                    // not negative values for high range
                    newHigh = genHighValue / newDomainLow;
                    if (genLowValue < 0L)
                    {
                        newLow = genLowValue / newDomainLow;
                    }
                    else
                    {
                        // not negative values for low range
                        newLow = genLowValue / domainHighValue;
                    }
                }
            }
            // The ones mask is 0, and the code is always 2 for division.
            return build(getValueType(), newLow, newHigh, newZeros, 0L, 2);
        }

        /// <summary> Computes the domain after mod operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain doMOD(AptIntegralDomain domain)
        {
            // The result stays the full type range unless the divisor is wholly positive. In that
            // case the remainder is smaller in magnitude than the largest divisor and takes the
            // dividend's sign. So non-negative dividends give [0, d-1] and others give [1-d, d-1].
            // For example, [-7,7] % [1,5] gives [-4,4].
            long newLow = minTypeValue();
            long newHigh = maxTypeValue();

            long newDomainLow = domain.getLowValue();
            if (newDomainLow > 0L)
            {
                newLow =
                (getLowValue() >= 0L) ? 0L : 1L - domain.getHighValue();
                newHigh =
                domain.getHighValue() - 1L;
            }

            // Both masks are 0 and the code is 2 in every case.
            return build(getValueType(), newLow, newHigh, 0L, 0L, 2);
        }

        /// <summary> Computes the domain after addition operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain doADD(AptIntegralDomain domain)
        {
            // The code starts at 2. It is lowered to 1 or set to 0 by the checks below, and the 0
            // check runs last.
            int bounds = 2;

            IntegralDomain currentDomain = this;

            // Adding constant 0 returns this unchanged, code included.
            if (domain.isConstant())
            {
                long constantValue = domain.getLowValue();
                if (constantValue == 0)
                    return this;
            }
            long newLow, newHigh;
            switch (getValueType())
            {
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I8:     // long
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U4:
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U8:
                    {
                        // do long
                        long genHighValue = getHighValue();
                        long genLowValue = getLowValue();
                        long domainHighValue = domain.getHighValue();
                        long domainLowValue = domain.getLowValue();

                        // detect any straddles
                        if ((genHighValue ^ domainHighValue) >= 0 &&
                            (genLowValue ^ domainLowValue) >= 0 &&
                            (genHighValue ^ genLowValue) >= 0)
                        {
                            // otherwise it's a straddle
                            long low = min(abs(genLowValue), abs(genHighValue));
                            // This runs only when all four bounds share a sign. The smallest
                            // possible magnitude of the sum is then the sum of each range's
                            // smallest magnitude. If that addition wraps (the sum ends up below an
                            // operand), every sum overflows and the code is 1.
                            long high = min(abs(domainLowValue), abs(domainHighValue));
                            if ((low + high) < low || (low + high) < high)
                                bounds = 1;
                        }

                        // The code becomes 0 when the two positive highs add without wrapping, and
                        // when the magnitudes of the two negative lows do too. For example, I8
                        // [-5,10] + [-3,7] passes canAdd(10,7) and canAdd(5,3).
                        bool isOkay = true;
                        if (genHighValue > 0 && domainHighValue > 0)
                            isOkay = canAdd(genHighValue, domainHighValue);
                        if (genLowValue < 0 && domainLowValue < 0)
                            isOkay = isOkay && canAdd(abs(genLowValue), abs(domainLowValue));
                        if (isOkay)
                            bounds = 0;

                        // The high sum is kept when the highs differ in sign, since such a sum
                        // cannot overflow, or when the sum keeps genHighValue's sign. The lows get
                        // the same test against domainLowValue's sign. For example, MaxValue+1
                        // turns negative, so the result becomes the whole type.
                        if ((genHighValue ^ domainHighValue) < 0 || (genHighValue + domainHighValue ^ genHighValue) >= 0)
                        {
                            if ((genLowValue ^ domainLowValue) < 0 || (genLowValue + domainLowValue ^ domainLowValue) >= 0)
                            {
                                newLow = genLowValue + domainLowValue;
                                newHigh = genHighValue + domainHighValue;

                                // Sums that fit in 64 bits can still exceed this type's own
                                // limits, which also widens the result to the full range.
                                if (newLow < minTypeValue() || newHigh > maxTypeValue())
                                {
                                    newLow = minTypeValue();
                                    newHigh = maxTypeValue();
                                    // bit set will return the entire type domain
                                }
                            }
                            else
                            {
                                // low - low will overflow
                                newLow = minTypeValue();
                                newHigh = maxTypeValue();
                            }
                        }
                        else
                        {
                            // high + high will overflow so whole type
                            newLow = minTypeValue();
                            newHigh = maxTypeValue();
                        }


                        break;
                    }
                default:
                    {

                        // Here the bounds are cut to int, and the sums below are formed in int
                        // arithmetic before being widened into long. A wrap therefore shows up as
                        // a sign change.
                        int genHighValue = unchecked((int)getHighValue());
                        int genLowValue = unchecked((int)getLowValue());
                        int domainHighValue = unchecked((int)domain.getHighValue());
                        int domainLowValue = unchecked((int)domain.getLowValue());
                        // detect any straddles
                        if ((genHighValue ^ domainHighValue) >= 0 &&
                            (genLowValue ^ domainLowValue) >= 0 &&
                            (genHighValue ^ genLowValue) >= 0)
                        {
                            // otherwise it's a straddle
                            int low = min(abs(genLowValue), abs(genHighValue));
                            int high = min(abs(domainLowValue), abs(domainHighValue));
                            // This is the same smallest-magnitude test as the 64-bit branch, but
                            // applied to int values.
                            if ((low + high) < low || (low + high) < high)
                                bounds = 1;
                        }

                        bool isOkay = true;
                        if (genHighValue > 0 && domainHighValue > 0)
                            isOkay = canAdd(genHighValue, domainHighValue);
                        if (genLowValue < 0 && domainLowValue < 0)
                            isOkay = isOkay && canAdd(abs(genLowValue), abs(domainLowValue));
                        if (isOkay)
                            bounds = 0;

                        // For example, I4 [2147483600,2147483640] + [100,100]: the high sum passes
                        // Int32.MaxValue, wraps negative and no longer matches genHighValue's
                        // sign, so the full type range is used.
                        if ((genHighValue ^ domainHighValue) < 0 || (genHighValue + domainHighValue ^ genHighValue) >= 0)
                        {
                            if ((genLowValue ^ domainLowValue) < 0 || (genLowValue + domainLowValue ^ domainLowValue) >= 0)
                            {
                                newLow = genLowValue + domainLowValue;
                                newHigh = genHighValue + domainHighValue;

                                if (newLow < minTypeValue() || newHigh > maxTypeValue())
                                {
                                    newLow = minTypeValue();
                                    newHigh = maxTypeValue();
                                }
                            }
                            else
                            {
                                // low - low will overflow
                                newLow = minTypeValue();
                                newHigh = maxTypeValue();
                            }
                        }
                        else
                        {
                            // high + high will overflow so whole type
                            newLow = minTypeValue();
                            newHigh = maxTypeValue();
                        }



                        break;
                    }
            }

            // The zero mask comes from makeMask(first, last). Here first is one more than the
            // larger lfc of the two zero masks and last is the smaller ffc. The ones mask is
            // always 0.
            var zeroBits = currentDomain.makeMask(max(lfc(getZeroBitMask()), lfc(domain.getZeroBitMask())) + 1, min(ffc(getZeroBitMask()), ffc(domain.getZeroBitMask())));
            return build(getValueType(), newLow, newHigh, zeroBits, 0L, bounds);
        }


        /// <summary> Computes the domain after subtraction operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain doSUB(AptIntegralDomain domain)
        {
            // The code starts at 2 and the checks below lower it, as in doADD.
            int bounds = 2;

            IntegralDomain currentDomain = this;

            // Subtracting constant 0 returns this unchanged.
            if (domain.isConstant())
            {
                long constantValue = domain.getLowValue();
                if (constantValue == 0)
                    return this;
            }

            long newLow, newHigh;
            switch (getValueType())
            {
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I8:     // long
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U4:
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U8:
                    {
                        // do long
                        long genHighValue = getHighValue();
                        long genLowValue = getLowValue();
                        long domainHighValue = domain.getHighValue();
                        long domainLowValue = domain.getLowValue();


                        // detect any straddles
                        if ((genHighValue ^ domainHighValue) < 0 &&
                            (genHighValue ^ genLowValue) >= 0 &&
                            (domainHighValue ^ domainLowValue) >= 0)
                        {
                            // The highs differ in sign and each range keeps one sign. So every
                            // difference is at least as large in magnitude as the two smallest
                            // magnitudes added. If that sum wraps, the code becomes 1. For
                            // example, [5,9] - [-4,-2] is at least 5+2.
                            long low = min(abs(genLowValue), abs(genHighValue));
                            long high = min(abs(domainLowValue), abs(domainHighValue));
                            if ((low + high) < low || (low + high) < high)
                                bounds = 1;
                        }

                        // When the highs differ in sign, the widest difference adds the magnitudes
                        // of opposite-signed ends. For example, [-9,-1] - [2,6] tests canAdd(6,9),
                        // which passes, so the code is 0.
                        if ((genHighValue ^ domainHighValue) < 0)
                        {
                            long low;
                            long high;
                            if (genHighValue < 0)
                            {
                                low = abs(domainHighValue);
                                high = abs(genLowValue);
                                if (canAdd(low, high))
                                    bounds = 0;
                            }
                            else
                            {
                                low = abs(genHighValue);
                                high = abs(domainLowValue);
                                if (canAdd(low, high))
                                    bounds = 0;
                            }
                        }
                        else if ((genHighValue ^ domainLowValue) < 0)
                        {
                            // genHighValue and domainLowValue differ in sign, so genHigh -
                            // domainLow adds their magnitudes. The code is 0 when that cannot
                            // wrap.
                            if (canAdd(abs(genHighValue), abs(domainLowValue)))
                                bounds = 0;
                        }
                        else if ((domainHighValue ^ genLowValue) < 0)
                        {
                            // domainHighValue and genLowValue differ in sign, so genLow -
                            // domainHigh adds their magnitudes, and the same test applies.
                            if (canAdd(abs(domainHighValue), abs(genLowValue)))
                                bounds = 0;
                        }
                        else
                        {
                            // All four bounds share a sign here, and subtracting same-signed
                            // values cannot overflow, so the code is 0.
                            bounds = 0;
                        }

                        // The high difference genHigh - domainLow is kept when the two share a
                        // sign or the result keeps genHighValue's sign. The low difference genLow
                        // - domainHigh is tested the same way. Otherwise the whole type is used.
                        // For example, I8 [0,MaxValue] - [-1,0] wraps at MaxValue+1.
                        if ((genHighValue ^ domainLowValue) >= 0 || (genHighValue - domainLowValue ^ genHighValue) >= 0)
                        {
                            if ((genLowValue ^ domainHighValue) >= 0 || (genLowValue - domainHighValue ^ genLowValue) >= 0)
                            {
                                newLow = genLowValue - domainHighValue;
                                // Range subtraction pairs opposite ends: [a,b] - [c,d] = [a-d,
                                // b-c]. For example, [10,20] - [1,3] gives [7,19].
                                newHigh = genHighValue - domainLowValue;

                                if (newLow < minTypeValue() || newHigh > maxTypeValue())
                                {
                                    newLow = minTypeValue();
                                    newHigh = maxTypeValue();
                                }
                            }
                            else
                            {
                                newLow = minTypeValue();
                                newHigh = maxTypeValue();
                            }
                        }
                        else
                        {
                            newLow = minTypeValue();
                            newHigh = maxTypeValue();
                        }

                        break;
                    }
                default:
                    {
                        int genHighValue = unchecked((int)getHighValue());
                        int genLowValue = unchecked((int)getLowValue());
                        int domainHighValue = unchecked((int)domain.getHighValue());
                        int domainLowValue = unchecked((int)domain.getLowValue());

                        // detect any straddles
                        if ((genHighValue ^ domainHighValue) < 0 &&
                            (genHighValue ^ genLowValue) >= 0 &&
                            (domainHighValue ^ domainLowValue) >= 0)
                        {
                            // otherwise it's a straddle
                            int low = min(abs(genLowValue), abs(genHighValue));
                            int high = min(abs(domainLowValue), abs(domainHighValue));
                            // tot is an int sum that may wrap. A wrap to exactly Int32.MinValue is
                            // left out of this test.
                            int tot = low + high;
                            if (tot != Int32.MinValue && (tot < low || tot < high))
                                bounds = 1;
                        }

                        if ((genHighValue ^ domainHighValue) < 0)
                        {
                            int low;
                            int high;
                            if (genHighValue < 0)
                            {
                                low = abs(domainHighValue);
                                high = abs(genLowValue);
                                if (canAdd(low, high))
                                    bounds = 0;
                            }
                            else
                            {
                                low = abs(genHighValue);
                                high = abs(domainLowValue);
                                if (canAdd(low, high))
                                    bounds = 0;
                            }
                        }
                        else if ((genHighValue ^ domainLowValue) < 0)
                        {
                            if (canAdd(abs(genHighValue), abs(domainLowValue)))
                                bounds = 0;
                        }
                        else if ((domainHighValue ^ genLowValue) < 0)
                        {
                            if (canAdd(abs(domainHighValue), abs(genLowValue)))
                                bounds = 0;
                        }
                        else
                        {
                            bounds = 0;
                        }

                        if ((genHighValue ^ domainLowValue) >= 0 || (genHighValue - domainLowValue ^ genHighValue) >= 0)
                        {
                            if ((genLowValue ^ domainHighValue) >= 0 || (genLowValue - domainHighValue ^ genLowValue) >= 0)
                            {
                                // The differences are computed in int and widened into long, as in
                                // doADD's int branch.
                                newLow = genLowValue - domainHighValue;
                                newHigh = genHighValue - domainLowValue;

                                if (newLow < minTypeValue() || newHigh > maxTypeValue())
                                {
                                    newLow = minTypeValue();
                                    newHigh = maxTypeValue();
                                }
                            }
                            else
                            {
                                newLow = minTypeValue();
                                newHigh = maxTypeValue();
                            }
                        }
                        else
                        {
                            newLow = minTypeValue();
                            newHigh = maxTypeValue();
                        }

                        break;
                    }
            }

            long newZeros;
            // Zero bits are claimed only when the result's low is non-negative. A negative result
            // may have its high bits set, so its zero mask is 0.
            if (newLow >= 0L)
            {
                // The mask is built as in doADD, from the lfc and ffc of both zero masks.
                newZeros = currentDomain.makeMask(max(lfc(getZeroBitMask()), lfc(domain.getZeroBitMask())) + 1, min(ffc(getZeroBitMask()), ffc(domain.getZeroBitMask())));
            }
            else
            {
                newZeros = 0L;
            }
            return build(getValueType(), newLow, newHigh, newZeros, 0L, bounds);
        }



        /// <summary> Computes the domain after shift left operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain doShiftLeft(AptIntegralDomain domain)
        {
            IntegralDomain currentDomain = this;

            // Only a constant shift count is refined. Any range of counts gives the type's default
            // domain.
            if (domain.isConstant())
            {
                // The count is taken modulo bitSize, as in doShiftRight, so an I4 count of 40
                // shifts by 8.
                long constantValue = unchecked((int)domain.getLowValue() % bitSize());
                // A shift by 0 returns this unchanged.
                if (constantValue == 0)
                    return this;

                // Known-zero bits move left with the value, and the k vacated low bits are added
                // as zero. For example, k=3 and zero mask 0xF0 give 0x780 | 0x7 = 0x787.
                long newZeros = getZeroBitMask() << (int)constantValue | (1L << (int)constantValue) - 1L;
                // When every bit inside the type is known zero, the result can only be 0, so the
                // zero constant is returned.
                if ((newZeros & typeValueMask()) == typeValueMask()) // multiply by 0 edge case.
                {
                    return currentDomain.buildZeroConstant();
                }
                // Ones move left and are cut to the type's mask. The bounds become the full type
                // range, because shifting can carry values past the type's limits. The code is 2.
                long newOnes = (getOnesBitMask() << (int)constantValue) & typeValueMask();
                return build(getValueType(), minTypeValue(), maxTypeValue(), newZeros, newOnes, 2);
            }
            else
            {
                return defaultDomainFor(getValueType());
            }
        }



        /// <summary> Computes the domain after shift right operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain doShiftRight(AptIntegralDomain domain)
        {
            if (domain.isConstant())
            {
                // A constant shift by 0 returns this unchanged.
                long constantValue = domain.getLowValue();
                if (constantValue == 0)
                    return this;

                // The cast applies before %, so the offset is the count modulo bitSize. For
                // example, an I4 count of 32 gives offset 0 and returns this, and 33 gives 1.
                int offset = unchecked((int)domain.getLowValue() % bitSize()); // bitSize avoids error maybe??
                if (offset == 0)
                    return this; // it's a noop

                // The mask of bits that may be one is shifted right with its sign and complemented
                // back, so the vacated top positions are known zeros only when the sign bit is. For
                // example, an 8-bit mask 0x8F gives ~0x8F=0x70, >>2 is 0x1C, and complementing
                // gives low byte 0xE3.
                long newZeros = ((getZeroBitMask() ^ -1L) >> offset) ^ -1L;
                long newOnes = (long)((ulong)getOnesBitMask() >> offset);
                // An arithmetic right shift by a fixed amount keeps order, so shifting each bound
                // gives the new bounds. For example, [-9,20] >> 2 gives [-3,5].
                long newLowValue = (getLowValue() >> offset);
                long newHighValue = (getHighValue() >> offset);
                return build(getValueType(), newLowValue, newHighValue, newZeros, newOnes, 2);
            }
            else
            {
                // A shift count that is a range gets bounds only when every count lies in [0,
                // bitSize). Any other count range gives the default domain.
                if (domain.getLowValue() >= 0L &&
                    domain.getHighValue() < bitSize())
                {
                    // Have to decide whether there is a potential overflow error (more overflow errors
                    // as a result of this operator).
                    long newZeros = -1L; // initialize with all zeroes...
                    // For a non-negative dividend, the bits above the widest possible result are
                    // known zero. For example, I4 with counts [4,7] gives 0xFFFFFFFF >> 4 =
                    // 0x0FFFFFFF, and -1 minus that is 0xFFFFFFFFF0000000.
                    if (getLowValue() >= 0L)
                    {
                        // no overflow error, so may determine a zero mask
                        newZeros = newZeros - (long)((ulong)((1L << bitSize()) - 1L) >> (int)domain.getLowValue());
                    }
                    else
                    {
                        // negative numbers have no ones, could be overflow error...
                        newZeros = 0L;
                    }

                    long newHighValue;
                    // A non-negative high is largest after the smallest shift. A negative high
                    // moves closest to -1 after the largest shift. For example, [-16,-8] >> [1,2]
                    // gives high -8>>2 = -2.
                    if (getHighValue() >= 0L)
                    {
                        // no overflow error
                        newHighValue = getHighValue() >> (int)domain.getLowValue();
                    }
                    else
                    {
                        // could be overflow
                        newHighValue = getHighValue() >> (int)domain.getHighValue();
                    }

                    long newLowValue;
                    // A non-negative low is smallest after the largest shift, and a negative low
                    // is most negative after the smallest shift. For example, [8,40] >> [1,3]
                    // gives [1,20], and [-16,-8] >> [1,2] gives low -8.
                    if (getLowValue() >= 0L)
                    {
                        newLowValue = getLowValue() >> (int)domain.getHighValue();
                    }
                    else
                    {
                        newLowValue = getLowValue() >> (int)domain.getLowValue();
                    }

                    // The ones mask is 0 and the code is 2 for a shift by a range of counts.
                    return build
                        (getValueType(),
                        newLowValue,
                        newHighValue,
                        newZeros,
                        0L,
                        2);
                }
                else
                {
                    return defaultDomainFor(getValueType());
                }
            }
        }



        /// <summary> Computes the domain after unsigned shift right operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain doUnsignedShiftRight(AptIntegralDomain domain)
        {
            if (domain.isConstant())
            {
                // A constant count of 0 returns this unchanged, and any other count is reduced
                // below.
                long constantValue = domain.getLowValue();
                if (constantValue == 0)
                    return this;

                // Here the modulo is taken on the long count before the cast, so the offset lies
                // strictly between -bitSize and bitSize.
                int offset = unchecked((int)(constantValue % bitSize())); // bitSize avoids error maybe??
                if (offset == 0)
                    return this; // it's a noop

                // The zero mask goes through complement, logical shift and complement back, with
                // no type mask, so the vacated top positions of the 64-bit value become known
                // zero.
                long newZeros = (long)((ulong)(getZeroBitMask() ^ -1L) >> offset) ^ -1L;
                long newOnes = (long)((ulong)(getOnesBitMask() & typeValueMask()) >> offset);
                long newLowValue;
                long newHighValue;
                // When the range stays on one side of zero, each bound is cut to the type's mask
                // and shifted as an unsigned value, and min and max restore the order.
                if (getLowValue() >= 0L || getHighValue() < 0L)
                {
                    long newLow = (long)((ulong)(getLowValue() & typeValueMask()) >> offset);
                    long newHigh = (long)((ulong)(getHighValue() & typeValueMask()) >> offset);
                    newLowValue = min(newLow, newHigh);
                    newHighValue = max(newLow, newHigh);
                }
                else
                {
                    // A range that crosses zero holds values next to both 0 and -1. The result
                    // runs from 0 up to the type's all-ones mask shifted. For example, with mask
                    // 0xFFFFFFFF and offset 4, the high is 0x0FFFFFFF.
                    newLowValue = 0L;
                    long signed = (long)((ulong)(-1L & typeValueMask()) >> offset);
                    newHighValue = signed;
                }


                return build(getValueType(), newLowValue, newHighValue, newZeros, newOnes, 2);
            }
            else
            {
                // A count that is not a constant gives the default domain.
                return defaultDomainFor(getValueType());
            }
        }



        /// <summary> Computes the domain after bitwise and operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain doBAND(AptIntegralDomain domain)
        {
            // ANDing with constant 0 returns that constant operand.
            if (domain.isConstant() && domain.getLowValue() == 0L)
            {
                return domain;
            }



            // A result bit is known zero if either side has it zero, and known one only if both
            // sides have it one.
            long newZeros = getZeroBitMask() | domain.getZeroBitMask();
            long newOnes = getOnesBitMask() & domain.getOnesBitMask();

            long newLow;
            // Unless both lows are negative, the result is taken as non-negative and at least its
            // known ones. If both can be negative, the low is minTypeValue with the known ones
            // set.
            if (!(getLowValue() < 0L && domain.getLowValue() < 0L))
            {
                newLow = newOnes;
            }
            else
            {
                newLow = (minTypeValue() | newOnes);
            }

            long newHigh;
            // When both operands are wholly negative, the AND is negative, so 0 serves as the
            // upper bound.
            if (getHighValue() < 0L && domain.getHighValue() < 0L)
            {
                newHigh = 0L;
            }
            else if (getLowValue() >= 0L && domain.getLowValue() >= 0L)
            {
                // When both operands are non-negative, the high is the AND of valueMask of each
                // high, with the known-zero bits cleared.
                newHigh = (valueMask(getHighValue()) & valueMask(domain.getHighValue()) & (newZeros ^ -1L));
            }
            else
            {
                // With mixed signs, a negative valueMask result is replaced by the type maximum.
                // The two masks are then ORed and the known zeros cleared.
                long genMask = valueMask(getHighValue());
                long domainMask = valueMask(domain.getHighValue());
                if (genMask < 0L)
                {
                    genMask = maxTypeValue();
                }
                if (domainMask < 0L)
                {
                    domainMask = domain.maxTypeValue();
                }

                newHigh = ((genMask | domainMask) & (newZeros ^ -1L));
            }

            // Bitwise results carry code 0.
            return build(getValueType(), newLow, newHigh, newZeros, newOnes, 0);
        }



        /// <summary> Computes the domain after bitwise or operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain doBOR(AptIntegralDomain domain)
        {
            // ORing with constant 0 returns this unchanged.
            if (domain.isConstant() && domain.getLowValue() == 0L)
            {
                return this;
            }



            // A result bit is known zero only if both sides have it zero, and known one if either
            // side has it one.
            long newZeros = getZeroBitMask() & domain.getZeroBitMask();
            long newOnes = getOnesBitMask() | domain.getOnesBitMask();

            // The OR is never below either operand's low when both are non-negative, so the
            // smaller low with the known ones set is taken. For example, lows 4 and 8 with ones 1
            // give 5.
            long newLow = min(getLowValue(), domain.getLowValue()) | newOnes;
            long newHigh;
            // If either operand can be negative, the high is -1 with the known-zero bits cleared.
            if (getHighValue() < 0L || domain.getHighValue() < 0L)
            {
                newHigh = -1L & (newZeros ^ -1L);
            }
            else
            {
                // This high goes through valueMask, while the other operand's high is ORed in
                // directly.
                newHigh = (valueMask(getHighValue()) | domain.getHighValue()) & (newZeros ^ -1L);
            }


            return build(getValueType(), newLow, newHigh, newZeros, newOnes, 0);
        }



        /// <summary> Computes the domain after bitwise xor operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain doBXOR(AptIntegralDomain domain)
        {
            // A result bit is known zero when both sides are known equal there (both zero or both
            // one). It is known one when one side is known zero and the other known one.
            long newZeros = (getZeroBitMask() & domain.getZeroBitMask()) | (getOnesBitMask() & domain.getOnesBitMask());
            long newOnes = (getZeroBitMask() & domain.getOnesBitMask()) | (getOnesBitMask() & domain.getZeroBitMask());

            // The bounds come only from the type's extremes and the new masks: the low sets the
            // known ones and the high clears the known zeros.
            long newLow = minTypeValue() | newOnes;
            long newHigh = maxTypeValue() & (newZeros ^ -1L);

            return build(getValueType(), newLow, newHigh, newZeros, newOnes, 0);
        }



        /// <summary> Computes the domain after less than operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptBooleanDomain doLT(AptIntegralDomain domain)
        {
            // Gives true when every value here is below every value of the other operand, and
            // false when this low is at or above the other's high. Otherwise it gives the default
            // boolean domain. For example, [1,3]<[4,9] is true, [5,9]<[1,5] is false, and
            // [1,5]<[3,8] is undecided.
            if (getHighValue() < domain.getLowValue())
                return BooleanConstant.forTrue();

            if (getLowValue() >= domain.getHighValue())
                return BooleanConstant.forFalse();

            return BooleanDomain.getDefault();
        }



        /// <summary> Computes the domain after greater than operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptBooleanDomain doGT(AptIntegralDomain domain)
        {
            // Gives true when this low is above the other's high, and false when this high is at
            // or below the other's low. For example, [6,9]>[1,5] is true and [1,4]>[4,8] is false.
            if (getLowValue() > domain.getHighValue())
                return BooleanConstant.forTrue();

            if (getHighValue() <= domain.getLowValue())
                return BooleanConstant.forFalse();

            return BooleanDomain.getDefault();
        }



        /// <summary> Computes the domain after less than or equal operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptBooleanDomain doLE(AptIntegralDomain domain)
        {
            // Gives true when this high is at or below the other's low, and false when this low is
            // above the other's high. For example, [1,4]<=[4,8] is true.
            if (getHighValue() <= domain.getLowValue())
                return BooleanConstant.forTrue();

            if (getLowValue() > domain.getHighValue())
                return BooleanConstant.forFalse();

            return BooleanDomain.getDefault();
        }



        /// <summary> Computes the domain after greater than or equal operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptBooleanDomain doGE(AptIntegralDomain domain)
        {
            // Gives true when this low is at or above the other's high, and false when this high
            // is below the other's low. For example, [5,9]>=[1,5] is true.
            if (getLowValue() >= domain.getHighValue())
                return BooleanConstant.forTrue();

            if (getHighValue() < domain.getLowValue())
                return BooleanConstant.forFalse();

            return BooleanDomain.getDefault();
        }



        /// <summary> Computes the domain after equals equals operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptBooleanDomain doEQ(AptIntegralDomain domain)
        {
            // Gives false when the ranges cannot meet, or when some bit inside the type is known
            // one on one side and known zero on the other. Otherwise it gives the default boolean
            // domain. It never returns true, even for two equal constants.
            if ((getHighValue() < domain.getLowValue()) ||
                (getLowValue() > domain.getHighValue()) ||
                ((getOnesBitMask() & domain.getZeroBitMask() & typeValueMask()) != 0L) ||
                ((getZeroBitMask() & domain.getOnesBitMask() & typeValueMask()) != 0L))
                return BooleanConstant.forFalse();

            return BooleanDomain.getDefault();
        }



        /// <summary> Computes the domain after not equals operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptBooleanDomain doNE(AptIntegralDomain domain)
        {
            // Uses the same tests as doEQ, but a proven difference gives true. It never returns
            // false, even for two equal constants.
            if ((getHighValue() < domain.getLowValue()) ||
                (getLowValue() > domain.getHighValue()) ||
                ((getOnesBitMask() & domain.getZeroBitMask() & typeValueMask()) != 0L) ||
                ((getZeroBitMask() & domain.getOnesBitMask() & typeValueMask()) != 0L))
                return BooleanConstant.forTrue();

            return BooleanDomain.getDefault();
        }



        /// <summary> Computes the domain after a unary negation unary operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain doNEG()
        {
            IntegralDomain currentDomain = this;
            long newLow, newHigh;
            int oberror = 0;

            // Negating the type minimum wraps, so a range that holds it becomes the full type with
            // code 2.
            if (getLowValue() == minTypeValue())
            {
                newLow = minTypeValue();
                newHigh = maxTypeValue();
                oberror = 2;
            }
            else
            {
                // Negation reverses order, so the bounds swap. For example, [-3,7] gives [-7,3].
                newLow = -getHighValue();
                newHigh = -getLowValue();
            }

            return currentDomain.computeMasksForIncAndBuild(newLow, newHigh, oberror);
        }



        /// <summary> Computes the domain after a unary complement unary operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain doCOM()
        {
            // Complement equals -x-1 and reverses order, so the bounds swap: for example, [2,5]
            // gives [-6,-3]. Known ones become known zeros and the reverse, which is why the masks
            // trade places. The code is 0.
            return build
                (getValueType(),
                -getHighValue() - 1L,
                -getLowValue() - 1L,
                getOnesBitMask(),
                getZeroBitMask(),
                0);
        }



        /// <summary> Computes the domain after a unary increment unary operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain doINC()
        {
            IntegralDomain currentDomain = this;

            // When the high is at the type maximum, an increment can wrap to the minimum. A range
            // that is not full gets its low widened to minTypeValue with code 2. For example, I4
            // [5,MaxValue] gives [MinValue,MaxValue]. A range that is already full keeps code 0.
            long newLow = getLowValue();
            long newHigh = getHighValue();
            int op = 0;

            // detect a straddle for an overflow error
            if (newHigh == maxTypeValue())
            {
                // overflow error
                if (newLow != minTypeValue())
                {
                    // don't have to worry you can still get the correct answer!
                    newLow = minTypeValue();
                    op = 2;
                }
                else
                {
                    // we have the entire domain
                    op = 0;
                }
            }
            else
            {
                // With no wrap possible, the whole range shifts up by one.
                newLow++;
                newHigh++;
            }

            return currentDomain.computeMasksForIncAndBuild(newLow, newHigh, op);
        }



        /// <summary> Computes the domain after a unary decrement unary operator
        /// 
        ///
        /// </summary>
        /// <returns> The result
        /// </returns>
        public virtual AptIntegralDomain doDEC()
        {
            IntegralDomain currentDomain = this;

            // When the low is at the type minimum, the low is kept, the high is widened to
            // maxTypeValue and the code is set to 2. Otherwise both bounds move down by one, for
            // example [3,8] gives [2,7].
            long newLow;
            long newHigh;
            int op = 0;

            // detect a straddle for an overflow error
            if (getLowValue() == minTypeValue())
            {
                newLow = minTypeValue();
                newHigh = maxTypeValue();
                op = 2;
            }
            else
            {
                newLow = getLowValue() - 1L;
                newHigh = getHighValue() - 1L;
            }

            return currentDomain.computeMasksForDecAndBuild(newLow, newHigh, op);
        }



        /// <summary> Used for constants and star folding to generate a smaller domain.
        /// 
        ///
        /// </summary>
        public static AptIntegralDomain intersectRange(AptIntegralDomain domain, long lowValueArg,
                                                     long highValueArg)
        {
            // Clips the domain to [lowValueArg, highValueArg]. If nothing changes, the same domain
            // object is returned. Otherwise a new domain is built with both masks 0 and code 0.
            // For example, [0,100] clipped to [10,200] gives [10,100].
            long newLowValue = max(lowValueArg, domain.getLowValue());
            long newHighValue = min(highValueArg, domain.getHighValue());
            if (newLowValue == domain.getLowValue() && newHighValue == domain.getHighValue())
            {
                return domain;
            }
            long zeroBits = 0;
            long oneBits = 0;
            return build(domain.getValueType(), newLowValue, newHighValue, zeroBits, oneBits, 0);
        }



        /// <summary> Returns the constant 0 for the type of this domain.
        /// 
        ///
        /// </summary>
        /// <returns> IntegralDomain OF constant 0
        /// </returns>
        private AptIntegralDomain buildZeroConstant()
        {
            // Builds the constant 0 in the concrete class that matches this domain's value type.
            // doMUL, doDIV and doShiftLeft return the result directly.
            int type = getValueType();
            switch (type)
            {
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I1:
                    return new I1Constant(0);
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I2:
                    return new I2Constant(0);
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I4:
                    return new I4Constant(0);
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I8:
                    return new I8Constant(0L);

                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U1:
                    return new U1Constant(0);
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U2:
                    return new U2Constant(0);
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U4:
                    return new U4Constant(0L);
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U8:
                    return new U8Constant(0L);

                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_CHAR:
                    return new CharConstant('\x0000');
            }

            // A value type outside the listed cases returns null.
            return null;
        }



        /// <summary> Make a mask based on the number of bits given
        /// 
        ///
        /// </summary>
        /// <returns> The integer mask
        /// </returns>
        private long makeMask(int nBits)
        {
            // Gives the low nBits bits set: for example, 3 gives 7. A negative count gives 0, and
            // a count at or above bitSize gives typeValueMask, so the shift never reaches the full
            // width.
            if (nBits < 0)
            {
                return 0L;
            }
            else if (nBits >= bitSize())
            {
                return typeValueMask();
            }
            return (1L << nBits) - 1L;
        }



        /// <summary> Make a mask based on the number of bits asked for
        /// 
        ///
        /// </summary>
        /// <returns> The integer mask
        /// </returns>
        private long makeMask(int first, int last)
        {
            // The low last bits come first, then every bit from position first+1 upward through
            // bit 63 is added. For example, bitSize 32, first 20 and last 4 give 0xF |
            // 0xFFFFFFFFFFE00000. If first is negative, or first+1 reaches bitSize, the upper part
            // is left out.
            long firstMask;

            if (last < 0)
            {
                firstMask = 0L;
            }
            else if (last >= bitSize())
            {
                firstMask = typeValueMask();
            }
            else
            {
                firstMask = (1L << last) - 1L;
            }

            if (first >= 0 && first + 1 < bitSize())
            {
                firstMask = firstMask | (-1L - ((1L << (first + 1)) - 1L));
            }

            return firstMask;
        }



        /// <summary> Max of two longs
        /// 
        ///
        /// </summary>
        /// <returns> Max value
        /// </returns>
        private static long max(long v1, long v2)
        {
            return (v1 > v2) ? v1 : v2;
        }



        /// <summary> Max of two ints
        /// 
        ///
        /// </summary>
        /// <returns> Max value
        /// </returns>
        private static int max(int v1, int v2)
        {
            return (v1 > v2) ? v1 : v2;
        }



        /// <summary> Min of two longs
        /// 
        ///
        /// </summary>
        /// <returns> Min value
        /// </returns>
        private static long min(long v1, long v2)
        {
            return (v1 < v2) ? v1 : v2;
        }



        /// <summary> Min of two ints
        /// 
        ///
        /// </summary>
        /// <returns> Min value
        /// </returns>
        private static int min(int v1, int v2)
        {
            return (v1 < v2) ? v1 : v2;
        }

        /// <summary> Absolute function for longs
        /// 
        ///
        /// </summary>
        /// <returns> Absvalue
        /// </returns>
        private static long abs(long v)
        {
            // Negating Int64.MinValue wraps back to itself, so it maps to Int64.MaxValue instead.
            // The result is therefore never negative, though it is one short at that edge.
            if (v == Int64.MinValue)
                return Int64.MaxValue;
            else
                return (v >= 0L) ? v : -v;
        }

        /// <summary> Absolute function for ints
        /// @param v
        ///  </summary>
        /// <returns> Absvalue
        /// </returns>
        private static int abs(int v)
        {
            // Int32.MinValue maps to Int32.MaxValue for the same reason, so callers always get a
            // non-negative int.
            if (v == Int32.MinValue)
                return Int32.MaxValue;
            else
                return (v >= 0) ? v : -v;
        }

        /// <summary> Can the values be added
        /// @param a @param b  </summary>
        /// <returns> true if they can
        /// </returns>
        private static bool canAdd(long a, long b)
        {
            // For non-negative operands, a wrapped sum comes out smaller than an operand. Callers
            // pass absolute values or positive highs. For example, MaxValue+1 wraps to MinValue
            // and gives false.
            return !(a + b < a || a + b < b);
        }

        /// <summary> Can the values be added
        /// @param a @param b  </summary>
        /// <returns> true if they can
        /// </returns>
        private static bool canAdd(int a, int b)
        {
            // This is the int version. For example, 2000000000+200000000 wraps past Int32.MaxValue
            // and gives false.
            return !(a + b < a || a + b < b);
        }

        /// <summary> Can the values be multiplied...
        /// given a and b... 
        ///
        ///
        /// </summary>
        /// <returns> Yes or no
        /// </returns>
        [com.ms.vjsharp.cor.JavaFlags(8)]
        public static bool canMultiply(long a, long b)
        {
            // Overflow checks.
            if (a == 0L || b == 0L)
            {
                // Nothing really to overflow
                return true;
            }
            else if (a == -1L)
            {
                // -1 times Int64.MinValue is the one product with a -1 factor that wraps.
                return b != Int64.MinValue;
            }
            else if (b == -1L)
            {
                // Only one value it can overflow
                return a != Int64.MinValue;
            }
            else if (a > 0L)
            {
                // Causes overflow if both
                // positive.
                if (b > 0L)
                {
                    // With both operands positive, overflow happens exactly when a exceeds
                    // MaxValue / b, and division rounds down here. For example, with b=2, a can be
                    // at most 4611686018427387903.
                    return !(a > Int64.MaxValue / b);
                }
                // a=positive, b=negative
                else
                {
                    // Here b is at least 2 in magnitude and negative, and the product stays at or
                    // above MinValue while a does not exceed MinValue / b. For example, with b=-2,
                    // a may reach 4611686018427387904.
                    return !(a > Int64.MinValue / b);
                }
            }
            else
            {
                // a=negative, b=positive
                if (b > 0L)
                {
                    // With a negative, the product must stay at or above MinValue, so a must not
                    // be below MinValue / b. When b is also negative (at most -2), the product is
                    // positive and a must not be below MaxValue / b.
                    return !(a < Int64.MinValue / b);
                }
                else
                {
                    // a=negative, b=negative
                    return !(a < Int64.MaxValue / b);
                }
            }
        }

        /// <summary> Get method for the out of bounds error
        /// 
        ///
        /// </summary>
        /// <returns> the out of bounds value
        /// </returns>
        public virtual int getOutOfBounds()
        {
            // This file uses codes 0 (not), 1 (is) and 2 (may be out of bounds).
            return outOfBounds;
        }



        /// <summary> Set method for the out of bounds error
        /// 
        ///
        /// </summary>
        /// <param name="outOfBounds">The out of bounds value  
        /// </param>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void setOutOfBounds(int outOfBounds)
        {
            // build calls this after the concrete domain is created, so the code passed to build
            // replaces whatever the concrete builder set.
            this.outOfBounds = outOfBounds;
        }


        /// <summary>Determine if this is the entire domain.
        /// 	 </summary>
        public override bool isFullDomain()
        {
            // A domain counts as full only when its bounds are the type's limits and neither mask
            // claims any bit. Full bounds with a known bit do not count.
            return (getHighValue() == maxTypeValue() && getLowValue() == minTypeValue() &&
                        getZeroBitMask() == 0L && getOnesBitMask() == 0L);
        }
        /// <summary> Method from value domain to brief print this domain
        /// 
        ///
        /// </summary>
        /// <returns> A printed string
        /// </returns>
        public override System.String printBrief(int language)
        {
            // The type number is boxed to look up a printable name in ourTypes. With no name
            // found, only the number is shown; otherwise the name is followed by the number in
            // parentheses.
            java.lang.Integer type = new java.lang.Integer(getValueType());
            System.String buf = (string)ourTypes.get(type);
            if (buf == null)
                buf = "" + type;
            else
                buf = buf + " (" + type + ")";

            // The masks are printed as signed decimal longs, so a mask with high bits set shows as
            // negative.
            return
                "integral domain " + "type = " + buf +
                " [" + "low:" + getLowValue() + ", " + "high:" + getHighValue() +
                ", " + "one:" + getOnesBitMask() + ", " + "zero:" + getZeroBitMask() +
                ", " + "bound:" + getOutOfBounds() + "]";
        }
        /// <summary> Dynamic cast of AptValueDomain to AptIntegralDomain
        /// 
        ///
        /// </summary>
        /// <returns> This
        /// </returns>
        public override AptIntegralDomain asIntegral()
        {
            // Integral domains are already of the asked-for interface, so no conversion takes
            // place.
            return this;
        }

        /// <summary> Build the proper integral domain from the itype and long arguments.  We will break the
        /// long arguments at the right places to go to the integer domain.
        /// 
        ///
        /// </summary>
        /// <returns> The integral domain
        /// </returns>
        public static IntegralDomain build(int type, long low, long high, long zeroBits, long oneBits, int oob)
        {
            // Picks the concrete domain class by value type. The casts keep only the low bits of
            // the bounds and masks: for example, an I1 bound of 200 becomes -56. U1 goes through
            // short, U2 through int and CHAR through char. Callers pass the zero mask fourth and
            // the ones mask fifth. An unknown type throws java.lang.Error.
            IntegralDomain iv;
            switch (type)
            {
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I1:
                    {
                        iv = I1Domain.build((sbyte)low, (sbyte)high, (sbyte)zeroBits, (sbyte)oneBits);
                        break;
                    }
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I2:
                    {
                        iv = I2Domain.build((short)low, (short)high, (short)zeroBits, (short)oneBits);
                        break;
                    }
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I4:
                    {
                        iv = I4Domain.build((int)low, (int)high, (int)zeroBits, (int)oneBits);
                        break;
                    }
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I8:
                    {
                        iv = I8Domain.build(low, high, zeroBits, oneBits);
                        break;
                    }

                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U1:
                    {
                        iv = U1Domain.build((short)low, (short)high, (short)zeroBits, (short)oneBits);
                        break;
                    }
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U2:
                    {
                        iv = U2Domain.build((int)low, (int)high, (int)zeroBits, (int)oneBits);
                        break;
                    }
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U4:
                    {
                        iv = U4Domain.build(low, high, zeroBits, oneBits);
                        break;
                    }
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U8:
                    {
                        iv = U8Domain.build(low, high, zeroBits, oneBits);
                        break;
                    }

                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_CHAR:
                    {
                        iv = CharDomain.build((char)low, (char)high, (char)zeroBits, (char)oneBits);
                        break;
                    }

                default:
                    throw new java.lang.Error("Bad internal type " + type);
            }
            // Set the out of bounds
            iv.setOutOfBounds(oob);
            return iv;
        }
        /// <summary> Default domain for array type indexing
        /// 
        ///
        /// </summary>
        /// <returns> IntegralDomain
        /// </returns>
        public static IntegralDomain defaultDomainForArrayIndex()
        {
            // Always an I4 range from 0 to Int32.MaxValue with no known bits, whatever the element
            // type.
            return I4Domain.build(0, System.Int32.MaxValue, 0, 0);
        }
        /// <summary> Get the default domain for the integral type given
        /// 
        ///
        /// </summary>
        /// <returns> The domain
        /// </returns>
        private static IntegralDomain defaultDomainFor(int type)
        {
            // Maps a value type to its class's default domain. The shift operators return it when
            // they cannot bound the count. An unknown type throws java.lang.Error.
            switch (type)
            {
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I1:
                    return I1Domain.getDefault();
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I2:
                    return I2Domain.getDefault();
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I4:
                    return I4Domain.getDefault();
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I8:
                    return I8Domain.getDefault();

                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U1:
                    return U1Domain.getDefault();
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U2:
                    return U2Domain.getDefault();
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U4:
                    return U4Domain.getDefault();
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U8:
                    return U8Domain.getDefault();

                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_CHAR:
                    return CharDomain.getDefault();

                default:
                    throw new java.lang.Error("Bad internal type " + type);
            }
        }
        /// <summary> Get the empty domain for the integral type given
        /// 
        ///
        /// </summary>
        /// <returns> The domain
        /// </returns>
        public static IntegralDomain emptyDomainFor(int type)
        {
            // Uses the same dispatch as defaultDomainFor but returns each class's empty domain. An
            // unknown type throws java.lang.Error.
            switch (type)
            {
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I1:
                    return I1Domain.getEmpty();
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I2:
                    return I2Domain.getEmpty();
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I4:
                    return I4Domain.getEmpty();
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_I8:
                    return I8Domain.getEmpty();

                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U1:
                    return U1Domain.getEmpty();
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U2:
                    return U2Domain.getEmpty();
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U4:
                    return U4Domain.getEmpty();
                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_U8:
                    return U8Domain.getEmpty();

                case com.elrevia.velbero.dataflow.values.AptValueDomain_Fields.SAPT_CHAR:
                    return CharDomain.getEmpty();

                default:
                    throw new java.lang.Error("Bad internal type " + type);
            }
        }
    }
}
