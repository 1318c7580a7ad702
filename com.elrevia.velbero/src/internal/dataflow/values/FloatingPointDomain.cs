/*
 * Serves as the base for float and double domains. It holds the state mask shared by every
 * subclass and supplies the rules that need only bounds and flags: emptiness, intersection, join
 * and the six comparisons. Subclasses provide the bounds and the arithmetic. Set results are
 * rebuilt through build, which picks DoubleDomain or FloatDomain by value type. Comparisons give a
 * constant true or false only when the ranges settle the question; otherwise they return the
 * unknown boolean default.
 */
using System;




using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.apt;
namespace com.elrevia.velbero.@internal.dataflow.values
{
    /*
     * Represents the set of valid floating point values
     * including NaN, -inf, +inf. where NaN does not equal
     * itself, -inf equals itself, etc.
     * So this is how we're going to represent the set:
     * bit masks to indicate whether the range maybe -inf, +inf, NaN
     * and two floating point numbers which represent the low and high
     * of the range of numbers (inclusive)
     *
     * So each of these is a valid range:
     * low == high (constant)
     * low < high (range)
     * low > high (empty)
     */
	public abstract class FloatingPointDomain : ValueDomain, AptFloatingPointDomain
	{
		/// <summary>
		/// The accessors below read these bits: 1 and 2 mean the value may be +Infinity or
		/// -Infinity, 4 may be NaN, 8 and 16 contains +Infinity or -Infinity, 32 contains NaN and
		/// 64 contains zero.
		/// </summary>
		public int stateMask;
		// for subclasses to specify
		public abstract AptFloatingPointDomain selfDefault();
		public abstract AptFloatingPointDomain doADD(AptFloatingPointDomain domain);
		public abstract AptFloatingPointDomain doDEC();
		public abstract AptFloatingPointDomain doDIV(AptFloatingPointDomain domain);
		public abstract AptFloatingPointDomain doINC();
		public abstract AptFloatingPointDomain doMOD(AptFloatingPointDomain domain);
		public abstract AptFloatingPointDomain doMUL(AptFloatingPointDomain domain);
		public abstract AptFloatingPointDomain doNEG();
		public abstract AptFloatingPointDomain doPOW(AptFloatingPointDomain domain);
		public abstract AptFloatingPointDomain doSUB(AptFloatingPointDomain domain);
		public abstract double getHighValue();
		public abstract double getLowValue();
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

		public override bool isEmpty()
		{
			return this.getLowValue() > this.getHighValue();
		}

		public static AptValueDomain intersectRange(AptFloatingPointDomain domain, double low, double high)
		{
			// Clamps the domain to [low,high] and keeps its mask; bounds that meet give a
			// constant, and bounds that cross give an empty domain.
			return FloatingPointDomain.build(domain.getValueType(), domain.getStateMask(),System.Math.Max(low,domain.getLowValue()),System.Math.Min(high,domain.getHighValue()));
		}

		public virtual AptValueDomain intersect0(AptFloatingPointDomain domain)
		{
			// Intersection keeps only the flags both sides hold and the overlapping bounds, e.g.
			// [1,5] and [3,9] give [3,5]. Disjoint ranges leave low above high, which isEmpty
			// treats as empty.
			return FloatingPointDomain.build(this.getValueType(),stateMask & domain.getStateMask(), System.Math.Max(this.getLowValue(),domain.getLowValue()),System.Math.Min(this.getHighValue(),domain.getHighValue()));
		}

		public virtual AptValueDomain join0(AptFloatingPointDomain domain)
		{
			// Join keeps any flag either side holds and the hull of the bounds, e.g. [1,2] and
			// [5,6] give [1,6].
			return FloatingPointDomain.build(this.getValueType(),stateMask | domain.getStateMask(), System.Math.Min(this.getLowValue(),domain.getLowValue()),System.Math.Max(this.getHighValue(),domain.getHighValue()));
		}

		public virtual AptBooleanDomain doLT(AptFloatingPointDomain domain)
		{
			// The answer is decided from bounds alone: [5,9] < [1,5] is false since 5 >= 5, [1,2]
			// < [3,4] is true, and overlapping ranges give the unknown default.
			if (this.getLowValue() >= domain.getHighValue())
			{
				return BooleanConstant.forFalse();
			}
			if (this.getHighValue() < domain.getLowValue())
			{
				return BooleanConstant.forTrue();
			}
			else
			{
				return BooleanDomain.getDefault();
			}
		}

		public virtual AptBooleanDomain doGT(AptFloatingPointDomain domain)
		{
			if (this.getLowValue() > domain.getHighValue())
			{
				return BooleanConstant.forTrue();
			}
			if (this.getHighValue() <= domain.getLowValue())
			{
				return BooleanConstant.forFalse();
			}
			else
			{
				return BooleanDomain.getDefault();
			}
		}

		public virtual AptBooleanDomain doLE(AptFloatingPointDomain domain)
		{
			if (this.getLowValue() > domain.getHighValue())
			{
				return BooleanConstant.forFalse();
			}
			// Touching bounds count toward true here, so [1,3] <= [3,5] is true, whereas doLT
			// would call [1,3] < [3,5] unknown.
			if (this.getHighValue() <= domain.getLowValue())
			{
				return BooleanConstant.forTrue();
			}
			else
			{
				return BooleanDomain.getDefault();
			}
		}

