using System;

namespace com.elrevia.velbero.@internal.apt
{
	/// <summary> A <tt>AptTypeImpl</tt> object represents a type. It may be one of the
	/// predefined types such as <tt>int</tt> or <tt>long</tt>, or a <i>reference</i>
	/// type, that is, a class, interface, or array type, or the null type,
	/// that is the type of the literal <b>null</b>.
	/// <p>
	/// A reference type may be based on a class or interface declaration or an
	/// element type. Class or interface types may be generic types or generics
	/// types; otherwise they are simply called <i>defining types</i>. All types declared with 
	/// non-generic classes and interfaces are defining types. Only generic 
	/// types can be based on a generic class or interface declaration.  If a type is not
	/// based on a generic declaration, then it is an array type; it is based
	/// on an element type.
	/// <p>
	/// A Defining type is based on a declaration. The actual instances of
	/// this declaration if the type is a class or interface are all types declared
	/// with that class or interface. If the type is an array type, then the
	/// array declaration is the declaration of the type's element type.
	/// <p>
	/// A generic type is also based on a declaration. Each instance of the declaration
	/// is a potential instance of the generic type. A generic type instance only
	/// counts as an actual instance of the declaration if it contains bindings for
	/// all of the generic type parameters declared with its declaration and those
	/// bindings are valid. For example, a generic declaration can declare parameters
	/// that extend one type. This works like the upperbound of the parameter. If
	/// any one of the bindings is not of this type and not a subtype of this type,
	/// then the instance is not an actual instance of the generic type declaration.
	/// <p>
	/// A generic type can also be a generics type. Generics types are generic types
	/// that are not specified. That is, no bindings are given for the type. These
	/// types, in fact, act like meta-types. They are parameterized generic types.
	/// Generally, a generics type is used when declaring something that will be of
	/// the generic type, but which you don't want to specify here; the specification
	/// should come somewhere else. For example, fields and variable types may be generics
	/// types, since the type can then be specified in an object definition.
	/// <p>
	/// In the following examples, <code>C</code> is a generic class declaration.
	/// In order to clarify the concepts of generic declarations, generic types
	/// and generics types, the examples are broken down as indicated by the
	/// indenting of the comments.
	/// <blockquote>
	/// generic declaration
	/// <br>generic type
	/// <br>&nbsp;&nbsp;&nbsp;&nbsp;generics type
	/// <p><pre>class C</pre>
	/// <br><pre>C</pre>
	/// <br><pre>&nbsp;</pre>
	/// <p><pre>C&lt;int&gt;</pre>
	/// <br><pre>C&lt;int&gt;</pre>
	/// <br><pre>&nbsp;</pre>
	/// </blockquote>
	/// <p>
	/// A reference type can also be an unbound generic type. That is, no bindings
	/// are provided for any of the generic type's parameters. This only occurs when
	/// the generic type is within a barebones mode.
	/// Each occurrence of a generic type in barebones mode means a reference type
	/// is created that is based on the generic type, but which has had no bindings
	/// provided for it and is marked unchecked. This type of type is an unbound generic
	/// type.
	/// <p>
	/// The Ajax programming language uses three different kinds of types: "primitive"
	/// types -- boolean member, numeric types, integer member, and floating-point types; reference
	/// types -- interfaces, classes, arrays, and a special null type; and nonprimitive
	/// types -- all reference types, bytes, shorts, integers, longs, chars,
	/// floats and doubles.
	/// 
	/// </summary>
	/// <seealso cref="AptObject">
	/// </seealso>
	/// <seealso cref="AptReferenceType"> 
	/// </seealso>
	/// <seealso cref="AptArrayType">
	/// 
	/// </seealso>
	/// <version>  1.0
	/// 
	/// </version>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptType;")]
	public class AptTypeImpl : AptObjectImpl, com.elrevia.velbero.apt.AptType
	{
		/// <summary> The bad type. This type is assigned to expressions and symbols whose types
		/// are unknow. It is also assigned to expressions and symbols with bad types.
		/// <p>
		/// A typical example of an unknow type is the reference to an undeclared class
		/// or an undeclared member.
		/// <p>
		/// Another typical example of unknow type is a member (method or field) that
		/// hides an inherited member which have different type.
		/// </summary>
		public static readonly AptTypeImpl Bad;
		
