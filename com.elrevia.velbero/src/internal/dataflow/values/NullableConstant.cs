/*
 * Wraps one value domain that may be null and folds analysis operations on it as a constant. The
 * static build method turns a boxed Java value into the matching constant domain, chosen by the
 * kind of the type's first template parameter. An unmatched or null input gives a constant whose
 * value is null. Each binary operator first checks whether the other operand is also constant and
 * settles null operands. It then hands the two wrapped domains to their shared Boolean, integral
 * or floating-point family and wraps the answer in a new NullableConstant of this object's compile
 * type; anything else falls back to NullableDomain. Merging and equality (intersect0, join0,
 * equals0) short-circuit through isValueEquals when the other domain is constant.
 */
using com.ms.vjsharp.cor;
using System;
using java.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
namespace com.elrevia.velbero.@internal.dataflow.values
{
	/// <summary>
	/// A nullable domain that holds exactly one known value. That value is either null, when the
	/// value field is null, or a single constant value domain such as an integral, floating-point
	/// or Boolean constant.
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptObjectConstant;")]
	public class NullableConstant : com.elrevia.velbero.@internal.dataflow.values.NullableDomain, com.elrevia.velbero.dataflow.values.AptObjectConstant
	{
		/// <summary>
		/// The wrapped constant. A null reference stands for the null constant: build passes null
		/// for null input, and printBrief prints it as null. It is assigned only in the
		/// constructor, so an instance never changes which value it holds.
		/// </summary>
		private com.elrevia.velbero.dataflow.values.AptValueDomain value;
		/// <summary>
		/// The first base argument is picked from whether value is null, so null and non-null
		/// constants reach the base with different settings. The type and value are also passed to
		/// the base.
		/// </summary>
		public NullableConstant(com.elrevia.velbero.apt.AptType type, com.elrevia.velbero.dataflow.values.AptValueDomain
			 value) : base(value != null ? 10 : 5, type, value)
		{
			// Kept in a local field so getValueDomain and printBrief can read it directly without
			// going through the base.
			this.value = value;
		}
		
		/// <summary>
		/// Always true, so when two NullableConstants meet, each operator's domain.isConstant()
		/// test passes and the folding path runs instead of the base fallback.
		/// </summary>
		public override bool isConstant()
		{
			return true;
		}
		
		/// <summary>
		/// Returns the wrapped value domain object, not a boxed Java value. For example, after
		/// build with an Integer and an integral kind, this returns the I4Constant created there,
		/// and it returns null for the null constant.
		/// </summary>
		public virtual System.Object getValue()
		{
			return getValueDomain();
		}
		
		/// <summary>
		/// Factory that maps a boxed Java value to a constant domain. A null value never looks at
		/// the type's template parameters, which is why the operators can call build(compileType,
		/// null) to make a null result for any compile type.
		/// </summary>
		public static NullableConstant build(com.elrevia.velbero.apt.AptType type, System.Object value)
		{
			// Starts as null, so every path that matches nothing (a null value, an unknown kind or
			// a mismatched boxed class) ends in a null constant.
			com.elrevia.velbero.dataflow.values.AptValueDomain returnValue = null;
			if (value != null)
			{
				// Only reached for non-null input. The type must then carry at least one template
				// parameter, because the kind is read from the first one.
				int kind = ((com.elrevia.velbero.apt.AptType) type.getTemplateParameters()[0]).getKind();
				// Each case accepts only its matching boxed class. For example, kind 5 with a
				// java.lang.Long fails the Integer test, leaves returnValue null and so produces a
				// null constant rather than an error.
				switch (kind)
				{
					
					case 1:  if (value is java.lang.Byte)
						{
							returnValue = new I1Constant(((java.lang.Byte) value).byteValue());
						}
						break;
					
					case 3:  if (value is java.lang.Short)
						{
							returnValue = new I2Constant(((java.lang.Short) value).shortValue());
						}
						break;
					
					case 9:  if (value is java.lang.Character)
						{
							returnValue = new CharConstant(((java.lang.Character) value).charValue());
						}
						break;
					
					case 5:  if (value is java.lang.Integer)
						{
							returnValue = new I4Constant(((java.lang.Integer) value).intValue());
						}
						break;
					
					case 7:  if (value is java.lang.Long)
						{
							returnValue = new I8Constant(((java.lang.Long) value).longValue());
						}
						break;
					
					case 11:  if (value is java.lang.Double)
						{
							returnValue = new DoubleConstant(((java.lang.Double) value).doubleValue());
						}
						break;
					
					case 10:  if (value is java.lang.Float)
						{
							returnValue = new FloatConstant(((java.lang.Float) value).floatValue());
						}
						break;
					
					case 13:  if (value is java.lang.Boolean)
						{
							// Booleans are obtained through BooleanConstant.forValue rather than
							// by constructing a new constant as the numeric cases do.
							returnValue = BooleanConstant.forValue(((java.lang.Boolean) value).booleanValue());
						}
						break;
					
					// Kinds not listed here also leave returnValue null.
					default: 
						break;
					
				}
			}
			// Always returns a new object. A non-null input of an unsupported kind cannot be told
			// apart from a real null afterwards.
			return new NullableConstant(type, returnValue);
		}
		
