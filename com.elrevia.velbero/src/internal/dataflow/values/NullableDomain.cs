/*
 * Models a nullable value for the dataflow analysis as an ObjectDomain, which supplies the integer
 * mask, compileType and the mayBeNull and mayBeNonNull queries, paired with an inner value domain
 * describing what the value may hold when present. Comparisons first settle the cases that
 * nullness alone decides. They then hand both inner domains to the matching boolean, integral or
 * floating-point operation, and keep that answer only when a null side cannot change it.
 * Arithmetic, bitwise and logical operators either return a null constant when nullness forces
 * it, or wrap the inner result with a merged mask, and fall back to BadDomain when
 * the inner kinds do not match. Static factories build defaults from a type, unwrapping a nullable
 * type to its first template parameter and mapping its kind to a code for ValueDomain.getDefault.
 */
using System;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.dataflow.values {
/// <summary>
/// Inherits the mask field, compileType and the fallback equality, intersect, join and
/// equality-comparison logic from ObjectDomain. This subclass adds the inner value domain and takes
/// over those operations only when the other operand is also a NullableDomain.
/// </summary>
[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptNullableDomain;")]
	public class NullableDomain : com.elrevia.velbero.@internal.dataflow.values.ObjectDomain, com.elrevia.velbero.dataflow.values.AptNullableDomain {
		/// <summary>
		/// Inner domain for the present value; it may be null. equals0 treats two null inner
		/// domains as equal, while intersect0 and join0 hand any case with a null inner domain to
		/// the base class.
		/// </summary>
		private com.elrevia.velbero.dataflow.values.AptValueDomain value;
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain getValueDomain() {
			return value;
		}
		public override int getValueType() {
			return 21;
		}
		/// <summary>
		/// compileType is passed twice to the base constructor, so both type slots in ObjectDomain
		/// receive the same type; the inner value domain is stored exactly as given, including
		/// null.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public NullableDomain(int mask, com.elrevia.velbero.apt.AptType compileType, com.elrevia.velbero.dataflow.values.AptValueDomain value) : base(mask, compileType, compileType) {
			this.value = value;
		}
		/// <summary>
		/// Changes the mask of this instance in place, so every holder of the same reference sees
		/// the new mask; all operators below build new instances instead of calling this.
		/// </summary>
		public virtual void  setMask(int mask) {
			this.mask = mask;
		}
		/// <summary>
		/// Returns the inner domain only when it is integral; a floating-point, boolean or null
		/// inner domain gives null. The two methods that follow use the same pattern for
		/// floating-point and boolean inner domains.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptIntegralDomain nullableAsIntegral() {
			if (getValueDomain() is com.elrevia.velbero.dataflow.values.AptIntegralDomain) {
				return (com.elrevia.velbero.dataflow.values.AptIntegralDomain) getValueDomain();
			}
			return null;
		}
		public virtual com.elrevia.velbero.dataflow.values.AptFloatingPointDomain nullableAsFloatingPoint() {
			if (getValueDomain() is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) {
				return (com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) getValueDomain();
			}
			return null;
		}
		public virtual com.elrevia.velbero.dataflow.values.AptBooleanDomain nullableAsBoolean() {
			if (getValueDomain() is com.elrevia.velbero.dataflow.values.AptBooleanDomain) {
				return (com.elrevia.velbero.dataflow.values.AptBooleanDomain) getValueDomain();
			}
			return null;
		}
		/// <summary>
		/// Two nullable domains are equal when the argument is not empty, the masks match exactly,
		/// and the inner domains are either both null or equal by equalsValue. The emptiness test
		/// is applied to the argument. An argument that is not a NullableDomain is judged by the
		/// base equality.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override bool equals0(com.elrevia.velbero.dataflow.values.AptObjectDomain element) {
			if (element is com.elrevia.velbero.@internal.dataflow.values.NullableDomain) {
				com.elrevia.velbero.@internal.dataflow.values.NullableDomain other = (com.elrevia.velbero.@internal.dataflow.values.NullableDomain) element;
				return !other.isEmpty() && mask == other.mask && ((getValueDomain() == null && other.getValueDomain() == null) || (getValueDomain() != null && getValueDomain().equalsValue(other.getValueDomain())));
			}
			return base.equals0(element);
		}
		/// <summary>
		/// Builds the result here only when both sides are NullableDomain with an inner domain. The
		/// masks are ANDed, for example 13 &amp; 7 = 5, and the inner domains are intersected. The
		/// type of the result is taken from the argument's frontEndType, not from this instance.
		/// Every other case goes to the base intersection.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override com.elrevia.velbero.dataflow.values.AptObjectDomain intersect0(com.elrevia.velbero.dataflow.values.AptObjectDomain domain) {
			if (domain is com.elrevia.velbero.@internal.dataflow.values.NullableDomain) {
				com.elrevia.velbero.@internal.dataflow.values.NullableDomain other = (com.elrevia.velbero.@internal.dataflow.values.NullableDomain) domain;
				if (getValueDomain() != null && other.getValueDomain() != null) {
					int mask2 = domain.getMask();
					int intersection = mask & mask2;
					return new com.elrevia.velbero.@internal.dataflow.values.NullableDomain(intersection, domain.frontEndType(), getValueDomain().intersect(other.getValueDomain()));
				}
			}
			return base.intersect0(domain);
		}
		/// <summary>
		/// Mirror of intersect0 for merging values: the masks are ORed, for example 5 | 8 = 13, and
		/// the inner domains are joined. The type again comes from the argument. A missing inner
		/// domain or a non-nullable argument goes to the base join.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override com.elrevia.velbero.dataflow.values.AptValueDomain join0(com.elrevia.velbero.dataflow.values.AptObjectDomain domain) {
			if (domain is com.elrevia.velbero.@internal.dataflow.values.NullableDomain) {
				com.elrevia.velbero.@internal.dataflow.values.NullableDomain other = (com.elrevia.velbero.@internal.dataflow.values.NullableDomain) domain;
				if (getValueDomain() != null && other.getValueDomain() != null) {
					int mask2 = domain.getMask();
					int union = mask | mask2;
					return new com.elrevia.velbero.@internal.dataflow.values.NullableDomain(union, domain.frontEndType(), getValueDomain().join(other.getValueDomain()));
				}
			}
			return base.join0(domain);
		}
		/// <summary>
		/// The three early checks decide equality from nullness alone. When both sides are
		/// definitely null, the result is true. A definitely non-null side against a definitely
		/// null side gives false, and this is checked in both orders.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptBooleanDomain doEQ(com.elrevia.velbero.dataflow.values.AptObjectDomain domain) {
			if (!mayBeNonNull() && !domain.mayBeNonNull()) {
				return BooleanConstant.forTrue();
			}
			if (!mayBeNull() && !domain.mayBeNonNull()) {
				return BooleanConstant.forFalse();
			}
			if (!mayBeNonNull() && !domain.mayBeNull()) {
				return BooleanConstant.forFalse();
			}
			// With two nullable domains, the comparison is delegated to inner domains of the same
			// kind. Mixed kinds, or a missing inner domain, leave result null and lead to the
			// unknown boolean default.
			if (domain is NullableDomain) {
				NullableDomain other = (NullableDomain) domain;
				AptValueDomain thisValue = getValueDomain();
				AptValueDomain otherValue = other.getValueDomain();
				AptBooleanDomain result = null;
				if (thisValue is AptBooleanDomain && otherValue is AptBooleanDomain) {
					result = ((AptBooleanDomain) thisValue).doEQ(((AptBooleanDomain) otherValue));
				}
				else if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
					result = ((AptIntegralDomain) thisValue).doEQ(((AptIntegralDomain) otherValue));
				}
				else if (thisValue is AptFloatingPointDomain && otherValue is AptFloatingPointDomain) {
					result = ((AptFloatingPointDomain) thisValue).doEQ(((AptFloatingPointDomain) otherValue));
				}
				// A definitely-false inner answer is returned unless both sides may be null. For example,
				// integral ranges [1,2] and [5,6] can never be equal. A possibly-true answer is
				// returned only when neither side may be null; otherwise the unknown default is
				// returned.
				if (result != null) {
					if (!result.mayBeTrue() && (!mayBeNull() || !domain.mayBeNull())) {
						return result;
					}
					if (!mayBeNull() && !domain.mayBeNull()) {
						return result;
					}
				}
				return BooleanDomain.getDefault();
			}
			// A non-nullable argument is compared by the base ObjectDomain logic.
			return base.doEQ(domain);
		}
		/// <summary>
		/// Same structure as doEQ with the constant answers inverted: two definitely-null sides
		/// give false, and a definitely null side against a definitely non-null side gives true. An
		/// inner answer is returned only when neither side may be null.
		/// </summary>
		public override com.elrevia.velbero.dataflow.values.AptBooleanDomain doNE(com.elrevia.velbero.dataflow.values.AptObjectDomain domain) {
			if (!mayBeNonNull() && !domain.mayBeNonNull()) {
				return BooleanConstant.forFalse();
			}
			if (!mayBeNull() && !domain.mayBeNonNull()) {
				return BooleanConstant.forTrue();
			}
			if (!mayBeNonNull() && !domain.mayBeNull()) {
				return BooleanConstant.forTrue();
			}
			if (domain is NullableDomain) {
				NullableDomain other = (NullableDomain) domain;
				AptValueDomain thisValue = getValueDomain();
				AptValueDomain otherValue = other.getValueDomain();
				AptBooleanDomain result = null;
				if (thisValue is AptBooleanDomain && otherValue is AptBooleanDomain) {
					result = ((AptBooleanDomain) thisValue).doNE(((AptBooleanDomain) otherValue));
				}
				else if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
					result = ((AptIntegralDomain) thisValue).doNE(((AptIntegralDomain) otherValue));
				}
				else if (thisValue is AptFloatingPointDomain && otherValue is AptFloatingPointDomain) {
					result = ((AptFloatingPointDomain) thisValue).doNE(((AptFloatingPointDomain) otherValue));
				}
				if (result != null) {
					if (!mayBeNull() && !domain.mayBeNull()) {
						return result;
					}
				}
				return BooleanDomain.getDefault();
			}
			return base.doNE(domain);
		}
		/// <summary>
		/// Ordering comparisons return the constant false when either side is definitely null; one
		/// side is enough here, whereas doEQ needs both. Only integral and floating-point inner
		/// domains are compared. Boolean inner domains, and an argument that implements
		/// AptNullableDomain but is not a NullableDomain, end in the unknown default.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptBooleanDomain doGT(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			
			if (!mayBeNonNull() || !domain.mayBeNonNull()) {
				return BooleanConstant.forFalse();
			}
			if (domain is NullableDomain) {
				AptValueDomain thisValue = getValueDomain();
				AptValueDomain otherValue = domain.getValueDomain();
				AptBooleanDomain result = null;
				if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
					result = ((AptIntegralDomain) thisValue).doGT(((AptIntegralDomain) otherValue));
				}
				else if (thisValue is AptFloatingPointDomain && otherValue is AptFloatingPointDomain) {
					result = ((AptFloatingPointDomain) thisValue).doGT(((AptFloatingPointDomain) otherValue));
				}
				// A definitely-false inner answer is returned whatever the nullness. For example,
				// inner ranges [1,3] against [5,9] give a GT that cannot be true, and that answer is
				// returned even if a side may be null.
				if (result != null) {
					if (!result.mayBeTrue()) {
						return result;
					}
					if (!mayBeNull() && !domain.mayBeNull()) {
						return result;
					}
				}
			}
			return BooleanDomain.getDefault();
		}
		/// <summary>
		/// Identical to doGT except that the inner doLT is called, with the same null-gives-false
		/// rule and the same result filtering.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptBooleanDomain doLT(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
		
			if (!mayBeNonNull() || !domain.mayBeNonNull())
			{
				return BooleanConstant.forFalse();
			}
			if (domain is NullableDomain) { 
				AptValueDomain thisValue = getValueDomain();
				AptValueDomain otherValue = domain.getValueDomain();
				AptBooleanDomain result = null;
				if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
					result = ((AptIntegralDomain) thisValue).doLT(((AptIntegralDomain) otherValue));
				}
				else if (thisValue is AptFloatingPointDomain && otherValue is AptFloatingPointDomain) {
					result = ((AptFloatingPointDomain) thisValue).doLT(((AptFloatingPointDomain) otherValue));
				}
				if (result != null) {
					if (!result.mayBeTrue()) {
						return result;
					}
					if (!mayBeNull() && !domain.mayBeNull()) {
						return result;
					}
				}
			}
			return BooleanDomain.getDefault();
		}
			
		/// <summary>
		/// Identical to doGT except for the inner doLE call. A definitely-null side still gives
		/// false here, even though the operator includes equality.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptBooleanDomain doLE(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() || !domain.mayBeNonNull()) {
				return BooleanConstant.forFalse();
			}
			if (domain is NullableDomain) {
				AptValueDomain thisValue = getValueDomain();
				AptValueDomain otherValue = domain.getValueDomain();
				AptBooleanDomain result = null;
				if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
					result = ((AptIntegralDomain) thisValue).doLE(((AptIntegralDomain) otherValue));
				}
				else if (thisValue is AptFloatingPointDomain && otherValue is AptFloatingPointDomain) {
					result = ((AptFloatingPointDomain) thisValue).doLE(((AptFloatingPointDomain) otherValue));
				}
				if (result != null) {
					if (!result.mayBeTrue()) {
						return result;
					}
					if (!mayBeNull() && !domain.mayBeNull()) {
						return result;
					}
				}
			}
			return BooleanDomain.getDefault();
		}
		
		/// <summary>
		/// Identical to doLE except that the inner doGE is called.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptBooleanDomain doGE(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() || !domain.mayBeNonNull()) {
				return BooleanConstant.forFalse();
			}
			if (domain is NullableDomain) {
				AptValueDomain thisValue = getValueDomain();
				AptValueDomain otherValue = domain.getValueDomain();
				AptBooleanDomain result = null;
				if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
					result = ((AptIntegralDomain) thisValue).doGE(((AptIntegralDomain) otherValue));
				}
				else if (thisValue is AptFloatingPointDomain && otherValue is AptFloatingPointDomain) {
					result = ((AptFloatingPointDomain) thisValue).doGE(((AptFloatingPointDomain) otherValue));
				}
				if (result != null) {
					if (!result.mayBeTrue()) {
						return result;
					}
					if (!mayBeNull() && !domain.mayBeNull()) {
						return result;
					}
				}
			}
			return BooleanDomain.getDefault();
		}
		
		/// <summary>
		/// Arithmetic returns a null constant of this instance's compileType as soon as either side
		/// is definitely null. Otherwise, matching integral or floating-point inner domains are
		/// added, and ObjectDomain.build wraps the sum with the mask from buildBinaryMask. Mixed
		/// kinds, booleans or a missing inner domain give BadDomain.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doADD(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() || !domain.mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			AptValueDomain otherValue = domain.getValueDomain();
			if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptIntegralDomain) thisValue).doADD(((AptIntegralDomain) otherValue)));
			}
			if (thisValue is AptFloatingPointDomain && otherValue is AptFloatingPointDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptFloatingPointDomain) thisValue).doADD(((AptFloatingPointDomain) otherValue)));
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Same shape as doADD, with the inner domains subtracted in operand order, this minus the
		/// argument.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doSUB(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() || !domain.mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			AptValueDomain otherValue = domain.getValueDomain();
			if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptIntegralDomain) thisValue).doSUB(((AptIntegralDomain) otherValue)));
			}
			if (thisValue is AptFloatingPointDomain && otherValue is AptFloatingPointDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptFloatingPointDomain) thisValue).doSUB(((AptFloatingPointDomain) otherValue)));
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Same shape as doADD, with the inner domains multiplied.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doMUL(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() || !domain.mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			AptValueDomain otherValue = domain.getValueDomain();
			if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptIntegralDomain) thisValue).doMUL(((AptIntegralDomain) otherValue)));
			}
			if (thisValue is AptFloatingPointDomain && otherValue is AptFloatingPointDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptFloatingPointDomain) thisValue).doMUL(((AptFloatingPointDomain) otherValue)));
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Same shape as doADD. Any handling of a divisor that may be zero belongs to the inner
		/// doDIV; this wrapper deals only with nullness and the mask.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doDIV(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() || !domain.mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			AptValueDomain otherValue = domain.getValueDomain();
			if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptIntegralDomain) thisValue).doDIV(((AptIntegralDomain) otherValue)));
			}
			if (thisValue is AptFloatingPointDomain && otherValue is AptFloatingPointDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptFloatingPointDomain) thisValue).doDIV(((AptFloatingPointDomain) otherValue)));
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Same shape as doDIV, delegating the remainder to the inner doMOD for integral and
		/// floating-point inner domains alike.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doMOD(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() || !domain.mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			AptValueDomain otherValue = domain.getValueDomain();
			if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptIntegralDomain) thisValue).doMOD(((AptIntegralDomain) otherValue)));
			}
			if (thisValue is AptFloatingPointDomain && otherValue is AptFloatingPointDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptFloatingPointDomain) thisValue).doMOD(((AptFloatingPointDomain) otherValue)));
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Bitwise operators accept only integral inner domains. Unlike the arithmetic operators,
		/// floating-point inputs give BadDomain. Nullness and mask handling are the same as in
		/// doADD.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doBAND(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() || !domain.mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			AptValueDomain otherValue = domain.getValueDomain();
			if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptIntegralDomain) thisValue).doBAND(((AptIntegralDomain) otherValue)));
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Same as doBAND with the inner doBOR.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doBOR(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() || !domain.mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			AptValueDomain otherValue = domain.getValueDomain();
			if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptIntegralDomain) thisValue).doBOR(((AptIntegralDomain) otherValue)));
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Same as doBAND with the inner doBXOR.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doBXOR(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() || !domain.mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			AptValueDomain otherValue = domain.getValueDomain();
			if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptIntegralDomain) thisValue).doBXOR(((AptIntegralDomain) otherValue)));
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// The shift count comes from the argument's inner domain. Both sides must be integral, and
		/// a definitely-null count yields a null constant just like a definitely-null operand.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doShiftLeft(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() || !domain.mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			AptValueDomain otherValue = domain.getValueDomain();
			if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptIntegralDomain) thisValue).doShiftLeft(((AptIntegralDomain) otherValue)));
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Same as doShiftLeft with the inner doShiftRight.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doShiftRight(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() || !domain.mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			AptValueDomain otherValue = domain.getValueDomain();
			if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptIntegralDomain) thisValue).doShiftRight(((AptIntegralDomain) otherValue)));
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Same as doShiftLeft with the inner doUnsignedShiftRight.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doUnsignedShiftRight(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() || !domain.mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			AptValueDomain otherValue = domain.getValueDomain();
			if (thisValue is AptIntegralDomain && otherValue is AptIntegralDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptIntegralDomain) thisValue).doUnsignedShiftRight(((AptIntegralDomain) otherValue)));
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Unary operators keep this instance's own mask unchanged rather than merging two masks. A
		/// definitely-null operand yields a null constant, and a boolean or missing inner domain
		/// gives BadDomain.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doNEG() {
			if (!mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			if (thisValue is AptIntegralDomain) {
				return ObjectDomain.build(getMask(), compileType, ((AptIntegralDomain) thisValue).doNEG());
			}
			if (thisValue is AptFloatingPointDomain) {
				return ObjectDomain.build(getMask(), compileType, ((AptFloatingPointDomain) thisValue).doNEG());
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Complement is defined only for integral inner domains; floating-point ones give
		/// BadDomain, unlike doNEG.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doCOM() {
			if (!mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			if (thisValue is AptIntegralDomain) {
				return ObjectDomain.build(getMask(), compileType, ((AptIntegralDomain) thisValue).doCOM());
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Decrement keeps the mask and applies the inner doDEC for integral or floating-point
		/// inner domains.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doDEC() {
			if (!mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			if (thisValue is AptIntegralDomain) {
				return ObjectDomain.build(getMask(), compileType, ((AptIntegralDomain) thisValue).doDEC());
			}
			if (thisValue is AptFloatingPointDomain) {
				return ObjectDomain.build(getMask(), compileType, ((AptFloatingPointDomain) thisValue).doDEC());
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Increment mirrors doDEC with the inner doINC.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doINC() {
			if (!mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			if (thisValue is AptIntegralDomain) {
				return ObjectDomain.build(getMask(), compileType, ((AptIntegralDomain) thisValue).doINC());
			}
			if (thisValue is AptFloatingPointDomain) {
				return ObjectDomain.build(getMask(), compileType, ((AptFloatingPointDomain) thisValue).doINC());
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Logical AND yields a null constant only when both sides are definitely null; arithmetic,
		/// by contrast, needs just one definitely-null side.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doAND(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() && !domain.mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			AptValueDomain otherValue = domain.getValueDomain();
			// A right operand that is a NullableConstant, cannot be null and holds a boolean that
			// cannot be true forces a non-null false constant, whatever this side holds. This
			// check runs before the kind check, so a non-boolean this side still returns that
			// false constant.
			if (domain is NullableConstant && !domain.mayBeNull() && otherValue is AptBooleanDomain && ((AptBooleanDomain) otherValue).mayBeTrue() == false) {
				return new NullableConstant(compileType, BooleanConstant.forFalse());
			}
			// Otherwise both inner domains must be boolean. The inner AND is wrapped with the
			// merged mask, as in the arithmetic operators.
			if (thisValue is AptBooleanDomain && otherValue is AptBooleanDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptBooleanDomain) thisValue).doAND(((AptBooleanDomain) otherValue)));
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Mirror of doAND: two definitely-null sides give a null constant. A right operand that is
		/// a non-null constant holding a boolean that cannot be false forces a non-null true
		/// constant.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doOR(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() && !domain.mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			AptValueDomain otherValue = domain.getValueDomain();
			if (domain is NullableConstant && !domain.mayBeNull() && otherValue is AptBooleanDomain && ((AptBooleanDomain) otherValue).mayBeFalse() == false) {
				return new NullableConstant(compileType, BooleanConstant.forTrue());
			}
			if (thisValue is AptBooleanDomain && otherValue is AptBooleanDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptBooleanDomain) thisValue).doOR(((AptBooleanDomain) otherValue)));
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// When both sides are definitely null, the result is a null constant, as in doAND and
		/// doOR. No constant operand can decide XOR on its own, so there is no short cut.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doXOR(com.elrevia.velbero.dataflow.values.AptNullableDomain domain) {
			if (!mayBeNonNull() && !domain.mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			AptValueDomain otherValue = domain.getValueDomain();
			if (thisValue is AptBooleanDomain && otherValue is AptBooleanDomain) {
				return ObjectDomain.build(buildBinaryMask(domain), compileType, ((AptBooleanDomain) thisValue).doXOR(((AptBooleanDomain) otherValue)));
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// A definitely-null operand yields a null constant. Otherwise the inner
		/// boolean is negated and the result keeps this mask; a non-boolean inner domain gives
		/// BadDomain.
		/// </summary>
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain doNOT() {
			if (!mayBeNonNull()) {
				return NullableConstant.build(compileType, null);
			}
			AptValueDomain thisValue = getValueDomain();
			if (thisValue is AptBooleanDomain) {
				return ObjectDomain.build(getMask(), compileType, ((AptBooleanDomain) thisValue).doNOT());
			}
			return com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
		}
		
		/// <summary>
		/// Diagnostic text listing the four nullness queries, the type name for the requested
		/// language and the inner domain's own brief form. A null type or a null inner domain
		/// prints as NULL.
		/// </summary>
		public override string printBrief(int language) {
			return new java.lang.StringBuffer().append("Nullable domain: may be NULL =").append(mayBeNull()).append("; may be non null =").append(mayBeNonNull()).append("; containsNull =").append(containsNull()).append("; containsNonNull =").append(containsNonNull()).append("; Compile time type is ").append(compileType != null ? compileType.getTypeName(language) : "NULL").append("; Value domain is ").append(value != null ? value.printBrief(language) : "NULL").ToString();
		}
		
		/// <summary>
		/// Merges two masks for a binary result. Bits in 3 survive only if both operands have them,
		/// and bits in 12 survive if either has them. Because &amp; binds tighter than |, the
		/// expression groups as (a &amp; b &amp; 3) | ((a | b) &amp; 12). Example: masks 13 and 7
		/// give 13 &amp; 7 &amp; 3 = 1, and (13 | 7) &amp; 12 = 12, so the result is 13.
		/// </summary>
		public virtual int buildBinaryMask(com.elrevia.velbero.dataflow.values.AptNullableDomain op1) {
			return getMask() & op1.getMask() & 3 | ((getMask() | op1.getMask()) & 12);
		}
		
		/// <summary>
		/// Default domain for a type: the fixed mask 12 with the default inner domain that
		/// getDefaultValue derives from the type.
		/// </summary>
		public static com.elrevia.velbero.@internal.dataflow.values.ObjectDomain getDefault(com.elrevia.velbero.apt.AptType type) {
			return new com.elrevia.velbero.@internal.dataflow.values.NullableDomain(12, type, com.elrevia.velbero.@internal.dataflow.values.NullableDomain.getDefaultValue(type));
		}
		
		/// <summary>
		/// Same as getDefault, but the caller chooses the mask.
		/// </summary>
		public static com.elrevia.velbero.@internal.dataflow.values.ObjectDomain buildDefault(int mask, com.elrevia.velbero.apt.AptType type) {
			return new com.elrevia.velbero.@internal.dataflow.values.NullableDomain(mask, type, com.elrevia.velbero.@internal.dataflow.values.NullableDomain.getDefaultValue(type));
		}
		
		/// <summary>
		/// The empty case is built as an EmptyNullableDomain for the type, not as a NullableDomain
		/// with some particular mask.
		/// </summary>
		public static com.elrevia.velbero.@internal.dataflow.values.ObjectDomain getEmpty(com.elrevia.velbero.apt.AptType type) {
			return new com.elrevia.velbero.@internal.dataflow.values.EmptyNullableDomain(type);
		}
		
		/// <summary>
		/// A nullable type is replaced by its first template parameter, so the default inner domain
		/// describes the underlying type. A non-nullable type, or null, passes through unchanged.
		/// ValueDomain.getDefault receives both the translated kind code and the type.
		/// </summary>
		public static com.elrevia.velbero.dataflow.values.AptValueDomain getDefaultValue(com.elrevia.velbero.apt.AptType type) {
			
			if (type != null && type.isNullable()) {
				// Requires a nullable type to have at least one template parameter; an empty array
				// would throw IndexOutOfRangeException here.
				type = (com.elrevia.velbero.apt.AptType) type.getTemplateParameters()[0];
			}
			return com.elrevia.velbero.@internal.dataflow.values.ValueDomain.getDefault(com.elrevia.velbero.@internal.dataflow.values.NullableDomain.translateIntegralType(type), type);
		}
		
		/// <summary>
		/// Maps type kinds 402 to 413 onto the codes that ValueDomain.getDefault expects. The
		/// mapping is not monotonic (406 gives 9, while 407 gives 5), so each case must be edited
		/// on its own. A null type, or any kind outside the listed cases, gives 0.
		/// </summary>
		private static int translateIntegralType(com.elrevia.velbero.apt.AptType type) {
			
			if (type != null) {
				
				int kind = type.getKind();
				
				switch (kind) {
					
					case 402:  return 1;
				
					case 403:  return 2;
				
					case 404:  return 3;
				
					case 405:  return 4;
				
					case 406:  return 9;
				
					case 407:  return 5;
				
					case 408:  return 6;
				
					case 409:  return 7;
				
					case 410:  return 8;
				
					case 411:  return 10;
				
					case 412:  return 11;
				
					case 413:  return 13;
				
				}
				
			}
			
			return 0;
			
		}
		 
	}
}