		/// <summary> The unsigned byte type.</summary>
		public static readonly AptTypeImpl UByte;
		
		/// <summary> The signed byte type.</summary>
		public static readonly AptTypeImpl Byte;
		
		/// <summary> The signed short type.</summary>
		public static readonly AptTypeImpl Short;
		
		/// <summary> The unsigned short type.</summary>
		public static readonly AptTypeImpl UShort;
		
		/// <summary> The unicode char type.</summary>
		public static readonly AptTypeImpl Char;
		
		/// <summary> The signed int type.</summary>
		public static readonly AptTypeImpl Int;
		
		/// <summary> The unsigned int type.</summary>
		public static readonly AptTypeImpl UInt;
		
		/// <summary> The signed long type.</summary>
		public static readonly AptTypeImpl Long;
		
		/// <summary> The unsigned long type.</summary>
		public static readonly AptTypeImpl ULong;
		
		/// <summary> The float type.</summary>
		public static readonly AptTypeImpl Float;
		
		/// <summary> The double type.</summary>
		public static readonly AptTypeImpl Double;
		
		/// <summary> The boolean type.</summary>
		public static readonly AptTypeImpl Boolean;
		
		/// <summary> The void type.</summary>
		public static readonly AptTypeImpl Void;
		
		/// <summary> The type of the literal <tt>null</tt>.</summary>
		public static readonly AptTypeImpl Null;
		
		/// <summary> The type of the decimal types. This is .net implementation.</summary>
		public static readonly AptTypeImpl Decimal;
		
		/// <summary>The dimensions of array to which the element type belongs.</summary>
		private int nDimensions;
		
		/// <summary>The element type of the array.</summary>
		private com.elrevia.velbero.apt.AptType elementType;
		
		/// <summary>The underlying declaration of this type</summary>
		private AptDeclarationReference declaration;
		
		/// <summary> Returns the number of array dimensions.
		/// 
		/// </summary>
		/// <returns> the number of array dimensions.
		/// 
		/// </returns>
		/// <seealso cref=    #isArray
		/// 
		/// </seealso>
		/// <seealso cref=    #getElementType
		/// 
		/// </seealso>
		virtual public int getNumberOfArrayDimensions()
		{
			return nDimensions;
		}
		
		/// <summary> Tests whether this type is a primitive type.
		/// 
		/// </summary>
		/// <returns> true if this is a primitive type.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isPrimitive
		/// 
		/// </seealso>
		virtual public bool isBuitlinType()
		{
			// Built-in kinds run from 110 to 122, which takes in the null type 122 but leaves out
			// void 109 and decimal 130.
			return(this.kind > 109 && this.kind <= 122);
		}
		
		/// <summary> Tests whether this type is boolean type.
		/// 
		/// </summary>
		/// <returns> true if this is boolean type.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isPrimitive
		/// 
		/// </seealso>
		virtual public bool isBooleanType()
		{
			return this.kind == 121;
		}
		
		/// <summary> Tests whether this type is an integer type.
		/// 
		/// </summary>
		/// <returns> true if this is an integer type.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isNonprimitive
		/// 
		/// </seealso>
		/// <seealso cref=    #isSignedIntegerType
		/// 
		/// </seealso>
		/// <seealso cref=    #isUnsignedIntegerType
		/// 
		/// </seealso>
		virtual public bool isIntegerType()
		{
			// Integer kinds are 110 to 118 inclusive, which counts char 114 as an integer.
			return(this.kind >= 110 && this.kind <= 118);
		}
		
