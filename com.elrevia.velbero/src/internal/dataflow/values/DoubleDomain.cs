/*
 * Models a double expression as a range from lowValue to highValue plus a state mask held by
 * FloatingPointDomain. ADD, SUB, INC and DEC combine the bounds endpoint by endpoint and clear bit
 * 64, which DoubleConstant sets for an exact zero. MUL takes the extremes of the four corner
 * products. DIV and MOD split on the signs of both ranges to place infinities and the bits 4 and
 * 32. build turns equal bounds into a DoubleConstant, and getEmpty marks emptiness with a low
 * bound above the high bound.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using System;
	using AptFloatingPointDomain = com.elrevia.velbero.dataflow.values.AptFloatingPointDomain;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptTypeImpl = com.elrevia.velbero.@internal.apt.AptTypeImpl;
	using JavaFlags = com.ms.vjsharp.cor.JavaFlags;
	
	public class DoubleDomain : FloatingPointDomain
	{
		override public double minTypeValue()
		{
			return - (System.Double.MaxValue);
		}
		override public double maxTypeValue()
		{
			return System.Double.MaxValue;
		}
		override public double getLowValue()
		{
			return lowValue;
		}
		override public double getHighValue()
		{
			return highValue;
		}
		[JavaFlags(4)]
		public double lowValue;
		[JavaFlags(4)]
		public double highValue;

        
		override public AptType frontEndType()
		{
			return AptTypeImpl.Double;
		}
		override public int getValueType()
		{
			return 11;
		}
		public static DoubleDomain getDefault()
		{
			// The full range uses the finite extremes, not the infinities.
			return new DoubleDomain(- (System.Double.MaxValue), System.Double.MaxValue);
		}
		public static DoubleDomain getEmpty()
		{
			// Low bound above high bound, with state mask 0.
			return new DoubleDomain(System.Double.MaxValue, - (System.Double.MaxValue), 0);
		}
		public static AptFloatingPointDomain build(double lowValue, double highValue)
		{
			int mask = ((lowValue != - 1.0 / 0.0)?(highValue != 1.0 / 0.0?0:1):2);
			return build(mask, lowValue, highValue);
		}
		public static AptFloatingPointDomain build(int mask, double lowValue, double highValue)
		{
			// Equal bounds become a DoubleConstant, which computes its own mask from the value.
			if (lowValue == highValue)
			{
				return new DoubleConstant(lowValue);
			}
			else
			{
				return new DoubleDomain(lowValue, highValue);
			}
		}
		override public AptFloatingPointDomain selfDefault()
		{
			return getDefault();
		}
		override public AptFloatingPointDomain doADD(AptFloatingPointDomain domain)
		{
			// Low plus low and high plus high; for example, [1,2] + [3,5] gives [4,7]. The state
			// bits of both sides are combined, and bit 64 is cleared.
			return new DoubleDomain(this.lowValue + domain.getLowValue(), this.highValue + domain.getHighValue(), (getStateMask() | domain.getStateMask()) & - 65);
		}
		override public AptFloatingPointDomain doDEC()
		{
			// Shifts both bounds down by one; bit 64 is cleared because the result is no longer
			// known to be zero.
			return new DoubleDomain(this.lowValue - 1, this.highValue - 1, getStateMask() & - 65);
		}
		
		override public AptFloatingPointDomain doDIV(AptFloatingPointDomain domain)
		{
			double l = this.lowValue;
			double h = this.highValue;
			double l2 = domain.getLowValue();
			double h2 = domain.getHighValue();
			// From the operands' masks, only the bits in 36 carry into every quotient.
			int newMask = (stateMask | domain.getStateMask()) & 36;
			
			// Strictly positive divisor. For a non-negative dividend the extremes are l/h2 and
			// h/l2; for example, [2,6] / [1,3] gives [2/3, 6].
			if (l2 > 0)
			{
				if (l >= 0)
					return new DoubleDomain(l / h2, h / l2, newMask | (getStateMask() & 1));
				else if (h <= 0)
					return new DoubleDomain(l / l2, h / h2, newMask | (getStateMask() & 2));
				else
					return new DoubleDomain(l / l2, h / l2, newMask | (getStateMask() & 3));
			}
			// Strictly negative divisor, so the bounds swap; for example, [2,6] / [-3,-1] gives
			// [h/h2, l/l2] = [-6, -2/3].
			if (h2 < 0)
			{
				if (l >= 0)
					return new DoubleDomain(h / h2, l / l2, newMask | (mayBePositiveInfinity()?2:0)); 
				else if (h <= 0)
					return new DoubleDomain(h / l2, l / h2, newMask | (mayBeNegativeInfinity()?1:0));
				else
					return new DoubleDomain(h / h2, l / h2, newMask | (getStateMask() & 3));
			}
			// The divisor range starts at zero.
			if (l2 == 0)
			{
				// The divisor is exactly zero. 0/0 gives a NaN constant. Otherwise the dividend's
				// sign picks positive or negative infinity, and a dividend range that straddles
				// zero gives both infinities.
				if (h2 == 0)
				{
					if ((l == 0) && (h == 0))
						return new DoubleConstant(System.Double.NaN, 36);
					if (l > 0)
						return new DoubleConstant(1.0 / 0.0, newMask | 8 | 1);
					else if (l == 0)
						return new DoubleConstant(1.0 / 0.0, newMask | 4 | 1);
					else if (h < 0)
						return new DoubleConstant( - 1.0 / 0.0, newMask | 16 | 2);
					else if (h == 0)
						return new DoubleConstant( - 1.0 / 0.0, newMask | 4 | 2);
					else
						return new DoubleDomain( - 1.0 / 0.0, 1.0 / 0.0, newMask | 1 | 2);
				}
				// For a divisor in [0,h2] the result is unbounded above; for example, [2,4] /
				// [0,2] gives [1, +infinity].
				if (l > 0)
					return new DoubleDomain(l / h2, 1.0 / 0.0, newMask | 1);
				if (h < 0)
					return new DoubleDomain( - 1.0 / 0.0, h / h2, newMask | 2);
				if (l == 0)
					return new DoubleDomain(0.0, 1.0 / 0.0, newMask | 4 | 1);
				if (h == 0)
					return new DoubleDomain( - 1.0 / 0.0, 0.0, newMask | 4 | 2);
				return new DoubleDomain( - 1.0 / 0.0, 1.0 / 0.0, newMask | 4 | 1 | 2);
			}
			// For a divisor in [l2,0] the sign cases mirror the ones above. Example: [2,4] /
			// [-2,0] gives [-infinity, -1].
			if (h2 == 0)
			{
				if (l > 0)
					return new DoubleDomain( - 1.0 / 0.0, l / l2, newMask | 2);
				if (h < 0)
					return new DoubleDomain(h / l2, 1.0 / 0.0, newMask | 1);
				if (l == 0)
					return new DoubleDomain( - 1.0 / 0.0, 0.0, newMask | 4 | 2);
				if (h == 0)
					return new DoubleDomain(0.0, 1.0 / 0.0, newMask | 4 | 1);
				return new DoubleDomain( - 1.0 / 0.0, 1.0 / 0.0, newMask | 4 | 1 | 2);
			}
			// The divisor spans zero on both sides, so the quotient is unbounded in both
			// directions.
			return new DoubleDomain( - 1.0 / 0.0, 1.0 / 0.0, newMask | 4 | 1 | 2);
		}
		override public AptFloatingPointDomain doINC()
		{
			return new DoubleDomain(this.lowValue + 1, this.highValue + 1, getStateMask() & - 65);
		}
		override public AptFloatingPointDomain doMOD(AptFloatingPointDomain domain)
		{
			double l = this.lowValue;
			double h = this.highValue;
			double l2 = domain.getLowValue();
			double h2 = domain.getHighValue();
			
			// A remainder by exactly zero is always NaN.
			if (l2 == 0 && h2 == 0)
				return new DoubleConstant(System.Double.NaN, 36);
			// The remainder is bounded by the larger divisor magnitude and keeps the dividend's
			// sign. Example: [-5,3] % [2,4] gives [-4,4].
			double bound = System.Math.Max(System.Math.Abs(l2), System.Math.Abs(h2));
			
			// Bit 4 is set when the divisor range includes zero.
			int newMask = (l2 <= 0 && h2 >= 0?4:0);
			
			newMask |= (stateMask | domain.getStateMask()) & 36;
			newMask |= stateMask & 64;
			
			if (domain.containsZero())
				newMask |= 32;
			
			if (h <= 0)
			{
				return new DoubleDomain(- bound, 0, newMask);
			}
			else if (l >= 0)
			{
				return new DoubleDomain(0, bound, newMask);
			}
			else
			{
				return new DoubleDomain(- bound, bound, newMask);
			}
		}
		override public AptFloatingPointDomain doMUL(AptFloatingPointDomain domain)
		{
			double l = this.lowValue;
			double h = this.highValue;
			double l2 = domain.getLowValue();
			double h2 = domain.getHighValue();
			int resultMask;
			
			// Multiplying by exactly zero gives the constant 0.0 with bit 64. Bits 3 of this side
			// add 4, and bits 24 add 32.
			if ((l2 == 0) && (h2 == 0))
			{
				resultMask = 64 | (stateMask | domain.getStateMask()) & 36;
				if ((stateMask & (3)) != 0)
				{
					resultMask |= 4;
				}
				if ((stateMask & (24)) != 0)
				{
					resultMask |= 32;
				}
				return new DoubleConstant(0.0, resultMask);
			}
			int s2 = stateMask | domain.getStateMask();
			
			// When the combined mask has bits in 24 and also bit 64, bit 32 is added.
			if (((s2 & 24) != 0) && ((s2 & 64) != 0))
				s2 |= 32;
			
			// The extremes of the four corner products bound the result, and bits 7 are always
			// set. Example: [-2,3] * [4,5] gives min(-8,12,-10,15) = -10 and max 15.
			return new DoubleDomain(System.Math.Min(System.Math.Min(l * l2, h * l2), System.Math.Min(l * h2, h * h2)), System.Math.Max(System.Math.Max(l * l2, h * l2), System.Math.Max(l * h2, h * h2)), 7 | s2);
		}
		override public AptFloatingPointDomain doPOW(AptFloatingPointDomain domain)
		{
			// Power is not narrowed and always gives the full default range.
			return selfDefault();
		}
		override public AptFloatingPointDomain doNEG()
		{
			// Negates and swaps the bounds; the state mask is passed through invertMask.
			return new DoubleDomain( - highValue, - lowValue, invertMask(getStateMask()));
		}
		override public AptFloatingPointDomain doSUB(AptFloatingPointDomain domain)
		{
			// Low minus the other high and high minus the other low; for example, [5,8] - [1,2]
			// gives [3,7]. The subtrahend's mask goes through invertMask, and bit 64 is cleared.
			return new DoubleDomain(this.lowValue - domain.getHighValue(), this.highValue - domain.getLowValue(), (getStateMask() | invertMask(domain.getStateMask())) & - 65);
		}
		[JavaFlags(4)]
		public DoubleDomain(double lowValue, double highValue, int stateMask):base(stateMask)
		{
			this.lowValue = lowValue;
			this.highValue = highValue;
		}
		[JavaFlags(4)]
		public DoubleDomain(double lowValue, double highValue)
		{
			this.lowValue = lowValue;
			this.highValue = highValue;
		}
	}
}
