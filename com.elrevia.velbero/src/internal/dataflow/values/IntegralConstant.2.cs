using java.io;
using java.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.dataflow.values;
using com.ms.com;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.dataflow.values
{
    
    public abstract class IntegralConstant : IntegralDomain
    {
        public override bool isConstant()
        {
            return true;
        }

        public abstract override int bitSize();
        public abstract override AptType frontEndType();
        public abstract override long getHighValue();
        public abstract override long getLowValue();
        public abstract override long getOnesBitMask();
        public abstract override int getValueType();
        public abstract override long getZeroBitMask();
        [JavaFlags(16)]
        public long getLongValue()
        {
            // A constant's low and high bounds are the same value, so the low bound alone serves.
            return ((AptIntegralDomain)this).getLowValue();
        }

        public abstract override long maxTypeValue();
        public abstract override long minTypeValue();
        public abstract override long typeValueMask();
        public override AptIntegralDomain doMUL(AptIntegralDomain domain)
        {
            {
                IntegralConstant self = this;
                long left = self.getLongValue();
                // Zero times anything is zero, so this constant is returned as is, even when the
                // other operand is a range.
                if (left == 0L)
                {
                    return this;
                }
                else
                {
                    // One is the identity, so the other operand comes back unchanged, whether
                    // range or constant.
                    if (left == 1L)
                    {
                        return domain;
                    }
                    else
                    {
                        if (!((AptValueDomain)domain).isConstant())
                        {
                            // Multiplication commutes, so a range operand computes the product
                            // itself with this constant as argument.
                            return domain.doMUL(this);
                        }
                        else
                        {
                            long right = domain.getLowValue();
                            if (right == 0L)
                            {
                                // The other operand is the zero constant and is returned as the
                                // product.
                                return domain;
                            }
                            else
                            {
                                long product = left * right;
                                // Bounds is 2 only when IntegralDomain.canMultiply accepts the
                                // pair and the long product fits this type. For two I1 constants
                                // 20 and 10, the product 200 exceeds 127, so bounds is 1 and
                                // makeConstant stores 200 as the sbyte -56.
                                int bounds = IntegralDomain.canMultiply(left, right) && product <= ((AptIntegralDomain)this).maxTypeValue() && product >= ((AptIntegralDomain)this).minTypeValue() ? 2 : 1;
                                return self.makeConstant(product, bounds);
                            }
                        }
                    }
                }
            }
        }

        public override AptIntegralDomain doDIV(AptIntegralDomain domain)
        {
            {
                IntegralConstant self = this;
                if (!((AptValueDomain)domain).isConstant())
                {
                    // Against a range divisor, the constant is re-expressed as a one-point range
                    // so that the range's division logic applies.
                    return self.toDomain().doDIV(domain);
                }
                else
                {
                    long left = self.getLongValue();
                    long right = domain.getLowValue();
                    if (right == 0L)
                    {
                        // Dividing by a known zero has no result, so the empty domain of this type
                        // is returned.
                        return self.emptyDomain();
                    }
                    else
                    {
                        // Only the type's minimum divided by -1 can leave the range, so only it
                        // gets bounds 1. Division by -1 is done by negation because long.MinValue
                        // / -1 throws in .NET, while unchecked negation wraps. For I4, -2147483648
                        // / -1 becomes 2147483648, which makeConstant narrows back to -2147483648.
                        int bounds = left != ((AptIntegralDomain)this).minTypeValue() || right != -1L ? 2 : 1;
                        return self.makeConstant(right == -1L ? unchecked(-left) : left / right, bounds);
                    }
                }
            }
        }

        public override AptIntegralDomain doMOD(AptIntegralDomain domain)
        {
            {
                IntegralConstant self = this;
                if (!((AptValueDomain)domain).isConstant())
                {
                    return self.toDomain().doMOD(domain);
                }
                else
                {
                    long right = domain.getLowValue();
                    if (right == 0L)
                    {
                        // A known zero divisor again yields the empty domain of this type.
                        return self.emptyDomain();
                    }
                    else
                    {
                        // Any value modulo -1 is 0, and taking that directly avoids the overflow
                        // .NET raises for long.MinValue % -1. A remainder is folded with bounds 2:
                        // 7 % -3 gives 1.
                        return self.makeConstant(right == -1L ? 0L : self.getLongValue() % right, 2);
                    }
                }
            }
        }

        public override AptIntegralDomain doShiftLeft(AptIntegralDomain domain)
        {
            {
                IntegralConstant self = this;
                if (!((AptValueDomain)domain).isConstant())
                {
                    return self.toDomain().doShiftLeft(domain);
                }
                else
                {
                    // The shift runs on the 64-bit value, where C# uses only the low six bits of
                    // the count, and makeConstant then truncates to the type's width. An I1
                    // constant 64 shifted by 1 gives 128, stored as -128.
                    return self.makeConstant(self.getLongValue() << (int)domain.getLowValue(), 2);
                }
            }
        }

        public override AptIntegralDomain doShiftRight(AptIntegralDomain domain)
        {
            {
                IntegralConstant self = this;
                if (!((AptValueDomain)domain).isConstant())
                {
                    return self.toDomain().doShiftRight(domain);
                }
                else
                {
                    // The arithmetic shift keeps the sign: -8 shifted right by 1 gives -4.
                    return self.makeConstant(self.getLongValue() >> (int)domain.getLowValue(), 2);
                }
            }
        }

        public override AptIntegralDomain doUnsignedShiftRight(AptIntegralDomain domain)
        {
            {
                IntegralConstant self = this;
                if (!((AptValueDomain)domain).isConstant())
                {
                    return self.toDomain().doUnsignedShiftRight(domain);
                }
                else
                {
                    // Code 5 maps to I4Constant in makeConstant. For it, the value is narrowed to
                    // uint first so zeros enter at bit 31, and -8 shifted by 1 gives 2147483644.
                    // Other codes shift the full 64-bit value as ulong.
                    if (((AptValueDomain)this).getValueType() == 5)
                    {
                        return self.makeConstant((long)((uint)self.getLongValue() >> (int)domain.getLowValue()), 2);
                    }
                    return self.makeConstant((long)((ulong)self.getLongValue() >> (int)domain.getLowValue()), 2);
                }
            }
        }

        public override AptIntegralDomain doBAND(AptIntegralDomain domain)
        {
            {
                IntegralConstant self = this;
                if (!((AptValueDomain)domain).isConstant())
                {
                    // AND, OR and XOR commute, so a range operand performs the operation with this
                    // constant as argument. Two constants fold with bounds 2.
                    return domain.doBAND(this);
                }
                else
                {
                    return self.makeConstant(self.getLongValue() & domain.getLowValue(), 2);
                }
            }
        }

        public override AptIntegralDomain doBOR(AptIntegralDomain domain)
        {
            {
                IntegralConstant self = this;
                if (!((AptValueDomain)domain).isConstant())
                {
                    return domain.doBOR(this);
                }
                else
                {
                    return self.makeConstant(self.getLongValue() | domain.getLowValue(), 2);
                }
            }
        }

        public override AptIntegralDomain doBXOR(AptIntegralDomain domain)
        {
            {
                IntegralConstant self = this;
                if (!((AptValueDomain)domain).isConstant())
                {
                    return domain.doBXOR(this);
                }
                else
                {
                    return self.makeConstant(self.getLongValue() ^ domain.getLowValue(), 2);
                }
            }
        }

        public override AptBooleanDomain doLT(AptIntegralDomain domain)
        {
            {
                if (!((AptValueDomain)domain).isConstant())
                {
                    // A range operand answers the mirrored question: this < other is asked as
                    // other > this.
                    return domain.doGT(this);
                }
                else
                {
                    // Two constants compare their values directly and give a BooleanConstant.
                    return BooleanConstant.forValue((this.getLongValue() < domain.getLowValue() ? 1 : 0) != 0);
                }
            }
        }

        public override AptBooleanDomain doGT(AptIntegralDomain domain)
        {
            {
                if (!((AptValueDomain)domain).isConstant())
                {
                    // Mirrored as other < this.
                    return domain.doLT(this);
                }
                else
                {
                    return BooleanConstant.forValue((this.getLongValue() > domain.getLowValue() ? 1 : 0) != 0);
                }
            }
        }

        public override AptBooleanDomain doLE(AptIntegralDomain domain)
        {
            {
                if (!((AptValueDomain)domain).isConstant())
                {
                    // Mirrored as other >= this.
                    return domain.doGE(this);
                }
                else
                {
                    int result;
                    // Less-or-equal is computed as not greater: 3 <= 3 gives true.
                    if (this.getLongValue() > domain.getLowValue())
                    {
                        result = 0;
                    }
                    else
                    {
                        result = 1;
                    }
                    return BooleanConstant.forValue(result != 0);
                }
            }
        }

        public override AptBooleanDomain doGE(AptIntegralDomain domain)
        {
            {
                if (!((AptValueDomain)domain).isConstant())
                {
                    return domain.doLE(this);
                }
                else
                {
                    int result;
                    if (this.getLongValue() < domain.getLowValue())
                    {
                        result = 0;
                    }
                    else
                    {
                        result = 1;
                    }
                    return BooleanConstant.forValue(result != 0);
                }
            }
        }

        public override AptBooleanDomain doEQ(AptIntegralDomain domain)
        {
            {
                if (!((AptValueDomain)domain).isConstant())
                {
                    // Equality is symmetric, so the range operand is asked the same question.
                    return domain.doEQ(this);
                }
                else
                {
                    return BooleanConstant.forValue((this.getLongValue() == domain.getLowValue() ? 1 : 0) != 0);
                }
            }
        }

        public override AptBooleanDomain doNE(AptIntegralDomain domain)
        {
            {
                if (!((AptValueDomain)domain).isConstant())
                {
                    return domain.doNE(this);
                }
                else
                {
                    int result;
                    if (this.getLongValue() == domain.getLowValue())
                    {
                        result = 0;
                    }
                    else
                    {
                        result = 1;
                    }
                    return BooleanConstant.forValue(result != 0);
                }
            }
        }

        public override AptIntegralDomain doNEG()
        {
            {
                IntegralConstant self = this;
                // Only the type's minimum lacks a positive counterpart. For I1, -128 negates to
                // 128, which makeConstant stores as -128 with bounds 1.
                int bounds = self.getLongValue() != ((AptIntegralDomain)this).minTypeValue() ? 2 : 1;
                return self.makeConstant(-self.getLongValue(), bounds);
            }
        }

        public override AptIntegralDomain doCOM()
        {
            {
                IntegralConstant self = this;
                // The complement is folded with bounds 2: 5 gives -6.
                return self.makeConstant(self.getLongValue() ^ -1L, 2);
            }
        }

        public override AptIntegralDomain doINC()
        {
            {
                IntegralConstant self = this;
                // Incrementing the type's maximum wraps: an I1 127 becomes 128, stored as -128,
                // with bounds 1.
                int bounds = self.getLongValue() != ((AptIntegralDomain)this).maxTypeValue() ? 2 : 1;
                return self.makeConstant(self.getLongValue() + 1L, bounds);
            }
        }

        public override AptIntegralDomain doDEC()
        {
            {
                IntegralConstant self = this;
                // Decrementing the minimum wraps the other way: an I1 -128 becomes -129, stored as
                // 127, with bounds 1.
                int bounds = self.getLongValue() != ((AptIntegralDomain)this).minTypeValue() ? 2 : 1;
                return self.makeConstant(self.getLongValue() - 1L, bounds);
            }
        }

        /// <summary>
        /// Picks the constant class matching this value-type code and casts the long result to the
        /// type its constructor takes, so a narrower type keeps only its low bits. The result is
        /// then marked with bounds. Codes outside 1 to 9 throw.
        /// </summary>
        private AptIntegralDomain makeConstant(long value, int bounds)
        {
            {
                IntegralDomain result = null;
                switch (((AptValueDomain)this).getValueType())
                {
                    case 1:
                        result = new I1Constant((sbyte)value);
                        break;
                    case 2:
                        result = new U1Constant((short)value);
                        break;
                    case 3:
                        result = new I2Constant((short)value);
                        break;
                    case 4:
                        result = new U2Constant((int)value);
                        break;
                    case 5:
                        result = new I4Constant((int)value);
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
                        result = new CharConstant((char)value);
                        break;
                    default:
                        throw new Error("Bad internal constant type " + ((AptValueDomain)this).getValueType());
                }
                // Set after construction, so each new constant carries the caller's bounds.
                result.outOfBounds = bounds;
                return result;
            }
        }

        /// <summary>
        /// Re-expresses this constant as a range of the same type, with low and high both set to
        /// the value, every bit known (ones from the value, zeros from its complement) and the same
        /// outOfBounds. The constructors are called directly because the build methods would
        /// collapse a one-value range straight back into a constant, as I1Domain.build does when l
        /// equals h.
        /// </summary>
        private AptIntegralDomain toDomain()
        {
            {
                IntegralDomain result = null;
                long low = getLongValue();
                long high = low;
                long zeroBits = low ^ -1L;
                long oneBits = low;
                int type = ((AptValueDomain)this).getValueType();
                switch (type)
                {
                    case 1:
                        result = new I1Domain((sbyte)low, (sbyte)high, (sbyte)zeroBits, (sbyte)oneBits);
                        break;
                    case 2:
                        result = new U1Domain((short)low, (short)high, (short)zeroBits, (short)oneBits);
                        break;
                    case 3:
                        result = new I2Domain((short)low, (short)high, (short)zeroBits, (short)oneBits);
                        break;
                    case 4:
                        result = new U2Domain((int)low, (int)high, (int)zeroBits, (int)oneBits);
                        break;
                    case 5:
                        result = new I4Domain((int)low, (int)high, (int)zeroBits, (int)oneBits);
                        break;
                    case 6:
                        result = new U4Domain(low, high, zeroBits, oneBits);
                        break;
                    case 7:
                        result = new I8Domain(low, high, zeroBits, oneBits);
                        break;
                    case 8:
                        result = new U8Domain(low, high, zeroBits, oneBits);
                        break;
                    case 9:
                        result = new CharDomain((char)low, (char)high, (char)zeroBits, (char)oneBits);
                        break;
                    default:
                        throw new Error("Bad internal type " + type);
                }
                result.outOfBounds = outOfBounds;
                return result;
            }
        }

        private AptIntegralDomain emptyDomain()
        {
            // The empty domain is chosen by value-type code in IntegralDomain.emptyDomainFor.
            return IntegralDomain.emptyDomainFor(((AptValueDomain)this).getValueType());
        }
    }
}
