/*
 * Describes an abstract set of object references by a nullness bit mask plus a compile-time type
 * and a runtime type. It supplies the intersection, join, equality and null-comparison rules that
 * the constant and string subclasses build on. The mask bits are read by containsNull (1),
 * containsNonNull (2), mayBeNull (4) and mayBeNonNull (8). Intersection ANDs the masks and narrows
 * the types, and join ORs the masks and widens them. The static build, getDefault and getEmpty
 * factories choose StringDomain, NullableDomain, ArrayDomain or a plain ObjectDomain from
 * the type, so results keep their specialised behaviour.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptObjectDomain;")]
	public class ObjectDomain : ValueDomain, com.elrevia.velbero.dataflow.values.AptObjectDomain
	{
		/// <summary> Nullness mask of a newly created object. </summary>
		public const int OC_VALUE = NORMAL;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		public int mask;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public com.elrevia.velbero.apt.AptType compileType;
		/// <summary>
		/// Returned by frontEndType. When no common runtime type exists, intersect0 and join0
		/// replace it with the compile-time result.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public com.elrevia.velbero.apt.AptType runtimeType;
		public override bool isObject()
		{
			return true;
		}
		
		/// <summary>
		/// Plain object sets carry no length, and intersect0 and join0 replace a null here with the
		/// default array-index domain.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain arrayLengthDomain()
		{
			return null;
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain arrayLengthDomain(int dimension)
		{
			return this.arrayLengthDomain();
		}
		
		public virtual int getMask()
		{
			return this.mask;
		}
		
		public virtual bool isArrayDomain()
		{
			return false;
		}
		
		public virtual bool isStringDomain()
		{
			return false;
		}
		
		public override com.elrevia.velbero.dataflow.values.AptObjectDomain asObject()
		{
			return this;
		}
		
		public virtual bool mayBeNull()
		{
			return (this.mask & 4) != 0;
		}
		
		public virtual bool mayBeNonNull()
		{
			return (this.mask & 8) != 0;
		}
		
		public virtual bool containsNull()
		{
			return (this.mask & 1) != 0;
		}
		
		public virtual bool containsNonNull()
		{
			return (this.mask & 2) != 0;
		}
		
		public override bool isEmpty()
		{
			return false;
		}
		
		/// <summary>
		/// True only for the surely-null set: bit 1 set with bits 2 and 8 clear. For example, mask
		/// 5 gives 5 &amp; 11 = 1, which is true, and mask 15 gives 11, which is false.
		/// </summary>
		public virtual bool isNull()
		{
			return (this.mask & 11) == 1;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public ObjectDomain(int mask, com.elrevia.velbero.apt.AptType compileType, com.elrevia.velbero.apt.AptType runtimeType)
		{
			this.mask = mask;
			this.compileType = compileType;
			this.runtimeType = runtimeType;
		}
		
		/// <summary>
		/// Mask 12 means the set may be null and may be non-null, with neither surely contained.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public ObjectDomain(com.elrevia.velbero.apt.AptType compileType, com.elrevia.velbero.apt.AptType runtimeType) : this(12, compileType, runtimeType)
		{
		}
		
		public override com.elrevia.velbero.apt.AptType frontEndType()
		{
			return this.runtimeType;
		}
		
		public virtual com.elrevia.velbero.apt.AptType getCompileTimeType()
		{
			return this.compileType;
		}
		
		public override int getValueType()
		{
			return 14;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual bool equals0(com.elrevia.velbero.dataflow.values.AptObjectDomain element)
		{
			if (element is com.elrevia.velbero.@internal.dataflow.values.ObjectDomain)
			{
				com.elrevia.velbero.@internal.dataflow.values.ObjectDomain other = ((com.elrevia.velbero.@internal.dataflow.values.ObjectDomain) element);
				return (!other.isEmpty() && !other.isArrayDomain() && this.mask == other.mask && (this.runtimeType == other.runtimeType || (this.runtimeType != null && this.runtimeType.Equals((object) other.runtimeType)))) ? true : false;
			}
			else
			{
				return false;
			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual com.elrevia.velbero.dataflow.values.AptObjectDomain intersect0(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			// Bits 4 and 8 survive only where both sides allow them.
			int domainMask = domain.getMask();
			int newMask = this.mask & domainMask;
			// A surely-contains bit is restored when the narrowed set may still hold that kind of
			// value and either side surely held it. For example, the null constant (5) intersected
			// with mask 12 gives 5 & 12 = 4, then bit 1 is put back to give 5, which is still the
			// null constant.
			if (((newMask & 4) != 0) && (((this.mask | domainMask) & 1) != 0))
			{
				newMask |= 1;
			}
			if (((newMask & 8) != 0) && (((this.mask | domainMask) & 2) != 0))
			{
				newMask |= 2;
			}
			bool isArrayDomain = this.isArrayDomain() && domain.isArrayDomain();
			// specificType keeps the narrower of two related types and yields null for unrelated
			// or missing types.
			com.elrevia.velbero.apt.AptType commonRuntimeType = specificType(this.frontEndType(), domain.frontEndType());
			com.elrevia.velbero.apt.AptType commonCompileTimeType = specificType(this.compileType, domain.getCompileTimeType());
			com.elrevia.velbero.dataflow.values.AptIntegralDomain commonSizeDomain = null;
			// A length is kept only when both sides are arrays. The two length domains are
			// intersected, or the default array-index domain is used if either side has none.
			if (isArrayDomain)
			{
				if ((this.arrayLengthDomain() != null) && (domain.arrayLengthDomain() != null))
				{
					commonSizeDomain = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) this.arrayLengthDomain().intersect(domain.arrayLengthDomain());
				}
				else
				{
					commonSizeDomain = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.defaultDomainForArrayIndex();
				}
			}
			// An unknown runtime type falls back to the compile-time result, so build still has a
			// type to classify.
			if (commonRuntimeType == null)
			{
				commonRuntimeType = commonCompileTimeType;
			}
			if (isArrayDomain)
			{
				return com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(newMask, commonCompileTimeType, commonRuntimeType, commonSizeDomain);
			}
			return com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(newMask, commonCompileTimeType, commonRuntimeType);
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain join0(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			int domainMask = domain.getMask();
			// Join keeps every bit that either side has. For example, the null constant (5) joined
			// with a non-null constant (10) gives 15, which surely contains both and is no longer
			// isNull.
			int newMask = this.mask | domainMask;
			bool isArrayDomain = this.isArrayDomain() && domain.isArrayDomain();
			// commonType picks the wider of two related types, so a join's types only widen or
			// become null.
			com.elrevia.velbero.apt.AptType commonRuntimeType = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.commonType(this.frontEndType(), domain.frontEndType());
			com.elrevia.velbero.apt.AptType commonCompileTimeType = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.commonType(this.compileType, domain.getCompileTimeType());
			com.elrevia.velbero.dataflow.values.AptIntegralDomain commonSizeDomain = null;
			if (isArrayDomain)
			{
				// Array lengths are joined, or reset to the default array-index domain if either
				// side has none.
				if ((this.arrayLengthDomain() != null) && (domain.arrayLengthDomain() != null))
				{
					commonSizeDomain = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) this.arrayLengthDomain().join(domain.arrayLengthDomain());
				}
				else
				{
					commonSizeDomain = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.defaultDomainForArrayIndex();
				}
			}
			if (commonRuntimeType == null)
			{
				commonRuntimeType = commonCompileTimeType;
			}
			if (isArrayDomain)
			{
				return com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(newMask, commonCompileTimeType, commonRuntimeType, commonSizeDomain);
			}
			return com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(newMask, commonCompileTimeType, commonRuntimeType);
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptBooleanDomain doEQ(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			// Decides == only against the null constant when this set can never be null, giving
			// false; every other case is the unknown default.
			if (domain.isConstant() && domain.isNull() && !mayBeNull())
			{
				return com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forFalse();
			}
			return com.elrevia.velbero.@internal.dataflow.values.BooleanDomain.getDefault();
		}
		
		public virtual com.elrevia.velbero.dataflow.values.AptBooleanDomain doNE(com.elrevia.velbero.dataflow.values.AptObjectDomain domain)
		{
			if (domain.isConstant() && domain.isNull() && !mayBeNull())
			{
				return com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forTrue();
			}
			return com.elrevia.velbero.@internal.dataflow.values.BooleanDomain.getDefault();
		}
		
		public override bool isFullDomain()
		{
			return false;
		}
		
		public override string printBrief(int language)
		{
			return new java.lang.StringBuffer().append("Object domain: may be NULL =").append(this.mayBeNull()).append("; may be non null =").append(this.mayBeNonNull()).append("; containsNull =").append(this.containsNull()).append("; containsNonNull =").append(this.containsNonNull()).append("; Compile time type is ").append((this.compileType != null) ? this.compileType.getTypeName(language) : "NULL").append("; Runtime time type is ").append((this.runtimeType != null) ? this.runtimeType.getTypeName(language) : "NULL").ToString();
		}
		
		/// <summary>
		/// Picks the subclass from the runtime type. String types get a StringDomain, and nullable
		/// types get a NullableDomain with null in place of the runtime type. Any other type, or a
		/// null type, gets a plain ObjectDomain.
		/// </summary>
		public static com.elrevia.velbero.@internal.dataflow.values.ObjectDomain build(int mask, com.elrevia.velbero.apt.AptType compileType, com.elrevia.velbero.apt.AptType runtimeType)
		{
			if (runtimeType != null)
			{
				if (runtimeType.isString())
				{
					return new com.elrevia.velbero.@internal.dataflow.values.StringDomain(mask, compileType, runtimeType);
				}
				if (runtimeType.isNullable())
				{
					return new com.elrevia.velbero.@internal.dataflow.values.NullableDomain(mask, compileType, null);
				}
			}
			return new com.elrevia.velbero.@internal.dataflow.values.ObjectDomain(mask, compileType, runtimeType);
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.ObjectDomain build(int mask, com.elrevia.velbero.apt.AptType compileType, com.elrevia.velbero.dataflow.values.AptValueDomain value)
		{
			return new com.elrevia.velbero.@internal.dataflow.values.NullableDomain(mask, compileType, value);
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.ObjectDomain build(int mask, com.elrevia.velbero.apt.AptType compileType, com.elrevia.velbero.apt.AptType runtimeType, com.elrevia.velbero.dataflow.values.AptIntegralDomain lengthDomain)
		{
			return new com.elrevia.velbero.@internal.dataflow.values.ArrayDomain(mask, compileType, runtimeType, lengthDomain);
		}
		
		/// <summary>
		/// Gives the default set for a declared type, with mask 12. Array types are checked first,
		/// so an array of strings becomes an ArrayDomain with the default array-index length
		/// rather than a StringDomain. A null type gives a plain ObjectDomain with null types.
		/// </summary>
		public static com.elrevia.velbero.@internal.dataflow.values.ObjectDomain getDefault(com.elrevia.velbero.apt.AptType type)
		{
			if (type == null)
			{
				return new com.elrevia.velbero.@internal.dataflow.values.ObjectDomain(12, type, type);
			}
			if (type.getNumberOfArrayDimensions() == 0)
			{
				if (type.isString())
				{
					return com.elrevia.velbero.@internal.dataflow.values.StringDomain.getDefault(type);
				}
				if (type.isNullable())
				{
					return com.elrevia.velbero.@internal.dataflow.values.NullableDomain.getDefault(type);
				}
				return new com.elrevia.velbero.@internal.dataflow.values.ObjectDomain(12, type, type);
			}
			return new com.elrevia.velbero.@internal.dataflow.values.ArrayDomain(12, type, type, (com.elrevia.velbero.dataflow.values.AptIntegralDomain) com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.defaultDomainForArrayIndex());
		}
		
		/// <summary>
		/// Unlike getDefault, this does not check array dimensions. String and nullable types get
		/// their own empty sets, and every other type gets an EmptyObjectDomain.
		/// </summary>
		public static com.elrevia.velbero.@internal.dataflow.values.ObjectDomain getEmpty(com.elrevia.velbero.apt.AptType type)
		{
			if (type != null)
			{
				if (type.isString())
				{
					return new com.elrevia.velbero.@internal.dataflow.values.EmptyStringDomain(type);
				}
				if (type.isNullable())
				{
					return com.elrevia.velbero.@internal.dataflow.values.NullableDomain.getEmpty(type);
				}
			}
			return new com.elrevia.velbero.@internal.dataflow.values.EmptyObjectDomain(type, type);
		}
		
		/// <summary>
		/// Returns whichever argument the other is assignable to, checking t1 against t2 first. It
		/// returns null when either argument is null or neither assigns to the other.
		/// </summary>
		public static com.elrevia.velbero.apt.AptType commonType(com.elrevia.velbero.apt.AptType t1, com.elrevia.velbero.apt.AptType t2)
		{
			if (t1 == null || t2 == null)
			{
				return null;
			}
			else if (t1.isAssignableTo(t2))
			{
				return t2;
			}
			else if (t2.isAssignableTo(t1))
			{
				return t1;
			}
			return null;
		}
		
		/// <summary>
		/// Mirrors commonType by returning the argument that is assignable to the other. For
		/// example, intersecting a String-typed set with an Object-typed one keeps String when
		/// String is assignable to Object.
		/// </summary>
		private static com.elrevia.velbero.apt.AptType specificType(com.elrevia.velbero.apt.AptType t1, com.elrevia.velbero.apt.AptType t2)
		{
			if (t1 == null || t2 == null)
			{
				return null;
			}
			else if (t1.isAssignableTo(t2))
			{
				return t1;
			}
			else if (t2.isAssignableTo(t1))
			{
				return t2;
			}
			return null;
		}
	}
}