		/// <summary> Tests whether this type is a signed integer type.
		/// 
		/// </summary>
		/// <returns> true if this is a signed integer type.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isNonprimitive
		/// 
		/// </seealso>
		/// <seealso cref=    #isUnsignedIntegerType
		/// 
		/// </seealso>
		/// <seealso cref=    #isIntegerType
		/// 
		/// </seealso>
		virtual public bool isSignedIntegerType()
		{
			// Signed kinds are byte 110, short 112, int 115 and long 117.
			return(this.kind == 110 || this.kind == 115 || this.kind == 112 || this.kind == 117);
		}
		
		/// <summary> Tests whether this type an unsigned integer type.
		/// 
		/// </summary>
		/// <returns> true if this is an unsigned integer type.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isNonprimitive
		/// 
		/// </seealso>
		/// <seealso cref=    #isIntegerType
		/// 
		/// </seealso>
		/// <seealso cref=    #isSignedIntegerType
		/// 
		/// </seealso>
		virtual public bool isUnsignedIntegerType()
		{
			// Unsigned kinds are 111, 113, 116 and 118 plus char 114, so the signed and unsigned
			// sets together cover all of 110 to 118.
			return(this.kind == 111 || this.kind == 114 || this.kind == 113 || this.kind == 116 || this.kind == 118) ;
			// Note, the split tests and is not the logical not(isSingedIntegerType())
		}
		
		/// <summary> Tests whether this type is a floating-point type.
		/// 
		/// </summary>
		/// <returns> true if this is a floating-point type.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isNonprimitive
		/// 
		/// </seealso>
		virtual public bool isRealType()
		{
			return this.kind == 119 || this.kind == 120;
		}
		
		/// <summary> Tests whether this type is a decimal type.
		/// 
		/// </summary>
		/// <returns> true if this is an decimal type.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isNonprimitive
		/// 
		/// </seealso>
		virtual public bool isDecimalType()
		{
			return this.kind == 130;
		}
		
		/// <summary> Tests whether this type is an interface.
		/// 
		/// </summary>
		/// <returns> true if this is an interface type.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isNonprimitive
		/// 
		/// </seealso>
		virtual public bool isInterface()
		{
			return this.kind == 125;
		}
		
		/// <summary> Tests whether this type is an class.
		/// 
		/// </summary>
		/// <returns> true if this is an class type.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isNonprimitive
		/// 
		/// </seealso>
		virtual public bool isClass()
		{
			return this.kind == 123;
		}
		
		/// <summary> Tests whether this type is a structure.
		/// 
		/// </summary>
		/// <returns> true if this is an structure type.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isNonprimitive
		/// 
		/// </seealso>
		virtual public bool isStruct()
		{
			return this.kind == 124;
		}
		
		/// <summary> Tests whether this type is an array type.
		/// 
		/// </summary>
		/// <returns> true if this is a array type.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isNonprimitive
		/// 
		/// </seealso>
		virtual public bool isArray()
		{
			return this.kind == 129;
		}
		
		/// <summary> Tests whether this type is the string type. A String type is one
		/// whose name is java.lang.String in Java or System.String in C#.
		/// Both the full name and the aliases are accepted.
		/// 
		/// </summary>
		/// <returns> true if this type is a string; false otherwise.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isNonprimitive
		/// 
		/// </seealso>
		virtual public bool isString()
		{
			// Matching is by text on the qualified name, so an unresolved type that falls back to
			// a short name does not match.
			System.String name = getTypeName();
			return name.Equals("java.lang.String") || name.Equals("System.String");
		}
		
		/// <summary> Tests if a type is the root class. There is only one instance of the
		/// root class in the Ajax programming system.
		/// 
		/// </summary>
		/// <returns> true if this type is the root; false otherwise.
		/// 
		/// </returns>
		virtual public bool isRoot()
		{
			System.String name = getTypeName();
			return name.Equals("java.lang.Object") || name.Equals("System.Object");
		}
		
		/// <summary> Tests whether this type is an enumeral.
		/// 
		/// </summary>
		/// <returns> true if this is an enumeral type.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isNonprimitive
		/// 
		/// </seealso>
		virtual public bool isEnum()
		{
			return this.kind == 126;
		}
		
