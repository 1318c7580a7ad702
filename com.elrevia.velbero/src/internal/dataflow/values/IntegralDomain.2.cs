using System;
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	
	
	/// <summary> Instances of this class represent the value domain of integral types.
	/// </summary>
	public abstract partial class IntegralDomain:ValueDomain, com.elrevia.velbero.dataflow.values.AptIntegralDomain
	{
		public int outOfBounds;
		private static IntegralDomain arrayIndexDomain;

		abstract public int bitSize();
		abstract public override com.elrevia.velbero.apt.AptType frontEndType();
		abstract public long getHighValue();
		abstract public long getLowValue();
		abstract public long getOnesBitMask();
		abstract public override int getValueType();
		abstract public long getZeroBitMask();
		abstract public long maxTypeValue();
		abstract public long minTypeValue();
		abstract public long typeValueMask();
		
		/// <summary> Returns true if all elements in this domain are numeric.</summary>
		public override bool isNumeric()
		{
			return true;
		}

        public override bool isIntegral()
		{
			return true;
		}

        public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain join0(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
			// Joining widens to the union hull; a bit stays known only when both sides know it,
			// and overflow flags are OR'ed together.
			return build(getValueType(), min(getLowValue(), domain.getLowValue()), max(getHighValue(), domain.getHighValue()), getZeroBitMask() & domain.getZeroBitMask(), getOnesBitMask() & domain.getOnesBitMask(), outOfBounds | domain.getOutOfBounds());
		}

        public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain intersect0(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
			// Intersection narrows the range and keeps bit knowledge that either side holds.
			return build(getValueType(), max(getLowValue(), domain.getLowValue()), min(getHighValue(), domain.getHighValue()), getZeroBitMask() | domain.getZeroBitMask(), getOnesBitMask() | domain.getOnesBitMask(), outOfBounds & domain.getOutOfBounds());
		}

        public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain joinValues(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain, long[] values)
		{
			long lowValueTemp = getLowValue(), highValueTemp = getHighValue();
			long zeroTemp = getZeroBitMask() & domain.getZeroBitMask(), oneTemp = getOnesBitMask() & domain.getOnesBitMask();
			
			if (lowValueTemp > domain.getLowValue())
			{
				// Widening: a lower bound that moved down jumps to the next listed value below it,
				// and with no such value it drops to the type minimum.
				lowValueTemp = max(minTypeValue(), lastBelow(values, domain.getLowValue()));
			}
			
			if (highValueTemp < domain.getHighValue())
			{
				highValueTemp = min(maxTypeValue(), firstAbove(values, domain.getHighValue()));
			}
			
			// The joined result always gets flag 2, whatever the flags of its inputs.
			return build(getValueType(), lowValueTemp, highValueTemp, zeroTemp, oneTemp, 2);
		}

		
		/* Returns the last value in the array that is less than the given low bound.
		*/
		private static long lastBelow(long[] values, long low)
		{
			if (values != null)
			{
				// The search runs from the end, which assumes the values are in ascending order.
				for (int k = values.Length - 1; k >= 0; --k)
				{
					if (values[k] < low)
						return values[k];
				}
			}
			
			return System.Int64.MinValue;
		}

		
		/* Returns the first value in the array that is greater than the given high bound.
		*/
		private static long firstAbove(long[] values, long high)
		{
			if (values != null)
			{
				for (int k = 0; k < values.Length; ++k)
				{
					if (values[k] > high)
						return values[k];
				}
			}
			
			return System.Int64.MaxValue;
		}

        public virtual bool equals0(com.elrevia.velbero.dataflow.values.AptIntegralDomain element)
		{
			return (getValueType() == element.getValueType() && getLowValue() == element.getLowValue() && getHighValue() == element.getHighValue() && getOnesBitMask() == element.getOnesBitMask() && getZeroBitMask() == element.getZeroBitMask() && outOfBounds == element.getOutOfBounds()) ? true : false;
		}

        /// <summary> Returns true if the domain is empty (contains no integers).</summary>
        public override bool isEmpty()
		{
			// Low above high is how an empty domain is represented; the arithmetic methods test
			// for this.
			return getLowValue() > getHighValue() ? true : false;
		}

        /*
		* M_MUL is a multiplication operation, i.e. * for binary tree uop; p79.
		*/
		public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doMUL(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
			IntegralDomain result = this;
			
			if (domain.isConstant())
			{
				long domainConstant = domain.getLowValue();
				if (domainConstant == 0)
					return domain;
				else if (domainConstant == 1)
					return this;
			}
			
			// Known low zero bits add under multiplication: a factor ending in 2 zero bits times
			// one ending in 3 gives a product ending in at least 5 zero bits.
			long zeroBit = result.lowBitsMask(lowKnownZeroBits(getZeroBitMask()) + lowKnownZeroBits(domain.getZeroBitMask()));
			// When every bit of the type is a known zero, the product can only be zero.
			if (zeroBit == typeValueMask())
			{
				return result.zeroConstant();
			}
			// 3 is the result when neither overflow test below decides; the other flag values are
			// 1 (the product always overflows) and 2 (it never overflows).
			int outOfBounds = 3;
			
			long low = minTypeValue(), high = maxTypeValue();
			
			if (getValueType() == 7 || getValueType() == 8)
			{
				long hval = getHighValue();
				long lval = getLowValue();
				long rhval = domain.getHighValue();
				long rlval = domain.getLowValue();
				// Each operand has a single sign only when its bounds agree in sign bit; only then
				// is the smallest magnitude product also the smallest product that can occur, and
				// if even that one overflows, every product does.
				if ((hval ^ lval) >= 0 && (rhval ^ rlval) >= 0)
				{
					long tmpmax = Math.Min(abs(lval), abs(hval));
					long tmpmin = Math.Min(abs(rlval), abs(rhval));
					if (!canMultiply(tmpmax, tmpmin))
					{
						outOfBounds = 1;
					}
				}
				long allmax = Math.Max(abs(lval), abs(hval));
				long allmin = Math.Max(abs(rlval), abs(rhval));
				// If the largest magnitudes multiply without overflow then no pair in the ranges
				// can overflow. This check runs after the one above, so when both pass, 2 wins
				// over 1.
				if (canMultiply(allmax, allmin))
				{
					outOfBounds = 2;
				}

				// low and high keep the full type range unless a case below proves that its
				// products do not wrap.
				if (hval < lval || rhval < rlval)
				{
					// An empty operand leaves the full type range
				}
				else if (hval < 0 && rhval < 0)
				{
					// Both negative
					long mulLowVal = hval * rhval;
					long mulHighVal = lval * rlval;
					// Dividing the product by one factor gives back the other only if the product
					// did not wrap; the check mulHighVal > 0 also catches products that wrap
					// around to a negative value.
					if (mulHighVal > 0 && mulHighVal / lval == rlval)
					{
						low = mulLowVal;
						high = mulHighVal;
					}
				}
				else if (hval < 0 && rlval < 0 && rhval >= 0)
				{
					// B is cross zero
					long tmp1 = lval * rhval;
					long tmp2 = lval * rlval;
					if (tmp2 > 0 && tmp1 / lval == rhval && tmp2 / lval == rlval)
					{
						low = tmp1;
						high = tmp2;
					}
				}
				else if (hval < 0 && rlval >= 0)
				{
					// B is positive
					long tmp1 = lval * rhval;
					long tmp2 = hval * rlval;
					if (tmp1 / lval == rhval && tmp2 / hval == rlval)
					{
						low = tmp1;
						high = tmp2;
					}
				}
				else if (lval < 0 && hval >= 0 && rhval < 0)
				{
					// A is cross zero, B is negative
					long tmp1 = hval * rlval;
					long tmp2 = lval * rlval;
					if (tmp2 > 0 && tmp1 / rlval == hval && tmp2 / rlval == lval)
					{
						low = tmp1;
						high = tmp2;
					}
				}
				else if (lval < 0 && hval >= 0 && rlval < 0 && rhval >= 0)
				{
					// Both cross zero
					long tmpA = lval * rhval;
					long tmpB = hval * rlval;
					if (tmpA / lval == rhval && tmpB / rlval == hval)
					{
						// When both ranges cross zero, the lowest product is one of the two
						// cross-sign corner products and the highest is one of the two same-sign
						// ones.
						long tmpNewLow = Math.Min(tmpA, tmpB);
						long tmpC = hval * rhval;
						long tmpD = lval * rlval;
						if (tmpD > 0)
						{
							if (!(hval != 0 && tmpC / hval != rhval) && tmpD / rlval == lval)
							{
								low = tmpNewLow;
								high = Math.Max(tmpC, tmpD);
							}
						}
					}
				}
				else if (lval < 0 && hval >= 0 && rhval >= 0)
				{
					// A is cross zero, B positive
					long tmp1 = lval * rhval;
					long tmp2 = hval * rhval;
					if (tmp1 / lval == rhval)
					{
						if (!(hval != 0 && tmp2 / hval != rhval))
						{
							low = tmp1;
							high = tmp2;
						}
					}
				}
				else if (lval >= 0 && rhval < 0)
				{
					// A positive, B negative
					long tmp1 = hval * rlval;
					long tmp2 = lval * rhval;
					if (tmp1 / rlval == hval && tmp2 / rhval == lval)
					{
						low = tmp1;
						high = tmp2;
					}
				}
				else if (lval >= 0 && rlval < 0 && rhval >= 0)
				{
					// A positive, B cross zero
					long tmp1 = hval * rlval;
					long tmp2 = hval * rhval;
					if (tmp1 / rlval == hval)
					{
						if (!(hval != 0 && tmp2 / hval != rhval))
						{
							low = tmp1;
							high = tmp2;
						}
					}
				}
				else
				{
					// A positive, B positive
					long tmp1 = lval * rlval;
					long tmp2 = hval * rhval;
                    if (!(hval != 0 && tmp2 / hval != rhval))
					{
						low = tmp1;
						high = tmp2;
					}
				}
			}
			else
			{
				// Types other than 7 and 8 fit in 32 bits, so the same case analysis runs in int
				// arithmetic, where a wrapped product shows up in the 32-bit range.
				int hval = (int) getHighValue();
				int lval = (int) getLowValue();
				int rhval = (int) domain.getHighValue();
				int rlval = (int) domain.getLowValue();
				if ((hval ^ lval) >= 0 && (rhval ^ rlval) >= 0)
				{
					int tmpmax = Math.Min(abs(lval), abs(hval));
					int tmpmin = Math.Min(abs(rlval), abs(rhval));
					// This is the int form of canMultiply: a nonzero product that does not divide
					// back to its factor has wrapped.
					if (tmpmax * tmpmin != 0 && (tmpmax * tmpmin) / tmpmin != tmpmax)
					{
						outOfBounds = 1;
					}
				}
				
				{
					int tmpmax = Math.Max(abs(lval), abs(hval));
					int tmpmin = Math.Max(abs(rlval), abs(rhval));
					if (tmpmax * tmpmin == 0 || (tmpmax * tmpmin) / tmpmin == tmpmax)
					{
						outOfBounds = 2;
					}
				}
				
				if (hval < lval || rhval < rlval)
				{
					// An empty operand leaves the full type range
				}
				else if (hval < 0 && rhval < 0)
				{
					// Both negative
					int mulLowVal = hval * rhval;
					int mulHighVal = lval * rlval;
					if (mulHighVal > 0 && mulHighVal / lval == rlval)
					{
						low = mulLowVal;
						high = mulHighVal;
					}
				}
				else if (hval < 0 && rlval < 0 && rhval >= 0)
				{
					// B is cross zero
					int tmp1 = lval * rhval;
					int tmp2 = lval * rlval;
					if (tmp2 > 0 && tmp1 / lval == rhval && tmp2 / lval == rlval)
					{
						low = tmp1;
						high = tmp2;
					}
				}
				else if (hval < 0 && rlval >= 0)
				{
					// B is positive
					int tmp1 = lval * rhval;
					int tmp2 = hval * rlval;
					if (tmp1 / lval == rhval && tmp2 / hval == rlval)
					{
						low = tmp1;
						high = tmp2;
					}
				}
				else if (lval < 0 && hval >= 0 && rhval < 0)
				{
					// A is cross zero, B is negative
					int tmp1 = hval * rlval;
					int tmp2 = lval * rlval;
					if (tmp2 > 0 && tmp1 / rlval == hval && tmp2 / rlval == lval)
					{
						low = tmp1;
						high = tmp2;
					}
				}
				else if (lval < 0 && hval >= 0 && rlval < 0 && rhval >= 0)
				{
					// Both cross zero
					int tmpA = lval * rhval;
					int tmpB = hval * rlval;
					if (tmpA / lval == rhval && tmpB / rlval == hval)
					{
						int tmpNewLow = Math.Min(tmpA, tmpB);
						int tmpC = hval * rhval;
						int tmpD = lval * rlval;
						if (tmpD > 0)
						{
							if (!(hval != 0 && tmpC / hval != rhval) && tmpD / rlval == lval)
							{
								low = tmpNewLow;
								high = Math.Max(tmpC, tmpD);
							}
						}
					}
				}
				else if (lval < 0 && hval >= 0 && rhval >= 0)
				{
					// A is cross zero, B positive
					int tmp1 = lval * rhval;
					int tmp2 = hval * rhval;
					if (tmp1 / lval == rhval)
					{
						if (!(hval != 0 && tmp2 / hval != rhval))
						{
							low = tmp1;
							high = tmp2;
						}
					}
				}
				else if (lval >= 0 && rhval < 0)
				{
					// A positive, B negative
					int tmp1 = hval * rlval;
					int tmp2 = lval * rhval;
					if (tmp1 / rlval == hval && tmp2 / rhval == lval)
					{
						low = tmp1;
						high = tmp2;
					}
				}
				else if (lval >= 0 && rlval < 0 && rhval >= 0)
				{
					// A positive, B cross zero
					int tmp1 = hval * rlval;
					int tmp2 = hval * rhval;
					if (tmp1 / rlval == hval)
					{
						if (!(hval != 0 && tmp2 / hval != rhval))
						{
							low = tmp1;
							high = tmp2;
						}
					}
				}
				else
				{
					// A positive, B positive
					int tmp1 = lval * rlval;
					int tmp2 = hval * rhval;
					if (!(hval != 0 && tmp2 / hval != rhval))
					{
						low = tmp1;
						high = tmp2;
					}
				}
				if (low < minTypeValue() || high > maxTypeValue())
				{
					low = minTypeValue();
					high = maxTypeValue();
				}
			}
			
			// Only the known low zero bits carry over from multiplication; no ones bits are known
			// for a product.
			return build(getValueType(), low, high, zeroBit, 0, outOfBounds);
		}

		/*
		* M_DIV is a division operation, i.e. / for binary tree uop; p80.
		* To implement M_DIV for this class, we must handle different cases.
		*
		* Case 1:  The denominator's PosDomain is a constant.
		*
		* Case 2:  Neither the numerator's or the denominator's domain is zero.
		*          We need to test and see if the domain is cross zero or includes
		*          zero.  We also need to work out the sign when multipling.
		*
		* As always, we should deal with the overflow case.
		*/
		public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doDIV(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
			IntegralDomain it = this;
			
			if (domain.isConstant())
			{
				long domConstant = domain.getLowValue();
				if (domConstant == 1)
					return this;
			}
			
			// An empty operand gives an empty quotient, so it is returned unchanged.
			if (getHighValue() < getLowValue())
			{
				return this;
			}
			if (domain.getHighValue() < domain.getLowValue())
			{
				return domain;
			}
			
			long tmp = max(abs(getLowValue()), abs(getHighValue()));
			long tmp2 = min(abs(domain.getLowValue()), abs(domain.getHighValue()));
			// When the divisor range contains zero, its smallest magnitude is taken as 0, so the
			// shortcut below can never apply.
			if (domain.getLowValue() <= 0 && domain.getHighValue() >= 0)
				tmp2 = 0L;
			
			// When every numerator magnitude is below every divisor magnitude, integer division
			// truncates each quotient to zero; for example [−3, 3] / [4, 9] gives 0.
			if (tmp < tmp2)
			{
				return it.zeroConstant();
			}
			
			// Dividing removes known low zero bits, so the quotient keeps the numerator's count
			// minus the divisor's; for example 4 minus 1 leaves 3. A negative difference gives an
			// empty mask.
			long zeroBit = it.lowBitsMask(lowKnownZeroBits(getZeroBitMask()) - lowKnownZeroBits(domain.getZeroBitMask()));
			
			long low = minTypeValue(), high = maxTypeValue();
			long domLowVal, domHighVal, lowVal, highVal;
			domLowVal = domain.getLowValue();
			// Bounds are worked out only for a divisor that is strictly positive; any other
			// divisor leaves the full type range.
			if (domLowVal > 0)
			{
				highVal = getHighValue();
				lowVal = getLowValue();
				domHighVal = domain.getHighValue();
				if (highVal < 0)
				{
					// For a negative numerator the most negative quotient divides by the smallest
					// divisor and the least negative by the largest; for example [−20, −10] / [2,
					// 5] gives [−10, −2].
					low = lowVal / domLowVal;
					high = highVal / domHighVal;
				}
				else
				{
					high = highVal / domLowVal;
					if (lowVal < 0)
					{
						low = lowVal / domLowVal;
					}
					else
					{
						low = lowVal / domHighVal;
					}
				}
			}
			
			return build(getValueType(), low, high, zeroBit, 0, 3);
		}

		/*
		* M_MOD is a modulo operation, i.e. `%' for binary tree uop; p73.
		* To implement M_MOD for this class, we must handle different cases.
		*
		*/
		public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doMOD(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
			long low = minTypeValue(), high = maxTypeValue();
			if (domain.getLowValue() > 0)
			{
				// With a positive divisor the remainder takes the sign of the dividend and has a
				// smaller magnitude than the divisor, so [-7, 9] % [1, 4] lies in [-3, 3].
				low = getLowValue() < 0 ? 1 - domain.getHighValue() : 0;
				high = domain.getHighValue() - 1;
			}
			
			return build(getValueType(), low, high, 0, 0, 3);
		}

        /*
		* M_ADD is a addition operation for numbers.
		*
		*/
		public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doADD(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
			IntegralDomain it = this;
			if (domain.isConstant())
			{
				long domainConstant = domain.getLowValue();
				if (domainConstant == 0)
					return this;
			}
			
			int outOfBounds = 3;
			long low, high;
			if (getValueType() == 7 || getValueType() == 8)
			{
				long hval = getHighValue();
				long lval = getLowValue();
				long rhval = domain.getHighValue();
				long rlval = domain.getLowValue();
				// Both operands have one sign, and the same sign: adding the two smallest
				// magnitudes then gives the sum nearest zero, and if even that wraps, every sum
				// wraps.
				if ((hval ^ rhval) >= 0 && (lval ^ rlval) >= 0 && (hval ^ lval) >= 0)
				{
					long tmpmax = Math.Min(abs(lval), abs(hval));
					long tmpmin = Math.Min(abs(rlval), abs(rhval));
					if (tmpmax + tmpmin < tmpmax || tmpmax + tmpmin < tmpmin)
					{
						outOfBounds = 1;
					}
				}

				{
					// No overflow is possible unless both highs are positive or both lows are
					// negative; each such pair of bounds is checked with canAdd on magnitudes.
					bool isWillWrap = true;
					if (hval > 0 && rhval > 0)
						isWillWrap = canAdd(hval, rhval);
					if (lval < 0 && rlval < 0)
						isWillWrap = isWillWrap == true?(canAdd((long) (abs(lval)), (long) (abs(rlval)))):false;
					if (isWillWrap == true)
					{
						outOfBounds = 2;
					}
				}
				
				//	 If there is no possibility of overflow/undertow, this expression is straight forward.
				if ((hval ^ rhval) < 0 || (hval + rhval ^ hval) >= 0)
				{
					if ((lval ^ rlval) < 0 || (lval + rlval ^ rlval) >= 0)
					{
						low = lval + rlval;
						high = hval + rhval;
					}
					else
					{
						low = minTypeValue();
						high = maxTypeValue();
					}
				}
				else
				{
					low = minTypeValue();
					high = maxTypeValue();
				}
			}
			else
			{
				int hval = (int) getHighValue();
				int lval = (int) getLowValue();
				int rhval = (int) domain.getHighValue();
				int rlval = (int) domain.getLowValue();
				if ((hval ^ rhval) >= 0 && (lval ^ rlval) >= 0 && (hval ^ lval) >= 0)
				{
					int tmpmax = Math.Min(abs(lval), abs(hval));
					int tmpmin = Math.Min(abs(rlval), abs(rhval));
					if (tmpmax + tmpmin < tmpmax || tmpmax + tmpmin < tmpmin)
					{
						outOfBounds = 1;
					}
				}

				{
					bool isWillWrap = true;
					if (hval > 0 && rhval > 0)
						isWillWrap = canAdd(hval, rhval);
					if (lval < 0 && rlval < 0)
						isWillWrap = isWillWrap == true?(canAdd((int) (abs(lval)), (int) (abs(rlval)))):false;
					if (isWillWrap == true)
					{
						outOfBounds = 2;
					}
				}
				
				//	 If there is no possibility of overflow/undertow, this expression is straight forward.
				if ((hval ^ rhval) < 0 || (hval + rhval ^ hval) >= 0)
				{
					if ((lval ^ rlval) < 0 || (lval + rlval ^ rlval) >= 0)
					{
						low = lval + rlval;
						high = hval + rhval;
						if (low < minTypeValue() || high > maxTypeValue())
						{
							low = minTypeValue();
							high = maxTypeValue();
						}
					}
					else
					{
						low = minTypeValue();
						high = maxTypeValue();
					}
				}
				else
				{
					low = minTypeValue();
					high = maxTypeValue();
				}
			}
			
			// A sum keeps the low zero bits that both operands share; any carry starts above them.
			// Bits above the highest unknown bit of either operand, plus one for a carry, stay
			// zero.
			long zeroBit = it.bitsMask(max(highestUnknownBit(getZeroBitMask()), highestUnknownBit(domain.getZeroBitMask())) + 1, min(lowKnownZeroBits(getZeroBitMask()), lowKnownZeroBits(domain.getZeroBitMask())));
			
			return build(getValueType(), low, high, zeroBit, 0, outOfBounds);
		}
		
		/*
		* M_SUB is a subtraction operation for numbers.
		*
		*/
		public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doSUB(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
			IntegralDomain it = this;

			if (domain.isConstant())
			{
				long domainConstant = domain.getLowValue();
				if (domainConstant == 0)
					return this;
			}
			
			int outOfBounds = 3;
			long low, high;
			if (getValueType() == 7 || getValueType() == 8)
			{
				long hval = getHighValue();
				long lval = getLowValue();
				long rhval = domain.getHighValue();
				long rlval = domain.getLowValue();
				// Subtracting operands of opposite sign adds their magnitudes, so the test on the
				// smallest magnitudes is whether every difference wraps.
				if ((hval ^ rhval) < 0 && (hval ^ lval) >= 0 && (rhval ^ rlval) >= 0)
				{
					long tmpmax = Math.Min(abs(lval), abs(hval));
					long tmpmin = Math.Min(abs(rlval), abs(rhval));
					if (tmpmax + tmpmin < tmpmax || tmpmax + tmpmin < tmpmin)
					{
						outOfBounds = 1;
					}
				}
				// The difference can overflow only at a corner where the two bounds differ in
				// sign; those magnitudes are tested with canAdd. When all signs agree, overflow is
				// impossible.
				if ((hval ^ rhval) < 0)
				{
					if (hval < 0)
					{
						if (canAdd((long) abs(rhval), (long) abs(lval)))
						{
							outOfBounds = 2;
						}
					}
					else
					{
						if (canAdd((long) abs(hval), (long) abs(rlval)))
						{
							outOfBounds = 2;
						}
					}
				}
				else if ((hval ^ rlval) < 0)
				{
					if (canAdd((long) abs(hval), (long) abs(rlval)))
					{
						outOfBounds = 2;
					}
				}
				else if ((rhval ^ lval) < 0)
				{
					if (canAdd((long) abs(rhval), (long) abs(lval)))
					{
						outOfBounds = 2;
					}
				}
				else
				{
					outOfBounds = 2;
				}
				
				//	 If there is no possibility of overflow/undertow, this expression is straight forward.
				if ((hval ^ rlval) >= 0 || (hval - rlval ^ hval) >= 0)
				{
					if ((lval ^ rhval) >= 0 || (lval - rhval ^ lval) >= 0)
					{
						low = lval - rhval;
						high = hval - rlval;
					}
					else
					{
						low = minTypeValue();
						high = maxTypeValue();
					}
				}
				else
				{
					low = minTypeValue();
					high = maxTypeValue();
				}
			}
			else
			{
				int hval = (int) getHighValue();
				int lval = (int) getLowValue();
				int rhval = (int) domain.getHighValue();
				int rlval = (int) domain.getLowValue();
				if ((hval ^ rhval) < 0 && (hval ^ lval) >= 0 && (rhval ^ rlval) >= 0)
				{
					int tmpmax = Math.Min(abs(lval), abs(hval));
					int tmpmin = Math.Min(abs(rlval), abs(rhval));
					if (tmpmax + tmpmin < tmpmax || tmpmax + tmpmin < tmpmin)
					{
						outOfBounds = 1;
					}
				}
				if ((hval ^ rhval) < 0)
				{
					if (hval < 0)
					{
						if (canAdd((int) abs(rhval), (int) abs(lval)))
						{
							outOfBounds = 2;
						}
					}
					else
					{
						if (canAdd((int) abs(hval), (int) abs(rlval)))
						{
							outOfBounds = 2;
						}
					}
				}
				else if ((hval ^ rlval) < 0)
				{
					if (canAdd((int) abs(hval), (int) abs(rlval)))
					{
						outOfBounds = 2;
					}
				}
				else if ((rhval ^ lval) < 0)
				{
					if (canAdd((int) abs(rhval), (int) abs(lval)))
					{
						outOfBounds = 2;
					}
				}
				else
				{
					outOfBounds = 2;
				}
				
				//	 If there is no possibility of overflow/undertow, this expression is straight forward.
				if ((hval ^ rlval) >= 0 || (hval - rlval ^ hval) >= 0)
				{
					if ((lval ^ rhval) >= 0 || (lval - rhval ^ lval) >= 0)
					{
						low = lval - rhval;
						high = hval - rlval;
						if (low < minTypeValue() || high > maxTypeValue())
						{
							low = minTypeValue();
							high = maxTypeValue();
						}
					}
					else
					{
						low = minTypeValue();
						high = maxTypeValue();
					}
				}
				else
				{
					low = minTypeValue();
					high = maxTypeValue();
				}
			}
			
			long zeroBit;
			// Zero-bit propagation is used only when the difference cannot be negative; a negative
			// result sets the high bits, so no bit is known zero.
			if (low >= 0)
			{
				zeroBit = it.bitsMask(max(highestUnknownBit(getZeroBitMask()), highestUnknownBit(domain.getZeroBitMask())) + 1, min(lowKnownZeroBits(getZeroBitMask()), lowKnownZeroBits(domain.getZeroBitMask())));
			}
			else
			{
				zeroBit = 0;
			}
			
			return build(getValueType(), low, high, zeroBit, 0, outOfBounds);
		}

        /// <summary> M_SHL is a left shift operation for the numbers.</summary>
        /// <param name="domain">An integer domain of shift</param>
		public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doShiftLeft(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
			IntegralDomain fdLeft = this;

			// Handle constant shift left operator special here 
			if (domain.isConstant())
			{
				long sConstant = domain.getLowValue();
				if (sConstant == 0)
					return this;
				// A left shift by s brings in s zero bits at the bottom and moves the known zeros
				// up with the rest; for example, shifting by 3 adds the mask 0b111.
				long zeroBit = getZeroBitMask() << (int) sConstant | ((1L << (int) sConstant) - 1);
				if ((zeroBit & typeValueMask()) == typeValueMask())
				{
					return fdLeft.zeroConstant();
				}
				long onesBit = getOnesBitMask() << (int) sConstant & typeValueMask();
				
				// The range falls back to the full type range because shifted-out bits make bounds
				// unknown; only the bit knowledge is kept.
				return build(getValueType(), minTypeValue(), maxTypeValue(), zeroBit, onesBit, 3);
			}
			else
			{
				return defaultDomainFor(getValueType());
			}
		}

        /// <summary> M_SHR is a signed right shift operation on the numbers.</summary>
        /// <param name="domain">An integer domain of shift</param>
		public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doShiftRight(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{

			// Handle constant shift right operator special here 
			if (domain.isConstant())
			{
				long sConstant = domain.getLowValue();
				if (sConstant == 0)
					return this;
				// The shift amount is reduced modulo the type width, so a shift by the width
				// itself is treated as a shift by zero.
				int shift_amt = ((int) domain.getLowValue()) % bitSize();
				if (shift_amt == 0)
					return this;
				// High bits are the same as the sign bit. Everything else is a
				// straightforward shift
				long zeroBit = (~getZeroBitMask()) >> shift_amt;
				zeroBit = ~zeroBit;
				long onesBit = (long) ((ulong) getOnesBitMask() >> shift_amt);
				long low = getLowValue() >> shift_amt;
				long high = getHighValue() >> shift_amt;
				
				return build(getValueType(), low, high, zeroBit, onesBit, 3);
			}
			else
			{
				// A variable shift is bounded only when every amount lies in [0, bitSize()); a
				// non-negative value shrinks most with the largest amount, a negative one with the
				// smallest.
				if (domain.getLowValue() >= 0 && domain.getHighValue() < bitSize())
				{
					long zeroBit = -1;
					if (getLowValue() >= 0)
						zeroBit -= (long) ((ulong) ((1L << bitSize()) - 1) >> ((int) domain.getLowValue()));
					else
						zeroBit = 0;
					long high;
					if (getHighValue() >= 0)
						high = getHighValue() >> ((int) domain.getLowValue());
					else
						high = getHighValue() >> ((int) domain.getHighValue());
					long low;
					if (getLowValue() >= 0)
						low = getLowValue() >> ((int) domain.getHighValue());
					else
						low = getLowValue() >> ((int) domain.getLowValue());
					return build(getValueType(), low, high, zeroBit, 0, 3);
				}
				return (defaultDomainFor(getValueType()));
			}
		}

		// Determines which bits in a value are guaranteed zero
		// when that value is shifted right with zero bits filling
		// high order bits.

        /// <summary> <code>M_SHRR</code> is an unsigned right shift operation on the
		/// numbers.
		/// </summary>
		/// <param name="domain">An integer domain of shift</param>
		public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doUnsignedShiftRight(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
            // Handle constant shift right operator special here 
            if (domain.isConstant())
            {
                long sConstant = domain.getLowValue();
                if (sConstant == 0)
                    return this;
                int shift_amt = (int) (sConstant % bitSize());
                if (shift_amt == 0)
                    return this;
                // High bits are known zero. Everything else is a straight shift
                long zeroBit = ~((long) ((ulong) (~getZeroBitMask()) >> shift_amt));
                long onesBit = (long) ((ulong) (getOnesBitMask() & typeValueMask()) >> shift_amt);
				long low;
				long high;

                // A range that crosses zero takes in negative values that become large unsigned
                // ones, so the result covers zero up to the all-ones pattern shifted right.
                if (getLowValue() < 0 && getHighValue() >= 0)
                {
                    low = 0;
                    high = (long) ((ulong) (-1L & typeValueMask()) >> shift_amt);
                }
                else
                {
                    long tmplow = (long) ((ulong) (getLowValue() & typeValueMask()) >> shift_amt);
                    long tmphigh = (long) ((ulong) (getHighValue() & typeValueMask()) >> shift_amt);
                    // Reading values as unsigned can reverse their order, so the two shifted
                    // bounds are sorted again.
                    low = Math.Min(tmplow, tmphigh);
                    high = Math.Max(tmplow, tmphigh);
                }

                return build(getValueType(), low, high, zeroBit, onesBit, 3);
            }
            else
            {
				return defaultDomainFor(getValueType());
            }
		}

		// For this algorithm, see Abstract Interpretation of Logic
		// Programs, Springer-Verlag INC. New-York 1992 p75.
		public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doBAND(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
        {
            long zeroBit, onesBit;
            // See whether the other side is the constant zero.
            if (domain.isConstant())
            {
                long rconZero = domain.getLowValue();
                if (rconZero == 0)
                    return domain;
            }
            // An AND result bit is zero if it is zero in either operand, and one only if it is one
            // in both.
            zeroBit = getZeroBitMask() | domain.getZeroBitMask();
            onesBit = getOnesBitMask() & domain.getOnesBitMask();

            long low, high;
            // If either operand is non-negative, the sign bit of the result is clear, so the
            // result is at least the known ones bits.
            if (getLowValue() >= 0 || domain.getLowValue() >= 0)
                low = onesBit;
            else
                low = minTypeValue() | onesBit;
            if (getHighValue() < 0 && domain.getHighValue() < 0)
            {
                high = 0;
            }
            else if (getLowValue() >= 0 && domain.getLowValue() >= 0)
            {
                high = valueMask(getHighValue()) & valueMask(domain.getHighValue()) & (~zeroBit);
            }
            else
            {
                long lhmask = valueMask(getHighValue());
                long rhmask = valueMask(domain.getHighValue());
                // A negative high mask means that side may be negative; it is capped at its type
                // maximum before the OR.
                if (lhmask < 0)
                    lhmask = maxTypeValue();
                if (rhmask < 0)
                    rhmask = domain.maxTypeValue();
                high = (lhmask | rhmask) & (~zeroBit);
            }
            return build(getValueType(), low, high, zeroBit, onesBit, 2);
		}

        // For this algorithm see Abstract Interpretation of Logic
        // Programs, Springer-Verlag INC. New-York 1992 p75.
        public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doBOR(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
        {
			long zeroBit, onesBit;
            // See whether the other side is the constant zero.
            if (domain.isConstant())
            {
                long rconZero = domain.getLowValue();
                if (rconZero == 0)
                    return this;
            }
            // An OR result bit is zero only if zero in both operands and one if one in either.
            zeroBit = getZeroBitMask() & domain.getZeroBitMask();
            onesBit = getOnesBitMask() | domain.getOnesBitMask();

            long low = Math.Min(this.getLowValue(), domain.getLowValue()) | onesBit;
            long high;
            // A possibly negative operand can set the sign bit, so only the known zero bits limit
            // the upper bound.
            if (getHighValue() < 0 || domain.getHighValue() < 0)
            {
                high = (-1) & (~zeroBit);
            }
            else
            {
                high = (valueMask(this.getHighValue()) | domain.getHighValue()) & (~zeroBit);
            }
            return build(getValueType(), low, high, zeroBit, onesBit, 2);
        }

        // For this algorithm see Abstract Interpretation of Logic
        // Programs, Springer-Verlag INC. New-York 1992 p75.
        public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doBXOR(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
        {
            // An XOR result bit is known zero when both inputs are known equal, and known one when
            // they are known different.
            long zeroBit = ((getZeroBitMask() & domain.getZeroBitMask()) | (getOnesBitMask() & domain.getOnesBitMask()));
            long onesBit = ((getZeroBitMask() & domain.getOnesBitMask()) | (getOnesBitMask() & domain.getZeroBitMask()));
            long low = minTypeValue() | onesBit;
            long high = maxTypeValue() & (~zeroBit);
            return build(getValueType(), low, high, zeroBit, onesBit, 2);
		}

		
		/* A binary tree M_LT is the less than (signed) operation, i.e <; p74.
		*
		*/
		public virtual com.elrevia.velbero.dataflow.values.AptBooleanDomain doLT(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
			if (getHighValue() < domain.getLowValue())
			{
				return BooleanConstant.forTrue();
			}
			if (getLowValue() >= domain.getHighValue())
			{
				return BooleanConstant.forFalse();
			}
			
			return BooleanDomain.getDefault();
		}

		
		/* A binary tree M_GT is the greater than (signed) operation, i.e >; p74.
		*
		*/
		public virtual com.elrevia.velbero.dataflow.values.AptBooleanDomain doGT(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
			if (getLowValue() > domain.getHighValue())
			{
				return BooleanConstant.forTrue();
			}
			if (getHighValue() <= domain.getLowValue())
			{
				return BooleanConstant.forFalse();
			}
			
			return BooleanDomain.getDefault();
		}

		
		/* A binary tree M_LE is the less than or equal (signed) operation, i.e <=; p74.
		*
		*/
		public virtual com.elrevia.velbero.dataflow.values.AptBooleanDomain doLE(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
			if (getHighValue() <= domain.getLowValue())
			{
				return BooleanConstant.forTrue();
			}
			if (getLowValue() > domain.getHighValue())
			{
				return BooleanConstant.forFalse();
			}
			
			return BooleanDomain.getDefault();
		}

		
		/* A binary tree M_GE is the greater than or equal (signed) operation, i.e >=; p73.
		*
		*/
		public virtual com.elrevia.velbero.dataflow.values.AptBooleanDomain doGE(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
			if (getLowValue() >= domain.getHighValue())
			{
				return BooleanConstant.forTrue();
			}
			if (getHighValue() < domain.getLowValue())
			{
				return BooleanConstant.forFalse();
			}
			
			return BooleanDomain.getDefault();
		}
		
		/* M_EQ is the  signed equal operation, i.e ==; p74.  For this algorithm, see
		*      Abstract Interpretation of Logic Programs, Springer
		*      verlag INC. NewYork, 1992
		*/
		public virtual com.elrevia.velbero.dataflow.values.AptBooleanDomain doEQ(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
			// The values can never be equal if the ranges do not overlap or a bit is known one on
			// one side and known zero on the other; otherwise the result is unknown.
			if (getHighValue() < domain.getLowValue() || getLowValue() > domain.getHighValue() || (getOnesBitMask() & domain.getZeroBitMask() & typeValueMask()) != 0 || (getZeroBitMask() & domain.getOnesBitMask() & typeValueMask()) != 0)
			{
				return BooleanConstant.forFalse();
			}
			else
			{
				return BooleanDomain.getDefault();
			}
		}

		/* M_NE is the not equal operator for numbers; p74.  For this algorithm, see
		*      Abstract Interpretation of Logic Programs, Springer
		*      verlag INC. NewYork, 1992, p76.
		*/
		public virtual com.elrevia.velbero.dataflow.values.AptBooleanDomain doNE(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain)
		{
			if (getHighValue() < domain.getLowValue() || getLowValue() > domain.getHighValue() || (getOnesBitMask() & domain.getZeroBitMask() & typeValueMask()) != 0 || (getZeroBitMask() & domain.getOnesBitMask() & typeValueMask()) != 0)
			{
				return BooleanConstant.forTrue();
			}
			else
			{
				return BooleanDomain.getDefault();
			}
		}

        ///<summary> <code>M_NEG</code> is a negation operation; p79.</summary>
        public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doNEG()
        {
            IntegralDomain result = this;
            long low, high;
            int outOfBounds = 2;
            // Negating the type minimum wraps to itself, so the result widens to the full range
            // with an undecided overflow flag.
            if (getLowValue() == minTypeValue())
            {
                low = minTypeValue();
                high = maxTypeValue();
                outOfBounds = 3;
            }
            else
            {
                low = -getHighValue();
                high = -getLowValue();
            }
            return result.withRange(low, high, outOfBounds);
        }

        // M_COM is a bit-wise compliment operation; p80.
        public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doCOM()
        {
            // In two's complement ~x = −x − 1, so the bounds swap and are mapped; the known zero
            // and ones masks also swap.
            return build(getValueType(), -getHighValue() - 1, -getLowValue() - 1, getOnesBitMask(), getZeroBitMask(), 2);
        }

        // M_INC is the increment operation; p70.
        public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doINC()
        {
            IntegralDomain result = this;
            long low, high;
            int outOfBounds = 2;
            // Incrementing the type maximum wraps to the minimum, so the low bound drops to the
            // minimum.
            if (getHighValue() == maxTypeValue())
            {
                low = minTypeValue();
                high = getHighValue();
                outOfBounds = 3;
            }
            else
            {
                low = getLowValue() + 1;
                high = getHighValue() + 1;
            }
            return result.withRange(low, high, outOfBounds);
        }

        // M_DEC is the decrement operation; p70.
        public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain doDEC()
        {
            IntegralDomain result = this;
            long low, high;
            int outOfBounds = 2;
            if (getLowValue() == minTypeValue())
            {
                low = minTypeValue();
                high = maxTypeValue();
                outOfBounds = 3;
            }
            else
            {
                low = getLowValue() - 1;
                high = getHighValue() - 1;
            }
            return result.withRangeBelow(low, high, outOfBounds);
        }

        /// <summary> INTERSECT_INT_VAL is the intersection on the PosDomain and an interval range.</summary>
		/// <returns> The given domain if the range does not narrow it, otherwise a
		/// domain formed by the intersection of the specified range and the domain.
		/// </returns>
		public static com.elrevia.velbero.dataflow.values.AptIntegralDomain intersectRange(com.elrevia.velbero.dataflow.values.AptIntegralDomain domain, long lowValueArg, long highValueArg)
		{
			long tempLowValue = max(lowValueArg, domain.getLowValue());
			long tempHighValue = min(highValueArg, domain.getHighValue());
			
			// The incoming domain is returned unchanged, bit masks included, when the range does
			// not narrow it; a narrowed result drops the bit masks.
			if (tempLowValue == domain.getLowValue() && tempHighValue == domain.getHighValue())
			{
				return domain;
			}
			
			return build(domain.getValueType(), tempLowValue, tempHighValue, 0, 0, 2);
		}

		/* Returns the zero constant for this type. */
        private com.elrevia.velbero.dataflow.values.AptIntegralDomain zeroConstant()
        {
            switch (getValueType())
            {

                case 1:
                    return new I1Constant(0);

                case 3:
                    return new I2Constant(0);

                case 5:
                    return new I4Constant(0);

                case 7:
                    return new I8Constant(0L);

                case 2:
                    return new U1Constant(0);

                case 9:
                    return new CharConstant('\0');

                case 4:
                    return new I2Constant(0);

                case 6:
                    return new I4Constant(0);

                case 8:
                    return new U8Constant(0L);

                default:
                    return null;
            }
        }

        /// <summary> GET_SIGN determines the sign of the number: true if the sign bit is set.</summary>
        /// <param name="number">An integer number</param>
		private bool isSignBitSet(long number)
		{
			return ((1L << (bitSize() - 1)) & number) == 0?false:true;
		}

        /// <summary> MASK_OF_VALUE is the bits which ensure the desired value is positive or negative.</summary>
        /// <returns> The mask of value (bits that are zero in the desired value)
		/// </returns>
		/// <param name="value">the integer value wanted. If it is less than zero, return
		/// 0. If it is not less than <code>bitSize()</code>, return
		/// <code>typeValueMask()</code>.
		/// </param>
		private long lowBitsMask(int value)
		{
			if (value < 0)
			{
				return 0;
			}
			if (value >= bitSize())
			{
				return typeValueMask();
			}
			// This gives a mask of the low 'value' bits; for example, 3 gives 0b111.
			return (1L << value) - 1;
		}

        /// <summary> MASK_OF_VALUE is the bits which ensure the desired value is positive or negative.</summary>
        /// <returns> The mask of value (bits that are zero in the desired value)
		/// </returns>
		/// <param name="high">the integer value wanted. If it is less than zero, the low part
		/// is 0. If it is not less than <code>bitSize()</code>, it is
		/// <code>typeValueMask()</code>.
		/// </param>
		/// <param name="low">Value where to begin mask.
		/// </param>
		private long bitsMask(int low, int high)
		{
			long mask;
			if (high < 0)
			{
				mask = 0;
			}
			else if (high >= bitSize())
			{
				mask = typeValueMask();
			}
			else
			{
				mask = (1L << high) - 1;
			}
			// Bits above position low are set too, so together with the low 'high' bits they make
			// the mask.
			if (low >= 0 && low + 1 < bitSize())
			{
				mask = mask | (-1L - ((1L << (low + 1)) - 1));
			}
			return mask;
		}

		private static long max(long l, long h)
		{
			return (l > h)?l:h;
		}
		private static int max(int l, int h)
		{
			return (l > h)?l:h;
		}
		private static long min(long l, long h)
		{
			return (l < h)?l:h;
		}
		private static int min(int l, int h)
		{
			return (l < h)?l:h;
		}
		private static long abs(long l)
		{
			// Int64.MinValue has no positive counterpart, so it maps to MaxValue instead of
			// wrapping back to itself; every overflow estimate built on abs relies on this.
			return (l == System.Int64.MinValue)?System.Int64.MaxValue:((l < 0)?- l:l);
		}
		private static int abs(int l)
		{
			// Int32.MinValue maps to Int32.MaxValue for the same reason, so the 32-bit paths never
			// feed a negative magnitude into their products.
			return (l == System.Int32.MinValue)?System.Int32.MaxValue:((l < 0)?- l:l);
		}
		
		// Returns false if the sum overflows.
		private static bool canAdd(long a, long b)
		{
			// Callers pass only non-negative magnitudes, so a sum that wraps comes out smaller
			// than one of its operands; for example MaxValue + 1 wraps to MinValue, which is below
			// a.
			return (a + b < a || a + b < b)?false:true;
		}
		
		private static bool canAdd(int a, int b)
		{
			return (a + b < a || a + b < b)?false:true;
		}



		/* Gets around problems with doing divides in asymetric directions */
		public static bool canMultiply(long a, long b)
		{
			// A zero factor can never overflow, and returning early here also keeps the divisions
			// below from dividing by zero.
			if (a == 0 || b == 0)
			{
				return true;
			}
			// Minus one is handled apart because MinValue / -1 itself overflows, and -1 * MinValue
			// is the only product with a -1 factor that wraps.
			if (a == - 1)
			{
				return (b != System.Int64.MinValue)?true:false;
			}
			if (b == - 1)
			{
				return (a != System.Int64.MinValue)?true:false;
			}
			// Each bound is found by dividing the type limit by b rather than multiplying a by b,
			// so the test itself cannot overflow; for example with b = 2, a may be at most
			// Int64.MaxValue / 2.
			if (a > 0)
			{
				if (b > 0)
					return (a > System.Int64.MaxValue / b)?false:true;
				else
					return (a > System.Int64.MinValue / b)?false:true;
			}
			else
			{
				// With a negative and b negative the product is positive, so the limit is MaxValue
				// / b, which is negative, and a must not fall below it.
				if (b > 0)
					return (a < System.Int64.MinValue / b)?false:true;
				else
					return (a < System.Int64.MaxValue / b)?false:true;
			}
		}

				
		/* Returns the outOfBounds flag for integral type. */
		public virtual int getOutOfBounds()
		{
			return outOfBounds;
		}
		
		/// <summary> Returns true if the value is a full domain.</summary>
		public override bool isFullDomain()
		{
			return (getHighValue() == maxTypeValue() && getLowValue() == minTypeValue() && getZeroBitMask() == 0 && getOnesBitMask() == 0) ? true : false;
		}
		
		/* Prints a one-line summary of this domain. */
		public override void printBrief(java.io.PrintStream @out)
		{
            @out.print("integral domain type = " + getValueType() + " [" + getLowValue() + ", " + getHighValue() + "]");
		}
		
		/// <summary> Returns true if the domain may contain the range passed as arg.
		/// Default impl simply returns <code>false</code> -- override in subclasses as needed.
		/// </summary>
		/// <param name="low">low range limit
		/// </param>
		/// <param name="high">high range limit
		/// </param>
		public virtual bool mayContain(long low, long high)
		{
			return false;
		}
		
		/* Converts this object to an <code>AptIntegralDomain</code>. */
		public override com.elrevia.velbero.dataflow.values.AptIntegralDomain asIntegral()
		{
			return this;
		}
		
		public static IntegralDomain build(int type, long l, long h, long c, long s, int oob)
		{
			IntegralDomain result;
			switch (type)
			{
				
				case 1:  result = I1Domain.build((sbyte) l, (sbyte) h, (sbyte) c, (sbyte) s);  break;
				
				case 2:  result = U1Domain.build((short) l, (short) h, (short) c, (short) s);  break;
				
				case 3:  result = I2Domain.build((short) l, (short) h, (short) c, (short) s);  break;
				
				case 4:  result = U2Domain.build((int) l, (int) h, (int) c, (int) s);  break;
				
				case 5:  result = I4Domain.build((int) l, (int) h, (int) c, (int) s);  break;
				
				case 6:  result = U4Domain.build(l, h, c, s);  break;
				
				case 7:  result = I8Domain.build(l, h, c, s);  break;
				
				case 8:  result = U8Domain.build(l, h, c, s);  break;
				
				case 9:  result = CharDomain.build((char) l, (char) h, (char) c, (char) s);  break;
				
				default: throw new java.lang.Error("Bad internal type " + type);
			}

			// The overflow flag is set on the built instance after the subtype's build call
			// returns.
			result.outOfBounds = oob;
			return result;
		}

        public static IntegralDomain defaultDomainForArrayIndex()
        {
            return arrayIndexDomain;
        }

		public static IntegralDomain defaultDomainFor(int type)
		{
			switch (type)
			{
				
				case 1:  return I1Domain.getDefault();
				
				case 2:  return U1Domain.getDefault();
				
				case 3:  return I2Domain.getDefault();
				
				case 4:  return U2Domain.getDefault();
				
				case 5:  return I4Domain.getDefault();
				
				case 6:  return U4Domain.getDefault();
				
				case 7:  return I8Domain.getDefault();
				
				case 8:  return U8Domain.getDefault();
				
				case 9:  return CharDomain.getDefault();
				
				default: throw new java.lang.Error("Bad internal type " + type);
			}
		}

		public static IntegralDomain emptyDomainFor(int type)
		{
			switch (type)
			{
				
				case 1:  return I1Domain.getEmpty();
				
				case 2:  return U1Domain.getEmpty();
				
				case 3:  return I2Domain.getEmpty();
				
				case 4:  return U2Domain.getEmpty();
				
				case 5:  return I4Domain.getEmpty();
				
				case 6:  return U4Domain.getEmpty();
				
				case 7:  return I8Domain.getEmpty();
				
				case 8:  return U8Domain.getEmpty();
				
				// Type 9 gives CharDomain's default domain here, not an empty one.
				case 9:  return CharDomain.getDefault();
				
				default: throw new java.lang.Error("Bad internal type " + type);
			}
		}
	}
}
