/*
 * Tracks what is known about an object reference: a bit mask of null facts plus a compile-time and
 * a runtime type. It is the base for the string and array domains. Intersect and join combine
 * masks with AND or OR, pick the narrower or the common type, and merge array length domains only
 * when both sides are arrays. Each reuses an operand when the result would equal it and otherwise
 * goes through build.
 */
using System;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
 
namespace com.elrevia.velbero.@internal.dataflow.values
{
 
	public class ObjectDomain:ValueDomain, AptObjectDomain
	{
		/// <summary>
		/// Bits: 1 contains null, 2 contains non-null, 4 may be null, 8 may be non-null, as the
		/// accessors below read them.
		/// </summary>
		public int mask;
		public AptType compileType;
		public AptType runtimeType;
		
		public override bool isObject()
		{
			return true;
		}
		
		public virtual AptIntegralDomain arrayLengthDomain()
		{
			return null;
		}
		
		public virtual int getMask()
		{
			return mask;
		}
		
		public virtual bool isArrayDomain()
		{
			return false;
		}
		
		public virtual bool isStringDomain()
		{
			return false;
		}
		
		public override AptObjectDomain asObject()
		{
			return this;
		}
		
		public virtual bool mayBeNull()
		{
			return ((mask & 4) != 0) ? true:false;
		}
		
		public virtual bool mayBeNonNull()
		{
			return ((mask & 8) != 0) ? true:false;
		}
		
		public virtual bool containsNull()
		{
			return ((mask & 1) != 0) ? true:false;
		}
		
		public virtual bool containsNonNull()
		{
			return ((mask & 2) != 0) ? true:false;
		}
		
		public override bool isEmpty()
		{
			return false;
		}
		
		/// <summary>
		/// True only when bit 1 is set and bits 2 and 8 are clear; bit 4 is ignored, so mask 5
		/// counts as null and 13 does not.
		/// </summary>
		public virtual bool isNull()
		{
			return ((mask & (1 | 2 | 8)) == 1) ? true:false;
		}
		
		public ObjectDomain(int mask, AptType compileType, AptType runtimeType)
		{
			this.mask = mask;
			this.compileType = compileType;
			this.runtimeType = runtimeType;
			return ;
		}
		
		/// <summary>
		/// Mask 12 means may be null and may be non-null, with nothing known to be contained.
		/// </summary>
		public ObjectDomain(AptType compileType, AptType runtimeType):this(12, compileType, runtimeType)
		{
		}
		
		public override AptType frontEndType()
		{
			return runtimeType;
		}
		
		public virtual AptType getCompileTimeType()
		{
			return compileType;
		}
		
		public override int getValueType()
		{
			return 14;
		}
		
		/// <summary>
		/// Compile-time types are not compared; an empty or array argument, a different mask, or
		/// runtime types that differ both by reference and by Equals give false.
		/// </summary>
		public virtual bool equals0(AptObjectDomain element)
		{
			if (element is ObjectDomain)
			{
				ObjectDomain d = (ObjectDomain) element;
				return (d.isEmpty() || d.isArrayDomain() || mask != d.mask || (runtimeType != d.runtimeType && (runtimeType == null || !runtimeType.Equals((System.Object) d.runtimeType))))?false:true;
			}
			return false;
		}
		
		public virtual AptObjectDomain intersect0(AptObjectDomain domain)
		{
			// Null when either front-end type is null or neither is assignable to the other.
			AptType t = narrowerType(frontEndType(),domain.frontEndType());
			int p_mask = mask & domain.getMask();
			AptIntegralDomain alength = null;
			bool isArray = isArrayDomain() && domain.isArrayDomain();
			// If either side lacks a length domain, the default array-index domain stands in for
			// the intersection.
			if (isArray)
				alength = arrayLengthDomain() != null && domain.arrayLengthDomain() != null?(AptIntegralDomain)arrayLengthDomain().intersect(domain.arrayLengthDomain()):IntegralDomain.defaultDomainForArrayIndex();
			// Returns this when nothing changes, e.g. mask 8 intersected with 12 stays 8 with the
			// same type.
			if (p_mask == mask && isArray == isArrayDomain() && t != null && t.Equals((System.Object) frontEndType()) && (alength == arrayLengthDomain() || (alength != null && alength.equals(arrayLengthDomain()))))
				return this;
			// A constant argument is never reused; otherwise mask 12 intersected with 8 hands the
			// argument back as is.
			if (!domain.isConstant() && p_mask == domain.getMask() && isArray == domain.isArrayDomain() && t != null && t.Equals((System.Object) domain.frontEndType()) && (alength == domain.arrayLengthDomain() || (alength != null && alength.equals(domain.arrayLengthDomain()))))
				return domain;
			AptType ctype = narrowerType(compileType,domain.getCompileTimeType());
			if (t == null)
				t = ctype;
			return (isArray)?build(p_mask, ctype, t, alength):build(p_mask, ctype, t);
		}
		