		/// <summary> Tests whether this type is an event.
		/// 
		/// </summary>
		/// <returns> true if this is an event type.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isNonprimitive
		/// 
		/// </seealso>
		virtual public bool isEvent()
		{
			return this.kind == 128;
		}

		/// <summary> Tests whether this type is a delegate.
		/// 
		/// </summary>
		/// <returns> true if this is a delegate type.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isNonprimitive
		/// 
		/// </seealso>
		virtual public bool isDelegate()
		{
			return this.kind == 127;
		}

		/// <summary> Tests whether this type is an package.
		/// 
		/// </summary>
		/// <returns> true if this is a package type.
		/// 
		/// </returns>
		/// <seealso cref=    AptObjectImpl#isNonprimitive
		/// 
		/// </seealso>
		virtual public bool isPackage()
		{
			return this.kind == 131;
		}
		
		/// <summary> Tests whether this type is the bad type.
		/// 
		/// </summary>
		/// <returns> true if this type is the bad type.
		/// 
		/// </returns>
		/// <seealso cref=    #Bad
		/// 
		/// </seealso>
		virtual public bool isBad()
		{
			return this.kind == 108;
		}

		/// <summary>
		/// Uses the declaration's qualified name when there is one; otherwise the source accessor
		/// supplies the name.
		/// </summary>
		private System.String Qname()
		{
			System.String name = declaration == null ? null : declaration.getQualifiedName();
			return (name == null) ? sourceAccessor.getTypeName(this) : name;
		}

		/// <summary> Returns the name of the type.</summary>
		/// <returns> the name of the type.
		/// </returns>
		/// <seealso cref=    #isBooleanType
		/// 
		/// </seealso>
		/// <seealso cref=    #isIntegerType
		/// 
		/// </seealso>
		/// <seealso cref=    #isRealType
		/// 
		/// </seealso>
		/// <seealso cref=    #isClass
		/// 
		/// </seealso>
		/// <seealso cref=    #isArray
		/// 
		/// </seealso>
		/// <seealso cref=    #isEnum
		/// 
		/// </seealso>
		/// <seealso cref=    #isBad
		/// 
		/// </seealso>
		/// <seealso cref=    #isVoid
		/// 
		/// </seealso>
		/// <seealso cref=    #isNull
		/// 
		/// </seealso>
		virtual public System.String getTypeName()
		{
			switch (this.kind)
			{
				
				case 108: 
					return "?";
				
				case 109: 
					return "void";
				
				case 110: 
					// Language 1 names the signed byte "byte" and any other language "sbyte", so
					// kind 110 and kind 111 can both print as "byte".
					return getLanguage() == 1 ? "byte" : "sbyte";
				
				case 111: 
					return "byte";
				
				case 112: 
					return "short";
				
				case 113: 
					return "ushort";
				
				case 114: 
					return "char";
				
				case 115: 
					return "int";
				
				case 116:
					return "uint";
				
				case 117: 
					return "long";
				
				case 118: 
					return "ulong";
				
				case 119: 
					return "float";

				case 120: 
					return "double";

				case 121: 
					return getLanguage() == 1 ? "boolean" : "bool";
				
				case 122: 
					return "null";
				
				case 131: 
				case 123: 
				case 124: 
				case 125: 
				case 126: 
				case 127: 
				case 128: 
					return Qname();
				
				case 129: 
					// The name is built recursively from the element type; a two-dimensional int
					// array gives "int[][]" only if its element type is itself an int array.
					return getElementType().getTypeName() + "[]";
				
				case 130: 
					return "decimal";
				
				// Unlisted kinds return null, and callers such as isString then throw on the
				// Equals call.
				default: 
					return null;
				
			}
		}
		
