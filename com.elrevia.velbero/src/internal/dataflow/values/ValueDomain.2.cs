/*
 * Abstract base for value domains, implementing both AptValueDomain and IVal. Each subclass
 * reports an int type code from getValueType, and the static factories getDefault and getEmpty map
 * codes 0 to 18 to concrete domain classes. intersect, join and equals switch on that code, cast
 * this to the matching family (ObjectDomain, BooleanDomain, IntegralDomain or FloatingPointDomain)
 * and call its intersect0, join0 or equals0. A domain with code 0 turns any intersect or join into
 * BadDomain. The kind predicates return false and the as conversions return null unless a subclass
 * overrides them.
 */
using com.ms.vjsharp.cor;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.values
{
    [JavaInterfaces("2;com/elrevia/velbero/dataflow/values/AptValueDomain;com/elrevia/velbero/dataflow/flowgraph/IVal;")]
    public abstract class ValueDomain : AptValueDomain, IVal
    {
        /// <summary>
        /// Expression attached as this domain's symbolic value; setSymbolicValue fills it only
        /// while it is null, but the field is public and can also be assigned directly.
        /// </summary>
        [JavaFlags(0)]
        public AptExpression symbolicValue;

        public abstract AptType frontEndType();

        public abstract int getValueType();

        /// <summary>
        /// Each kind predicate from here to isMethod answers false, so a subclass overrides only
        /// the ones for its own kind and callers can test any domain without casting.
        /// </summary>
        public virtual bool isNumeric()
        {
            return false;
        }

        public virtual bool isIntegral()
        {
            return false;
        }

        public virtual bool isFloatingPoint()
        {
            return false;
        }

        public virtual bool isDecimal()
        {
            return false;
        }

        public virtual bool isBoolean()
        {
            return false;
        }

        public virtual bool isVoid()
        {
            return false;
        }

        public virtual bool isBad()
        {
            return false;
        }

        public virtual bool isObject()
        {
            return false;
        }

        public virtual bool isStruct()
        {
            return false;
        }

        public virtual bool isMethod()
        {
            return false;
        }

        /// <summary>
        /// The as conversions return null by default; a caller gets null for every kind the
        /// subclass does not override.
        /// </summary>
        public virtual AptBooleanDomain asBoolean()
        {
            return null;
        }

        public virtual AptDecimalDomain asDecimal()
        {
            return null;
        }

        public virtual AptFloatingPointDomain asFloatingPoint()
        {
            return null;
        }

        public virtual AptIntegralDomain asIntegral()
        {
            return null;
        }

        public virtual AptObjectDomain asObject()
        {
            return null;
        }

        public virtual AptStructDomain asStruct()
        {
            return null;
        }

        public virtual AptMethodDomain asMethod()
        {
            return null;
        }

        public abstract bool isEmpty();

        public virtual bool isConstant()
        {
            return false;
        }

        /// <summary>
        /// XOR with true flips the bit, so the result is just !isConstant(): a constant domain
        /// gives false and any other gives true.
        /// </summary>
        public virtual bool isVariable()
        {
            bool negate = true;
            return this.isConstant() ^ negate;
        }

        /// <summary>
        /// Returns 2 for a constant domain and 1 otherwise; with the default isConstant, every
        /// domain reports 1.
        /// </summary>
        public virtual int getValueKind()
        {
            return !this.isConstant() ? 1 : 2;
        }

        /// <summary>
        /// Maps a type code to a default domain. Codes 1 to 13 call the getDefault of the class
        /// listed for each code. Codes 14 and 15 both go to ObjectDomain, 16 to StringDomain and 18
        /// to MethodDomain, and only these four use type. Codes 0 and 17 return the shared
        /// BadDomain and VoidDomain objects. For example, getDefault(5, t) returns
        /// I4Domain.getDefault() without looking at t.
        /// </summary>
        public static ValueDomain getDefault(int code, AptType type)
        {
            int typeCode = code;
            switch (typeCode)
            {
                case 0:
                {
                    return BadDomain.get();
                }
                case 1:
                {
                    return I1Domain.getDefault();
                }
                case 2:
                {
                    return U1Domain.getDefault();
                }
                case 3:
                {
                    return I2Domain.getDefault();
                }
                case 4:
                {
                    return U2Domain.getDefault();
                }
                case 5:
                {
                    return I4Domain.getDefault();
                }
                case 6:
                {
                    return U4Domain.getDefault();
                }
                case 7:
                {
                    return I8Domain.getDefault();
                }
                case 8:
                {
                    return U8Domain.getDefault();
                }
                case 9:
                {
                    return CharDomain.getDefault();
                }
                case 10:
                {
                    return FloatDomain.getDefault();
                }
                case 11:
                {
                    return DoubleDomain.getDefault();
                }
                case 12:
                {
                    return DecimalDomain.getDefault();
                }
                case 13:
                {
                    return BooleanDomain.getDefault();
                }
                case 14:
                {
                    return ObjectDomain.getDefault(type);
                }
                case 15:
                {
                    return ObjectDomain.getDefault(type);
                }
                case 16:
                {
                    return StringDomain.getDefault(type);
                }
                case 17:
                {
                    return VoidDomain.get();
                }
                case 18:
                {
                    return MethodDomain.getDefault(type);
                }
                default:
                {
                    // Any code outside 0 to 18, negative ones included, ends here with a
                    // java.lang.Error naming it, such as "bad type code 19".
                    throw new java.lang.Error("bad type code " + code);
                }
            }
        }

        /// <summary>
        /// Uses the same code mapping as getDefault but asks each class for its empty domain; codes
        /// 0 and 17 return the same shared objects that getDefault returns.
        /// </summary>
        public static ValueDomain getEmpty(int code, AptType type)
        {
            int typeCode = code;
            switch (typeCode)
            {
                case 0:
                {
                    return BadDomain.get();
                }
                case 1:
                {
                    return I1Domain.getEmpty();
                }
                case 2:
                {
                    return U1Domain.getEmpty();
                }
                case 3:
                {
                    return I2Domain.getEmpty();
                }
                case 4:
                {
                    return U2Domain.getEmpty();
                }
                case 5:
                {
                    return I4Domain.getEmpty();
                }
                case 6:
                {
                    return U4Domain.getEmpty();
                }
                case 7:
                {
                    return I8Domain.getEmpty();
                }
                case 8:
                {
                    return U8Domain.getEmpty();
                }
                case 9:
                {
                    // Code 9 is the one case that does not call its own class: it passes the code
                    // to IntegralDomain.emptyDomainFor, while getDefault uses
                    // CharDomain.getDefault for the same code.
                    return IntegralDomain.emptyDomainFor(code);
                }
                case 10:
                {
                    return FloatDomain.getEmpty();
                }
                case 11:
                {
                    return DoubleDomain.getEmpty();
                }
                case 12:
                {
                    return DecimalDomain.getEmpty();
                }
                case 13:
                {
                    return BooleanDomain.getEmpty();
                }
                case 14:
                {
                    return ObjectDomain.getEmpty(type);
                }
                case 15:
                {
                    return ObjectDomain.getEmpty(type);
                }
                case 16:
                {
                    return StringDomain.getEmpty(type);
                }
                case 17:
                {
                    return VoidDomain.get();
                }
                case 18:
                {
                    return MethodDomain.getEmpty(type);
                }
                default:
                {
                    throw new java.lang.Error("bad type code " + code);
                }
            }
        }

        public abstract bool isFullDomain();

        /// <summary>
        /// The checks run in a fixed order. A bad operand comes first. Then identity, equality or
        /// an empty this returns this, since intersecting with empty gives empty. Then an empty
        /// element returns element. Only two non-empty, unequal domains reach intersect0. A null
        /// element throws NullReferenceException at its first call.
        /// </summary>
        public virtual AptValueDomain intersect(AptValueDomain element)
        {
            // A code 0 on either side overrides every other rule, so even a bad domain intersected
            // with itself gives BadDomain.
            if (this.getValueType() == 0 || element.getValueType() == 0)
            {
                return BadDomain.get();
            }
            if (this == element || this.equals(element) || this.isEmpty())
            {
                return this;
            }
            if (element.isEmpty())
            {
                return element;
            }
            // Dispatch uses only this domain's code and casts element to the matching interface.
            // An element that does not implement it throws InvalidCastException. For example, two
            // code 5 domains go to IntegralDomain.intersect0.
            int valueType = this.getValueType();
            switch (valueType)
            {
                case 14:
                case 16:
                case 15:
                {
                    return ((ObjectDomain)this).intersect0((AptObjectDomain)element);
                }
                case 13:
                {
                    return ((BooleanDomain)this).intersect0((AptBooleanDomain)element);
                }
                case 9:
                case 2:
                case 4:
                case 6:
                case 8:
                case 1:
                case 3:
                case 5:
                case 7:
                {
                    return ((IntegralDomain)this).intersect0((AptIntegralDomain)element);
                }
                case 11:
                case 10:
                {
                    return ((FloatingPointDomain)this).intersect0((AptFloatingPointDomain)element);
                }
                case 17:
                case 0:
                {
                    return this;
                }
                // Codes with no case, such as 12 and 18, return this unchanged.
                default:
                {
                    return this;
                }
            }
        }

        /// <summary>
        /// Mirrors intersect with the empty rules swapped: an empty element leaves this unchanged
        /// and an empty this yields element, because empty is the identity for a join. Bad operands
        /// still give BadDomain first.
        /// </summary>
        public virtual AptValueDomain join(AptValueDomain element)
        {
            if (this.getValueType() == 0 || element.getValueType() == 0)
            {
                return BadDomain.get();
            }
            if (this == element || this.equals(element) || element.isEmpty())
            {
                return this;
            }
            if (this.isEmpty())
            {
                return element;
            }
            int valueType = this.getValueType();
            switch (valueType)
            {
                case 14:
                case 16:
                case 15:
                {
                    return ((ObjectDomain)this).join0((AptObjectDomain)element);
                }
                case 13:
                {
                    return ((BooleanDomain)this).join0((AptBooleanDomain)element);
                }
                case 9:
                case 2:
                case 4:
                case 6:
                case 8:
                case 1:
                case 3:
                case 5:
                case 7:
                {
                    // All nine integral codes, char's 9 included, share IntegralDomain.join0;
                    // intersect and equals use the same grouping.
                    return ((IntegralDomain)this).join0((AptIntegralDomain)element);
                }
                case 11:
                case 10:
                {
                    return ((FloatingPointDomain)this).join0((AptFloatingPointDomain)element);
                }
                case 17:
                case 0:
                {
                    return this;
                }
                default:
                {
                    return this;
                }
            }
        }

        /// <summary>
        /// Identity comes first, then the codes must match. After that, two empty domains of the
        /// same code count as equal even when they are different objects. Only then does the
        /// family-specific equals0 run. element must not be null, since its getValueType is called
        /// before any other test.
        /// </summary>
        public virtual bool equals(AptValueDomain element)
        {
            if (this == element)
            {
                return true;
            }
            int valueType = element.getValueType();
            if (valueType != this.getValueType())
            {
                return false;
            }
            // When this is empty, the answer is just whether element is empty too, so an empty and
            // a non-empty domain of one code never compare equal.
            if (this.isEmpty())
            {
                return element.isEmpty();
            }
            int kind = valueType;
            switch (kind)
            {
                case 14:
                case 16:
                {
                    return ((ObjectDomain)this).equals0((AptObjectDomain)element);
                }
                // Code 15 casts this to ArrayDomain rather than ObjectDomain, so a domain
                // reporting 15 must derive from ArrayDomain or the cast throws
                // InvalidCastException.
                case 15:
                {
                    return ((ArrayDomain)this).equals0((AptObjectDomain)element);
                }
                // Non-empty boolean domains that are not the same object compare unequal, so
                // intersect and join treat them as equal only by identity.
                case 13:
                {
                    return false;
                }
                case 9:
                case 2:
                case 4:
                case 6:
                case 8:
                case 1:
                case 3:
                case 5:
                case 7:
                {
                    return ((IntegralDomain)this).equals0((AptIntegralDomain)element);
                }
                case 11:
                case 10:
                {
                    return ((FloatingPointDomain)this).equals0((AptFloatingPointDomain)element);
                }
                // Void, bad, code 19 and any code without a case, 12 and 18 included, count as
                // equal once the codes match and this is non-empty.
                case 17:
                case 0:
                case 19:
                {
                    return true;
                }
                default:
                {
                    return true;
                }
            }
        }

        public abstract void printBrief(java.io.PrintStream @out);

        public virtual AptExpression getSymbolicValue()
        {
            return this.symbolicValue;
        }

        /// <summary>
        /// Write-once: the first call made while the field is null stores value, and later calls
        /// are ignored. Passing null leaves the field null, so set(null), set(a), set(b) ends with
        /// a.
        /// </summary>
        public virtual void setSymbolicValue(AptExpression value)
        {
            if (this.symbolicValue == null)
            {
                this.symbolicValue = value;
            }
        }

        public ValueDomain()
        {
        }

        /// <summary>
        /// Runs ObjectImpl.clone on this before taking the shallow copy from
        /// Object.MemberwiseClone; the attribute declares CloneNotSupportedException.
        /// </summary>
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [JavaFlags(4227076)]
        public virtual object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [JavaFlags(4227073)]
        public override string ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
