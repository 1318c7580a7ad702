/*
 * Represents a known whole-number constant of one of nine value types and folds unary and binary
 * operations on it into new constants. If the other operand is not a constant, division, remainder
 * and shifts first turn this constant into a range domain through buildSelfDomain and let that
 * domain compute the result. Multiplication, bitwise operations and comparisons instead hand off
 * to the other operand's own method, swapping operands or mirroring the comparison. Each folded
 * result goes through buildSelf, which picks the result class from getValueType and records an
 * overflow flag. A constant zero divisor yields the type's empty domain.
 */
using System;
using AptBooleanDomain = com.elrevia.velbero.dataflow.values.AptBooleanDomain;
using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	
	public abstract class IntegralConstant:IntegralDomain
	{
		public override bool isConstant()
		{
			return true;
		}
		
		/// <summary>
		/// The constant's value is read through getLowValue, and the other operand's value is read
		/// the same way throughout.
		/// </summary>
		public long getLongValue()
		{
			return getLowValue();
		}
		
		public override AptIntegralDomain doMUL(AptIntegralDomain domain)
		{
			IntegralConstant self = this;
			long thisValue = self.getLongValue();
			// Zero times anything is zero and one times anything is the other operand, so both
			// shortcuts run before the other operand is checked and may return a non-constant
			// range unchanged.
			if (thisValue == 0)
				return this;
			if (thisValue == 1)
				return domain;
			
			// Multiplication commutes, so a range operand computes the product itself.
			if (!domain.isConstant())
				return domain.doMUL(this);
			long thatValue = domain.getLowValue();
			if (thatValue == 0)
				return domain;
			long mulResult = thisValue * thatValue;
			// Flagged when canMultiply rejects the pair or the product leaves the type's bounds;
			// e.g. if maxTypeValue is 127, 100 * 2 = 200 exceeds it and the flag is 1.
			int outOfBounds = (IntegralDomain.canMultiply(thisValue, thatValue) && mulResult <= maxTypeValue() && mulResult >= minTypeValue()) ? 0 : 1;
			return self.buildSelf(mulResult, outOfBounds);
		}
		
		public override AptIntegralDomain doDIV(AptIntegralDomain domain)
		{
			IntegralConstant self = this;
			
			if (!domain.isConstant())
				return self.buildSelfDomain().doDIV(domain);
			
			long thisValue = self.getLongValue();
			long thatValue = domain.getLowValue();
			
			// A zero divisor gives the empty domain, so the long division below never divides by
			// zero.
			if (thatValue == 0)
				return self.buildSelfEmptyDomain();
			
			// Minimum divided by -1 is the only quotient above the maximum; e.g. with a minimum of
			// -128, -128 / -1 = 128.
			int outOfBounds = ((thisValue == minTypeValue()) && (thatValue == - (1))) ? 1 : 0;
			
			return self.buildSelf((thatValue == - (1)) ? unchecked(- thisValue) : thisValue / thatValue, outOfBounds);
		}
		
		public override AptIntegralDomain doMOD(AptIntegralDomain domain)
		{
			IntegralConstant self = this;
			
			if (!domain.isConstant())
				return self.buildSelfDomain().doMOD(domain);
			
			long thatValue = domain.getLowValue();
			if (thatValue == 0)
				return self.buildSelfEmptyDomain();
			
			// The remainder is never flagged, and its sign follows the dividend; e.g. -7 % 3 = -1.
			return self.buildSelf((thatValue == - (1)) ? 0 : self.getLongValue() % thatValue, 0);
		}
		
		public override AptIntegralDomain doShiftLeft(AptIntegralDomain domain)
		{
			IntegralConstant self = this;
			
			if (!domain.isConstant())
				return self.buildSelfDomain().doShiftLeft(domain);
			
			// C# uses only the low six bits of a long shift count, and bits shifted out are not
			// flagged.
			return self.buildSelf(self.getLongValue() << ((System.Int32) domain.getLowValue() % self.bitSize()), 0);
		}
		
		public override AptIntegralDomain doShiftRight(AptIntegralDomain domain)
		{
			IntegralConstant self = this;
			
			if (!domain.isConstant())
				return self.buildSelfDomain().doShiftRight(domain);
			
			return self.buildSelf((self.getLongValue() >> ((System.Int32) domain.getLowValue() % self.bitSize())), 0);
		}
		
		public override AptIntegralDomain doUnsignedShiftRight(AptIntegralDomain domain)
		{
			IntegralConstant self = this;
			
			if (!domain.isConstant())
				return self.buildSelfDomain().doUnsignedShiftRight(domain);
			
			// The cast to ulong fills the vacated high bits with zeros; e.g. -1 shifted right by
			// 60 gives 15.
			if (getValueType() == 5)
				return self.buildSelf((long) ((uint) self.getLongValue() >> ((System.Int32) domain.getLowValue())), 0);
			return self.buildSelf((long) ((ulong) self.getLongValue() >> ((System.Int32) domain.getLowValue())), 0);
		}

		public override AptIntegralDomain doBAND(AptIntegralDomain domain)
		{
			IntegralConstant self = this;
			
			// AND, OR and XOR commute, so a range operand does the work with the operands swapped.
			if (!domain.isConstant())
				return domain.doBAND(this);
			
			return self.buildSelf(self.getLongValue() & domain.getLowValue(), 0);
		}
		
		public override AptIntegralDomain doBOR(AptIntegralDomain domain)
		{
			IntegralConstant self = this;
			
			if (!domain.isConstant())
				return domain.doBOR(this);
			
			return self.buildSelf(self.getLongValue() | domain.getLowValue(), 0);
		}
		
		public override AptIntegralDomain doBXOR(AptIntegralDomain domain)
		{
			IntegralConstant self = this;

			if (!domain.isConstant())
				return domain.doBXOR(this);
			
			return self.buildSelf(self.getLongValue() ^ domain.getLowValue(), 0);
		}
		
		public override AptBooleanDomain doLT(AptIntegralDomain domain)
		{
			// a < b is the same test as b > a, so the range operand answers the mirrored
			// comparison; the other three orderings mirror the same way.
			if (!domain.isConstant())
				return domain.doGT(this);
			return BooleanConstant.forValue(getLongValue() < domain.getLowValue());
		}
		
		public override AptBooleanDomain doGT(AptIntegralDomain domain)
		{
			if (!domain.isConstant())
				return domain.doLT(this);
			return BooleanConstant.forValue(getLongValue() > domain.getLowValue());
		}
		
		public override AptBooleanDomain doLE(AptIntegralDomain domain)
		{
			if (!domain.isConstant())
				return domain.doGE(this);
			return BooleanConstant.forValue(getLongValue() <= domain.getLowValue());
		}
		
		public override AptBooleanDomain doGE(AptIntegralDomain domain)
		{
			if (!domain.isConstant())
				return domain.doLE(this);
			return BooleanConstant.forValue(getLongValue() >= domain.getLowValue());
		}
		
		public override AptBooleanDomain doEQ(AptIntegralDomain domain)
		{
			// Equality and inequality are symmetric, so the same method is called on the other
			// operand.
			if (!domain.isConstant())
				return domain.doEQ(this);
			return BooleanConstant.forValue(getLongValue() == domain.getLowValue());
		}
		
		public override AptBooleanDomain doNE(AptIntegralDomain domain)
		{
			if (!domain.isConstant())
				return domain.doNE(this);
			return BooleanConstant.forValue(getLongValue() != domain.getLowValue());
		}
		
		public override AptIntegralDomain doNEG()
		{
			IntegralConstant self = this;
			// Only the minimum overflows on negation; e.g. -(-128) = 128.
			int outOfBounds = (self.getLongValue() == minTypeValue()) ? 1 : 0;
			return self.buildSelf(-self.getLongValue(), outOfBounds);
		}
		
		public override AptIntegralDomain doCOM()
		{
			IntegralConstant self = this;
			// XOR with -1 flips every bit, the same as ~, and is never flagged.
			return self.buildSelf(self.getLongValue() ^ - (1), 0);
		}
		
		public override AptIntegralDomain doINC()
		{
			IntegralConstant self = this;
			// Incrementing the maximum or, in doDEC, decrementing the minimum is flagged.
			int outOfBounds = (self.getLongValue() == maxTypeValue()) ? 1 : 0;
			return self.buildSelf(self.getLongValue() + 1, outOfBounds);
		}
		
		public override AptIntegralDomain doDEC()
		{
			IntegralConstant self = this;

			int outOfBounds = (self.getLongValue() == minTypeValue()) ? 1 : 0;
			return self.buildSelf(self.getLongValue() - 1, outOfBounds);
		}
		
		/// <summary>
		/// The result always takes this constant's value type, whatever type the other operand has;
		/// the long result is cast to each constructor's parameter type, and an unknown type code
		/// throws.
		/// </summary>
		private AptIntegralDomain buildSelf(long value, int outOfBounds)
		{
			IntegralDomain result = null;
			switch (getValueType())
			{
				
				case 1: 
					result = new I1Constant((System.SByte) value);
					break;

				case 2: 
					result = new U1Constant((System.Int16) value);
					break;

				case 3: 
					result = new I2Constant((System.Int16) value);
					break;

				case 4: 
					result = new U2Constant((System.Int32) value);
					break;

				case 5: 
					result = new I4Constant((System.Int32) value);
					break;

				case 6: 
					result = new U4Constant(value);
					break;

				case 7: 
					result = new I8Constant(value);
					break;

				case 8: 
					result = new U8Constant(value);
					break;

				case 9: 
					result = new CharConstant((char) value);
					break;

				default: 
					throw new System.Exception("Bad internal constant type " + getValueType());
			}

			// The flag comes only from the current operation; flags already set on the operands
			// are not carried over.
			result.setOutOfBounds(outOfBounds);
			
			return result;
		}
		
		/// <summary>
		/// Passes the value as the first, second and fourth arguments and its bitwise complement as
		/// the third; e.g. 5 gives 5, 5, -6, 5.
		/// </summary>
		private AptIntegralDomain buildSelfDomain()
		{
			IntegralDomain result = null;
			
			long self = getLongValue();
			long min = self;
			long max = ~self;
			long unknown = self;
			
			int valueType = getValueType();
			switch (valueType)
			{
				
				case 1: 
					result = new I1Domain((sbyte) self, (sbyte) min, (sbyte) max, (sbyte) unknown);
					break;

				case 2: 
					result = new U1Domain((System.Int16) self, (System.Int16) min, (System.Int16) max, (System.Int16) unknown);
					break;

				case 3: 
					result = new I2Domain((System.Int16) self, (System.Int16) min, (System.Int16) max, (System.Int16) unknown);
					break;

				case 4: 
					result = new U2Domain((System.Int32) self, (System.Int32) min, (System.Int32) max, (System.Int32) unknown);
					break;

				case 5: 
					result = new I4Domain((System.Int32) self, (System.Int32) min, (System.Int32) max, (System.Int32) unknown);
					break;

				case 6: 
					result = new U4Domain(self, min, max, unknown);
					break;

				case 7: 
					result = new I8Domain(self, min, max, unknown);
					break;

				case 8: 
					result = new U8Domain(self, min, max, unknown);
					break;

				case 9: 
					result = new CharDomain((char) self, (char) min, (char) max, (char) unknown);
					break;

				default: 
					throw new System.Exception("Bad internal type " + valueType);
			}

			
			// Unlike buildSelf, this copies this constant's own out-of-bounds flag.
			result.setOutOfBounds(getOutOfBounds());
			return result;
		}
		
		private AptIntegralDomain buildSelfEmptyDomain()
		{
			// Used for division or remainder by a constant zero, keyed by this constant's value
			// type.
			return IntegralDomain.emptyDomainFor(getValueType());
		}
	}
}