		/// <summary> Tests whether this type is derived from the type specified.
		/// <p>
		/// If this type is an array, it checks that the specified type is an
		/// array class, where the element type is derived from the type of
		/// this element type.
		/// <p>
		/// If this type is not an array and this type is not null, then it returns
		/// that this type is an array.
		/// <p>
		/// If the specified type is the root of all types.
		/// <p>
		/// Other-wise, a recursive search of hieracheh is performed until the
		/// root objects is found.
		/// 
		/// </summary>
		/// <param name="type">   the type.
		/// </param>
		/// <returns>   true if this type can be derived from the specified type;
		/// false otherwise.
		/// 
		/// </returns>
		virtual public bool isDerivedFrom(com.elrevia.velbero.apt.AptType type)
		{
			// The root test comes first: under language 2 every type derives from the root,
			// otherwise only classes 123 and interfaces 125 do.
			if (type.isRoot())
			{
				return ((com.elrevia.velbero.apt.AptObject) type).getLanguage() == 2 || this.kind == 123 || this.kind == 125;
			}
			else if (isArray())
			{
				// An array derives only from another array or from System.Array; any other target
				// fails at once.
				if (!type.isArray() && !type.getTypeName().Equals("System.Array"))
					return false;
			}
			else if (type.isArray())
			{
				return false;
			}
			
			// Class ancestry is checked only when both sides resolve to declarations; otherwise
			// the method falls back to Equals.
			com.elrevia.velbero.apt.AptClass superClass = type.getReferencedClass();
			if (superClass != null && declaration != null)
			{
				com.elrevia.velbero.apt.AptDeclaration klass = declaration.getDeclaration();
				if (klass is com.elrevia.velbero.apt.AptClass)
				{
					return ((com.elrevia.velbero.apt.AptClass) klass).isDerivedFrom(superClass);
				}
			}
			return this.Equals(type);
		}
		
		
		/// <summary> Determines whether an assignment to a variable of this type could
		/// be legally made from the given type. The implementation below
		/// cannot catter for genreic types
		/// 
		/// </summary>
		/// <param name="type">       the given type.
		/// </param>
		/// <returns>   true if an assignment to this type could legally be made
		/// from the given type; false otherwise.
		/// 
		/// 
		/// </returns>
		virtual public bool isAssignableTo(com.elrevia.velbero.apt.AptType type)
		{
			if (type == null)
			{
				return false;
			}
			else if (type.isRoot())
			{
				// Same root rule as isDerivedFrom, so structs and enums are not assignable to the
				// root outside language 2.
				return ((com.elrevia.velbero.apt.AptObject) type).getLanguage() == 2 || 
						this.kind == 123 || this.kind == 125;
			}
			
			// This is based on the assignment rules in the JLS specification
			int t = ((com.elrevia.velbero.apt.AptObject) type).getKind();
			switch (this.kind)
			{
				
				case 121: 
				{
					return(t == 121);
				}
				
				// Each case lists the target kinds that accept this source without narrowing; for
				// example int 115 goes to long, float, double or decimal but not to short.
				case 110: 
				{
					switch (t)
					{
						
						case 110: 
						case 112: 
						case 115: 
						case 117: 
						case 119: 
						case 120: 
						case 130:
							return true;
						
						default: 
							return false;
						
					}
				}
				case 111: 
				{
					switch (t)
					{
						
						case 111: 
						case 112: 
						case 113: 
						case 115: 
						case 116: 
						case 117: 
						case 118: 
						case 119: 
						case 120: 
						case 130:
							return true;
						
						default: 
							return false;
						
					}
				}
				case 112: 
				{
					switch (t)
					{
						
						case 112: 
						case 115: 
						case 117: 
						case 119: 
						case 120: 
						case 130:
							return true;
						
						default: 
							return false;
						
					}
				}
				case 113: 
				{
					switch (t)
					{
						
						case 113: 
						case 115: 
						case 116: 
						case 117: 
						case 118: 
						case 119: 
						case 120: 
						case 130:
							return true;
						
						default: 
							return false;
						
					}
				}
				case 115: 
				{
					switch (t)
					{
						
						case 115: 
						case 117: 
						case 119: 
						case 120: 
						case 130:
							return true;
						
						default: 
							return false;
						
					}
				}
				case 116: 
				{
					switch (t)
					{
						
						case 116: 
						case 117: 
						case 118: 
						case 119: 
						case 120: 
						case 130:
							return true;
						
						default: 
							return false;
						
					}
				}
				case 117: 
				{
					switch (t)
					{
						
						case 117: 
						case 119: 
						case 120: 
						case 130:
							return true;
						
						default: 
							return false;
						
					}
				}
				case 118: 
				{
					switch (t)
					{
						
						case 118: 
						case 119: 
						case 120: 
						case 130:
							return true;
						
						default: 
							return false;
						
					}
				}
				// Float widens only to double; decimal 130 is left out here, unlike every integer
				// source.
				case 119: 
				{
					switch (t)
					{
						
						case 119: 
						case 120:
							return true;
						
						default: 
							return false;
						
					}
				}
				case 120: 
				{
					return(t == 120);
				}

				// Char widens to ushort and wider types, but not to short or byte.
				case 114: 
				{
					switch (t)
					{
						
						case 114: 
						case 113: 
						case 115: 
						case 116: 
						case 117: 
						case 118: 
						case 119: 
						case 120: 
						case 130:
						{
							return true;
						}
						
						default: 
						{
							return false;
						}
						
					}
				}
				case 129: 
				{
					// arrays can be assigned to arrays if assigning
					// element types are compatible.
					// arrays can also be assigned to System.Array
					if (t == 129)
					{
						// Array compatibility recurses on the element types; the dimension counts
						// are never compared.
						return getElementType().isAssignableTo(type.getElementType());
					}
					else if (t == 123 && type.getTypeName().Equals("System.Array"))
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				case 130:
					return(t == 130);
				
				case 124: 
				case 123: 
				case 125: 
				{
					// class, interface and struct can be assigned iff
					// assigning class is derived from assigned class
					return isDerivedFrom(type);
				}
				
				// The null type goes to classes, interfaces, delegates and arrays, but not to
				// structs.
				case 122: 
				{
					switch (t)
					{
						
						case 123: 
						case 125:
						case 127: 
						case 129: 
							return true;
						
						default: 
							return false;
						
					}
				}

				// Enums, events, delegates, packages, void and the bad type are never assignable
				// from this side.
				default: 
				{
					return false;
				}
				
			}
		}
		
		/// <summary> Returns the element type of the array. Returns <tt>null</tt> if this
		/// type is not an array type.
		/// 
		/// </summary>
		/// <returns> the element type of the array.
		/// 
		/// </returns>
		/// <seealso cref=    #isArray
		/// 
		/// </seealso>
		virtual public com.elrevia.velbero.apt.AptType getElementType()
		{
			return this.elementType;
		}
		
		/// <summary> Returns the referenced declaration. If this type is not an class nor an
		/// interface nor an array, the method returns <tt>null</tt> .
		/// 
		/// </summary>
		/// <returns> the referenced typeDeclaration or <tt>null</tt> if this type is not a
		/// class type, an interface type or an array type.
		/// 
		/// </returns>
		/// <seealso cref=    #isClass
		/// 
		/// </seealso>
		/// <seealso cref=    #isInterface
		/// 
		/// </seealso>
		/// <seealso cref=    #isArray
		/// 
		/// </seealso>
		virtual public com.elrevia.velbero.apt.AptDeclaration getReferencedDeclaration()
		{
			return (declaration == null) ? null : declaration.getDeclaration();
		}
		
		/// <summary> Sets the the reference declaration of the type; used for resolving
		/// forward referencing.
		/// 
		/// </summary>
		/// <param name="declaration"> the declaration to be used; a 
		/// <code>AptClassReference</code> instance
		/// 
		/// </param>
		virtual public void  setDeclarationReference(AptDeclarationReference declaration)
		{
			this.declaration = declaration;
		}
		/// <summary> Returns the declaration reference, if this is a reference type.
		/// 
		/// </summary>
		/// <returns>  the declaration reference or <tt>null</tt> if no declaration is found 
		/// </returns>
		
		virtual public AptDeclarationReference getDeclarationReference()
		{
			return declaration;
		}
		
		/// <summary> Returns the referenced class. If this is an array type, this is the
		/// class for whcih the element type is base on; otherwise this is
		/// this class which is base-ed on this class. If the class is not
		/// defined in Ajax, null is returned.
		/// 
		/// </summary>
		/// <returns> the referenced class or <tt>null</tt> if this type is not a
		/// class type or an array type.
		/// 
		/// </returns>
		/// <seealso cref=    #isClass
		/// 
		/// </seealso>
		/// <seealso cref=    #isArray
		/// 
		/// </seealso>
		virtual public com.elrevia.velbero.apt.AptClass getReferencedClass()
		{
			if (declaration != null)
			{
				com.elrevia.velbero.apt.AptDeclaration klass = declaration.getDeclaration();
				// A declaration that is not a class, such as an interface declaration, gives null
				// here.
				return !(klass is com.elrevia.velbero.apt.AptClass) ? null : (com.elrevia.velbero.apt.AptClass) klass;
			}
			return null;
		}
		
		public override void  visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visitType(this);
		}
		
