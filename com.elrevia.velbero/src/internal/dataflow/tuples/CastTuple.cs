/*
 * Works out which abstract values a conversion can yield and, in reverse, narrows the converted
 * variable when the result is known. propagateValues reads the operand's domain, chooses a branch
 * by the tuple's back-end type and then by the operand's value type, and passes the outcome to
 * setResultValue. constrain maps a domain known for the result back into the operand's type,
 * intersects it with the operand's current domain, and forwards it only for variable operands. The
 * private converters share one rule: a constant becomes a constant of the target type, while a
 * range keeps its bounds or widens to the whole target range.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
using com.ms.vjsharp.util;
namespace com.elrevia.velbero.@internal.dataflow.tuples {
	
	
	/// <summary> Cast operation.
	/// 
	/// </summary>
	public class CastTuple : ExprTuple
{
		/// <summary>Target type to cast to. </summary>
		private AptType targetType;
		
		public override string mnemo()
		{
			return "CAST";
		}
		
		/// <summary>
		/// Recomputes the result domain from operand 0. Every path that reaches the end leaves
		/// result non-null: a real conversion, BadDomain.get(), or the target type's default
		/// domain. This matters because setResultValue at the bottom runs on every path except the
		/// early return.
		/// </summary>
		public override void  propagateValues()
		{
			CastTuple _this = this;
			
			// Refreshes operand 0 before anything else, so the switch below reads its latest
			// domain through op0.
			AptValueDomain op0 = updateOperandValue(0);

	      AptValueDomain result = null;

			// When voidValues() reports true, the method returns before setResultValue, so no
			// result is recorded on this pass.
			if (voidValues())
			{
				return ;
			}

         // The outer switch picks the target by the tuple's back-end type, and the inner switches
         // pick the converter by the operand's value type. A source of the same type is reused as
         // is. A pairing with no case, such as a string converted to an integer, gives
         // BadDomain.get().
         switch (backEndType())
         {
             // Signed 8-bit target: integral and char sources go through integralToI1, floating
             // sources through floatToI1, and object or nullable sources through objectToI1.
             case AptType.TYPE_I1:
                 switch (op0.getValueType())
                 {
                     // Same type: result becomes the very same domain object as op0, with no
                     // conversion.
                     case AptType.TYPE_I1:
                         result = op0;
                         break;

                     case AptType.TYPE_U1:
                     case AptType.TYPE_I2:
                     case AptType.TYPE_U2:
                     case AptType.TYPE_I4:
                     case AptType.TYPE_U4:
                     case AptType.TYPE_I8:
                     case AptType.TYPE_U8:
                     case AptType.TYPE_CHAR:
                         result = integralToI1(op0);
                         break;
                         
                     case AptType.TYPE_FLOAT:
                     case AptType.TYPE_DOUBLE:
                         result = floatToI1(op0);
                         break;
                        
                     // Object and nullable sources share one path. The helper tries a nullable's
                     // integral payload first, then an integral boxed in an object constant, and
                     // otherwise gives BadDomain.
                     case AptType.TYPE_OBJECT:
                     case AptType.TYPE_NULLABLE:
                         result = objectToI1(op0);
                         break;
                         
                     default:
                         result = BadDomain.get();
                         break;
                 }
                 break;
				
             // Unsigned 8-bit target. The allowed range is 0..255. An I4 range [-5, 10] does not
             // fit, so integralToU1 returns the full 0..255 rather than clipping it to 0..10.
             case AptType.TYPE_U1:
                 switch (op0.getValueType())
                 {
                     case AptType.TYPE_U1:
                         result = op0;
                         break;

                     case AptType.TYPE_I1:
                     case AptType.TYPE_I2:
                     case AptType.TYPE_U2:
                     case AptType.TYPE_I4:
                     case AptType.TYPE_U4:
                     case AptType.TYPE_I8:
                     case AptType.TYPE_U8:
                     case AptType.TYPE_CHAR:
                         result = integralToU1(op0);
                         break;
                     
                     case AptType.TYPE_FLOAT:
                     case AptType.TYPE_DOUBLE:
                         result = floatToU1(op0);
                         break;
                     
                     case AptType.TYPE_OBJECT:
                     case AptType.TYPE_NULLABLE:
                         result = objectToU1(op0);
                         break;
                     
                     default:
                         result = BadDomain.get();
                         break;
                 }
                break;
				
             // Char target uses the 0..65535 range. It accepts every integral type, but boolean
             // and string sources fall to the default case.
             case AptType.TYPE_CHAR:
                 switch (op0.getValueType())
                 {
                     case AptType.TYPE_CHAR:
                         result = op0;
                         break;

                     case AptType.TYPE_I1:
                     case AptType.TYPE_U1:
                     case AptType.TYPE_I2:
                     case AptType.TYPE_U2:
                     case AptType.TYPE_I4:
                     case AptType.TYPE_U4:
                     case AptType.TYPE_I8:
                     case AptType.TYPE_U8:
                         result = integralToChar(op0);
                         break;
                     
                     case AptType.TYPE_FLOAT:
                     case AptType.TYPE_DOUBLE:
                         result = floatToChar(op0);
                         break;
                     
                     case AptType.TYPE_OBJECT:
                     case AptType.TYPE_NULLABLE:
                         result = objectToChar(op0);
                         break;
                     
                     default:
                         result = BadDomain.get();
                         break;
                 }
                break;
				
             // Signed 16-bit target. A range that leaves -32768..32767 at either end widens to
             // that full range.
             case AptType.TYPE_I2:
                 switch (op0.getValueType())
                 {
                     case AptType.TYPE_I2:
                         result = op0;
                         break;
                     
                     case AptType.TYPE_I1:
                     case AptType.TYPE_U1:
                     case AptType.TYPE_U2:
                     case AptType.TYPE_I4:
                     case AptType.TYPE_U4:
                     case AptType.TYPE_I8:
                     case AptType.TYPE_U8:
                     case AptType.TYPE_CHAR:
                         result = integralToI2(op0);
                         break;
                     
                     case AptType.TYPE_FLOAT:
                     case AptType.TYPE_DOUBLE:
                         result = floatToI2(op0);
                         break;
                     
                     case AptType.TYPE_OBJECT:
                     case AptType.TYPE_NULLABLE:
                         result = objectToI2(op0);
                         break;
                     
                     default:
                         result = BadDomain.get();
                         break;
                 }
                break;
				
             // Unsigned 16-bit target, checked against 0..65535 just like char but tagged TYPE_U2.
             case AptType.TYPE_U2:
                 switch (op0.getValueType())
                 {
                     case AptType.TYPE_U2:
                         result = op0;
                         break;
                     
                     case AptType.TYPE_I1:
                     case AptType.TYPE_U1:
                     case AptType.TYPE_I2:
                     case AptType.TYPE_I4:
                     case AptType.TYPE_U4:
                     case AptType.TYPE_I8:
                     case AptType.TYPE_U8:
                     case AptType.TYPE_CHAR:
                         result = integralToU2(op0);
                         break;
                     
                     case AptType.TYPE_FLOAT:
                     case AptType.TYPE_DOUBLE:
                         result = floatToU2(op0);
                         break;
                     
                     case AptType.TYPE_OBJECT:
                     case AptType.TYPE_NULLABLE:
                         result = objectToU2(op0);
                         break;
                     
                     default:
                         result = BadDomain.get();
                         break;
                 }
                break;
				
             // Signed 32-bit target. Wider sources such as I8, U4 and U8 widen to the full I4
             // range whenever either bound falls outside it.
             case AptType.TYPE_I4:
                 switch (op0.getValueType())
                 {
                     case AptType.TYPE_I4:
                         result = op0;
                         break;
                     
                     case AptType.TYPE_I1:
                     case AptType.TYPE_U1:
                     case AptType.TYPE_I2:
                     case AptType.TYPE_U2:
                     case AptType.TYPE_U4:
                     case AptType.TYPE_I8:
                     case AptType.TYPE_U8:
                     case AptType.TYPE_CHAR:
                         result = integralToI4(op0);
                         break;
                     
                     case AptType.TYPE_FLOAT:
                     case AptType.TYPE_DOUBLE:
                         result = floatToI4(op0);
                         break;
                     
                     case AptType.TYPE_OBJECT:
                     case AptType.TYPE_NULLABLE:
                         result = objectToI4(op0);
                         break;
                     
                     default:
                         result = BadDomain.get();
                         break;
                 }
                break;
				
             // Unsigned 32-bit target, checked against 0..4294967295.
             case AptType.TYPE_U4:
                 switch (op0.getValueType())
                 {
                     case AptType.TYPE_U4:
                         result = op0;
                         break;
                     
                     case AptType.TYPE_I1:
                     case AptType.TYPE_U1:
                     case AptType.TYPE_I2:
                     case AptType.TYPE_U2:
                     case AptType.TYPE_I4:
                     case AptType.TYPE_I8:
                     case AptType.TYPE_U8:
                     case AptType.TYPE_CHAR:
                         result = integralToU4(op0);
                         break;
                     
                     case AptType.TYPE_FLOAT:
                     case AptType.TYPE_DOUBLE:
                         result = floatToU4(op0);
                         break;
                     
                     case AptType.TYPE_OBJECT:
                     case AptType.TYPE_NULLABLE:
                         result = objectToU4(op0);
                         break;
                     
                     default:
                         result = BadDomain.get();
                         break;
                 }
                break;
				
             // Signed 64-bit target. integralToI8 passes the source bounds and bit masks through
             // with no range test.
             case AptType.TYPE_I8:
                 switch (op0.getValueType())
                 {
                     case AptType.TYPE_I8:
                         result = op0;
                         break;
                     
                     case AptType.TYPE_I1:
                     case AptType.TYPE_U1:
                     case AptType.TYPE_I2:
                     case AptType.TYPE_U2:
                     case AptType.TYPE_I4:
                     case AptType.TYPE_U4:
                     case AptType.TYPE_U8:
                     case AptType.TYPE_CHAR:
                         result = integralToI8(op0);
                         break;
                     
                     case AptType.TYPE_FLOAT:
                     case AptType.TYPE_DOUBLE:
                         result = floatToI8(op0);
                         break;
                     
                     case AptType.TYPE_OBJECT:
                     case AptType.TYPE_NULLABLE:
                         result = objectToI8(op0);
                         break;
                     
                     default:
                         result = BadDomain.get();
                         break;
                 }
                break;
				
             // Unsigned 64-bit target. As with I8, integral sources keep their bounds and masks
             // unchanged.
             case AptType.TYPE_U8:
                 switch (op0.getValueType())
                 {
                     case AptType.TYPE_U8:
                         result = op0;
                         break;
                     
                     case AptType.TYPE_I1:
                     case AptType.TYPE_U1:
                     case AptType.TYPE_I2:
                     case AptType.TYPE_U2:
                     case AptType.TYPE_I4:
                     case AptType.TYPE_U4:
                     case AptType.TYPE_I8:
                     case AptType.TYPE_CHAR:
                         result = integralToU8(op0);
                         break;
                     
                     case AptType.TYPE_FLOAT:
                     case AptType.TYPE_DOUBLE:
                         result = floatToU8(op0);
                         break;
                     
                     case AptType.TYPE_OBJECT:
                     case AptType.TYPE_NULLABLE:
                         result = objectToU8(op0);
                         break;
                     
                     default:
                         result = BadDomain.get();
                         break;
                 }
                break;
				
             // Float target accepts a nullable source but not TYPE_OBJECT, which falls to the
             // default and gives BadDomain. A double source goes through doubleToFloat, which
             // casts each bound to float.
             case AptType.TYPE_FLOAT:
                 switch (op0.getValueType())
                 {
                     case AptType.TYPE_FLOAT:
                         result = op0;
                         break;
                     
                     case AptType.TYPE_DOUBLE:
                         result = doubleToFloat(op0);
                         break;
                     
                     case AptType.TYPE_I1:
                     case AptType.TYPE_U1:
                     case AptType.TYPE_I2:
                     case AptType.TYPE_U2:
                     case AptType.TYPE_I4:
                     case AptType.TYPE_U4:
                     case AptType.TYPE_I8:
                     case AptType.TYPE_U8:
                     case AptType.TYPE_CHAR:
                         result = integralToFloat(op0);
                         break;
                     
                     case AptType.TYPE_NULLABLE:
                         result = objectToFloat(op0);
                         break;
                     
                     default:
                         result = BadDomain.get();
                         break;
                 }
                break;
				
             // Double target. A float source widens through floatToDouble, and integral sources
             // through integralToDouble. Here too TYPE_OBJECT has no case.
             case AptType.TYPE_DOUBLE:
                 switch (op0.getValueType())
                 {
                     case AptType.TYPE_DOUBLE:
                         result = op0;
                         break;
                     
                     case AptType.TYPE_I1:
                     case AptType.TYPE_U1:
                     case AptType.TYPE_I2:
                     case AptType.TYPE_U2:
                     case AptType.TYPE_I4:
                     case AptType.TYPE_U4:
                     case AptType.TYPE_I8:
                     case AptType.TYPE_U8:
                     case AptType.TYPE_CHAR:
                         result = integralToDouble(op0);
                         break;
                     
                     case AptType.TYPE_FLOAT:
                         result = floatToDouble(op0);
                         break;
                     
                     case AptType.TYPE_NULLABLE:
                         result = objectToDouble(op0);
                         break;
                     
                     default:
                         result = BadDomain.get();
                         break;
                 }
                break;
				
             // Boolean target. Unlike the numeric targets, an unlisted source gives
             // BooleanDomain.getDefault() instead of BadDomain. Integral sources are tested
             // against zero, and string, array and object sources are tested for null through
             // pointerToBoolean.
             case AptType.TYPE_BOOLEAN:
                 switch (op0.getValueType())
                 {
                     case AptType.TYPE_I1:
                     case AptType.TYPE_U1:
                     case AptType.TYPE_I2:
                     case AptType.TYPE_U2:
                     case AptType.TYPE_I4:
                     case AptType.TYPE_U4:
                     case AptType.TYPE_I8:
                     case AptType.TYPE_U8:
                     case AptType.TYPE_CHAR:
                         result = integralToBoolean(op0);
                         break;
                     
                     case AptType.TYPE_BOOLEAN:
                         result = op0;
                         break;
                     
                     case AptType.TYPE_STRING:
                     case AptType.TYPE_ARRAY:
                     case AptType.TYPE_OBJECT:
                         result = pointerToBoolean(op0);
                         break;
                     
                     case AptType.TYPE_NULLABLE:
                         result = objectToBoolean(op0);
                         break;
                     
                     default:
                         result = BooleanDomain.getDefault();
                         break;
                 }
                break;
				
             // Pointer target ignores the operand and always yields the default pointer domain for
             // the target type.
             case AptType.TYPE_POINTER:
                 result = PointerDomain.getDefault(getTypeReference());
                break;
				
             case AptType.TYPE_NULLABLE:
            {
                // The nullable type itself. The builders read its first template parameter to
                // learn the wrapped type.
                AptType templateType = getTypeReference();
					
                // The source kinds are tested in this order, and each has its own builder. A null
                // object constant becomes a NullableConstant holding null.
                if (op0 is IntegralDomain)
                    result = _this.integralToNullable((IntegralDomain) op0, templateType);
                else if (op0 is AptFloatingPointDomain)
                    result = _this.floatToNullable((AptFloatingPointDomain) op0, templateType);
                else if (op0 is AptBooleanDomain)
                    result = _this.booleanToNullable((AptBooleanDomain) op0, templateType);
                else if (op0 is AptNullableDomain)
                    result = _this.nullableToNullable(op0, templateType);
                    else if (op0 is AptObjectConstant && ((AptObjectConstant) op0).getValue() == null)
                        result = new NullableConstant(templateType, null);
					
                // result is still null here if a builder had no case for the wrapped type (a
                // boolean source into a nullable integer, say) or if the source kind matched none
                // of the tests. Both cases end in the default nullable domain.
                if (result == null)
                    result = NullableDomain.getDefault(templateType);
            }
					break;
				
				
             // Object target, reached for casts between reference types and for boxing an integer.
             case AptType.TYPE_OBJECT:
                 // Reference source: keeps the source's mask and retypes the value to the target.
                 if (op0 is AptObjectDomain)
                 {
                     AptObjectDomain sourceVal = (AptObjectDomain) op0;
                     AptType sourceType = sourceVal.frontEndType();
                     AptType targetType = getTypeReference();
					
                     // Without a known front-end type for the source, nothing more precise can be
                     // said, so the default object domain is used.
                     if (sourceType == null)
                         result = ObjectDomain.getDefault(targetType);
                     else
                     {
                         // ft keeps the more specific type. If the source type derives from the
                         // target, the source type stays the front-end type; otherwise the target
                         // is used. Example: a value of a derived class cast to its base class
                         // keeps the derived class in ft.
                         AptType ft = (!sourceType.isDerivedFrom(targetType))?targetType:sourceType;
							
                         // A constant keeps its payload and is relabelled with targetType; one
                         // that is not null keeps ft as its front-end type.
                         if (op0 is AptObjectConstant)
                         {
                             result = new ObjectConstant(targetType, ((AptObjectConstant) op0).getValue());
                             if (((AptObjectConstant) op0).getValue() != null)
                                 ((ObjectDomain) result).runtimeType = ft;
                         }
                         else
                         {
                             // A range keeps the source mask, with targetType as the declared type
                             // and ft as the front-end type.
                             result = ObjectDomain.build(sourceVal.getMask(), targetType, ft);
                         }
                     }
					    ((ObjectDomain) result).setSymbolicValue(sourceVal.getSymbolicValue());
                 }
                 else if (op0 is AptIntegralDomain)
                 {
                     // Integral source into an object: the integer value is boxed.
                     AptIntegralDomain integralVal = (AptIntegralDomain) op0;
                     AptType type = getTypeReference();
                     AptType srcType = integralVal.frontEndType();
					
                     if (srcType == null)
                         result = ObjectDomain.getDefault(type);
                     else
                     {
                         // A constant zero cast to a pointer type becomes the null object
                         // constant. Any other constant is boxed by storing the integral domain
                         // itself as the payload, which objectAsIntegral unwraps when the object
                         // is later cast back to an integer. A non-constant integer builds an
                         // object domain with the fixed mask 10.
                         if (integralVal.isConstant())
                         {
                             if (integralVal.getLowValue() == 0L && type.isPointer())
                                 result = new ObjectConstant(type, null);
                             else
                                 result = new ObjectConstant(type, integralVal);
                         }
                         else
                             result = ObjectDomain.build(10, type, srcType);
                     }
					    ((ObjectDomain) result).setSymbolicValue(integralVal.getSymbolicValue());
                 }
					
                 // Any source kind not handled above ends in the default object domain for the
                 // target type.
                 if (result == null)
                     result = ObjectDomain.getDefault(getTypeReference());
					break;
				
             // String target: object sources are retyped as in the object case, and anything else
             // gets the default string domain.
             case AptType.TYPE_STRING:
                 if (op0 is AptObjectDomain)
                 {
                     AptObjectDomain source = (AptObjectDomain) op0;
                     AptType src = source.frontEndType();
                     AptType type = getTypeReference();
                     // Same front-end rule as the object case, except that a missing source type
                     // also falls back to the target type instead of the default domain.
                     AptType ft = (src == null || !src.isDerivedFrom(type))?type:src;
					
                     if (op0 is AptObjectConstant)
                     {
                         // The constant's payload is cast to string, so here it must be a string
                         // or null.
                         result = new StringConstant(type, (string) ((AptObjectConstant) op0).getValue());
                     }
                     else
                     {
                         result = ObjectDomain.build(source.getMask(), type, ft);
                     }
					    ((ObjectDomain) result).setSymbolicValue(source.getSymbolicValue());
                 }
                 else
                 {
                     // Non-object sources give the default string domain rather than BadDomain.
                     result = StringDomain.getDefault(getTypeReference());
                 }
					break;
				
             // Array target: keeps the source's mask and its known array length.
             case AptType.TYPE_ARRAY:
                 if (op0 is ObjectDomain)
                 {
                     ObjectDomain sourceVal = (ObjectDomain) op0;
                     AptType sourceType = sourceVal.frontEndType();
                     AptType targetType = getTypeReference();
                     // Front-end type follows the same rule: the source type when it derives from
                     // the target, otherwise the target.
                     AptType type = (sourceType == null || !sourceType.isDerivedFrom(targetType))?targetType:sourceType;
					
                     // The length domain, and each dimension's, is carried over from the source.
                     // When the source has none, the default domain for an array index is used
                     // instead.
                     result = ObjectDomain.build(sourceVal.getMask(), targetType, type, (sourceVal.arrayLengthDomain() != null) ? sourceVal.arrayLengthDomain() : IntegralDomain.defaultDomainForArrayIndex());
                     if (sourceVal is ArrayDomain)
                         ((ArrayDomain) result).dimensionLengths = ((ArrayDomain) sourceVal).dimensionLengths;
					    ((ObjectDomain) result).setSymbolicValue(sourceVal.getSymbolicValue());
                 }
                 else if (op0 is AptObjectConstant && ((AptObjectConstant) op0).getValue() == null)
                 {
                     result = new ObjectConstant(getTypeReference(), null);
                 }
                 else
                 {
                     // Any other source gives the default object domain for the target type.
                     result = ObjectDomain.getDefault(getTypeReference());
                 }
					break;
				
             // Any back-end type without a case above gives BadDomain.
             default:
                 result = BadDomain.get();
					break;
         }

			// Single exit that records the result for this tuple.
			setResultValue(result);
		}

      /* 
      * This super method takes a target that we want the value to possibly
      * cast to, and intersects that target w/the operand itself. This
      * could change the result values, of course.
      */
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			// This is the reverse step of propagateValues. value is a domain the result is known
			// to hold, and the operand is narrowed to the values that could have produced it.
			// Example: operand I4 [0, 1000] cast to U1, with the result known to be [0, 10].
			// integralToI4([0, 10]) gives [0, 10], and intersecting that with the operand narrows
			// it to [0, 10].
			CastTuple _this = this;

			// Nothing is narrowed unless goodResult() holds, so the operand keeps its domain.
			if (!goodResult())
				return ;

			// Only a variable operand can be narrowed, because constrainOperand takes an IVar.
			// Other operands are left alone.
			IVal op0v = operand(0);
			if (op0v is IVar)
			{
				// Stays null when no rule below applies. In that case nothing reaches
				// constrainOperand.
				AptValueDomain constraint = null;
				AptValueDomain op0val = operandValue(0);
				// Integral operand: an integral or floating result is mapped into the operand's
				// integral type. A nullable result is first unwrapped to its value domain, and is
				// used only if that payload is numeric.
				if (op0val is AptIntegralDomain)
				{
					if (value is AptIntegralDomain || value is AptFloatingPointDomain)
					{
						constraint = _this.toIntegralConstraint(op0val, value);
					}
					else if (value is AptNullableDomain)
					{
						AptNullableDomain val = (AptNullableDomain) value;
						AptValueDomain valValue = val.getValueDomain();
						if (valValue is AptIntegralDomain || valValue is AptFloatingPointDomain)
							constraint = _this.toIntegralConstraint(op0val, valValue);
					}
				}
				else if (op0val is AptFloatingPointDomain)
				{
					// Floating operand: mirrors the integral case, but maps into the operand's
					// float or double type through toFloatingPointConstraint.
					if (value is AptFloatingPointDomain || value is AptIntegralDomain)
					{
						constraint = _this.toFloatingPointConstraint(op0val, value);
					}
					else if (value is AptNullableDomain)
					{
						AptNullableDomain val = (AptNullableDomain) value;
						AptValueDomain valValue = val.getValueDomain();
						if (valValue is AptFloatingPointDomain || valValue is AptIntegralDomain)
							constraint = _this.toFloatingPointConstraint(op0val, valValue);
					}
				}
				else if (op0val is AptBooleanDomain)
				{
					// A boolean operand is narrowed only by a nullable result whose payload is
					// boolean. objectToBoolean unwraps that payload into a plain boolean domain.
					if (value is AptNullableDomain)
					{
						AptNullableDomain val = (AptNullableDomain) value;
						if (val.getValueDomain() is AptBooleanDomain)
							constraint = _this.objectToBoolean(val);
					}
				}
				else if (op0val is AptNullableDomain)
				{
					// Nullable operand: a plain result is wrapped into the operand's own nullable
					// type by the same builders the nullable target uses. Other result kinds give
					// no constraint.
					AptNullableDomain val = (AptNullableDomain) op0val;
					if (value is AptIntegralDomain)
					{
						constraint = _this.integralToNullable((AptIntegralDomain) value, val.getCompileTimeType());
					}
					else if (value is AptFloatingPointDomain)
					{
						constraint = _this.floatToNullable((AptFloatingPointDomain) value, val.getCompileTimeType());
					}
					else if (value is AptBooleanDomain)
					{
						constraint = _this.booleanToNullable((AptBooleanDomain) value, val.getCompileTimeType());
					}
				}
				else if (op0val is AptObjectDomain)
				{
					AptObjectDomain val = (AptObjectDomain) op0val;
					AptType type = val.getCompileTimeType();
					// A reference operand is narrowed by a known truth value only when its
					// compile-time type is a pointer type and the result is boolean.
					if (type != null && type.isPointer() && value is AptBooleanDomain)
					{
						AptBooleanDomain boolVal = (AptBooleanDomain) value;
						// Packs four facts about the boolean result into one bit each for
						// ObjectDomain.build. Example: a result where only containsFalse and
						// mayBeFalse hold gives 1 | 4 = 5.
						int tempAux = 0;
						if (boolVal.containsFalse())
							tempAux |= 1;
						if (boolVal.containsTrue())
							tempAux |= 2;
						if (boolVal.mayBeFalse())
							tempAux |= 4;
						if (boolVal.mayBeTrue())
							tempAux |= 8;
						constraint = ObjectDomain.build(tempAux, type, type);
					}
				}
					// The mapped result may include values the operand never had, so it is
					// intersected with the operand's current domain before being handed to
					// constrainOperand along with coll.
					if (constraint != null)
					{
						AptValueDomain intersection = constraint.intersect(op0val);
						constrainOperand((IVar) op0v, intersection, coll);
					}
			}
		}

      /// <summary>
      /// Maps a result domain into the operand's floating type. A float/double mismatch uses the
      /// forward converters. A result of the same kind is rebuilt under the operand's value type,
      /// and an integral result goes through integralToDouble or integralToFloat. Any other kind
      /// gives null, which constrain treats as no constraint.
      /// </summary>
      private AptValueDomain toFloatingPointConstraint(AptValueDomain op0v, AptValueDomain value)
      {
          CastTuple _this = this;
          if (value is AptFloatingPointDomain)
          {
              AptFloatingPointDomain val = (AptFloatingPointDomain)value;
              // Operand double, result float: each float bound widens exactly to a double.
              if (op0v.getValueType() == AptType.TYPE_DOUBLE &&
                  val.getValueType() == AptType.TYPE_FLOAT)
              {
                  return _this.floatToDouble(val);
              }
              else if (op0v.getValueType() == AptType.TYPE_FLOAT &&
                  val.getValueType() == AptType.TYPE_DOUBLE)
              {
                  // Operand float, result double: each bound is cast down to float.
                  return _this.doubleToFloat(val);
              }
              else
              {
                  // Same kind: copies the state mask and both bounds, relabelled with the
                  // operand's value type.
                  return FloatingPointDomain.build(op0v.getValueType(), val.getStateMask(),
                      val.getLowValue(), val.getHighValue());
              }
          }
          if (value is AptIntegralDomain)
          {
              AptIntegralDomain val = (AptIntegralDomain)value;
              // An integral result is converted with the same helpers propagateValues uses for a
              // float or double target.
              if (op0v.getValueType() == AptType.TYPE_DOUBLE)
              {
                  return _this.integralToDouble(val);
              }
              else if (op0v.getValueType() == AptType.TYPE_FLOAT)
              {
                  return _this.integralToFloat(val);
              }
              else
              {
                  // Reached only when op0v's value type is neither TYPE_DOUBLE nor TYPE_FLOAT.
                  // Bounds become doubles and the state mask is 0.
                  return FloatingPointDomain.build(op0v.getValueType(), 0,
                      (double)val.getLowValue(), (double)val.getHighValue());
              }
          }
          // Neither a floating nor an integral result: no constraint.
          return null;
      }
		
      /// <summary>
      /// Maps a result domain into the operand's integral type with the forward converters, keyed
      /// by the operand's type, so the same wrap-and-widen rules apply in reverse. Example: operand
      /// I1 with a result range of [200, 210]. 210 exceeds 127, so integralToI1 widens to -128..127
      /// and the later intersection removes nothing.
      /// </summary>
      private AptValueDomain toIntegralConstraint(AptValueDomain op0v, AptValueDomain value)
      {
          CastTuple _this = this;
          if (value is AptIntegralDomain)
          {
              AptIntegralDomain val = (AptIntegralDomain)value;
              // The operand's type picks the converter, not the result's, because the constraint
              // must be expressed in the operand's type.
              switch (op0v.getValueType())
              {
                  case AptType.TYPE_I1: return _this.integralToI1(val);
                  case AptType.TYPE_U1: return _this.integralToU1(val);
                  case AptType.TYPE_I2: return _this.integralToI2(val);
                  case AptType.TYPE_U2: return _this.integralToU2(val);
                  case AptType.TYPE_I4: return _this.integralToI4(val);
                  case AptType.TYPE_U4: return _this.integralToU4(val);
                  case AptType.TYPE_I8: return _this.integralToI8(val);
                  case AptType.TYPE_U8: return _this.integralToU8(val);
                  case AptType.TYPE_CHAR: return _this.integralToChar(val);
              }
              // Operand type has no case above: the result's bounds, both bit masks and
              // out-of-bounds value are copied unchanged under the operand's value type.
              return IntegralDomain.build(op0v.getValueType(),
                  val.getLowValue(), val.getHighValue(),
                  val.getZeroBitMask(), val.getOnesBitMask(),
                  val.getOutOfBounds());
          }
          // A floating result is converted with the floatToX helper for the operand's type, with
          // the same range test as the forward direction.
          if (value is AptFloatingPointDomain)
          {
              AptFloatingPointDomain val = (AptFloatingPointDomain)value;
              switch (op0v.getValueType())
              {
                  case AptType.TYPE_I1: return _this.floatToI1(val);
                  case AptType.TYPE_U1: return _this.floatToU1(val);
                  case AptType.TYPE_I2: return _this.floatToI2(val);
                  case AptType.TYPE_U2: return _this.floatToU2(val);
                  case AptType.TYPE_I4: return _this.floatToI4(val);
                  case AptType.TYPE_U4: return _this.floatToU4(val);
                  case AptType.TYPE_I8: return _this.floatToI8(val);
                  case AptType.TYPE_U8: return _this.floatToU8(val);
                  case AptType.TYPE_CHAR: return _this.floatToChar(val);
              }
              // Fallback for other operand types: bounds are converted with
              // Utilities.doubleToLong, and both masks and the last argument are 0.
              double lowV = ((AptFloatingPointDomain)value).getLowValue();
              double highV = ((AptFloatingPointDomain)value).getHighValue();
              return IntegralDomain.build(op0v.getValueType(),
                  Utilities.doubleToLong(lowV), Utilities.doubleToLong(highV),
                  0L, 0L, 0);
          }
          // Neither an integral nor a floating result: no constraint.
          return null;
      }
      public override int getCode()
		{
			return 28;
		}

      /// <summary>
      /// Variant that passes an explicit back-end type to the base. The other constructor leaves
      /// the choice to the base.
      /// </summary>
      public CastTuple(IVal operandVal, AptType targetType,
          int backEndTypeValue, ITuple prevTuple, AptExpression associatedObject)
			: base(backEndTypeValue, prevTuple, associatedObject)
		{
			// The only operand this tuple sets up. Every method here reads it at index 0.
			setupOperand(operandVal);
			this.targetType = targetType;
		}

      /// <summary>
      /// Same as the constructor above, without a back-end type argument.
      /// </summary>
      public CastTuple(IVal operandVal, AptType targetType,
          ITuple prevTuple, AptExpression associatedObject)
			: base(prevTuple, associatedObject)
		{
			setupOperand(operandVal);
			this.targetType = targetType;
		}

      /// <summary>
      /// The requested target type. It serves as the declared type for object, string and array
      /// results, and as the nullable type whose first template parameter names the wrapped type.
      /// </summary>
      public override AptType getTypeReference()
		{
			return targetType;
		}

      /// <summary> Methods to take a value
      /// of one primitive type and cast it to another primitive type.
      /// </summary>
      private AptValueDomain integralToU8(AptValueDomain op0)
		{
         // A constant takes its low bound as the value. A range passes its bounds and both bit
         // masks through unchanged, with no range test or masking, and 2 as the last argument, as
         // in every integral converter here.
         AptValueDomain result;
			if (op0.isConstant())
			{
				long val = ((AptIntegralDomain) op0).getLowValue();
				result = (AptValueDomain) new U8Constant( val);
			}
			else
			{
				IntegralDomain val = (IntegralDomain) op0;
				result = IntegralDomain.build(AptType.TYPE_U8, val.getLowValue(), val.getHighValue(),
					val.getZeroBitMask(), val.getOnesBitMask(), 2);
			}
			return result;
		}

      private AptValueDomain floatToU8(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				double val = ((AptFloatingPointDomain) op0).getLowValue();
				result = (AptValueDomain) new I8Constant(Utilities.doubleToLong(val));
			}
			else
			{
				// A range converts each bound with Utilities.doubleToLong and passes both bit
				// masks as 0.
				FloatingPointDomain val = (FloatingPointDomain) op0;
				result = IntegralDomain.build(AptType.TYPE_U8, Utilities.doubleToLong(val.getLowValue()),
					Utilities.doubleToLong(val.getHighValue()), 0L, 0L, 2);
			}
			return result;
		}

      /// <summary>
      /// Unwraps in a fixed order: a nullable's integral payload first, then an integral boxed
      /// inside an object constant, and otherwise BadDomain. The unwrapped value then takes the
      /// same path as a plain integral source.
      /// </summary>
      private AptValueDomain objectToU8(AptValueDomain op0)
		{
			CastTuple _this = this;
			AptIntegralDomain asInt = _this.nullableAsIntegral(op0);
			if (asInt != null)
				return _this.integralToU8(asInt);
			asInt = _this.objectAsIntegral(op0);
			if (asInt != null)
				return _this.integralToU8(asInt);
			return BadDomain.get();
		}

      private AptValueDomain integralToI8(AptValueDomain op0)
		{
         // Constant: the low bound becomes an I8Constant. Range: bounds and masks pass through, as
         // for U8.
         AptValueDomain result;
			if (op0.isConstant())
			{
				long val = ((AptIntegralDomain) op0).getLowValue();
				result = (AptValueDomain) new I8Constant( val);
			}
			else
			{
				IntegralDomain val = (IntegralDomain) op0;
				result = IntegralDomain.build(AptType.TYPE_I8, val.getLowValue(), val.getHighValue(),
					val.getZeroBitMask(), val.getOnesBitMask(), 2);
			}
			return result;
		}

      private AptValueDomain floatToI8(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				double val = ((AptFloatingPointDomain) op0).getLowValue();
				result = (AptValueDomain) new I8Constant(Utilities.doubleToLong(val));
			}
			else
			{
				FloatingPointDomain val = (FloatingPointDomain) op0;
				// Each floating bound goes through Utilities.doubleToLong, with both bit masks 0.
				result = IntegralDomain.build(AptType.TYPE_I8, Utilities.doubleToLong(val.getLowValue()),
					Utilities.doubleToLong(val.getHighValue()), 0L, 0L, 2);
			}
			return result;
		}

      /// <summary>
      /// Same unwrapping order as objectToU8, ending in integralToI8.
      /// </summary>
      private AptValueDomain objectToI8(AptValueDomain op0)
		{
			CastTuple _this = this;
			AptIntegralDomain asInt = _this.nullableAsIntegral(op0);
			if (asInt != null)
				return _this.integralToI8(asInt);
			asInt = _this.objectAsIntegral(op0);
			if (asInt != null)
				return _this.integralToI8(asInt);
			return BadDomain.get();
		}

      private AptValueDomain integralToU4(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				// The int cast keeps the low 32 bits of the constant. For example, 4294967297
				// becomes 1.
				long val = ((AptIntegralDomain) op0).getLowValue();
				result = (AptValueDomain) new U4Constant((int) val);
			}
			else
			{
				IntegralDomain val = (IntegralDomain) op0;
				long lowV = val.getLowValue();
				long highV = val.getHighValue();
				// The widening is all or nothing: if either bound leaves 0..4294967295, the whole
				// range is used instead of a clipped one. Example: [-1, 5] becomes [0,
				// 4294967295], because -1 converts to the top value of the range, so clipping to
				// [0, 5] would drop it.
				if (lowV < 0L || lowV > 4294967295L || highV < 0L || highV > 4294967295L)
				{
					lowV = 0L;
					highV = 4294967295L;
				}
				// Bit masks keep only their low 32 bits so they fit the narrower type.
				result = IntegralDomain.build(AptType.TYPE_U4, lowV, highV,
					val.getZeroBitMask() & 4294967295L, val.getOnesBitMask() & 4294967295L,
					2);
			}
			return result;
		}

      private AptValueDomain floatToU4(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				double val = ((AptFloatingPointDomain) op0).getLowValue();
				result = (AptValueDomain) new U4Constant(Utilities.doubleToInt(val));
			}
			else
			{
				FloatingPointDomain val = (FloatingPointDomain) op0;
				// Bounds are converted with Utilities.doubleToLong before the range test, so the
				// test runs on 64-bit integers.
				long lowV = Utilities.doubleToLong(val.getLowValue());
				long highV = Utilities.doubleToLong(val.getHighValue());
				if (lowV < 0L || lowV > 4294967295L || highV < 0L || highV > 4294967295L)
				{
					lowV = 0L;
					highV = 4294967295L;
				}
				result = IntegralDomain.build(AptType.TYPE_U4, lowV, highV, 0L, 0L, 2);
			}
			return result;
		}

      /// <summary>
      /// Same unwrapping order as objectToU8, ending in integralToU4.
      /// </summary>
      private AptValueDomain objectToU4(AptValueDomain op0)
		{
			CastTuple _this = this;
			AptIntegralDomain asInt = _this.nullableAsIntegral(op0);
			if (asInt != null)
				return _this.integralToU4(asInt);
			asInt = _this.objectAsIntegral(op0);
			if (asInt != null)
				return _this.integralToU4(asInt);
			return BadDomain.get();
		}

      private AptValueDomain integralToI4(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				long val = ((AptIntegralDomain) op0).getLowValue();
				// The int cast keeps the low 32 bits as signed: 2147483648 becomes -2147483648.
				result = (AptValueDomain) new I4Constant((int) val);
			}
			else
			{
				IntegralDomain val = (IntegralDomain) op0;
				long lowV = val.getLowValue();
				long highV = val.getHighValue();
				// Example: [0, 3000000000] exceeds 2147483647, so the result is the full range
				// -2147483648..2147483647, while [-5, 5] is kept.
				if (lowV < -2147483648L || lowV > 2147483647L || highV < -2147483648L || highV > 2147483647L)
				{
					lowV = -2147483648L;
					highV = 2147483647L;
				}
				result = IntegralDomain.build(AptType.TYPE_I4, lowV, highV,
					val.getZeroBitMask() & 4294967295L, val.getOnesBitMask() & 4294967295L,
					2);
			}
			return result;
		}

      private AptValueDomain floatToI4(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				double val = ((AptFloatingPointDomain) op0).getLowValue();
				// Constant converted with Utilities.doubleToInt. A range is range-tested below
				// after Utilities.doubleToLong.
				result = (AptValueDomain) new I4Constant(Utilities.doubleToInt(val));
			}
			else
			{
				FloatingPointDomain val = (FloatingPointDomain) op0;
				long lowV = Utilities.doubleToLong(val.getLowValue());
				long highV = Utilities.doubleToLong(val.getHighValue());
				if (lowV < -2147483648L || lowV > 2147483647L || highV < -2147483648L || highV > 2147483647L)
				{
					lowV = -2147483648L;
					highV = 2147483647L;
				}
				result = IntegralDomain.build(AptType.TYPE_I4, lowV, highV, 0L, 0L, 2);
			}
			return result;
		}

      private AptValueDomain objectToI4(AptValueDomain op0)
		{
			CastTuple _this = this;
			AptIntegralDomain asInt = _this.nullableAsIntegral(op0);
			if (asInt != null)
				return _this.integralToI4(asInt);
			asInt = _this.objectAsIntegral(op0);
			if (asInt != null)
				return _this.integralToI4(asInt);
			return BadDomain.get();
		}

      private AptValueDomain integralToU2(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				long val = ((AptIntegralDomain) op0).getLowValue();
				// Keeps the low 16 bits: 70000 & 65535 = 4464.
				result = (AptValueDomain) new U2Constant((int) val & 65535);
			}
			else
			{
				IntegralDomain val = (IntegralDomain) op0;
				long lowV = val.getLowValue();
				long highV = val.getHighValue();
				// Either bound outside 0..65535 widens the result to that full range, and the
				// masks keep their low 16 bits.
				if (lowV < 0L || lowV > 65535L || highV < 0L || highV > 65535L)
				{
					lowV = 0L;
					highV = 65535L;
				}
				result = IntegralDomain.build(AptType.TYPE_U2, lowV, highV,
					val.getZeroBitMask() & 65535L, val.getOnesBitMask() & 65535L,
					2);
			}
			return result;
		}

      private AptValueDomain floatToU2(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				double val = ((AptFloatingPointDomain) op0).getLowValue();
				result = (AptValueDomain) new I2Constant((short) Utilities.doubleToInt(val));
			}
			else
			{
				FloatingPointDomain val = (FloatingPointDomain) op0;
				long lowV = Utilities.doubleToLong(val.getLowValue());
				long highV = Utilities.doubleToLong(val.getHighValue());
				// A range outside 0..65535 at either end widens to the full 0..65535, with both
				// masks 0.
				if (lowV < 0L || lowV > 65535L || highV < 0L || highV > 65535L)
				{
					lowV = 0L;
					highV = 65535L;
				}
				result = IntegralDomain.build(AptType.TYPE_U2, lowV, highV, 0L, 0L, 2);
			}
			return result;
		}

      private AptValueDomain objectToU2(AptValueDomain op0)
		{
			CastTuple _this = this;
			AptIntegralDomain asInt = _this.nullableAsIntegral(op0);
			if (asInt != null)
				return _this.integralToU2(asInt);
			asInt = _this.objectAsIntegral(op0);
			if (asInt != null)
				return _this.integralToU2(asInt);
			return BadDomain.get();
		}

      private AptValueDomain integralToI2(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				long val = ((AptIntegralDomain) op0).getLowValue();
				// The short cast keeps the low 16 bits as signed: 40000 becomes -25536.
				result = (AptValueDomain) new I2Constant((short) val);
			}
			else
			{
				IntegralDomain val = (IntegralDomain) op0;
				long lowV = val.getLowValue();
				long highV = val.getHighValue();
				// Example: [-40000, 0] falls below -32768, so the result is the full
				// -32768..32767.
				if (lowV < -32768L || lowV > 32767L || highV < -32768L || highV > 32767L)
				{
					lowV = -32768L;
					highV = 32767L;
				}
				result = IntegralDomain.build(AptType.TYPE_I2, lowV, highV,
					val.getZeroBitMask() & 65535L, val.getOnesBitMask() & 65535L,
					2);
			}
			return result;
		}

      private AptValueDomain floatToI2(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				double val = ((AptFloatingPointDomain) op0).getLowValue();
				// The short cast on the result of Utilities.doubleToInt keeps its low 16 bits.
				result = (AptValueDomain) new I2Constant((short) Utilities.doubleToInt(val));
			}
			else
			{
				FloatingPointDomain val = (FloatingPointDomain) op0;
				long lowV = Utilities.doubleToLong(val.getLowValue());
				long highV = Utilities.doubleToLong(val.getHighValue());
				if (lowV < -32768L || lowV > 32767L || highV < -32768L || highV > 32767L)
				{
					lowV = -32768L;
					highV = 32767L;
				}
				result = IntegralDomain.build(AptType.TYPE_I2, lowV, highV, 0L, 0L, 2);
			}
			return result;
		}

      private AptValueDomain objectToI2(AptValueDomain op0)
		{
			CastTuple _this = this;
			AptIntegralDomain asInt = _this.nullableAsIntegral(op0);
			if (asInt != null)
				return _this.integralToI2(asInt);
			asInt = _this.objectAsIntegral(op0);
			if (asInt != null)
				return _this.integralToI2(asInt);
			return BadDomain.get();
		}

      private AptValueDomain integralToChar(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				long val = ((AptIntegralDomain) op0).getLowValue();
				// The char cast keeps the low 16 bits: 65601 becomes 65.
				result = (AptValueDomain) new CharConstant((char) val);
			}
			else
			{
				IntegralDomain val = (IntegralDomain) op0;
				long lowV = val.getLowValue();
				long highV = val.getHighValue();
				// Same 0..65535 test and 16-bit masks as U2, but the result is tagged TYPE_CHAR.
				if (lowV < 0L || lowV > 65535L || highV < 0L || highV > 65535L)
				{
					lowV = 0L;
					highV = 65535L;
				}
				result = IntegralDomain.build(AptType.TYPE_CHAR, lowV, highV,
					val.getZeroBitMask() & 65535L, val.getOnesBitMask() & 65535L,
					2);
			}
			return result;
		}

      private AptValueDomain floatToChar(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				double val = ((AptFloatingPointDomain) op0).getLowValue();
				result = (AptValueDomain) new CharConstant((char) Utilities.doubleToInt(val));
			}
			else
			{
				FloatingPointDomain val = (FloatingPointDomain) op0;
				long lowV = Utilities.doubleToLong(val.getLowValue());
				long highV = Utilities.doubleToLong(val.getHighValue());
				if (lowV < 0L || lowV > 65535L || highV < 0L || highV > 65535L)
				{
					lowV = 0L;
					highV = 65535L;
				}
				// Range built as TYPE_CHAR, with both bit masks 0.
				result = IntegralDomain.build(AptType.TYPE_CHAR, lowV, highV, 0L, 0L, 2);
			}
			return result;
		}

      private AptValueDomain objectToChar(AptValueDomain op0)
		{
			CastTuple _this = this;
			AptIntegralDomain asInt = _this.nullableAsIntegral(op0);
			if (asInt != null)
				return _this.integralToChar(asInt);
			asInt = _this.objectAsIntegral(op0);
			if (asInt != null)
				return _this.integralToChar(asInt);
			return BadDomain.get();
		}

      private AptValueDomain integralToU1(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				long val = ((AptIntegralDomain) op0).getLowValue();
				// Keeps the low 8 bits: 300 & 255 = 44.
				result = (AptValueDomain) new U1Constant((short) (val & (long) 255));
			}
			else
			{
				IntegralDomain val = (IntegralDomain) op0;
				long lowV = val.getLowValue();
				long highV = val.getHighValue();
				// Either bound outside 0..255 widens the result to 0..255, and the masks keep
				// their low 8 bits.
				if (lowV < 0L || lowV > 255L || highV < 0L || highV > 255L)
				{
					lowV = 0L;
					highV = 255L;
				}
				result = IntegralDomain.build(AptType.TYPE_U1, lowV, highV,
					val.getZeroBitMask() & 255L, val.getOnesBitMask() & 255L,
					2);
			}
			return result;
		}

      private AptValueDomain floatToU1(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				double val = ((AptFloatingPointDomain) op0).getLowValue();
				result = (AptValueDomain) new I1Constant((sbyte) Utilities.doubleToInt(val));
			}
			else
			{
				FloatingPointDomain val = (FloatingPointDomain) op0;
				long lowV = Utilities.doubleToLong(val.getLowValue());
				long highV = Utilities.doubleToLong(val.getHighValue());
				// A range outside 0..255 at either end widens to the full 0..255.
				if (lowV < 0L || lowV > 255L || highV < 0L || highV > 255L)
				{
					lowV = 0L;
					highV = 255L;
				}
				result = IntegralDomain.build(AptType.TYPE_U1, lowV, highV, 0L, 0L, 2);
			}
			return result;
		}

      private AptValueDomain objectToU1(AptValueDomain op0)
		{
			CastTuple _this = this;
			AptIntegralDomain asInt = _this.nullableAsIntegral(op0);
			if (asInt != null)
				return _this.integralToU1(asInt);
			asInt = _this.objectAsIntegral(op0);
			if (asInt != null)
				return _this.integralToU1(asInt);
			return BadDomain.get();
		}

      private AptValueDomain integralToI1(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				long val = ((AptIntegralDomain) op0).getLowValue();
				// The sbyte cast keeps the low 8 bits as signed: 200 becomes -56.
				result = (AptValueDomain) new I1Constant((sbyte) val);
			}
			else
			{
				IntegralDomain val = (IntegralDomain) op0;
				long lowV = val.getLowValue();
				long highV = val.getHighValue();
				// Example: [100, 300] exceeds 127, so the result is the full -128..127, while [10,
				// 20] is kept as is.
				if (lowV < -128L || lowV > 127L || highV < -128L || highV > 127L)
				{
					lowV = -128L;
					highV = 127L;
				}
				result = IntegralDomain.build(AptType.TYPE_I1, lowV, highV,
					val.getZeroBitMask() & 255L, val.getOnesBitMask() & 255L,
					2);
			}
			return result;
		}

      private AptValueDomain floatToI1(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				double val = ((AptFloatingPointDomain) op0).getLowValue();
				// The sbyte cast on the result of Utilities.doubleToInt keeps its low 8 bits.
				result = (AptValueDomain) new I1Constant((sbyte) Utilities.doubleToInt(val));
			}
			else
			{
				FloatingPointDomain val = (FloatingPointDomain) op0;
				long lowV = Utilities.doubleToLong(val.getLowValue());
				long highV = Utilities.doubleToLong(val.getHighValue());
				if (lowV < -128L || lowV > 127L || highV < -128L || highV > 127L)
				{
					lowV = -128L;
					highV = 127L;
				}
				// Range built as TYPE_I1 after the widening test, with both masks 0.
				result = IntegralDomain.build(AptType.TYPE_I1, lowV, highV, 0L, 0L, 2);
			}
			return result;
		}

      private AptValueDomain objectToI1(AptValueDomain op0)
		{
			CastTuple _this = this;
			AptIntegralDomain asInt = _this.nullableAsIntegral(op0);
			if (asInt != null)
				return _this.integralToI1(asInt);
			asInt = _this.objectAsIntegral(op0);
			if (asInt != null)
				return _this.integralToI1(asInt);
			return BadDomain.get();
		}

      private AptValueDomain floatToDouble(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				double val = ((AptFloatingPointDomain) op0).getLowValue();
				result = (AptValueDomain) new DoubleConstant( val);
			}
			else
			{
				// Non-constant input must be a FloatDomain. Every float bound is exactly
				// representable as a double.
				FloatDomain val = (FloatDomain) op0;
				result = DoubleDomain.build(val.getLowValue(), val.getHighValue());
			}
			return result;
		}

      private AptValueDomain integralToDouble(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				long val = ((AptIntegralDomain) op0).getLowValue();
				result = (AptValueDomain) new DoubleConstant((double) val);
			}
			else
			{
				IntegralDomain val = (IntegralDomain) op0;
				// Long bounds become doubles. Values above 2^53 in magnitude may round to the
				// nearest representable double.
				result = DoubleDomain.build(val.getLowValue(), val.getHighValue());
			}
			return result;
		}

      private AptValueDomain objectToDouble(AptValueDomain op0)
		{
			// Tries the nullable's floating payload first, widening a float and returning a double
			// as is, then its integral payload. Unlike the integral targets there is no
			// boxed-constant step, so a plain object gives BadDomain.
			CastTuple _this = this;
			AptValueDomain asFloat = _this.nullableAsFloatingPoint(op0);
			if (asFloat != null)
			{
				if (asFloat is FloatDomain)
					return _this.floatToDouble(asFloat);
				else if (asFloat is DoubleDomain)
					return asFloat;
			}
			asFloat = _this.nullableAsIntegral(op0);
			if (asFloat != null)
				return _this.integralToDouble(asFloat);
			return BadDomain.get();
		}

      private AptValueDomain doubleToFloat(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				double val = ((AptFloatingPointDomain) op0).getLowValue();
				// The float cast rounds to the nearest float, and a double beyond the float range
				// becomes infinity.
				result = (AptValueDomain) new FloatConstant((float) val);
			}
			else
			{
				// Non-constant input must be a DoubleDomain, and each bound is cast down to float.
				DoubleDomain val = (DoubleDomain) op0;
				result = FloatDomain.build((float) val.getLowValue(), (float) val.getHighValue());
			}
			return result;
		}

      private AptValueDomain integralToFloat(AptValueDomain op0)
		{
         AptValueDomain result;
			if (op0.isConstant())
			{
				long val = ((AptIntegralDomain) op0).getLowValue();
				result = (AptValueDomain) new FloatConstant( (float) val);
			}
			else
			{
				IntegralDomain val = (IntegralDomain) op0;
				// Each long bound is cast to float, which can round large values: 16777217 becomes
				// 16777216.
				result = FloatDomain.build((float) val.getLowValue(), (float) val.getHighValue());
			}
			return result;
		}

      private AptValueDomain objectToFloat(AptValueDomain op0)
		{
			// Mirror of objectToDouble: a float payload is returned as is, a double is cast down,
			// and an integral payload is converted with integralToFloat.
			CastTuple _this = this;
			AptValueDomain asFloat = _this.nullableAsFloatingPoint(op0);
			if (asFloat != null)
			{
				if (asFloat is FloatDomain)
					return asFloat;
				else if (asFloat is DoubleDomain)
					return _this.doubleToFloat(asFloat);
			}
			asFloat = _this.nullableAsIntegral(op0);
			if (asFloat != null)
				return _this.integralToFloat(asFloat);
			return BadDomain.get();
		}

      private AptValueDomain integralToBoolean(AptValueDomain op0)
		{
			// A domain that is already a BooleanDomain is returned unchanged.
			if (op0 is BooleanDomain)
			{
				return op0;
			}
            else if (op0.isConstant())
			{
				// A constant is tested against zero: 0 gives false and 5 gives true.
				long val = ((AptIntegralDomain) op0).getLowValue();
				return ((val == 0L) ? BooleanConstant.forFalse() : BooleanConstant.forTrue());
			}
			else
				return BooleanDomain.getDefault();
		}

      private AptValueDomain pointerToBoolean(AptValueDomain op0)
		{
			// Only object domains with a known front-end type are examined. Everything else gets
			// the default boolean domain, which allows both values.
			if (op0 is AptObjectDomain)
			{
				AptObjectDomain val = (AptObjectDomain) op0;
				AptType type = val.frontEndType();
				if (type == null)
				{
					return BooleanDomain.getDefault();
				}
				else if (op0 is AptObjectConstant)
				{
					// A null constant converts to false, and any non-null payload to true.
					return (((AptObjectConstant) op0).getValue() == null)
									? BooleanConstant.forFalse()
									: BooleanConstant.forTrue();
				}
				else
				{
					// Packs the four null facts into a boolean mask: containsNull 8,
					// containsNonNull 4, mayBeNull 2, mayBeNonNull 1. A domain where only
					// mayBeNull and mayBeNonNull hold gives 3.
					int tempAux = 0;
					if (val.containsNull())
						tempAux |= 8;
					if (val.containsNonNull())
						tempAux |= 4;
					if (val.mayBeNull())
						tempAux |= 2;
					if (val.mayBeNonNull())
						tempAux |= 1;
					return BooleanDomain.build(tempAux);
				}
			}
			else
				return BooleanDomain.getDefault();
		}

      private AptValueDomain objectToBoolean(AptValueDomain op0)
		{
			// Unwraps a nullable's boolean payload. A non-nullable input gets the default boolean
			// domain.
			CastTuple _this = this;
			AptBooleanDomain asBool = _this.nullableAsBoolean(op0);
			if (asBool != null)
			{
				// Returns a fresh object rather than the payload: a new constant with the same
				// value, or a domain rebuilt from its mask.
				return (asBool is BooleanConstant)
										? (AptValueDomain) new BooleanConstant(((BooleanConstant) asBool).getValue())
										: (AptValueDomain) BooleanDomain.build(asBool.getMask());
			}
			else
				return BooleanDomain.getDefault();
		}

      private AptValueDomain integralToNullable(AptIntegralDomain op0, AptType toType)
		{
			// Converts the integral source to the wrapped type, then wraps the outcome in the
			// nullable type toType.
			CastTuple _this = this;
			AptValueDomain val = null;
			// The nullable type's first template parameter is the wrapped type, and
			// ValueTable.translateType turns it into a type code for the switch.
			AptType target = ((AptType) toType.getTemplateParameters()[0]);
			int targetCode = ValueTable.translateType(target);
			// A code with no case, such as boolean, leaves val null, and the callers fall back to
			// a default.
			switch (targetCode)
			{
				case AptType.TYPE_I1:
					val = _this.integralToI1(op0);
					break;

				case AptType.TYPE_U1:
					val = _this.integralToI1(op0);
					break;
					
				case AptType.TYPE_I2:
					val = _this.integralToI2(op0);
					break;
					
				case AptType.TYPE_U2:
					val = _this.integralToI2(op0);
					break;
					
				case AptType.TYPE_I4:
					val = _this.integralToI4(op0);
					break;
					
				case AptType.TYPE_U4:
					val = _this.integralToI4(op0);
					break;
					
				case AptType.TYPE_I8:
					val = _this.integralToI8(op0);
					break;
					
				case AptType.TYPE_U8:
					val = _this.integralToI8(op0);
					break;
					
				case AptType.TYPE_CHAR:
					val = _this.integralToChar(op0);
					break;
					
				case AptType.TYPE_FLOAT:
					val = _this.integralToFloat(op0);
					break;
					
				case AptType.TYPE_DOUBLE:
					val = _this.integralToDouble(op0);
					break;
			}
			// Wrapping step. A constant becomes a NullableConstant holding the converted constant.
			// A range becomes an object domain built with the fixed mask 10 under toType.
			if (val != null)
			{
				if (op0.isConstant())
				{
					val = (AptValueDomain) new NullableConstant(toType, val);
				}
				else
				{
					val = ObjectDomain.build(10, toType, val);
				}
			}
			return val;
		}

      private AptValueDomain floatToNullable(AptFloatingPointDomain op0, AptType toType)
		{
			CastTuple _this = this;
			AptValueDomain val = null;
			AptType target = ((AptType) toType.getTemplateParameters()[0]);
			int targetCode = ValueTable.translateType(target);
			switch (targetCode)
			{
				case AptType.TYPE_I1:
					val = _this.floatToI1(op0);
					break;

				case AptType.TYPE_U1:
					val = _this.floatToI1(op0);
					break;
					
				case AptType.TYPE_I2:
					val = _this.floatToI2(op0);
					break;
					
				case AptType.TYPE_U2:
					val = _this.floatToI2(op0);
					break;
					
				case AptType.TYPE_I4:
					val = _this.floatToI4(op0);
					break;
					
				case AptType.TYPE_U4:
					val = _this.floatToI4(op0);
					break;
					
				case AptType.TYPE_I8:
					val = _this.floatToI8(op0);
					break;
					
				case AptType.TYPE_U8:
					val = _this.floatToI8(op0);
					break;
					
				case AptType.TYPE_CHAR:
					val = _this.floatToChar(op0);
					break;
					
				case AptType.TYPE_FLOAT:
					// A float payload stays as is for a float target. A double payload is cast
					// down with doubleToFloat.
					val = (op0 is FloatDomain)?(AptValueDomain) op0:_this.doubleToFloat(op0);
					break;
					
				case AptType.TYPE_DOUBLE:
					val = (op0 is DoubleDomain)?(AptValueDomain) op0:_this.floatToDouble(op0);
					break;
			}
			if (val != null)
			{
				if (op0.isConstant())
				{
					val = (AptValueDomain) new NullableConstant(toType, val);
				}
				else
				{
					val = ObjectDomain.build(10, toType, val);
				}
			}
			return val;
		}

      private AptValueDomain booleanToNullable(AptBooleanDomain op0, AptType toType)
		{
			// Only a boolean wrapped type converts; any other leaves val null.
			AptValueDomain val = null;
			AptType target = ((AptType) toType.getTemplateParameters()[0]);
			int targetCode = ValueTable.translateType(target);
			switch (targetCode)
			{
				case AptType.TYPE_BOOLEAN:
					if (op0.isConstant())
					{
						val = op0;
					}
					else
					{
						// A non-constant payload is rebuilt from its mask, so the result is a
						// separate object from op0.
						val = BooleanDomain.build(op0.getMask());
					}
					break;
			}
			// Same wrapping rule as integralToNullable: a constant goes into a NullableConstant,
			// and a range into an object domain with mask 10.
			if (val != null)
			{
				if (op0.isConstant())
				{
					val = (AptValueDomain) new NullableConstant(toType, val);
				}
				else
				{
					val = ObjectDomain.build(10, toType, val);
				}
			}
			return val;
		}

      private AptValueDomain nullableToNullable(AptValueDomain op0, AptType toType)
		{
			// Tries the integral, floating and boolean payloads in that order, and stops at the
			// first one that converts to the target's wrapped type.
			CastTuple _this = this;
			AptValueDomain val = null;
			AptIntegralDomain intVal = _this.nullableAsIntegral(op0);
			if (intVal != null)
				val = _this.integralToNullable(intVal, toType);
			if (val == null)
			{
				AptFloatingPointDomain fltVal = _this.nullableAsFloatingPoint(op0);
				if (fltVal != null)
					val = _this.floatToNullable(fltVal, toType);
			}
			if (val == null)
			{
				AptBooleanDomain boolVal = _this.nullableAsBoolean(op0);
				if (boolVal != null)
					val = _this.booleanToNullable(boolVal, toType);
			}
			// When both the result and the source are NullableDomain objects, the source's mask is
			// copied onto the result.
			if (val is NullableDomain && op0 is NullableDomain)
			{
				((NullableDomain) val).setMask(((NullableDomain) op0).getMask());
			}
			return val;
		}

      private AptIntegralDomain nullableAsIntegral(AptValueDomain op0)
		{
			// Returns null for a non-nullable input, so callers can fall through to their next
			// unwrapping step.
			return (op0 is AptNullableDomain)
									? ((AptNullableDomain) op0).nullableAsIntegral()
									: null;
		}

      private AptIntegralDomain objectAsIntegral(AptValueDomain op0)
		{
			// Only an ObjectConstant whose payload is an integral domain counts. That is the form
			// the TYPE_OBJECT branch of propagateValues produces when it boxes an integral
			// constant other than a null pointer.
			if (op0 is ObjectConstant)
			{
				System.Object obj = ((ObjectConstant) op0).getValue();
				if (obj is AptIntegralDomain)
					return (AptIntegralDomain) obj;
			}
			return null;
		}

      private AptFloatingPointDomain nullableAsFloatingPoint(AptValueDomain op0)
		{
			// The floating payload of a nullable, or null for any other input.
			return (op0 is AptNullableDomain)
									? ((AptNullableDomain) op0).nullableAsFloatingPoint()
									: null;
		}

      private AptBooleanDomain nullableAsBoolean(AptValueDomain op0)
		{
			// The boolean payload of a nullable, or null for any other input.
			return (op0 is AptNullableDomain)
									? ((AptNullableDomain) op0).nullableAsBoolean()
									: null;
		}
	}
}
