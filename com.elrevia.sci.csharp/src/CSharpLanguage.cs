namespace com.elrevia.sci.csharp
{
	using SciClass = com.tormera.openapi.sci.SciClass;
	using SciCompoundMember = com.tormera.openapi.sci.SciCompoundMember;
	using SciElement = com.tormera.openapi.sci.SciElement;
	using SciInheritance = com.tormera.openapi.sci.SciInheritance;
	using SciOperation = com.tormera.openapi.sci.SciOperation;
	using SciReference = com.tormera.openapi.sci.SciReference;
	using SciReferenceExpression = com.tormera.openapi.sci.SciReferenceExpression;
	using SciType = com.tormera.openapi.sci.SciType;
	using SciAccessor = com.tormera.openapi.sci.SciAccessor;
	using SciInheritanceEnumeration = com.tormera.openapi.sci.@enum.SciInheritanceEnumeration;

	/// <summary>
	/// Holds language-level constants for the C# Open API and CSharp-Specific queries for language semantics.
	/// </summary>
	public class CSharpLanguage
	{
		/// <summary>Fully qualified name of <c>bool</c> type. </summary>
		public const string TYPE_BOOL = "System.Boolean";

		/// <summary>Fully qualified name of <c> byte</c> type. </summary>
		public const string TYPE_BYTE = "System.Byte";

		/// <summary>Fully qualified name of <c> char</c> type. </summary>
		public const string TYPE_CHAR = "System.Char";

		/// <summary>Fully qualified name of <c> decimal</c> type. </summary>
		public const string TYPE_DECIMAL = "System.Decimal";

		/// <summary>Fully qualified name of <c> double</c> type. </summary>
		public const string TYPE_DOUBLE = "System.Double";

		/// <summary>Fully qualified name of <c> float</c> type. </summary>
		public const string TYPE_FLOAT = "System.Single";

		/// <summary>Fully qualified name of <c> int</c> type. </summary>
		public const string TYPE_INT = "System.Int32";

		/// <summary>Fully qualified name of <c> long</c> type. </summary>
		public const string TYPE_LONG = "System.Int64";

		/// <summary>Fully qualified name of <c> sbyte</c> type. </summary>
		public const string TYPE_SBYTE = "System.SByte";

		/// <summary>Fully qualified name of <c> short</c> type. </summary>
		public const string TYPE_SHORT = "System.Int16";

		/// <summary>Fully qualified name of <c> uint</c> type. </summary>
		public const string TYPE_UINT = "System.UInt32";

		/// <summary>Fully qualified name of <c> ulong</c> type. </summary>
		public const string TYPE_ULONG = "System.UInt64";

		/// <summary>Fully qualified name of <c> ushort</c> type. </summary>
		public const string TYPE_USHORT = "System.UInt16";

		/// <summary>Fully qualified name of <c> string</c> type. </summary>
		public const string TYPE_STRING = "System.String";

		/// <summary>Fully qualified name of <c> object</c> type. </summary>
		public const string TYPE_OBJECT = "System.Object";

		/// <summary>Fully qualified name of <c> Type</c> class. </summary>
		public const string TYPE_TYPE = "System.Type";

		/// <summary>Fully qualified name of <c> Array</c> class. </summary>
		public const string TYPE_ARRAY = "System.Array";

		/// <summary>Fully qualified name of <c> Delegate</c> class. </summary>
		public const string TYPE_DELEGATE = "System.Delegate";

		/// <summary>Fully qualified name of <c> ICloneable</c> interface. </summary>
		public const string TYPE_ICLONEABLE = "System.ICloneable";

		/// <summary>Fully qualified name of <c> ValueType</c> class. </summary>
		public const string TYPE_VALUETYPE = "System.ValueType";

		/// <summary>
		/// This constant gives value of a qualifier token.
		/// </summary>
		public const string TOKEN_POINT = ".";

		/// <summary>
		/// Element kind codes compared against SciElement.Kind; a code not listed here matches none
		/// of the isX tests below.
		/// </summary>
		private const int KIND_CLASS = 1;
		private const int KIND_STRUCT = 2;
		private const int KIND_INTERFACE = 3;
		private const int KIND_ENUM = 4;
		private const int KIND_DELEGATE = 5;
		private const int KIND_METHOD = 20;
		private const int KIND_CONSTRUCTOR = 24;
		/// <summary>
		/// Property codes passed to hasProperty; isStatic and isAbstract read them from the owning
		/// member when given an accessor.
		/// </summary>
		private const int PROPERTY_STATIC = 8;
		private const int PROPERTY_ABSTRACT = 10;

		/// <summary> Returns the qualified name for the csharp predefined type alias.</summary>
		/// <param name="predefinedType">the csharp predefined type alias </param>
		public static string getAliasedTypeQualifiedName(string predefinedType)
		{
			// Matching is exact and case-sensitive, so "Int" or " int" gives null, and a null or
			// unknown keyword falls through every test to return null.
			if (StringSupport.equals("bool", predefinedType))
			{
				return TYPE_BOOL;
			}

			if (StringSupport.equals("byte", predefinedType))
			{
				return TYPE_BYTE;
			}

			if (StringSupport.equals("char", predefinedType))
			{
				return TYPE_CHAR;
			}

			if (StringSupport.equals("decimal", predefinedType))
			{
				return TYPE_DECIMAL;
			}

			if (StringSupport.equals("double", predefinedType))
			{
				return TYPE_DOUBLE;
			}

			if (StringSupport.equals("float", predefinedType))
			{
				return TYPE_FLOAT;
			}

			if (StringSupport.equals("int", predefinedType))
			{
				return TYPE_INT;
			}

			if (StringSupport.equals("long", predefinedType))
			{
				return TYPE_LONG;
			}

			if (StringSupport.equals("object", predefinedType))
			{
				return TYPE_OBJECT;
			}

			if (StringSupport.equals("sbyte", predefinedType))
			{
				return TYPE_SBYTE;
			}

			if (StringSupport.equals("short", predefinedType))
			{
				return TYPE_SHORT;
			}

			if (StringSupport.equals("string", predefinedType))
			{
				return TYPE_STRING;
			}

			if (StringSupport.equals("uint", predefinedType))
			{
				return TYPE_UINT;
			}

			if (StringSupport.equals("ulong", predefinedType))
			{
				return TYPE_ULONG;
			}

			if (StringSupport.equals("ushort", predefinedType))
			{
				return TYPE_USHORT;
			}

			// Only predefined keywords map here; "void" and "dynamic" are not listed and also
			// yield null, which isReferenceToPredefinedType relies on.
			return null;
		}

		public static bool isObject(SciType type)
		{
			return StringSupport.equals(TYPE_OBJECT, type.getCanonicalText());
		}

		public static bool isObject(SciClass clazz)
		{
			return StringSupport.equals(TYPE_OBJECT, ((SciElement)clazz).getQualifiedName());
		}

		/// <summary>
		/// Only simple types, enums and structs count; a referenced element that cannot be found is
		/// neither enum nor struct, so an unresolved type is treated as a reference type.
		/// </summary>
		public static bool isValueType(SciType type)
		{
			return isSimpleType(type) || isEnumType(type) || isStructType(type);
		}

		public static bool isValueType(SciElement element)
		{
			return isSimpleType(element) || isEnum(element) || isStruct(element);
		}

		/// <summary>
		/// Plain negation of isValueType, so void, unresolved and null-referencing types all report
		/// true here.
		/// </summary>
		public static bool isReferenceType(SciType type)
		{
			return (isValueType(type) ^ true);
		}

		public static bool isReferenceType(SciElement element)
		{
			return (isValueType(element) ^ true);
		}

		public static bool isReferenceToPredefinedType(SciReferenceExpression expr)
		{
			//support for reference to primitive types(object, bool etc)
			string typeName = ((SciReference)expr).getReferenceText();
			// Only the text of the reference is checked, so a qualified spelling such as
			// "System.Int32" returns false while "int" returns true.
			string qualifiedName = getAliasedTypeQualifiedName(typeName);
			return qualifiedName != null;
		}

		/// <summary>
		/// These are the thirteen C# simple types; string and object are left out because they are
		/// reference types.
		/// </summary>
		public static bool isSimpleType(string qualifiedName)
		{
			return StringSupport.equals(TYPE_SBYTE, qualifiedName) ||
				StringSupport.equals(TYPE_BYTE, qualifiedName) ||
				StringSupport.equals(TYPE_SHORT, qualifiedName) ||
				StringSupport.equals(TYPE_USHORT, qualifiedName) ||
				StringSupport.equals(TYPE_INT, qualifiedName) ||
				StringSupport.equals(TYPE_UINT, qualifiedName) ||
				StringSupport.equals(TYPE_LONG, qualifiedName) ||
				StringSupport.equals(TYPE_ULONG, qualifiedName) ||
				StringSupport.equals(TYPE_CHAR, qualifiedName) ||
				StringSupport.equals(TYPE_FLOAT, qualifiedName) ||
				StringSupport.equals(TYPE_DOUBLE, qualifiedName) ||
				StringSupport.equals(TYPE_BOOL, qualifiedName) ||
				StringSupport.equals(TYPE_DECIMAL, qualifiedName);
		}

		public static bool isSimpleType(SciType type)
		{
			string qualifiedName = type.getCanonicalText();
			return isSimpleType(qualifiedName);
		}

		public static bool isSimpleType(SciElement element)
		{
			return isSimpleType(element.getQualifiedName());
		}

		public static bool isVoidType(SciType type)
		{
			// Compares the written reference text rather than a canonical name, so only the
			// keyword spelling "void" is recognised.
			return StringSupport.equals("void", ((SciReference)type).getReferenceText());
		}

		public static bool isClassType(SciType type)
		{
			return isClass(((SciReference)type).getReferencedElement());
		}

		public static bool isEnumType(SciType type)
		{
			return isEnum(((SciReference)type).getReferencedElement());
		}

		public static bool isStructType(SciType type)
		{
			return isStruct(((SciReference)type).getReferencedElement());
		}

		/// <summary>
		/// A null referenced element, as for an unresolved name, gives false rather than throwing.
		/// </summary>
		public static bool isInterfaceType(SciType type)
		{
			SciElement referencedElement = ((SciReference)type).getReferencedElement();
			return referencedElement != null && referencedElement.getKind() == KIND_INTERFACE;
		}

		public static bool isDelegateType(SciType type)
		{
			SciElement referencedElement = ((SciReference)type).getReferencedElement();
			return referencedElement != null && referencedElement.getKind() == KIND_DELEGATE;
		}

		public static bool isMethod(SciElement element)
		{
			return element.getKind() == KIND_METHOD;
		}

		public static bool isConstructor(SciElement element)
		{
			return element.getKind() == KIND_CONSTRUCTOR;
		}

		public static bool isMethodOrConstructor(SciElement element)
		{
			return element is SciOperation;
		}

		public static bool isAccessor(SciElement element)
		{
			return element is SciAccessor;
		}

		public static bool isClass(SciElement element)
		{
			return element != null && element.getKind() == KIND_CLASS;
		}

		public static bool isEnum(SciElement element)
		{
			return element != null && element.getKind() == KIND_ENUM;
		}

		public static bool isStruct(SciElement element)
		{
			return element != null && element.getKind() == KIND_STRUCT;
		}

		/// <summary>
		/// Returns <code>true</code> if an argument is a static component.
		/// </summary>
		public static bool isStatic(SciElement element)
		{
			// An accessor carries no static flag of its own, so the flag is read from the property
			// or indexer that contains it.
			if (isAccessor(element))
			{
				SciAccessor accessor = (SciAccessor)element;
				SciCompoundMember parent = accessor.getContainingMember();
				return ((SciElement)parent).hasProperty(PROPERTY_STATIC);
			}
			else
				return element != null && element.hasProperty(PROPERTY_STATIC);
		}

		/// <summary>
		/// Returns <code>true</code> if an argument is declared abstract.
		/// </summary>
		public static bool isAbstract(SciElement element)
		{
			// Same rule as isStatic: an accessor takes its abstract flag from its containing
			// member.
			if (isAccessor(element))
			{
				SciAccessor accessor = (SciAccessor)element;
				SciCompoundMember parent = accessor.getContainingMember();
				return ((SciElement)parent).hasProperty(PROPERTY_ABSTRACT);
			}
			else
				return element != null && element.hasProperty(PROPERTY_ABSTRACT);
		}

		/// <summary>
		/// Returns the first type of the <c>thisClass.getExtendsList();</c> if any, <c>null</c> otherwise.
		/// </summary>
		public static SciClass getBaseOf(SciClass thisClass)
		{
			// Only the first entry of the extends list is taken; it counts as the base only when
			// it resolves to a class, so an unresolved or non-class first entry gives null.
			SciInheritanceEnumeration extendsSet = thisClass.getExtendsList().inheritances();
			if (extendsSet.hasMoreElements())
			{
				SciInheritance extend = extendsSet.nextSciInheritance();
				SciElement referencedElement = ((SciReference)extend).getReferencedElement();
				if (referencedElement is SciClass)
				{
					return (SciClass)referencedElement;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns <c>true</c> if source implements target else <c>false</c>
		/// </summary>
		/// <param name="s">
		/// derived class
		/// </param>
		/// <param name="t">
		/// interface expected to be implemented
		/// </param>
		public static bool isImplements(SciClass s, SciClass t)
		{
			if (s == null || t == null)
			{
				return false;
			}
			// Only interfaces can be implemented, so a class or struct target is rejected before
			// walking the hierarchy.
			if (((SciElement)t).getKind() != KIND_INTERFACE)
			{
				return false;
			}
			// Walks from s up through its bases, checking each level's implements list, so an
			// interface declared on a base counts for every derived class; System.Object itself is
			// never checked.
			while (!isObject(s))
			{
				SciInheritanceEnumeration implementsSet = s.getImplementsList().inheritances();
				while (implementsSet.hasMoreElements())
				{
					SciInheritance extend = implementsSet.nextSciInheritance();
					SciElement references = ((SciReference)extend).getReferencedElement();
					// Identity comparison, so both sides must be the same model object; interfaces
					// inherited by other interfaces are not followed.
					if ((object)references == (object)t)
					{
						return true;
					}
				}
				// A missing or unresolved base ends the walk with false rather than looping.
				s = getBaseOf(s);
				if (s == null)
				{
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns <c>true</c> if source element implements target element else <c>false</c>.
		/// </summary>
		/// <param name="s">
		/// class reference
		/// </param>
		/// <param name="t">
		/// interface reference
		/// </param>
		public static bool isImplements(SciType s, SciType t)
		{
			SciElement referS = ((SciReference)s).getReferencedElement();
			SciElement referT = ((SciReference)t).getReferencedElement();
			if (referS is SciClass && referT is SciClass && isImplements((SciClass)referS, (SciClass)referT))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns <c>true</c> if <c> SciType s </c> extends (derived from ) <c> SciType t </c> 
		/// </summary>
		public static bool isDerived(SciType s, SciType t)
		{
			SciElement referS = ((SciReference)s).getReferencedElement();
			SciElement referT = ((SciReference)t).getReferencedElement();
			// Unresolved references on either side mean no derivation can be proven.
			if (referS == null || referT == null)
			{
				return false;
			}
			if (referS is SciClass && referT is SciClass && isDerived((SciClass)referS, (SciClass)referT))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns <c>true</c> if <c> SciClass s </c> extends (derived from ) <c> SciClass t </c> 
		/// </summary>
		public static bool isDerived(SciClass s, SciClass t)
		{
			// Starts from s's base, so a class is never reported as derived from itself; e.g. for
			// C : B : A, isDerived(C, A) steps C to B to A and returns true at A.
			while (!isObject(s))
			{
				s = getBaseOf(s);
				if (s == null)
				{
					return false;
				}

				// Checked after the null test so the walk stops at the first base equal to t by
				// identity.
				if ((object)s == (object)t)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns <c>true</c> is <c>type</c> is qualified type and is System.Array else <c>false</c>
		/// </summary>
		public static bool isSystemArray(SciType type)
		{
			// Compares the canonical name, so only the exact text "System.Array" matches, not an
			// array type such as int[].
			return type != null && StringSupport.equals(type.getCanonicalText(), TYPE_ARRAY);
		}

		/// <summary>
		/// Returns <c>true</c> is <c>type</c> is qualified type and is System.Delegate else <c>false</c>
		/// </summary>
		public static bool isSystemDelegate(SciType type)
		{
			return type != null && StringSupport.equals(type.getCanonicalText(), TYPE_DELEGATE);
		}

		/// <summary>
		/// Returns <c>true</c> is <c>type</c> is qualified type and is System.ICloneable else <c>false</c>
		/// </summary>
		public static bool isSystemICloneable(SciType type)
		{
			return type != null && StringSupport.equals(type.getCanonicalText(), TYPE_ICLONEABLE);
		}

		/// <summary>
		/// Always returns <c> false </c>.
		/// </summary>
		public static bool isNullType(SciType type)
		{
			return false;
		}
	}
}