		public virtual AptValueDomain join0(AptObjectDomain domain)
		{
			// Type matches in this method compare by reference, whereas intersect0 uses Equals.
			AptType t = commonType(frontEndType(),domain.frontEndType());
			// ORing widens the facts, e.g. 8 joined with 5 gives 13.
			int p_mask = mask | domain.getMask();
			AptIntegralDomain alength = null;
			bool isArray = isArrayDomain() && domain.isArrayDomain();
			if (isArray)
				alength = arrayLengthDomain() != null && domain.arrayLengthDomain() != null?(AptIntegralDomain)arrayLengthDomain().join(domain.arrayLengthDomain()):IntegralDomain.defaultDomainForArrayIndex();
			if (p_mask == mask && isArray == isArrayDomain() && t == frontEndType() && (alength == arrayLengthDomain() || (alength != null && alength.equals(arrayLengthDomain()))))
				return this;
			if (!domain.isConstant() && p_mask == domain.getMask() && isArray == domain.isArrayDomain() && t == domain.frontEndType() && (alength == domain.arrayLengthDomain() || (alength != null && alength.equals(domain.arrayLengthDomain()))))
				return domain;
			AptType ctype = commonType(compileType,domain.getCompileTimeType());
			if (t == null)
				t = ctype;
			return (isArray)?build(p_mask, ctype, t, alength):build(p_mask, ctype, t);
		}
		
		public virtual AptBooleanDomain doEQ(AptObjectDomain domain)
		{
			// Only a null constant against a domain without bit 4 folds, to false here and to true
			// in doNE; every other case is unknown.
			if (domain.isConstant() && domain.isNull() && !mayBeNull())
				return BooleanConstant.forFalse();
			return BooleanDomain.getDefault();
		}
		
		public virtual AptBooleanDomain doNE(AptObjectDomain domain)
		{
			if (domain.isConstant() && domain.isNull() && !mayBeNull())
				return BooleanConstant.forTrue();
			return BooleanDomain.getDefault();
		}
		
		public override bool isFullDomain()
		{
			return false;
		}
		
		public override void  printBrief(java.io.PrintStream @out)
		{
			@out.print("Object domain: may be NULL =" + (mayBeNull()?"true":"false") + " may be non null =" + (mayBeNonNull()?"true":"false") + " containsNull =" + (containsNull()?"true":"false") + " containsNonNull =" + (containsNonNull()?"true":"false") + " Compile time type is " + (compileType != null?compileType.getTypeName():"NULL") + " Runtime time type is " + (runtimeType != null?runtimeType.getTypeName():"NULL"));
		}
		
		public static AptType commonType(AptType t1, AptType t2)
		{
			if (t1 == null || t2 == null)
				return null;
			// Returns the wider type: t2 when t1 is assignable to it, t1 when the reverse holds,
			// and null when neither holds or either is null.
			return t1.isAssignableTo(t2)?t2:(t2.isAssignableTo(t1)?t1:null);
		}
		
		public static ObjectDomain build(int mask, AptType compileType, AptType runtimeType)
		{
			if (runtimeType != null && runtimeType.isString())
				return new StringDomain(mask, compileType, runtimeType);
			return new ObjectDomain(mask, compileType, runtimeType);
		}
		
		public static ObjectDomain build(int mask, AptType compileType, AptType runtimeType, AptIntegralDomain lengthDomain)
		{
			return new ArrayDomain(mask, compileType, runtimeType, lengthDomain);
		}
		
		public static ObjectDomain getDefault(AptType type)
		{
			// Every kind starts at mask 12: a null type gives a plain ObjectDomain, a type with no
			// array dimensions a StringDomain or ObjectDomain, and an array type an ArrayDomain
			// with the default array-index length.
			return (type == null)?new ObjectDomain(12, type, type):((type.getNumberOfArrayDimensions() == 0)?((type.isString())?new StringDomain(12, type, type):new ObjectDomain(12, type, type)):new ArrayDomain(12, type, type, (AptIntegralDomain) IntegralDomain.defaultDomainForArrayIndex()));
		}
		
		public static ObjectDomain getEmpty(AptType type)
		{
			return (type != null && type.isString())?(ObjectDomain) new EmptyStringDomain(type):(ObjectDomain) new EmptyObjectDomain(type, type);
		}
		
		private static AptType narrowerType(AptType t1, AptType t2)
		{
			if (t1 == null || t2 == null)
				return null;
			// Returns the narrower type, the one assignable to the other, or null in the same
			// cases as commonType.
			return t1.isAssignableTo(t2)?t1:(t2.isAssignableTo(t1)?t2:null);
		}
	}
}
