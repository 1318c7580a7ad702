using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
namespace com.elrevia.sci.csharp
{
    public class ImplicitConversions : Object
    {
        /// <summary> Determines whether type from can be converted implicitly to
        /// type to.
        /// </summary>
        /// <param name="from">the type to be converted from.
        /// </param>
        /// <param name="to">the type to be converted to.
        /// </param>
        /// <returns>true if a conversion from type from to type to exists;
        /// false otherwise.
        /// </returns>
        public static bool isExists(com.tormera.openapi.sci.SciType fromType, com.tormera.openapi.sci.SciType toType)
        {
            // Both types must be present; a missing type is treated as a caller error rather than
            // as "no conversion".
            if (fromType == null || toType == null)
                throw new java.lang.IllegalStateException();
            // The checks run in this order and the first one that holds decides; each is
            // independent, so reordering changes cost but not the result.
            return canIdentityConversion(fromType, toType) || canImplicitNumericConversion(fromType, toType) || canImplicitEnumerationConversion(fromType, toType) || canImplicitReferenceConversion(fromType, toType) || canBoxingConversion(fromType, toType) ? true : false;
        }
        /// <summary> Checks whether a conversion from fromType to toType
        /// is a boxing conversion.
        /// </summary>
        /// <param name="from">the type to be converted from.
        /// </param>
        /// <param name="to">the type to be converted to.
        /// </param>
        /// <returns>true if fromType can be converted the toType;
        /// otherwise, false.
        /// </returns>
        public static bool canBoxingConversion(com.tormera.openapi.sci.SciType fromType, com.tormera.openapi.sci.SciType toType)
        {
            //A boxing conversion permits any value-type 
            //to be converted to type Object, System.ValueType, 
            //or any interface type implemented by the value-type. An array of a value-type
            //refers to that type's struct, yet is no value-type.
            if (!(CSharpLanguage.isValueType(fromType)) || fromType.isArray())
                return (false);
            // These null checks come after isValueType has already been given fromType, so they
            // only guard the cast below for toType.
            if (fromType == null)
                return (false);
            if (toType == null)
                return (false);
            // toType is assumed to be a SciReference; any other SciType implementation fails this
            // cast with an InvalidCastException.
            com.tormera.openapi.sci.SciElement to = ((com.tormera.openapi.sci.SciReference)toType).getReferencedElement();
            if (to == null)
                return (false);
            // Boxing to System.Object or System.ValueType always succeeds for a value type, so the
            // interface check is only reached for other targets.
            if ("System.ValueType".Equals(to.getQualifiedName()) || "System.Object".Equals(to.getQualifiedName()))
                return true;
            // An enum value boxes to System.Enum too.
            if (CSharpLanguage.isEnumType(fromType) && "System.Enum".Equals(to.getQualifiedName()))
                return true;
            return CSharpLanguage.isImplements(fromType, toType);
        }
        /// <summary> Determines whether a conversion from type ftom to type to
        /// is an identity conversion.
        /// </summary>
        /// <param name="from">the type to be converted from.
        /// </param>
        /// <param name="to">the type to be converted to.
        /// </param>
        /// <returns>true if an identity conversion from type fromto type toexists; false otherwise.
        /// </returns>
        public static bool canIdentityConversion(com.tormera.openapi.sci.SciType fromType, com.tormera.openapi.sci.SciType toType)
        {
            // An array refers to its element type's class, so int[] is no int only by isArray, and
            // no int[,] only by its dimensions.
            return isEquals(fromType, toType) && fromType.isArray() == toType.isArray() && (!fromType.isArray() || getDimensions(fromType).Equals(getDimensions(toType)));
        }
        /// <summary> The rank specifiers of an array type: "[][,]" for int[][,].
        /// </summary>
        private static System.String getDimensions(com.tormera.openapi.sci.SciType arrayType)
        {
            System.String text = arrayType.getCanonicalText();
            return text.Substring(text.IndexOf('[', text.LastIndexOf('>') + 1));
        }
        /// <summary> The element type of an array type: int[] for int[][] and int for int[,]; null
        /// when the innermost element type is no class, as for a type parameter.
        /// </summary>
        private static com.tormera.openapi.sci.SciType getElementType(com.tormera.openapi.sci.SciType arrayType)
        {
            com.tormera.openapi.sci.SciClass element = ((com.tormera.openapi.sci.SciReference) arrayType).getReferencedElement() as com.tormera.openapi.sci.SciClass;
            if (element == null)
                return null;
            System.String dimensions = getDimensions(arrayType);
            dimensions = dimensions.Substring(dimensions.IndexOf(']') + 1);
            com.tormera.openapi.sci.SciType type = arrayType.getProject().newTypeReference(element);
            return dimensions.Length == 0 ? type : arrayType.getProject().newArrayTypeReference(type, dimensions);
        }
        /// <summary> Checks whether the type typeL is equals to the type typeR.
        /// </summary>
        /// <param name="typeL">one type to be compared.
        /// </param>
        /// <param name="typeR">another type to be compared.
        /// </param>
        /// <returns>true if typeL is equals to typeR; otherwise,
        /// false.
        /// </returns>
        public static bool isEquals(com.tormera.openapi.sci.SciType typeL, com.tormera.openapi.sci.SciType typeR)
        {
            // Identity is decided by reference equality of the referenced elements, not by name,
            // so two distinct elements with the same qualified name are not equal. Both types must
            // be SciReference instances.
            return ((((com.tormera.openapi.sci.SciReference)typeL).getReferencedElement() == ((com.tormera.openapi.sci.SciReference)typeR).getReferencedElement()) ? true : false);
        }
        /// <summary> Determines whether a conversion from type from type to to
        /// is an numeric conversion.
        /// </summary>
        /// <param name="from">the type to be converted from.
        /// </param>
        /// <param name="to">the type to be converted to.
        /// </param>
        /// <returns>true if an numeric conversion from type fromto type to exists; false otherwise.
        /// </returns>
        public static bool canImplicitNumericConversion(System.String from, System.String to)
        {
            // 1. From sbyte to short, int, long, float, double, or decimal.
            if ("System.SByte".Equals(from) && ("System.Int16".Equals(to) || "System.Int32".Equals(to) || "System.Int64".Equals(to) || "System.Single".Equals(to) || "System.Double".Equals(to) || "System.Decimal".Equals(to)))
                return true;
            // 2. From byte to short, ushort, int, uint, long, ulong, float, double, or decimal.
            else if ("System.Byte".Equals(from) && ("System.Int16".Equals(to) || "System.UInt16".Equals(to) || "System.Int32".Equals(to) || "System.UInt32".Equals(to) || "System.Int64".Equals(to) || "System.UInt64".Equals(to) || "System.Single".Equals(to) || "System.Double".Equals(to) || "System.Decimal".Equals(to)))
                return true;
            // 3. From short to int, long, float, double, or decimal.
            else if ("System.Int16".Equals(from) && ("System.Int32".Equals(to) || "System.Int64".Equals(to) || "System.Single".Equals(to) || "System.Double".Equals(to) || "System.Decimal".Equals(to)))
                return true;
            // 4. From ushort to int, uint, long, ulong, float, double, or decimal.
            else if ("System.UInt16".Equals(from) && ("System.Int32".Equals(to) || "System.UInt32".Equals(to) || "System.Int64".Equals(to) || "System.UInt64".Equals(to) || "System.Single".Equals(to) || "System.Double".Equals(to) || "System.Decimal".Equals(to)))
                return true;
            // 5. From int to long, float, double, or decimal.
            else if ("System.Int32".Equals(from) && ("System.Int64".Equals(to) || "System.Single".Equals(to) || "System.Double".Equals(to) || "System.Decimal".Equals(to)))
                return true;
            // 6. From uint to long, ulong, float, double, or decimal.
            else if ("System.UInt32".Equals(from) && ("System.Int64".Equals(to) || "System.UInt64".Equals(to) || "System.Single".Equals(to) || "System.Double".Equals(to) || "System.Decimal".Equals(to)))
                return true;
            // 7. From long to float, double, or decimal.
            else if ("System.Int64".Equals(from) && ("System.Single".Equals(to) || "System.Double".Equals(to) || "System.Decimal".Equals(to)))
                return true;
            // 8. From ulong to float, double, or decimal.
            else if ("System.UInt64".Equals(from) && ("System.Single".Equals(to) || "System.Double".Equals(to) || "System.Decimal".Equals(to)))
                return true;
            // 9. From char to ushort, int, uint, long, ulong, float, double, or decimal.
            else if ("System.Char".Equals(from) && ("System.UInt16".Equals(to) || "System.Int32".Equals(to) || "System.UInt32".Equals(to) || "System.Int64".Equals(to) || "System.UInt64".Equals(to) || "System.Single".Equals(to) || "System.Double".Equals(to) || "System.Decimal".Equals(to)))
                return true;
            // 10. From float to double.
            else if ("System.Single".Equals(from) && "System.Double".Equals(to))
                return true;
            // The comparison is by exact canonical name, so aliases such as "int" match none of
            // the rules and fall through to false.
            return false;
        }
        /// <summary> Determines whether a conversion from type from type to to
        /// is an numeric conversion.
        /// </summary>
        /// <param name="from">the type to be converted from.
        /// </param>
        /// <param name="to">the type to be converted to.
        /// </param>
        /// <returns>true if an numeric conversion from type fromto type to exists; false otherwise.
        /// </returns>
        public static bool canImplicitNumericConversion(com.tormera.openapi.sci.SciType fromType, com.tormera.openapi.sci.SciType toType)
        {
            // Canonical text is expected to be the fully qualified CLR name, e.g. "System.Int32",
            // since that is the only form the string overload recognises.
            System.String from = fromType.getCanonicalText();
            System.String to = toType.getCanonicalText();
            return canImplicitNumericConversion(from, to);
        }
        /// <summary> Determines whether a conversion from type from type to to
        /// is an enumeration conversion.
        /// </summary>
        /// <param name="from">the type to be converted from.
        /// </param>
        /// <param name="to">the type to be converted to.
        /// </param>
        /// <returns>true if an enumeration conversion from type fromto type to exists; false otherwise.
        /// </returns>
        public static bool canImplicitEnumerationConversion(com.tormera.openapi.sci.SciType fromType, com.tormera.openapi.sci.SciType toType)
        {
            // The check looks at the target type only; fromType is inspected just for its
            // reference text.
            if (CSharpLanguage.isEnumType(toType))
            {
                // Only the literal text "0" converts to an enum; an expression such as "1 - 1" or
                // "0x0" gives false here.
                System.String from = ((com.tormera.openapi.sci.SciReference)fromType).getReferenceText();
                if ("0".Equals(from))
                    return true;
            }
            return false;
        }
        /// <summary> Checks whether a conversion from fromType to toType
        /// is a reference conversion.
        /// </summary>
        /// <param name="from">the type to be converted from.
        /// </param>
        /// <param name="to">the type to be converted to.
        /// </param>
        /// <returns>true if fromType can be converted the toType;
        /// otherwise, false.
        /// </returns>
        public static bool canImplicitReferenceConversion(com.tormera.openapi.sci.SciType fromType, com.tormera.openapi.sci.SciType toType)
        {
            //A reference conversion exists from any reference-type (an array-type too) to type object.
            if ((CSharpLanguage.isReferenceType(fromType) || fromType.isArray()) && CSharpLanguage.isObject(toType))
                return true;
            //A reference conversion exists from a class-type S to a class-type T 
            //if S is derived from T. An array refers to its element type's class, so these
            //three rules are for non-array types only.
            if (!fromType.isArray() && !toType.isArray() && CSharpLanguage.isClassType(fromType) && CSharpLanguage.isDerived(fromType, toType))
                return true;
            //A reference conversion exists from a class-type S to an interface-type T provided
            //S implements T.
            if (!fromType.isArray() && !toType.isArray() && CSharpLanguage.isClassType(fromType) && CSharpLanguage.isImplements(fromType, toType))
                return true;
            //A reference conversion exists from an interface-type S to an interface-type T if S either
            //is the same as T or is derived from T.
            if (!fromType.isArray() && !toType.isArray() && CSharpLanguage.isInterfaceType(fromType) && CSharpLanguage.isInterfaceType(toType) && CSharpLanguage.isDerived(fromType, toType))
                return true;
            //A reference conversion exists from an array-type S to an array-type T of the same rank
            //if the element type of S has a reference conversion to that of T; an element type that
            //is a type parameter is taken as fitting.
            if (fromType.isArray() && toType.isArray())
            {
                System.String fromDimensions = getDimensions(fromType);
                System.String toDimensions = getDimensions(toType);
                com.tormera.openapi.sci.SciType fromElement = getElementType(fromType);
                com.tormera.openapi.sci.SciType toElement = getElementType(toType);
                return fromDimensions.Substring(0, fromDimensions.IndexOf(']')).Equals(toDimensions.Substring(0, toDimensions.IndexOf(']')))
                    && (fromElement == null || toElement == null || canImplicitReferenceConversion(fromElement, toElement));
            }
            //A reference conversion exists from any array-type to System.Array and the 
            //interfaces it implements, and from a one-dimensional one to IList<T> and its bases.
            if (fromType.isArray() && CSharpLanguage.isSystemArray(toType))
                return true;
            if (fromType.isArray() && CSharpLanguage.isInterfaceType(toType))
            {
                com.tormera.openapi.sci.SciClass to = (com.tormera.openapi.sci.SciClass) ((com.tormera.openapi.sci.SciReference) toType).getReferencedElement();
                if (CSharpLanguage.isImplements(fromType.getProject().findKnownClass(CSharpLanguage.TYPE_ARRAY), to)
                    || System.Array.IndexOf(new string[] { "System.Collections.Generic.IList", "System.Collections.Generic.ICollection", "System.Collections.Generic.IEnumerable", "System.Collections.Generic.IReadOnlyList", "System.Collections.Generic.IReadOnlyCollection" }, to.getQualifiedName()) >= 0)
                    return true;
            }
            //A reference conversion exists from any delegate-type to System.Delegate and 
            //the interfaces it implements
            if (CSharpLanguage.isDelegateType(fromType) && CSharpLanguage.isSystemDelegate(toType))
                return true;
            //A reference conversion exists from any array-type or delegate-type to System.ICloneable.
            if ((fromType.isArray() || CSharpLanguage.isDelegateType(fromType)) && CSharpLanguage.isSystemICloneable(toType))
                return true;
            //The null type has a reference conversion to any reference-type.
            if (fromType.isNull() && CSharpLanguage.isReferenceType(toType))
                return true;
            // Returns false when none of the rules hold, including when either type is of a kind
            // none of the CSharpLanguage predicates recognise.
            return false;
        }
    }
}
