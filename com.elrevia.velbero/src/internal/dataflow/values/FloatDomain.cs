/*
 * Represents a float interval plus a state mask and supplies interval arithmetic. Each operation
 * combines the operands' bounds and mask bits into a new FloatDomain, or into a FloatConstant
 * where the result is a single value. The other operand's bounds are read as doubles and narrowed
 * to float, so any AptFloatingPointDomain can be combined. Range results drop the contains-zero
 * flag (64) unless a rule sets it, and NaN flags (36) generally carry over from either operand.
 */
using System;





using AptFloatingPointDomain = com.elrevia.velbero.dataflow.values.AptFloatingPointDomain;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class FloatDomain : FloatingPointDomain
	{
		public float lowValue;
		public float highValue;
		public override double minTypeValue()
		{
			return (double) - float.MaxValue;
		}

		public override double maxTypeValue()
		{
			return (double) float.MaxValue;
		}

		public override double getLowValue()
		{
			return this.lowValue;
		}

		public override double getHighValue()
		{
			return this.highValue;
		}

		public override AptType frontEndType()
		{
			return AptTypeImpl.Float;
		}

		public override int getValueType()
		{
			return (int) FloatTypeConstants.FLOAT;
		}

		public static FloatDomain getDefault()
		{
			// The full range uses the parameterless base constructor, so its mask is 7: it may be
			// +Infinity, -Infinity or NaN.
			return new FloatDomain((float) - float.MaxValue,(float) float.MaxValue);
		}

		public static FloatDomain getEmpty()
		{
			// The bounds are reversed and the mask is 0, which isEmpty reports as empty.
			return new FloatDomain((float) float.MaxValue,(float) - float.MaxValue,0);
		}

		public static AptFloatingPointDomain build(float lowValue, float highValue)
		{
			// Passes 2 when low is -Infinity, otherwise 1 when high is +Infinity, otherwise 0, as
			// the mask argument.
			return FloatDomain.build(lowValue != System.Single.NegativeInfinity?(highValue != System.Single.PositiveInfinity?0:1):2,lowValue,highValue);
		}

		public static AptFloatingPointDomain build(int mask, float lowValue, float highValue)
		{
			// Equal bounds give a FloatConstant with a mask taken from the value; any other pair
			// gives a FloatDomain with the default mask 7.
			return lowValue == highValue?new FloatConstant(lowValue): new FloatDomain(lowValue,highValue);
		}

		public override AptFloatingPointDomain selfDefault()
		{
			return FloatDomain.getDefault();
		}

		public override AptFloatingPointDomain doADD(AptFloatingPointDomain domain)
		{
			// Bounds add pairwise, e.g. [1,2] + [3,4] gives [4,6], and the masks are ORed with
			// contains-zero cleared.
			return new FloatDomain(this.lowValue + (float) domain.getLowValue(), this.highValue + (float) domain.getHighValue(),(this.getStateMask() | domain.getStateMask()) & ~64);
		}

		public override AptFloatingPointDomain doDEC()
		{
			return new FloatDomain(this.lowValue - 1f,this.highValue - 1f,(this.getStateMask()) & ~64);
		}

		public override AptFloatingPointDomain doDIV(AptFloatingPointDomain domain)
		{
			float low1 = this.lowValue;
			float high1 = this.highValue;
			float low2 = (float) domain.getLowValue();
			float high2 = (float) domain.getHighValue();
			// Every result below keeps the NaN flags of both operands; the cases pick bounds by
			// the signs of the divisor and the dividend.
			int tempBitMask = (this.stateMask | domain.getStateMask()) & 36;
			if (low2 > 0f)
			{
				// Divisor strictly positive: a non-negative dividend puts its smallest value over
				// the largest divisor, e.g. [2,8] / [1,4] gives [0.5,8].
				if (low1 >= 0f)
				{
					return new FloatDomain(low1 / high2,high1 / low2,tempBitMask | (getStateMask() & 1));
				}
				else
				{
					if (high1 <= 0f)
					{
						// e.g. [-8,-2] / [1,4] gives [-8,-0.5]; a dividend straddling zero divides
						// both ends by low2, so [-4,6] / [2,3] gives [-2,3].
						return new FloatDomain(low1 / low2,high1 / high2,tempBitMask | (getStateMask() & 2));
					}
					return new FloatDomain(low1 / low2,high1 / low2,tempBitMask | (getStateMask() & 3));
				}
			}
			// Divisor strictly negative flips signs, e.g. [2,8] / [-4,-1] gives [-8,-0.5], so a
			// dividend that may be +Infinity yields may-be -Infinity (2).
			if (high2 < 0f)
			{
				if (low1 >= 0f)
				{
					return new FloatDomain(high1 / high2,low1 / low2,tempBitMask | (this.mayBePositiveInfinity()?2:0));
				}
				else
				{
					if (high1 <= 0f)
					{
						return new FloatDomain(high1 / low2,low1 / high2,tempBitMask | (this.mayBeNegativeInfinity()?1:0));
					}
					return new FloatDomain(high1 / high2,low1 / high2,tempBitMask | (getStateMask() & 3));
				}
			}
			// Divisor exactly [0,0]: 0/0 gives the NaN constant, a positive dividend gives
			// +Infinity and a negative one gives -Infinity, and a dividend touching zero adds
			// may-be-NaN (4).
			if (low2 == 0f)
			{
				if (high2 == 0f)
				{
					if (low1 == 0f && high1 == 0f)
					{
						return new FloatConstant(float.NaN,36);
					}
					if (low1 > 0f)
					{
						return new FloatConstant(float.PositiveInfinity,tempBitMask | 8 | 1);
					}
					else
					{
						if (low1 == 0f)
						{
							return new FloatConstant(float.PositiveInfinity,tempBitMask | 4 | 1);
						}
						if (high1 < 0f)
						{
							return new FloatConstant(float.NegativeInfinity,tempBitMask | 16 | 2);
						}
						else
						{
							if (high1 == 0f)
							{
								return new FloatConstant(float.NegativeInfinity,tempBitMask | 4 | 2);
							}
							return new FloatDomain(float.NegativeInfinity,float.PositiveInfinity,tempBitMask | 1 | 2);
						}
					}
				}
				// Divisor [0,high2] with high2 above zero leaves the result unbounded on the
				// dividend's side, e.g. [2,4] / [0,2] gives [1,+Infinity].
				if (low1 > 0f)
				{
					return new FloatDomain(low1 / high2,float.PositiveInfinity,tempBitMask | 1);
				}
				else
				{
					if (high1 < 0f)
					{
						return new FloatDomain(float.NegativeInfinity,high1 / high2,tempBitMask | 2);
					}
					else
					{
						if (low1 == 0f)
						{
							return new FloatDomain(0f,float.PositiveInfinity,tempBitMask | 4 | 1);
						}
						else
						{
							if (high1 == 0f)
							{
								return new FloatDomain(float.NegativeInfinity,0f,tempBitMask | 4 | 2);
							}
							return new FloatDomain(float.NegativeInfinity,float.PositiveInfinity,tempBitMask | 4 | 1 | 2);
						}
					}
				}
			}
			// Divisor [low2,0] with low2 below zero mirrors the case above, e.g. [2,4] / [-2,0]
			// gives [-Infinity,-1].
			if (high2 == 0f)
			{
				if (low1 > 0f)
				{
					return new FloatDomain(float.NegativeInfinity,low1 / low2,tempBitMask | 2);
				}
				else
				{
					if (high1 < 0f)
					{
						return new FloatDomain(high1 / low2,float.PositiveInfinity,tempBitMask | 1);
					}
					else
					{
						if (low1 == 0f)
						{
							return new FloatDomain(float.NegativeInfinity,0f,tempBitMask | 4 | 2);
						}
						else
						{
							if (high1 == 0f)
							{
								return new FloatDomain(0f,float.PositiveInfinity,tempBitMask | 4 | 1);
							}
							return new FloatDomain(float.NegativeInfinity,float.PositiveInfinity,tempBitMask | 4 | 1 | 2);
						}
					}
				}
			}
			// Any remaining divisor straddles zero, so the result spans every value and may be
			// either infinity or NaN.
			return new FloatDomain(float.NegativeInfinity,float.PositiveInfinity,tempBitMask | 4 | 1 | 2);
		}

		public override AptFloatingPointDomain doINC()
		{
			return new FloatDomain(this.lowValue + 1f,this.highValue + 1f,(this.getStateMask()) & ~64);
		}

		public override AptFloatingPointDomain doMOD(AptFloatingPointDomain domain)
		{
			float low1 = this.lowValue;
			float high1 = this.highValue;
			float low2 = (float) domain.getLowValue();
			float high2 = (float) domain.getHighValue();
			if (low2 == 0 && high2 == 0)
			{
				return new FloatConstant(Single.NaN,36);
			}
			// The remainder's magnitude is bounded by the largest divisor magnitude, and its sign
			// follows the dividend, e.g. [3,10] % [-4,2] gives [0,4].
			float max = (float) System.Math.Max((float) System.Math.Abs(low2),System.Math.Abs(high2));
			// A divisor range that holds zero may give NaN (4), a divisor flagged contains-zero
			// gives contains-NaN (32), and the dividend's contains-zero is kept.
			int tempBitMask = (low2 <= 0 && high2 >= 0)?4:0;
			tempBitMask |= (stateMask | domain.getStateMask()) & 36;
			tempBitMask |= (stateMask) & 64;
			if (domain.containsZero())
				tempBitMask |= 32;
			if (high1 <= 0)
				return new FloatDomain(-max,0,tempBitMask);
			else if (low1 >= 0)
				return new FloatDomain(0,max,tempBitMask);
			else
				return new FloatDomain(-max,max,tempBitMask);
		}

		public override AptFloatingPointDomain doMUL(AptFloatingPointDomain domain)
		{
			float low1 = this.lowValue;
			float high1 = this.highValue;
			float low2 = (float) domain.getLowValue();
			float high2 = (float) domain.getHighValue();
			int tempBitMask;
			// Multiplying by exactly zero gives the constant 0. If this domain may be infinite,
			// NaN becomes possible, and if it contains an infinity, NaN is certain, since infinity
			// times zero is NaN.
			if (low2 == 0 && high2 == 0)
			{
				tempBitMask = 64 | (stateMask | domain.getStateMask()) & 36;
				if ((stateMask & 3) != 0)
					tempBitMask |= 4;
				if ((stateMask & 24) != 0)
					tempBitMask |= 32;
				return new FloatConstant(0.0f,tempBitMask);
			}
			tempBitMask = stateMask | domain.getStateMask();
			if ((tempBitMask & 24) != 0 &&
				(tempBitMask & 64) != 0)
				tempBitMask |= 32;
			// Bounds are the min and max of the four corner products, e.g. [-2,3] * [4,5] gives
			// [-10,15]; 7 always marks possible infinities and NaN.
			return new FloatDomain(
				(float) System.Math.Min(System.Math.Min(low1 * low2,high1 * low2),System.Math.Min(low1 * high2,high1 * high2)),
				(float) System.Math.Max(System.Math.Max(low1 * low2,high1 * low2),System.Math.Max(low1 * high2,high1 * high2)),
				tempBitMask
				| 7);
		}

		public override AptFloatingPointDomain doPOW(AptFloatingPointDomain domain)
		{
			// Powers are not tracked, so the result is always the full default range.
			return selfDefault();
		}

		public override AptFloatingPointDomain doNEG()
		{
			// Negation swaps and negates the bounds, e.g. [1,3] gives [-3,-1], and invertMask
			// swaps the infinity flags.
			return new FloatDomain(-highValue,-lowValue,FloatingPointDomain.invertMask(getStateMask()));
		}

		public override AptFloatingPointDomain doSUB(AptFloatingPointDomain domain)
		{
			// The subtrahend's extremes set the opposite bounds, e.g. [5,8] - [1,2] gives [3,7].
			// Its mask is inverted because subtracting +Infinity yields -Infinity.
			return new FloatDomain(this.lowValue - (float) domain.getHighValue(),this.highValue - (float)domain.getLowValue(), (this.getStateMask() | FloatingPointDomain.invertMask(domain.getStateMask())) & ~64);
		}

		public FloatDomain(float lowValue, float highValue, int stateMask):base(stateMask)
		{
			this.lowValue = lowValue;
			this.highValue = highValue;
		}

		public FloatDomain(float lowValue, float highValue)
		{
			this.lowValue = lowValue;
			this.highValue = highValue;
		}
	}
}