		public override void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			visitor.visit(elementType);
		}
		
		public override bool Equals(System.Object o)
		{
			if (o is AptTypeImpl)
			{
				AptTypeImpl type = (AptTypeImpl) (System.Object) o;
				// Kind and dimension count must agree first; then the element type is compared if
				// present, otherwise the declaration.
				if (this.kind != type.kind || this.nDimensions != ((AptTypeImpl) (System.Object) o).nDimensions)
					return false;
				if (this.elementType != null)
					return this.elementType.Equals(type.getElementType());
				else if (this.declaration != null)
					return (declaration.Equals(type.declaration));
				else
					return true;
			}
			else
			{
				return false;
			}
		}
		
		public override int GetHashCode()
		{
			// Mixes the same fields Equals compares, in the same order of precedence, so equal
			// types hash alike.
			int h = this.kind ^ this.nDimensions;
			if (this.elementType != null)
				h ^= elementType.GetHashCode();
			else if (this.declaration != null)
				h ^= declaration.GetHashCode();
			return h;
		}
		
		/// <summary> Constructs a type.
		/// 
		/// </summary>
		/// <param name="kind">       the kind.
		/// </param>
		/// <param name="declaration">  the reference declaration of the class.
		/// </param>
		/// <param name="elementType">  the element type if this is an array.
		/// </param>
		/// <param name="nDimensions">      the dimension of array if this is an array.
		/// </param>
		public AptTypeImpl(int kind, System.Object ast, AptDeclarationReference declaration, com.elrevia.velbero.apt.AptType elementType, int nDimensions) : base(kind, ast)
		{
			this.declaration = declaration;
			this.elementType = elementType;
			this.nDimensions = nDimensions;
		}
		
		/// <summary> Constructs a bad type.
		/// 
		/// </summary>
		/// <param name="kind">   the kind.
		/// </param>
		public AptTypeImpl(int kind) : this(kind, null, null, null, 0)
		{
		}
		static AptTypeImpl()
		{
			// Every built-in type is a shared singleton made with no declaration, element type or
			// dimensions.
			Bad = new AptTypeImpl(108);
			UByte = new AptTypeImpl(111);
			Byte = new AptTypeImpl(110);
			Short = new AptTypeImpl(112);
			UShort = new AptTypeImpl(113);
			Char = new AptTypeImpl(114);
			Int = new AptTypeImpl(115);
			UInt = new AptTypeImpl(116);
			Long = new AptTypeImpl(117);
			ULong = new AptTypeImpl(118);
			Float = new AptTypeImpl(119);
			Double = new AptTypeImpl(120);
			Boolean = new AptTypeImpl(121);
			Void = new AptTypeImpl(109);
			Null = new AptTypeImpl(122);
			Decimal = new AptTypeImpl(130);
		}
	}
}