		public virtual AptBooleanDomain doGE(AptFloatingPointDomain domain)
		{
			if (this.getLowValue() >= domain.getHighValue())
			{
				return BooleanConstant.forTrue();
			}
			if (this.getHighValue() < domain.getLowValue())
			{
				return BooleanConstant.forFalse();
			}
			else
			{
				return BooleanDomain.getDefault();
			}
		}

		public virtual AptBooleanDomain doEQ(AptFloatingPointDomain domain)
		{
			// A NaN constant never equals anything, so the answer is false; an infinite constant
			// gives unknown.
			if (domain.isConstant())
			{
				if (System.Double.IsNaN(domain.getLowValue()))
				{
					return BooleanConstant.forFalse();
				}
				else
				{
					if (System.Double.IsInfinity(domain.getLowValue()))
					{
						return BooleanDomain.getDefault();
					}
				}
			}
			// can we ever conclude that two ranges are equal?
			if (domain.getHighValue() < this.getLowValue() || domain.getLowValue() > this.getHighValue())
			{
				return BooleanConstant.forFalse();
			}
			return BooleanDomain.getDefault();
		}

		public virtual AptBooleanDomain doNE(AptFloatingPointDomain domain)
		{
			if (domain.isConstant())
			{
				// NaN compares unequal to every value, so the answer is true.
				if (System.Double.IsNaN(domain.getLowValue()))
				{
					return BooleanConstant.forTrue();
				}
				else
				{
					if (System.Double.IsInfinity(domain.getLowValue()))
					{
						return BooleanDomain.getDefault();
					}
				}
			}
			// can we ever conclude that two ranges are equal?
			if (domain.getHighValue() < this.getLowValue() || domain.getLowValue() > this.getHighValue())
			{
				return BooleanConstant.forTrue();
			}
			return BooleanDomain.getDefault();
		}

		public virtual bool mayBePositiveInfinity()
		{
			return (this.stateMask & 1) != 0;
		}

		public virtual bool mayBeNegativeInfinity()
		{
			return (this.stateMask & 2) != 0;
		}

		public virtual bool mayBeNaN()
		{
			return (this.stateMask & 4) != 0;
		}

		public virtual bool containsPositiveInfinity()
		{
			return (this.stateMask & 8) != 0;
		}

		public virtual bool containsNegativeInfinity()
		{
			return (this.stateMask & 16) != 0;
		}

		public virtual bool containsNaN()
		{
			return (this.stateMask & 32) != 0;
		}

		public virtual bool containsZero()
		{
			return (this.stateMask & 64) != 0;
		}

		public static AptFloatingPointDomain build(int type, int mask, double lowValue, double highValue)
		{
			// DOUBLE keeps double bounds; any other type narrows them to float.
			return type == (int) FloatTypeConstants.DOUBLE?
			(DoubleDomain.build(mask,lowValue,highValue))
			:(FloatDomain.build(mask,(float) lowValue,(float) highValue));
		}

		public virtual int getStateMask()
		{
			return stateMask;
		}

		public static int invertMask(int mask)
		{
			// Swaps the sign of the infinity flags, e.g. 9 (contains and may be +Infinity) becomes
			// 18. Each pair is flipped by XOR only when exactly one of its bits is set.
			if ((mask & 3) != 0 && (mask & 3) != 3)
				mask ^= 3;
			if ((mask & 24) != 0 && (mask & 24) != 24)
				mask ^= 24;
			return mask;
		}

		public override System.String printBrief(int language)
		{
			java.lang.StringBuffer buffer = new java.lang.StringBuffer();
			buffer.append("floating point domain =  [low:").append(getLowValue());
			buffer.append(", high:").append(getHighValue());
			buffer.append(", Contains NaN:").append(containsNaN());
			buffer.append(", Maybe NaN:").append(mayBeNaN());
			buffer.append(", Contains +Infinity:").append(containsPositiveInfinity());
			buffer.append(", Maybe +Infinity:").append(mayBePositiveInfinity());
			buffer.append(", Contains -Infinity:").append(containsNegativeInfinity());
			buffer.append(", Maybe -Infinity:").append(mayBeNegativeInfinity());
			buffer.append(", Contains zerro:").append(containsZero());
			buffer.append("]");
			return buffer.ToString();
		}

		public virtual bool equals0(AptFloatingPointDomain domain)
		{
			// Two domains are equal when their masks match and either both highs are NaN or both
			// bounds are equal.
			return this.stateMask == domain.getStateMask() && (System.Double.IsNaN(this.getHighValue()) && System.Double.IsNaN(domain.getHighValue()) || (this.getHighValue() == domain.getHighValue() && this.getLowValue() == domain.getLowValue()));
		}

		public FloatingPointDomain(int mask)
		{
			this.stateMask = mask;
		}

		/// <summary>
		/// Without an explicit mask, a domain may be +Infinity, -Infinity or NaN (7).
		/// </summary>
		public FloatingPointDomain():this(7)
		{
		}
	}
}
