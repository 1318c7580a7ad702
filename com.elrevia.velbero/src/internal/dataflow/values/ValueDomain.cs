/*
 * Base of every value domain used during data-flow analysis. Each domain reports an integer type
 * code, and that code drives dispatch throughout the class. getDefault and getEmpty build a domain
 * from a code. intersect, join and equalsValue first apply the same generic checks for bad,
 * identical and empty operands, then cast the receiver to the class tied to its code and call its
 * intersect0, join0 or equals0. The type tests and as-conversions return false or null here and
 * are overridden by the subclasses they match.
 */
using System;
using java.lang;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
using java.io;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterfaces("3;com/elrevia/velbero/dataflow/values/AptValueDomain;com/elrevia/velbero/dataflow/flowgraph/IVal;System/ICloneable;")]
	public abstract class ValueDomain : AptValueDomain, IVal, ICloneable
	{
		/// <summary> Nullness mask of a reference known to point at an object (ObjectDomain bits 2 and 8). </summary>
		public const int NORMAL = 10;
 
		/// <summary>
		/// Expression attached to this domain. setSymbolicValue only fills it while it is null, and
		/// Clone copies the reference rather than the expression.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public AptExpression symbolicValue;
 
		public abstract AptType frontEndType();
		public abstract int getValueType();
		public abstract bool isEmpty();
		public abstract bool isFullDomain();
		public abstract string printBrief(int language);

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

		public virtual bool isConstant()
		{
			return false;
		}

		public virtual bool isAntiConstant()
		{
			return false;
		}

		/// <summary>
		/// Returns true exactly when isConstant is false, so a subclass changes both results by
		/// overriding isConstant alone.
		/// </summary>
		public virtual bool isVariable()
		{
			bool a = true;
            return (isConstant()?false:a);
		}

		/// <summary>
		/// Returns kind 2 for a constant and 1 for anything else.
		/// </summary>
		public virtual int getValueKind()
		{
			return (isConstant()?2:1);
		}

		/// <summary>
		/// Maps a type code to the widest domain of that type. Codes 1 to 9 take their bounds from
		/// an AptRangeType when one is given, with both masks zero. Codes 14, 15 and 19 all give an
		/// ObjectDomain. Every code from 0 to 21 has a case, so only a code outside that range
		/// reaches the throw.
		/// </summary>
		public static ValueDomain getDefault(int code, AptType type)
		{
			switch (code)
			{
				case 0:
					return BadDomain.get();

				case 1:		
					// Range types build the domain with its constructor rather than through build,
					// so equal bounds still give a range object. For example, code 6 with bounds 1
					// and 10 gives U4Domain(1, 10, 0, 0).
					if (type is AptRangeType)
					{
						AptRangeType r = (AptRangeType)type;
						return new I1Domain((sbyte) r.getLowBound(), (sbyte) r.getHighBound(), 0, 0);
					}
					return I1Domain.getDefault();

				case 2:		
					if (type is AptRangeType)
					{
						AptRangeType r = (AptRangeType)type;
						return new U1Domain((short) r.getLowBound(), (short) r.getHighBound(), 0, 0);
					}
					return U1Domain.getDefault();

				case 3:		
					if (type is AptRangeType)
					{
						AptRangeType r = (AptRangeType)type;
						return new I2Domain((short) r.getLowBound(), (short) r.getHighBound(), 0, 0);
					}
					return I2Domain.getDefault();

				case 4:		
					if (type is AptRangeType)
					{
						AptRangeType r = (AptRangeType)type;
						return new U2Domain((int) r.getLowBound(), (int) r.getHighBound(), 0, 0);
					}
					return U2Domain.getDefault();

				case 5:		
					if (type is AptRangeType)
					{
						AptRangeType r = (AptRangeType)type;
						return new I4Domain((int) r.getLowBound(), (int) r.getHighBound(), 0, 0);
					}
					return I4Domain.getDefault();

				case 6:		
					if (type is AptRangeType)
					{
						AptRangeType r = (AptRangeType)type;
						return new U4Domain(r.getLowBound(), r.getHighBound(), 0, 0);
					}
					return U4Domain.getDefault();

				case 7:		
					if (type is AptRangeType)
					{
						AptRangeType r = (AptRangeType)type;
						return new I8Domain(r.getLowBound(), r.getHighBound(), 0, 0);
					}
					return I8Domain.getDefault();

				case 8:		
					if (type is AptRangeType)
					{
						AptRangeType r = (AptRangeType)type;
						return new U8Domain(r.getLowBound(), r.getHighBound(), 0, 0);
					}
					return U8Domain.getDefault();

				case 9:		
					if (type is AptRangeType)
					{
						AptRangeType r = (AptRangeType) type;
						return new CharDomain((char) r.getLowBound(), (char) r.getHighBound(), '\0', '\0');
					}
					return CharDomain.getDefault();

				case 10:		
					return FloatDomain.getDefault();

				case 11:		
					return DoubleDomain.getDefault();

				case 12:		
					return DecimalDomain.getDefault();

				case 13:		
					return BooleanDomain.getDefault();

				case 20:		
					return PointerDomain.getDefault(type);

				case 14:
				case 19:
					return ObjectDomain.getDefault(type);

				case 21:
					return NullableDomain.getDefault(type);

				case 15:
					return ObjectDomain.getDefault(type);

				case 16:
					return StringDomain.getDefault(type);

				case 17:
					return VoidDomain.get();

				case 18:
					return MethodDomain.getDefault(type);

			}
			throw new Error("bad type code " + code);
		}

		/// <summary>
		/// Counterpart to getDefault that gives the domain with no values for each code. Code 0
		/// returns the same BadDomain.get result as getDefault, and code 17 returns the VoidDomain
		/// instance, which reports itself as both empty and full.
		/// </summary>
		public static ValueDomain getEmpty(int code, AptType type)
		{
			switch (code)
			{
				case 0:
					return BadDomain.get();

				case 1:
					return I1Domain.getEmpty();

				case 2:
					return U1Domain.getEmpty();

				case 3:
					return I2Domain.getEmpty();

				case 4:
					return U2Domain.getEmpty();

				case 5:
					return I4Domain.getEmpty();

				case 6:
					return U4Domain.getEmpty();

				case 7:
					return I8Domain.getEmpty();

				case 8:
					return U8Domain.getEmpty();

				case 9:
					// Code 9 is the only code that goes through IntegralDomain.emptyDomainFor
					// rather than a class-specific getEmpty.
					return IntegralDomain.emptyDomainFor(code);

				case 10:
					return FloatDomain.getEmpty();

				case 11:
					return DoubleDomain.getEmpty();

				case 12:
					return DecimalDomain.getEmpty();

				case 13:
					return BooleanDomain.getEmpty();

				case 20:
					return PointerDomain.getEmpty(type);

				case 14:
				case 19:
					return ObjectDomain.getEmpty(type);

				case 21:
					return NullableDomain.getEmpty(type);

				case 15:
					return ObjectDomain.getEmpty(type);

				case 16:
					return StringDomain.getEmpty(type);

				case 17:
					return VoidDomain.get();

				case 18:
					return MethodDomain.getEmpty(type);
			}
			throw new Error("bad type code " + code);
		}

		/// <summary>
		/// Computes the meet of two domains, with the checks in a fixed order. A code-0 operand
		/// yields BadDomain even if the other operand is empty. Next, identity, equal value or an
		/// empty receiver returns the receiver, and an empty argument is returned as it is. Only
		/// then does the receiver's code choose a class-specific intersect0, and the cast assumes
		/// every domain reporting that code belongs to that class.
		/// </summary>
		public virtual AptValueDomain intersect(AptValueDomain element)
		{
			if (getValueType() == 0 || element.getValueType() == 0)
			{
				return BadDomain.get();
			}
			else if (((object) this == element) || equalsValue(element) || isEmpty())
			{
				return this;
			}
			else if (element.isEmpty())
			{
				return element;
			}
			int vt = getValueType();
			switch (vt)
			{
				case 20:
					if (element is AptPointerDomain)
					{
						return ((PointerDomain) this).intersect0((AptPointerDomain) element);
					}
					break;

				case 14:
				case 15:

				case 19:

				case 16:

				case 21:
					if (element is AptObjectDomain)
					{
						return ((ObjectDomain) this).intersect0((AptObjectDomain) element);
					}
					break;

				case 13:
					if (element is AptBooleanDomain)
					{
						return ((BooleanDomain) this).intersect0((AptBooleanDomain) element);
					}
					break;

				case 2:

				case 4:

				case 6:

				case 8:

				case 1:

				case 3:

				case 5:
				case 7:

				case 9:
					if (element is AptIntegralDomain)
					{
						return ((IntegralDomain) this).intersect0((AptIntegralDomain) element);
					}
					break;

				case 10:

				case 11:
					if (element is AptFloatingPointDomain)
					{
						return ((FloatingPointDomain) this).intersect0((AptFloatingPointDomain) element);
					}
					break;

				case 0:

				case 17:
					break;
			}
			// A code with no branch, or an argument that does not implement the matching
			// interface, leaves the receiver as the result.
			return this;
		}

		/// <summary>
		/// Follows the same order of checks as intersect, with the emptiness handling reversed.
		/// Joining with an empty domain keeps the other side: an empty U4Domain joined with 3..9
		/// gives 3..9, whereas intersect would return the empty one.
		/// </summary>
		public virtual AptValueDomain join(AptValueDomain element)
		{
			if (getValueType() == 0 || element.getValueType() == 0)
			{
				return BadDomain.get();
			}
			else if (((object) this == element) || equalsValue(element) || element.isEmpty())
			{
				return this;
			}
			else if (isEmpty())
			{
				return element;
			}
			int vt = getValueType();
			switch (vt)
			{
				case 20:
					if (element is AptPointerDomain)
					{
						return ((PointerDomain) this).join0((AptPointerDomain) element);
					}
					break;

				case 14:
				case 15:

				case 19:

				case 16:

				case 21:
					if (element is AptObjectDomain)
					{
						return ((ObjectDomain) this).join0((AptObjectDomain) element);
					}
					break;

				case 13:
					if (element is AptBooleanDomain)
					{
						return ((BooleanDomain) this).join0((AptBooleanDomain) element);
					}
					break;

				case 2:

				case 4:

				case 6:

				case 8:

				case 1:

				case 3:

				case 5:
				case 7:

				case 9:
					if (element is AptIntegralDomain)
					{
						return ((IntegralDomain) this).join0((AptIntegralDomain) element);
					}
					break;

				case 10:

				case 11:
					if (element is AptFloatingPointDomain)
					{
						return ((FloatingPointDomain) this).join0((AptFloatingPointDomain) element);
					}
					break;

				case 0:

				case 17:
					break;
			}
			return this;
		}

		/// <summary>
		/// Compares by value in four steps: identity first, then type code, then emptiness, so any
		/// two empty domains with one code are equal. Only non-empty operands with matching codes
		/// reach a class-specific equals0.
		/// </summary>
		public virtual bool equalsValue(AptValueDomain element)
		{
			if ((object) this == element)
			{
				return true;
			}
			int vt = element.getValueType();
			if (vt != getValueType())
			{
				return false;
			}
			else if (isEmpty())
			{
				return element.isEmpty();
			}
			switch (vt)
			{
				case 20:
					return ((PointerDomain) this).equals0((AptPointerDomain) element);

				case 14:

				case 19:

				case 16:

				case 21:
					return ((ObjectDomain) this).equals0((AptObjectDomain) element);

				// Code 15 compares through ArrayDomain here, while intersect and join send
				// the same code through ObjectDomain.
				case 15:
					return ((ArrayDomain) this).equals0((AptObjectDomain) element);

				// Distinct boolean domains never compare equal here, so for code 13 intersect and
				// join skip the equal-value shortcut and reach BooleanDomain's own methods unless
				// both operands are the same object or one is empty.
				case 13:
					return false;

				case 1:

				case 3:

				case 5:

				case 7:

				case 2:

				case 4:

				case 6:

				case 8:

				case 9:
					return ((IntegralDomain) this).equals0((AptIntegralDomain) element);

				case 10:

				case 11:
					return ((FloatingPointDomain) this).equals0((AptFloatingPointDomain) element);

				case 0:

				case 17:
					// Codes 0 and 17 count as equal once their codes match.
					break;
			}
			return true;
		}

		public virtual AptExpression getSymbolicValue()
		{
			return symbolicValue;
		}

		/// <summary>
		/// The first non-null expression wins and later calls are ignored. Passing null while the
		/// field is still null leaves it open for a later value.
		/// </summary>
		public virtual void  setSymbolicValue(AptExpression value)
		{
			if (symbolicValue == null)
			{
				symbolicValue = value;
			}
		}

		/// <summary>
		/// Makes a shallow copy with MemberwiseClone, so the copy shares symbolicValue. The result
		/// of ObjectImpl.clone is discarded. If that call throws CloneNotSupportedException, the
		/// receiver itself is returned, so a caller may get back the same object instead of a copy.
		/// </summary>
		public virtual System.Object Clone()
		{
			try
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			catch (CloneNotSupportedException e)
			{
				return this;
			}
		}

		public new virtual System.Object MemberwiseClone()
		{
			return Clone();
		}
	}
}