		public override com.elrevia.velbero.dataflow.values.AptValueDomain getValueDomain()
		{
			return value;
		}
		
		/// <summary>
		/// Intersection with another domain. When the other domain is a constant holding an equal
		/// value, this object is returned unchanged; every other case is left to the base.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override com.elrevia.velbero.dataflow.values.AptObjectDomain intersect0(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			
			NullableConstant thisObject = this;
			// The isConstant test runs first, so a non-constant domain is never compared by value
			// here and always goes to the base.
			if (domain.isConstant() && thisObject.isValueEquals(domain))
			{
				return this;
			}
			
			return base.intersect0(domain);
		}
		
		/// <summary>
		/// Join (merge) with another domain. It follows the same rule as intersect0: an equal
		/// constant joins to this object itself, and otherwise the base decides.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override com.elrevia.velbero.dataflow.values.AptValueDomain join0(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			
			NullableConstant thisObject = this;
			if (domain.isConstant() && thisObject.isValueEquals(domain))
			{
				return this;
			}
			
			return base.join0(domain);
		}
		
		/// <summary>
		/// Equality of domains. For a constant other domain the answer comes only from
		/// isValueEquals and never reaches the base, so two constants with different values are
		/// unequal even if the base would judge them otherwise.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override bool equals0(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			
			NullableConstant thisObject = this;
			if (domain.isConstant())
			{
				return thisObject.isValueEquals(domain);
			}
			
			return base.equals0(domain);
		}
		
		/// <summary>
		/// Folds == when both sides are constants. Both null gives true; exactly one null gives
		/// false. Two non-null nullable domains are compared inside their shared family, for
		/// example 3 == 3 through the integral doEQ. Mixed families give
		/// BooleanDomain.getDefault().
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptBooleanDomain doEQ(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			if (domain.isConstant())
			{
				// The null cases are settled before the wrapped domains are read, since a null
				// constant has no value domain to compare.
				if (containsNull() && domain.containsNull())
				{
					return BooleanConstant.forTrue();
				}
				else if (containsNull() || domain.containsNull())
				{
					return BooleanConstant.forFalse();
				}
				else if (domain is NullableDomain)
				{
					// From here both sides are known to be non-null, so both wrapped domains can
					// be read and compared.
					NullableDomain nullableDomain = (NullableDomain) domain;
					com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
					com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = nullableDomain.getValueDomain();
					if (valueDomain is com.elrevia.velbero.dataflow.values.AptBooleanDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptBooleanDomain)
					{
						return ((com.elrevia.velbero.dataflow.values.AptBooleanDomain) valueDomain).doEQ((com.elrevia.velbero.dataflow.values.AptBooleanDomain) domainValueDomain);
					}
					else if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
					{
						return ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doEQ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain);
					}
					else if (valueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
					{
						return ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) valueDomain).doEQ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) domainValueDomain);
					}
					// Families differ, for example an integral against a floating-point value, so
					// no constant answer is claimed.
					return BooleanDomain.getDefault();
				}
			}
			
			// Reached when the other domain is not constant, or is a constant that is not a
			// NullableDomain while neither side is null.
			return base.doEQ(domain);
		}
		
		/// <summary>
		/// Mirror of doEQ with every result inverted. Both null gives false, exactly one null gives
		/// true, and two non-null values go to the family's doNE.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptBooleanDomain doNE(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			if (domain.isConstant())
			{
				// The order matters: the both-null test must come before the either-null test, or
				// two nulls would be reported as unequal.
				if (containsNull() && domain.containsNull())
				{
					return BooleanConstant.forFalse();
				}
				else if (containsNull() || domain.containsNull())
				{
					return BooleanConstant.forTrue();
				}
				else if (domain is NullableDomain)
				{
					NullableDomain nullableDomain = (NullableDomain) domain;
					com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
					com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = nullableDomain.getValueDomain();
					if (valueDomain is com.elrevia.velbero.dataflow.values.AptBooleanDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptBooleanDomain)
					{
						return ((com.elrevia.velbero.dataflow.values.AptBooleanDomain) valueDomain).doNE((com.elrevia.velbero.dataflow.values.AptBooleanDomain) domainValueDomain);
					}
					else if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
					{
						return ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doNE((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain);
					}
					else if (valueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
					{
						return ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) valueDomain).doNE((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) domainValueDomain);
					}
					// Mixed families give the default Boolean domain here too, as in doEQ.
					return BooleanDomain.getDefault();
				}
			}
			
			return base.doNE(domain);
		}
		
		/// <summary>
		/// Folds &gt; for two constants. Any null operand gives a constant false rather than a null
		/// result. Two integral or two floating-point values go to that family's doGT. Other pairs
		/// of constants fall through to the base comparison.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptBooleanDomain doGT(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				// Only one null test is needed because the null result for > is false whether one
				// side or both sides are null.
				if (containsNull() || domain.containsNull())
				{
					return BooleanConstant.forFalse();
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					return ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doGT((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain);
				}
				else if (valueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
				{
					return ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) valueDomain).doGT((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) domainValueDomain);
				}
			}
			
			// Reached for non-constant operands, and also for constant pairs whose families differ
			// or are not numeric.
			return base.doGT(domain);
		}
		
		/// <summary>
		/// Folds &lt; like doGT, with one difference: constant pairs from differing or non-numeric
		/// families return BooleanDomain.getDefault() instead of going to the base.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptBooleanDomain doLT(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				if (containsNull() || domain.containsNull())
				{
					return BooleanConstant.forFalse();
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					return ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doLT((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain);
				}
				else if (valueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
				{
					return ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) valueDomain).doLT((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) domainValueDomain);
				}
				// Only constant operands reach this line, so the base comparison is used only for
				// non-constant operands.
				return BooleanDomain.getDefault();
			}
			
			return base.doLT(domain);
		}
		
		/// <summary>
		/// Folds &lt;= with the same shape as doLT: null gives false, numeric pairs are delegated,
		/// and other constant pairs get the default Boolean domain.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptBooleanDomain doLE(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				if (containsNull() || domain.containsNull())
				{
					return BooleanConstant.forFalse();
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					return ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doLE((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain);
				}
				else if (valueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
				{
					return ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) valueDomain).doLE((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) domainValueDomain);
				}
				return BooleanDomain.getDefault();
			}
			
			return base.doLE(domain);
		}
		
		/// <summary>
		/// Folds &gt;= with the same shape as doLT and doLE.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptBooleanDomain doGE(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				if (containsNull() || domain.containsNull())
				{
					return BooleanConstant.forFalse();
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					return ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doGE((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain);
				}
				else if (valueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
				{
					return ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) valueDomain).doGE((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) domainValueDomain);
				}
				return BooleanDomain.getDefault();
			}
			
			return base.doGE(domain);
		}
		
		/// <summary>
		/// Folds + for two constants. A null on either side gives a null constant of this compile
		/// type. Two integral or two floating-point values are added by their family and wrapped
		/// again. For example, 2 + 3 gives a new NullableConstant holding the integral sum.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doADD(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				if (containsNull() || domain.containsNull())
				{
					// build with a null value skips the template parameter lookup, so this works
					// for any compile type.
					return build(compileType, null);
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					// The result always takes this object's compileType, not the other operand's
					// type.
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doADD((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain));
				}
				else if (valueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) valueDomain).doADD((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) domainValueDomain));
				}
			}
			
			// Non-constant operands and mixed integral and floating-point pairs are left to the
			// base.
			return base.doADD(domain);
		}
		
		/// <summary>
		/// Subtraction, folded exactly as doADD: null propagates and same-family numeric values are
		/// delegated and rewrapped.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doSUB(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				if (containsNull() || domain.containsNull())
				{
					return build(compileType, null);
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doSUB((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain));
				}
				else if (valueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) valueDomain).doSUB((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) domainValueDomain));
				}
			}
			
			return base.doSUB(domain);
		}
		
		/// <summary>
		/// Multiplication, folded exactly as doADD.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doMUL(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				if (containsNull() || domain.containsNull())
				{
					return build(compileType, null);
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doMUL((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain));
				}
				else if (valueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) valueDomain).doMUL((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) domainValueDomain));
				}
			}
			
			return base.doMUL(domain);
		}
		
		/// <summary>
		/// Division, folded exactly as doADD. What happens for a zero divisor is decided by the
		/// family's doDIV, not here.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doDIV(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				if (containsNull() || domain.containsNull())
				{
					return build(compileType, null);
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doDIV((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain));
				}
				else if (valueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) valueDomain).doDIV((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) domainValueDomain));
				}
			}
			
			return base.doDIV(domain);
		}
		
		/// <summary>
		/// Remainder, folded exactly as doADD, with the same delegation of any zero-divisor
		/// handling to the family.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doMOD(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				if (containsNull() || domain.containsNull())
				{
					return build(compileType, null);
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doMOD((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain));
				}
				else if (valueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) valueDomain).doMOD((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) domainValueDomain));
				}
			}
			
			return base.doMOD(domain);
		}
		
		/// <summary>
		/// Bitwise AND for two constants. Null propagates, and only two integral values are folded;
		/// floating-point or Boolean pairs go to the base.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doBAND(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				if (containsNull() || domain.containsNull())
				{
					return build(compileType, null);
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doBAND((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain));
				}
			}
			
			return base.doBAND(domain);
		}
		
		/// <summary>
		/// Bitwise OR, integral only, folded exactly as doBAND.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doBOR(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				if (containsNull() || domain.containsNull())
				{
					return build(compileType, null);
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doBOR((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain));
				}
			}
			
			return base.doBOR(domain);
		}
		
		/// <summary>
		/// Bitwise XOR on integral values, folded exactly as doBAND. Boolean XOR is handled by
		/// doXOR.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doBXOR(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				if (containsNull() || domain.containsNull())
				{
					return build(compileType, null);
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doBXOR((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain));
				}
			}
			
			return base.doBXOR(domain);
		}
		
		/// <summary>
		/// Left shift of two integral constants. The shift count is the other operand's integral
		/// domain, and null on either side gives a null result.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doShiftLeft(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				if (containsNull() || domain.containsNull())
				{
					return build(compileType, null);
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doShiftLeft((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain));
				}
			}
			
			return base.doShiftLeft(domain);
		}
		
		/// <summary>
		/// Signed right shift, folded exactly as doShiftLeft.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doShiftRight(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				if (containsNull() || domain.containsNull())
				{
					return build(compileType, null);
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doShiftRight((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain));
				}
			}
			
			return base.doShiftRight(domain);
		}
		
		/// <summary>
		/// Unsigned right shift, folded exactly as doShiftLeft.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doUnsignedShiftRight(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				if (containsNull() || domain.containsNull())
				{
					return build(compileType, null);
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doUnsignedShiftRight((com.elrevia.velbero.dataflow.values.AptIntegralDomain) domainValueDomain));
				}
			}
			
			return base.doUnsignedShiftRight(domain);
		}
		
		/// <summary>
		/// Unary minus. There is no other operand, so only this constant's own null test applies.
		/// Integral and floating-point values are negated by their family; anything else goes to
		/// the base.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doNEG()
		{
			if (containsNull())
			{
				return build(compileType, null);
			}
			com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
			if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
			{
				return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doNEG());
			}
			else if (valueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
			{
				return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) valueDomain).doNEG());
			}
			
			return base.doNEG();
		}
		
		/// <summary>
		/// Bitwise complement. It is folded only for integral values; a floating-point value goes
		/// to the base.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doCOM()
		{
			if (containsNull())
			{
				return build(compileType, null);
			}
			com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
			if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
			{
				return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doCOM());
			}
			
			return base.doCOM();
		}
		
		/// <summary>
		/// Decrement. It is folded for both integral and floating-point values, and null stays
		/// null.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doDEC()
		{
			if (containsNull())
			{
				return build(compileType, null);
			}
			com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
			if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
			{
				return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doDEC());
			}
			else if (valueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
			{
				return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) valueDomain).doDEC());
			}
			
			return base.doDEC();
		}
		
		/// <summary>
		/// Increment, folded exactly as doDEC.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doINC()
		{
			if (containsNull())
			{
				return build(compileType, null);
			}
			com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
			if (valueDomain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
			{
				return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) valueDomain).doINC());
			}
			else if (valueDomain is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
			{
				return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) valueDomain).doINC());
			}
			
			return base.doINC();
		}
		
		/// <summary>
		/// Logical AND using three-valued logic in which false wins over null. For example, null
		/// AND false gives false, null AND true gives null, and true AND null gives null. With a
		/// non-constant other operand, a known false on this side still folds to false.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doAND(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				// Only the both-null case is settled up front, because one null side can still
				// give false when the other side is false.
				if (containsNull() && domain.containsNull())
				{
					return build(compileType, null);
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptBooleanDomain)
				{
					// This side is a non-null Boolean here. If it is true, the result depends
					// entirely on the other operand.
					if (((com.elrevia.velbero.dataflow.values.AptBooleanDomain) valueDomain).containsTrue())
					{
						// true AND null gives null.
						if (domain.containsNull())
						{
							return build(compileType, null);
						}
						else if (domainValueDomain is com.elrevia.velbero.dataflow.values.AptBooleanDomain)
						{
							if (((com.elrevia.velbero.dataflow.values.AptBooleanDomain) domainValueDomain).containsTrue())
							{
								return new NullableConstant(compileType, BooleanConstant.forTrue());
							}
							return new NullableConstant(compileType, BooleanConstant.forFalse());
						}
					}
					else
					{
						// This side is false, so the result is false whatever the other side
						// holds, even null.
						return new NullableConstant(compileType, BooleanConstant.forFalse());
					}
				}
				// Reached when this side is not Boolean (including the null constant) or when a
				// true meets a non-Boolean other. Here the other operand decides.
				if (domainValueDomain is com.elrevia.velbero.dataflow.values.AptBooleanDomain)
				{
					if (((com.elrevia.velbero.dataflow.values.AptBooleanDomain) domainValueDomain).containsTrue())
					{
						if (containsNull())
						{
							return build(compileType, null);
						}
					}
					else
					{
						// The other side is false, so the result is false even when this side is
						// null.
						return new NullableConstant(compileType, BooleanConstant.forFalse());
					}
				}
			}
			else if (!containsNull())
			{
				// The other operand is not constant, but a non-null false on this side still
				// settles AND to false.
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptBooleanDomain && ((com.elrevia.velbero.dataflow.values.AptBooleanDomain) valueDomain).containsFalse())
				{
					return new NullableConstant(compileType, BooleanConstant.forFalse());
				}
			}
			
			// Covers non-constant operands that this side cannot settle, and constant pairs in
			// which neither side is Boolean.
			return base.doAND(domain);
		}
		
		/// <summary>
		/// Logical OR using three-valued logic in which true wins over null. For example, null OR
		/// true gives true, null OR false gives null, and false OR null gives null. With a
		/// non-constant other operand, a known true on this side still folds to true.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doOR(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				// Both null gives null. A single null is handled below, because true on the other
				// side still gives true.
				if (containsNull() && domain.containsNull())
				{
					return build(compileType, null);
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptBooleanDomain)
				{
					// true OR anything is true, including null and non-Boolean other operands.
					if (((com.elrevia.velbero.dataflow.values.AptBooleanDomain) valueDomain).containsTrue())
					{
						return new NullableConstant(compileType, BooleanConstant.forTrue());
					}
					else if (domain.containsNull())
					{
						// false OR null gives null.
						return build(compileType, null);
					}
					else if (domainValueDomain is com.elrevia.velbero.dataflow.values.AptBooleanDomain)
					{
						if (((com.elrevia.velbero.dataflow.values.AptBooleanDomain) domainValueDomain).containsTrue())
						{
							return new NullableConstant(compileType, BooleanConstant.forTrue());
						}
						return new NullableConstant(compileType, BooleanConstant.forFalse());
					}
				}
				// This side is not Boolean, which includes the null constant, so only the other
				// operand can settle the result.
				if (domainValueDomain is com.elrevia.velbero.dataflow.values.AptBooleanDomain)
				{
					if (((com.elrevia.velbero.dataflow.values.AptBooleanDomain) domainValueDomain).containsTrue())
					{
						return new NullableConstant(compileType, BooleanConstant.forTrue());
					}
					else if (containsNull())
					{
						// null OR false gives null. A non-null, non-Boolean value on this side
						// falls through to the base.
						return build(compileType, null);
					}
				}
			}
			else if (!containsNull())
			{
				// The other operand is not constant, but a non-null true on this side settles OR
				// to true.
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptBooleanDomain && ((com.elrevia.velbero.dataflow.values.AptBooleanDomain) valueDomain).containsTrue())
				{
					return new NullableConstant(compileType, BooleanConstant.forTrue());
				}
			}
			
			// Covers non-constant operands that this side cannot settle, and constant pairs in
			// which neither side is Boolean.
			return base.doOR(domain);
		}
		
		/// <summary>
		/// Logical XOR needs both values, so unlike AND and OR, a null on either side always gives
		/// null. Two Booleans are combined by their own doXOR.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doXOR(com.elrevia.velbero.dataflow.values.AptNullableDomain domain)
		{
			if (domain.isConstant())
			{
				if (containsNull() || domain.containsNull())
				{
					return build(compileType, null);
				}
				com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain domainValueDomain = domain.getValueDomain();
				if (valueDomain is com.elrevia.velbero.dataflow.values.AptBooleanDomain && domainValueDomain is com.elrevia.velbero.dataflow.values.AptBooleanDomain)
				{
					return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptBooleanDomain) valueDomain).doXOR((com.elrevia.velbero.dataflow.values.AptBooleanDomain) domainValueDomain));
				}
			}
			
			return base.doXOR(domain);
		}
		
		/// <summary>
		/// Logical NOT. null stays null, and a Boolean value is inverted by its own domain.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptValueDomain doNOT()
		{
			if (containsNull())
			{
				return build(compileType, null);
			}
			com.elrevia.velbero.dataflow.values.AptValueDomain valueDomain = getValueDomain();
			if (valueDomain is com.elrevia.velbero.dataflow.values.AptBooleanDomain)
			{
				return new NullableConstant(compileType, ((com.elrevia.velbero.dataflow.values.AptBooleanDomain) valueDomain).doNOT());
			}
			
			return base.doNOT();
		}
		
		/// <summary>
		/// Value equality against another domain, used by intersect0, join0 and equals0. The type
		/// tests run in order and the first one that matches decides. If that branch cannot compare
		/// the two, the method returns false rather than trying a later branch.
		/// </summary>
		private bool isValueEquals(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			// Here the other domain is itself a bare integral domain, not wrapped in a nullable
			// one, and it equals this value only if this value is integral too.
			if (domain is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
			{
				if (getValueDomain() is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					return ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) getValueDomain()).equalsValue(domain);
				}
			}
			else if (domain is com.elrevia.velbero.dataflow.values.AptBooleanDomain)
			{
				if (getValueDomain() is com.elrevia.velbero.dataflow.values.AptBooleanDomain)
				{
					return ((com.elrevia.velbero.dataflow.values.AptBooleanDomain) getValueDomain()).equalsValue(domain);
				}
			}
			else if (domain is NullableConstant)
			{
				// Handled before the NullableDomain test because NullableConstant extends
				// NullableDomain. The later branch therefore sees only other nullable domains.
				NullableConstant nullableDomain = (NullableConstant) domain;
				// Comparing references catches both nulls (null equals null) and the same wrapped
				// instance. If exactly one side is null, neither test holds and the method returns
				// false.
				if ((System.Object) nullableDomain.getValueDomain() == (System.Object) getValueDomain())
				{
					return true;
				}
				else if (nullableDomain.getValueDomain() != null && getValueDomain() != null)
				{
					return nullableDomain.getValueDomain().equalsValue(getValueDomain());
				}
			}
			else if (domain is NullableDomain)
			{
				// Applies the same reference-then-equalsValue comparison to nullable domains that
				// are not constants.
				NullableDomain nullableDomain = (NullableDomain) domain;
				if ((System.Object) nullableDomain.getValueDomain() == (System.Object) getValueDomain())
				{
					return true;
				}
				else if (nullableDomain.getValueDomain() != null && getValueDomain() != null)
				{
					return nullableDomain.getValueDomain().equalsValue(getValueDomain());
				}
			}
			else if (domain.isNull() && !domain.mayBeNull())
			{
				// The other domain is known to be null and cannot be anything else, so it equals a
				// null constant.
				if (getValueDomain() == null)
				{
					return true;
				}
				else if (getValueDomain() is com.elrevia.velbero.dataflow.values.AptObjectDomain)
				{
					// A wrapped value that is itself an object domain matches only if it is also
					// definitely null, meaning isNull holds and mayBeNull does not.
					return ((com.elrevia.velbero.dataflow.values.AptObjectDomain) getValueDomain()).isNull() && !((com.elrevia.velbero.dataflow.values.AptObjectDomain) getValueDomain()).mayBeNull();
				}
			}
			
			// Every branch that could not compare ends here, so unmatched kinds count as unequal.
			return false;
		}
		
		/// <summary>
		/// Short text label. It tags the value's family before the wrapped domain's own brief form.
		/// For example, an integral value prints "NullableConstant&lt;Integral&gt;: " followed by
		/// that domain's printBrief output.
		/// </summary>
		public override System.String printBrief(int language)
		{
			// Reads the field directly; a null reference is the null constant.
			if (value == null)
			{
				return "NullableConst: null";
			}
			else if (value is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
			{
				return new System.Text.StringBuilder().Append("NullableConstant<Integral>: ").Append(((com.elrevia.velbero.dataflow.values.AptIntegralDomain) value).printBrief(language)).ToString();
			}
			else if (value is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
			{
				return new System.Text.StringBuilder().Append("NullableConstant<FloatingPoint>: ").Append(((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) value).printBrief(language)).ToString();
			}
			else if (value is com.elrevia.velbero.dataflow.values.AptBooleanDomain)
			{
				return new System.Text.StringBuilder().Append("NullableConstant<Boolean>: ").Append(((com.elrevia.velbero.dataflow.values.AptBooleanDomain) value).printBrief(language)).ToString();
			}
			// A non-null value outside the three known families prints a generic label without its
			// content.
			return "NullableConst: non null";
		}
	}
}
