/*
 * Represents one type in the parsed tree: a shared built-in such as Int or Bad, or a declared,
 * array, pointer or template type built with a source accessor. A kind code from Primitives drives
 * almost every method. The is* tests compare it, getTypeName switches on it to spell the type for
 * a requested Language, and isAssignableTo switches on it to apply widening rules before falling
 * back to isDerivedFrom for classes, structs and interfaces. One int mask holds the nullable,
 * const and volatile flags set by callers, plus cached answers from the source accessor about
 * whether this is the string or root object type. Array, pointer and nullable checks recurse
 * through the element type or the first template parameter.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt {

    public class AptTypeImpl : AptObjectImpl, AptType {

        //this is a special type representing an unknown type 
        //for example if an error occurs when parsing an expression for a type we 
        //fill create a new type of BAD kind
        //calling isBad() will return true if this field is returned
        public static readonly AptTypeImpl Bad = new AptTypeImpl(Primitives.BAD); 

        //built in types 
        public static readonly AptTypeImpl UByte = new AptTypeImpl(Primitives.UBYTE);
        /// <summary>
        /// The shared built-ins are made by the private constructor with no source accessor and no
        /// primitive language. As a result, getLanguage throws for them, and isString and isRoot
        /// cache false for them.
        /// </summary>
        public static readonly AptTypeImpl Byte = new AptTypeImpl(Primitives.BYTE); //byte
        public static readonly AptTypeImpl Short = new AptTypeImpl(Primitives.SHORT); //short
        public static readonly AptTypeImpl UShort = new AptTypeImpl(Primitives.USHORT); //ushort
        public static readonly AptTypeImpl Char = new AptTypeImpl(Primitives.CHAR); //char
        public static readonly AptTypeImpl Int = new AptTypeImpl(Primitives.INT); //int
        public static readonly AptTypeImpl UInt = new AptTypeImpl(Primitives.UINT); //uint
        public static readonly AptTypeImpl Long = new AptTypeImpl(Primitives.LONG); //long
        public static readonly AptTypeImpl ULong = new AptTypeImpl(Primitives.ULONG); //ulong
        public static readonly AptTypeImpl Float = new AptTypeImpl(Primitives.FLOAT); //float
        public static readonly AptTypeImpl Double = new AptTypeImpl(Primitives.DOUBLE); //double
        /// <summary>
        /// BOOLEAN is assignable only to BOOLEAN, and no numeric kind accepts it.
        /// </summary>
        public static readonly AptTypeImpl Boolean = new AptTypeImpl(Primitives.BOOLEAN); //boolean
        public static readonly AptTypeImpl Void = new AptTypeImpl(Primitives.VOID); //void

        /// <summary>
        /// Null is the type of the null literal. isAssignableTo lets it go only to class, interface
        /// and delegate kinds.
        /// </summary>
        public static readonly AptTypeImpl Null = new AptTypeImpl(Primitives.NULL); //null

        //sorce language specific built in types, do not assume they are alwayas available e.g. the will not exists
        //if teh source language is Java
        public static readonly AptTypeImpl Decimal = new AptTypeImpl(Primitives.DECIMAL);
        public static readonly AptTypeImpl Date = new AptTypeImpl(Primitives.DATE);

        /// <summary>
        /// Number of array dimensions. The constructor sizes dimExpressions to this count, so valid
        /// indexes for the bound accessors run from 0 to nDimensions - 1.
        /// </summary>
        int nDimensions = 0;
        /// <summary>
        /// One bound expression per dimension, all null after construction. A non-null entry marks
        /// a dimension with declared bounds and makes isStaticType true.
        /// </summary>
        AptExpression[] dimExpressions = null;
        /// <summary>
        /// Template arguments. For a nullable type, entry 0 is the underlying type that the
        /// assignability checks unwrap to.
        /// </summary>
        AptObject[] templateParameters = null;
        AptDeclarationReference templateReference = null;
        AptType elementType = null;
        AptDeclarationReference declaration = null;
        /// <summary>
        /// When non-zero, getLanguage returns this language without asking the source accessor. It
        /// also makes isString and isRoot answer false without a lookup.
        /// </summary>
        int primitiveLanguage = 0;
        /// <summary>
        /// Created at construction so its stack trace records where this type was made. getLanguage
        /// passes it as the cause when no language can be found.
        /// </summary>
        java.lang.Exception exception = new java.lang.Exception();

        //bit combined special flags, so assignability tests which
        //are conceptually lifetime properties are only calculated once
        int mask = 0;

        /// <summary>
        /// Each IS_*_INITED bit records that its paired answer has been computed. A cleared answer
        /// bit with a set INITED bit therefore means a cached false, not a question never asked.
        /// </summary>
        const int IS_OBJECT_INITED = 0x1;
        const int IS_OBJECT = 0x2;

        const int IS_STRING_INITED = 0x4;
        const int IS_STRING = 0x8;

        /// <summary>
        /// Nullable, const and volatile are plain flags changed by their setters and have no INITED
        /// partner.
        /// </summary>
        const int IS_NULLABLE = 0x10;

        const int IS_CONST = 0x20;
        const int IS_VOLATILE = 0x40;

        /// <summary>
        /// Never returns null: a null field, which setTemplateParameters(null) can produce, comes
        /// back as a fresh empty array.
        /// </summary>
        public virtual AptObject[] getTemplateParameters() {
            return (templateParameters != null ? templateParameters : new AptObject[0]);
        }

        public virtual void setTemplateParameters(AptObject[] templateParameters) {
            this.templateParameters = templateParameters;
        }

        public virtual int getNumberOfArrayDimensions() {
            return nDimensions;
        }

        /// <summary>
        /// Evaluates the bound expression of dimension index as an Int-typed value and narrows the
        /// result to int. The index must be below nDimensions or the array access throws.
        /// </summary>
        public virtual int getLowArrayBound(int index) {
            return (int) AptRangeTypeImpl.evaluateLowExpression(dimExpressions[index], Int);
        }

        public virtual int getHighArrayBound(int index) {
            return (int) AptRangeTypeImpl.evaluateHighExpression(dimExpressions[index], Int);
        }

        public virtual AptExpression getArrayBoundExpression(int index) {
            return dimExpressions[index];
        }
        /// <summary>
        /// Overwrites the bound of an existing dimension. The array length is fixed at
        /// construction, so index must be below nDimensions.
        /// </summary>
        public virtual void setArrayBoundExpression(int index, AptExpression expr) {
            dimExpressions[index] = expr;
        }

        /// <summary>
        /// Relies on the numeric order of the Primitives constants: true for kinds strictly above
        /// VOID up to and including NULL.
        /// </summary>
        public virtual bool isBuitlinType() {
            return (kind > Primitives.VOID && kind <= Primitives.NULL);
        }

        /// <summary>
        /// True as soon as any dimension carries a bound expression. For example, a two-dimensional
        /// type with bounds {null, expr} is static, while a type with no dimensions or only null
        /// bounds is not.
        /// </summary>
        public virtual bool isStaticType() {
            if (nDimensions > 0)
                for (int i = 0; i < nDimensions; i++)
                    if (dimExpressions[i] != null)
                        return true;
            return false;
        }

        public virtual bool isBooleanType() {
            return (kind == Primitives.BOOLEAN);
        }

        public virtual bool isIntegerType() {
            // A range test from BYTE to ULONG, so it depends on every integer kind lying within
            // that span of the Primitives constants.
            return (kind >= Primitives.BYTE && kind <= Primitives.ULONG);
        }

        public virtual bool isSignedIntegerType() {
            return (kind == Primitives.BYTE || kind == Primitives.SHORT
              || kind == Primitives.INT || kind == Primitives.LONG);
        }

        /// <summary>
        /// CHAR counts as unsigned here, consistent with isAssignableTo, where CHAR widens to
        /// USHORT and UINT but not to SHORT.
        /// </summary>
        public virtual bool isUnsignedIntegerType() {
            return (kind == Primitives.UBYTE || kind == Primitives.USHORT
              || kind == Primitives.CHAR || kind == Primitives.UINT
              || kind == Primitives.ULONG);
        }

        public virtual bool isRealType() {
            return (kind == Primitives.FLOAT || kind == Primitives.DOUBLE);
        }

        public virtual bool isDecimalType() {
            return (kind == Primitives.DECIMAL);
        }

        public virtual bool isInterface() {
            return (kind == Primitives.INTERFACE);
        }

        public virtual bool isClass() {
            return (kind == Primitives.CLASS);
        }

        public virtual bool isStruct() {
            return (kind == Primitives.STRUCT);
        }

        public virtual bool isArray() {
            return (kind == Primitives.ARRAY);
        }

        public virtual bool isPointer() {
            return (kind == Primitives.POINTER);
        }

        /// <summary>
        /// The first call decides the answer and caches it in mask, and later calls only read the
        /// bits. Types with a primitive language are never strings, and with no source accessor the
        /// answer is cached as false.
        /// </summary>
        public virtual bool isString() {
            if ((mask & IS_STRING_INITED) == 0) {
                if (primitiveLanguage != 0) {
                    mask |= IS_STRING_INITED;
                }
                else
                    if (sourceAccessor != null && sourceAccessor.isStringType(this)) {
                        // Sets both bits at once. The two constants are distinct single bits, so
                        // adding them equals or-ing them.
                        mask |= IS_STRING_INITED+IS_STRING;
                    }
                    else {
                        mask |= IS_STRING_INITED;
                    }
            }
            return (mask & IS_STRING) == IS_STRING;
        }

        /// <summary>
        /// Uses the same caching scheme as isString but asks the accessor whether this is the root
        /// object type. isDerivedFrom and isAssignableTo test their target with this first.
        /// </summary>
        public virtual bool isRoot() {
            if ((mask & IS_OBJECT_INITED) == 0) {
                if (primitiveLanguage != 0) {
                    mask |= IS_OBJECT_INITED;
                }
                else
                    if (sourceAccessor != null && sourceAccessor.isObjectType(this)) {
                        mask |= IS_OBJECT_INITED+IS_OBJECT;
                    }
                    else {
                        mask |= IS_OBJECT_INITED;
                    }
            }
            return (mask & IS_OBJECT) == IS_OBJECT;
        }

        public virtual bool isEnum() {
            return (kind == Primitives.ENUM);
        }

        /// <summary>
        /// Reads only the mask bit set by setNullable. The assignability checks assume a nullable
        /// type also carries its underlying type at template parameter index 0.
        /// </summary>
        public virtual bool isNullable() {
            return (mask & IS_NULLABLE) == IS_NULLABLE;
        }

        public virtual void setNullable(bool isNullableFlag) {
            if(isNullableFlag) {
                mask |= IS_NULLABLE;
            } else {
                mask &= ~IS_NULLABLE;
            }
        }

        public virtual bool isEvent() {
            return (kind == Primitives.EVENT);
        }

        public virtual bool isDelegate() {
            return (kind == Primitives.DELEGATE);
        }

        public virtual bool isPackage() {
            return (kind == Primitives.PACKAGE);
        }

        public virtual bool isBad() {
            return (kind == Primitives.BAD);
        }

        public virtual void setConst(bool isConstFlag) {
            if(isConstFlag) {
                mask |= IS_CONST;
            } else {
                mask &= ~IS_CONST;
            }
        }

        public virtual bool isConst() {
            return (mask & IS_CONST) == IS_CONST;
        }

        public virtual void setVolatile(bool isVolatileFlag) {
            if(isVolatileFlag) {
                mask |= IS_VOLATILE;
            } else {
                mask &= ~IS_VOLATILE;
            }
        }

        public virtual bool isVolatile() {
            return (mask & IS_VOLATILE) == IS_VOLATILE;
        }

        //all types have a name even if there is no associated declaration
        private string getReferencedDeclarationName() {
            // Prefers the qualified name of the referenced declaration. Only when that is missing
            // or null does it ask the source accessor, and with neither available it yields null.
            string referenceName = declaration == null ? null : declaration.getQualifiedName();
            return referenceName == null ? sourceAccessor != null ? sourceAccessor.getTypeName(this) : null : referenceName;
        }

        //returns a modifier which can be 'const' 'volatile' or nothing
        private string c_vModifier() {
            // Const is checked first, so a type flagged both const and volatile renders only
            // 'const '. The trailing space lets callers prefix the result directly to the C++
            // name.
            if (isConst()) {
                return "const ";
            }
            else
                if (isVolatile()) {
                return "volatile ";
            }

            return "";
        }

        /// <summary>
        /// The spelling depends on both kind and target language, and a language without a
        /// dedicated case gets the .NET framework name. For example, INT gives 'integer' for
        /// DELPHI, 'const int' for CPPED when const is set, and 'System.Int32' for any unlisted
        /// language. Only the CPPED branches add the const or volatile prefix.
        /// </summary>
        public virtual string getTypeName(int language) {

            AptTypeImpl me = this; //temporary fix for anonymous class bug!

            switch (kind) {
                case Primitives.BAD:
                    return getUnderlyingObject() == null ? "?" : sourceAccessor.getTypeName(this);

                // VOID and BAD ignore the target language and the modifier flags.
                case Primitives.VOID:
                    return "void";

                case Primitives.BYTE:
                    switch (language) {
                        case Language.JAVA:
                            return "byte";
                        case Language.PASCAL:
                            return "byte";
                        case Language.CSHARP:
                            return "sbyte";
                        case Language.CPPBUILDER:
                            return "shortint";
                        case Language.CPPED:
                            return me.c_vModifier() + "char";
                        default:
                            return "System.SByte";
                    }

                // CHAR is spelled 'char' for every language and never takes the const or volatile
                // prefix, even for CPPED.
                case Primitives.CHAR:
                    return "char";


                //Note: for the following types we could make the primitve type better recognized if we compared the target language
                //to the source language and only use simple types that are valid for both
                case Primitives.UBYTE:
                    switch (language) {
                        case Language.CSHARP:
                        case Language.DELPHI:
                        case Language.CPPBUILDER:
                            return "byte";
                        case Language.CPPED:
                            return me.c_vModifier()+"unsigned char";
                        default:
                            return "System.Byte";
                    }
                case Primitives.BOOLEAN:
                    switch (language) {
                        case Language.JAVA:
                        case Language.PASCAL:
                        case Language.DELPHI:
                        case Language.CPPBUILDER:
                            return "boolean";
                        case Language.CPPED:
                            return me.c_vModifier()+"bool";
                        case Language.CSHARP:
                            return "bool";
                        default:
                            return "System.Boolean";
                    }
                case Primitives.SHORT:
                    switch (language) {
                        case Language.JAVA:
                        case Language.PASCAL:
                        case Language.DELPHI:
                        case Language.CSHARP:
                            return "short";
                        case Language.CPPED:
                            return me.c_vModifier()+"short";
                        case Language.CPPBUILDER:
                            return "smallint";
                        default:
                            return "System.Int16";
                    }

                case Primitives.USHORT:
                    switch (language) {
                        case Language.CSHARP:
                            return "ushort";
                        case Language.CPPBUILDER:
                            return "word";
                        case Language.CPPED:
                            return me.c_vModifier()+"unsigned short";
                        default:
                            return "System.UInt16";
                    }

                case Primitives.INT:
                    switch (language) {
                        case Language.JAVA:
                        case Language.PASCAL:
                        case Language.CSHARP:
                            return "int";
                        case Language.CPPED:
                            return me.c_vModifier()+"int";
                        case Language.DELPHI:
                        case Language.CPPBUILDER:
                            return "integer";
                        default:
                            return "System.Int32";
                    }
                case Primitives.UINT:
                    switch (language) {
                        case Language.CSHARP:
                            return "uint";
                        case Language.CPPBUILDER:
                            return "cardinal";
                        case Language.CPPED:
                            return me.c_vModifier()+"unsigned int";
                        default:
                            return "System.UInt32";
                    }

                case Primitives.LONG:
                    switch (language) {
                        case Language.JAVA:
                        case Language.PASCAL:
                        case Language.DELPHI:
                        case Language.CSHARP:
                            return "long";
                        case Language.CPPBUILDER:
                            return "int64";
                        case Language.CPPED:
                            return me.c_vModifier()+"long long";
                        default:
                            return "System.Int64";
                    }

                case Primitives.ULONG:
                    switch (language) {
                        case Language.CSHARP:
                            return "ulong";
                        case Language.CPPBUILDER:
                            return "int64";
                        case Language.CPPED:
                            return me.c_vModifier()+"unsigned long long";
                        default:
                            return "System.UInt64";
                    }

                case Primitives.FLOAT:
                    switch (language) {
                        case Language.JAVA:
                        case Language.PASCAL:
                        case Language.CSHARP:
                            return "float";
                        case Language.CPPED:
                            return me.c_vModifier()+"float";
                        case Language.DELPHI:
                        case Language.CPPBUILDER:
                            return "single";
                        default:
                            return "System.Single";
                    }

                case Primitives.DOUBLE:
                    // DOUBLE is 'double' everywhere; only CPPED adds the const or volatile prefix.
                    switch (language) {
                        case Language.CPPED:
                            return me.c_vModifier()+"double";
                        default:
                            return "double";
                    }
                case Primitives.NULL:
                    return "null";

                case Primitives.DATE: //i.e. Delphi Date, not VBX date which is actually a double 
                    return "date";

                // Declared kinds have no fixed spelling. The name comes from the declaration or
                // the source accessor, is the same for every target language, and may be null.
                case Primitives.STRUCT:
                case Primitives.CLASS:
                case Primitives.INTERFACE:
                case Primitives.PACKAGE:
                case Primitives.ENUM:
                case Primitives.DELEGATE:
                case Primitives.EVENT: //enables the full name of a struct, enum etc to be found from its AptTypeImpl
                    return me.getReferencedDeclarationName(); //the declaration represents its type so we can just get he definition name

                // Recursive: an array of arrays of INT rendered for CSHARP becomes the inner
                // 'int[]' plus '[]', giving 'int[][]'.
                case Primitives.ARRAY:
                    return getElementType().getTypeName(language)+"[]";

                // DECIMAL has a native spelling only for CSHARP, DELPHI and CPPBUILDER; every
                // other target gets 'System.Decimal'.
                case Primitives.DECIMAL:
                    switch (language) {
                        case Language.CSHARP:
                        case Language.DELPHI:
                            return "decimal";
                        case Language.CPPBUILDER:
                            return "currency";
                        default:
                            return "System.Decimal";
                    }

                // A pointer without an element type renders as 'void*'. Otherwise the recursion
                // appends one '*' per pointer level, so a pointer to a pointer to INT in CSHARP
                // becomes 'int**'.
                case Primitives.POINTER:
                    if (getElementType() == null) {
                        return "void*";
                    }
                    else {
                        return getElementType().getTypeName(language) + "*";
                    }

                default:
                    return null; //should not occur!

            }

        }

        /// <summary>
        /// For a root target, this counts as derived whenever the target's language is CSHARP,
        /// DELPHI or CPP, whatever its kind. For other languages it counts only when this is a
        /// class, interface or struct, so an INT against a C# root object gives true. Array rules
        /// come next, then declarations, and the last resort is reference identity.
        /// </summary>
        public virtual bool isDerivedFrom(AptType type) {
            if (type.isRoot()) {
                return type.getLanguage() == Language.CSHARP || type.getLanguage() == Language.DELPHI
                  || type.getLanguage() == Language.CPP || kind == Primitives.CLASS
                  || kind == Primitives.INTERFACE || kind == Primitives.STRUCT;
            }

            // An array may derive only from another array or from a type whose C# name is
            // 'System.Array', and a non-array never derives from an array. Passing this check does
            // not itself return true.
            if (isArray()) {
                if (!type.isArray() && !"System.Array".Equals(type.getTypeName(Language.CSHARP)))
                    return false;
            }
            else
                if (type.isArray()) {
                return false;
            }

            // With a declaration on this side, the class or template-parameter relation decides,
            // and a class is never derived from a template parameter. Combinations not covered
            // here fall through to the identity test.
            if (declaration != null) {
                AptDeclaration other = type.getReferencedDeclaration();
                if (other is AptClass) {
                    AptClass otherClass = (AptClass) other;
                    AptDeclaration self = declaration.getDeclaration();
                    if (self is AptClass) {
                        return ((AptClass) self).isDerivedFrom(otherClass);
                    }
                    else if (self is AptTemplateParameter) {
                        return ((AptTemplateParameter) self).isDerivedFrom(otherClass);
                    }
                }
                else if (other is AptTemplateParameter) {
                    AptTemplateParameter otherP = (AptTemplateParameter) other;
                    AptDeclaration self = declaration.getDeclaration();
                    if (self is AptClass) {
                        return false;
                    }
                    else if (self is AptTemplateParameter) {
                        return ((AptTemplateParameter) self).isDerivedFrom(otherP);
                    }
                }
            }
            // A reference comparison, not Equals, so two separate instances of the same kind with
            // no deciding declaration are not derived from each other.
            return this == type;
        }

        /// <summary>
        /// A null target is never assignable. A root target follows the language rule of
        /// isDerivedFrom, except that structs are not accepted for other languages while pointers
        /// are accepted for CPPED. Otherwise the source kind selects the list of target kinds it
        /// widens to.
        /// </summary>
        public virtual bool isAssignableTo(AptType type) {
            if (type == null)
                return false;
            if (type.isRoot()) {
                return type.getLanguage() == Language.CSHARP || type.getLanguage() == Language.DELPHI
                  || type.getLanguage() == Language.CPP || kind == Primitives.CLASS
                  || kind == Primitives.INTERFACE 
                  || (kind == Primitives.POINTER && type.getLanguage() == Language.CPPED);
            }

            int otherKind = type.getKind();
            switch (kind) {
                case Primitives.BOOLEAN:
                    return otherKind == Primitives.BOOLEAN;
                // For example, UBYTE goes to SHORT, INT and every wider numeric kind, but not to
                // BYTE or CHAR.
                case Primitives.UBYTE:
                    switch (otherKind) {
                        case Primitives.UBYTE:
                        case Primitives.SHORT:
                        case Primitives.USHORT:
                        case Primitives.INT:
                        case Primitives.UINT:
                        case Primitives.LONG:
                        case Primitives.ULONG:
                        case Primitives.FLOAT:
                        case Primitives.DOUBLE:
                        case Primitives.DECIMAL:
                            return true;
                        // A nullable class or struct target is unwrapped to its first template
                        // parameter and the test repeats. For example, INT to a nullable struct
                        // over LONG becomes INT to LONG, which is true. Every numeric case below
                        // unwraps the same way.
                        case Primitives.CLASS:
                        case Primitives.STRUCT:
                            if (type.isNullable())
                                return isAssignableTo((AptType) type.getTemplateParameters()[0]);
                            else
                                return false;
                    }
                    return false;
                case Primitives.BYTE:
                    switch (otherKind) {
                        case Primitives.BYTE:
                        case Primitives.SHORT:
                        case Primitives.INT:
                        case Primitives.LONG:
                        case Primitives.FLOAT:
                        case Primitives.DOUBLE:
                        case Primitives.DECIMAL:
                            return true;
                        case Primitives.CLASS:
                        case Primitives.STRUCT:
                            if (type.isNullable())
                                return isAssignableTo((AptType) type.getTemplateParameters()[0]);
                            else
                                return false;
                    }
                    return false;
                case Primitives.SHORT:
                    switch (otherKind) {
                        case Primitives.SHORT:
                        case Primitives.INT:
                        case Primitives.LONG:
                        case Primitives.FLOAT:
                        case Primitives.DOUBLE:
                        case Primitives.DECIMAL:
                            return true;
                        case Primitives.CLASS:
                        case Primitives.STRUCT:
                            if (type.isNullable())
                                return isAssignableTo((AptType) type.getTemplateParameters()[0]);
                            else
                                return false;
                    }
                    return false;
                case Primitives.USHORT:
                    switch (otherKind) {
                        case Primitives.USHORT:
                        case Primitives.UINT:
                        case Primitives.ULONG:
                        case Primitives.INT:
                        case Primitives.LONG:
                        case Primitives.FLOAT:
                        case Primitives.DOUBLE:
                        case Primitives.DECIMAL:
                            return true;
                        case Primitives.CLASS:
                        case Primitives.STRUCT:
                            if (type.isNullable())
                                return isAssignableTo((AptType) type.getTemplateParameters()[0]);
                            else
                                return false;
                    }
                    return false;
                // INT widens to LONG, FLOAT, DOUBLE and DECIMAL; the unsigned kinds and the
                // narrower kinds are not in its list.
                case Primitives.INT:
                    switch (otherKind) {
                        case Primitives.INT:
                        case Primitives.LONG:
                        case Primitives.FLOAT:
                        case Primitives.DOUBLE:
                        case Primitives.DECIMAL:
                            return true;
                        case Primitives.CLASS:
                        case Primitives.STRUCT:
                            if (type.isNullable())
                                return isAssignableTo((AptType) type.getTemplateParameters()[0]);
                            else
                                return false;
                    }
                    return false;
                case Primitives.UINT:
                    switch (otherKind) {
                        case Primitives.UINT:
                        case Primitives.ULONG:
                        case Primitives.LONG:
                        case Primitives.FLOAT:
                        case Primitives.DOUBLE:
                        case Primitives.DECIMAL:
                            return true;
                        case Primitives.CLASS:
                        case Primitives.STRUCT:
                            if (type.isNullable())
                                return isAssignableTo((AptType) type.getTemplateParameters()[0]);
                            else
                                return false;
                    }
                    return false;
                case Primitives.LONG:
                    switch (otherKind) {
                        case Primitives.LONG:
                        case Primitives.FLOAT:
                        case Primitives.DOUBLE:
                        case Primitives.DECIMAL:
                            return true;
                        case Primitives.CLASS:
                        case Primitives.STRUCT:
                            if (type.isNullable())
                                return isAssignableTo((AptType) type.getTemplateParameters()[0]);
                            else
                                return false;
                    }
                    return false;
                case Primitives.ULONG:
                    switch (otherKind) {
                        case Primitives.ULONG:
                        case Primitives.FLOAT:
                        case Primitives.DOUBLE:
                        case Primitives.DECIMAL:
                            return true;
                        case Primitives.CLASS:
                        case Primitives.STRUCT:
                            if (type.isNullable())
                                return isAssignableTo((AptType) type.getTemplateParameters()[0]);
                            else
                                return false;
                    }
                    return false;
                // FLOAT and DOUBLE do not go to DECIMAL, unlike the integer kinds and CHAR.
                case Primitives.FLOAT:
                    switch (otherKind) {
                        case Primitives.FLOAT:
                        case Primitives.DOUBLE:
                            return true;
                        case Primitives.CLASS:
                        case Primitives.STRUCT:
                            if (type.isNullable())
                                return isAssignableTo((AptType) type.getTemplateParameters()[0]);
                            else
                                return false;
                    }
                    return false;
                case Primitives.DOUBLE:
                    switch (otherKind) {
                        case Primitives.DOUBLE:
                            return true;
                        case Primitives.CLASS:
                        case Primitives.STRUCT:
                            if (type.isNullable())
                                return isAssignableTo((AptType) type.getTemplateParameters()[0]);
                            else
                                return false;
                    }
                    return false;
                // CHAR goes to USHORT and every wider numeric kind, but not to SHORT or to the
                // byte kinds.
                case Primitives.CHAR:
                    switch (otherKind) {
                        case Primitives.CHAR:
                        case Primitives.USHORT:
                        case Primitives.INT:
                        case Primitives.UINT:
                        case Primitives.ULONG:
                        case Primitives.LONG:
                        case Primitives.FLOAT:
                        case Primitives.DOUBLE:
                        case Primitives.DECIMAL:
                            return true;
                        case Primitives.CLASS:
                        case Primitives.STRUCT:
                            if (type.isNullable())
                                return isAssignableTo((AptType) type.getTemplateParameters()[0]);
                            else
                                return false;
                    }
                    return false;
                // Arrays compare their element types recursively, so an INT array is assignable to
                // a LONG array through INT widening.
                case Primitives.ARRAY:
                    if (otherKind == Primitives.ARRAY) {
                        return getElementType().isAssignableTo(type.getElementType());
                    }
                    //C# implicit conversion to System.Array
                    else
                        if (otherKind == Primitives.CLASS && "System.Array".Equals(type.getTypeName(Language.CSHARP))) {
                        return true;
                    }
                    return false;
                case Primitives.DECIMAL:
                    return otherKind == Primitives.DECIMAL;
                case Primitives.DATE:
                    return otherKind == Primitives.DATE;
                // Pointers also compare their element types recursively, so a pointer to BYTE is
                // assignable to a pointer to INT.
                case Primitives.POINTER:
                    if (otherKind == Primitives.POINTER) {
                        if (getElementType() == null)
                            return type.getElementType() == null;
                        return getElementType().isAssignableTo(type.getElementType());
                    }
                    return false;

                // When both sides are nullable, their first template parameters are compared.
                // Every other case, including one where only a single side is nullable, falls to
                // isDerivedFrom.
                case Primitives.STRUCT:
                case Primitives.CLASS:
                case Primitives.INTERFACE:     
                    //handle nullable reference types
                    if (type.isNullable() && isNullable()) {
                        return ((AptType) getTemplateParameters()[0]).isAssignableTo((AptType) type.getTemplateParameters()[0]);
                    }
                    return isDerivedFrom(type);
                    
                case Primitives.NULL:
                    switch (otherKind) {
                        case Primitives.CLASS:
                        case Primitives.INTERFACE:
                        case Primitives.DELEGATE:
                        case Primitives.ARRAY:
                            return true;
                        default:
                            return false;
                    }
                // Kinds without a case, such as ENUM, DELEGATE, EVENT, VOID and BAD, are never
                // assignable here; a root target was already handled above.
                default:
                    return false;
            }
        }

        public virtual AptType getElementType() {
            return elementType;
        }

        /// <summary>
        /// Resolves the reference on every call and returns null when no reference is set.
        /// </summary>
        public virtual AptDeclaration getReferencedDeclaration() {
            return declaration != null ? declaration.getDeclaration() : null;
        }

        /// <summary>
        /// Replacing the reference changes getTypeName for declared kinds, Equals and GetHashCode,
        /// so a type used as a hash key must keep its reference.
        /// </summary>
        public virtual void setDeclarationReference(AptDeclarationReference declaration) {
            this.declaration = declaration;
        }

        public virtual AptDeclarationReference getDeclarationReference() {
            return declaration;
        }

        /// <summary>
        /// Returns the referenced declaration only when it is a class; a template parameter or any
        /// other declaration gives null.
        /// </summary>
        public virtual AptClass getReferencedClass() {
            if (declaration != null) {
                AptDeclaration dec = declaration.getDeclaration();
                return (dec is AptClass) ? (AptClass) dec : null;
            }
            return null;
        }

        /// <summary>
        /// Kept separate from declaration; resolved on every call and null when no template
        /// reference was set.
        /// </summary>
        public virtual AptDeclaration getReferencedTemplateDeclaration() {
            return templateReference != null ? templateReference.getDeclaration() : null;
        }

        public virtual void setTemplateDeclaration(AptDeclarationReference templateReference) {
            this.templateReference = templateReference;
        }
        public virtual AptClass getReferencedTemplateClass() {
            if (templateReference != null) {
                AptDeclaration dec = templateReference.getDeclaration();
                return (dec is AptClass) ? (AptClass) dec : null;
            }
            return null;
        }

        public override void visit(AptVisitor visitor) {
            visitor.visitType(this);
        }

        /// <summary>
        /// Only the element type is handed to the visitor; bound expressions and template
        /// parameters are not visited from here.
        /// </summary>
        public override void visitChildren(AptVisitor visitor) {
            visitor.visit((AptObject) elementType);
        }

        /// <summary>
        /// Kind and dimension count must match. With an element type, the element types alone
        /// decide. Without one, the declarations must be equal, and two null declarations count as
        /// equal.
        /// </summary>
        public override bool Equals(object o) {
            if (o is AptTypeImpl) {
                AptTypeImpl tmp = (AptTypeImpl) o;
                if (kind != tmp.kind || nDimensions != tmp.nDimensions)
                    return false;
                if (elementType != null)
                    return elementType.Equals(tmp.getElementType());
                return object.Equals(declaration, tmp.declaration);
            }
            return false;
        }

        /// <summary>
        /// Mixes in the same parts Equals compares: the element type first, and the declaration
        /// only when there is no element type.
        /// </summary>
        public override int GetHashCode() {
            int hc = kind ^ nDimensions;
            if (elementType != null)
                hc = hc ^ elementType.GetHashCode();
            else
                if (declaration != null)
                hc = hc ^ declaration.GetHashCode();
            return hc;
        }

        /// <summary>
        /// Every bound starts null and the template parameters start as an empty array, so a new
        /// type is not static and has no template arguments.
        /// </summary>
        public AptTypeImpl(AptSourceAccessor sourceAccessor, int kind, object ast,
          AptDeclarationReference declaration, AptType elementType, int nDimensions)
          : base(sourceAccessor, kind, ast) {
            this.declaration = declaration;
            this.elementType = elementType;
            this.nDimensions = nDimensions;
            dimExpressions = new AptExpression[nDimensions];
            for (int i = 0; i < nDimensions; i++)
                dimExpressions[i] = null;
            templateParameters = new AptObject[0]; //standard init to 0!
        }

        /// <summary>
        /// A set primitive language wins; otherwise the base class answers, which needs a source
        /// accessor. Without one it throws, passing the creation-time exception as cause so the
        /// trace points at where this type was made.
        /// </summary>
        public override int getLanguage() {
            if (primitiveLanguage == 0) {
                if (sourceAccessor == null)
                    throw new java.lang.RuntimeException("Unknown language created at", exception);
                return base.getLanguage();
            }
            return primitiveLanguage;
        }

        /// <summary>
        /// Used only for the shared static built-ins, which therefore have no source accessor and
        /// no primitive language.
        /// </summary>
        private AptTypeImpl(int kind)
          : this(null, kind) {
        }

        public AptTypeImpl(AptSourceAccessor sourceAccessor, int kind)
          : this(sourceAccessor, kind, null, null, null, 0) {
        }

        /// <summary>
        /// Fixing the language here lets getLanguage answer without the accessor and makes isString
        /// and isRoot false.
        /// </summary>
        public AptTypeImpl(AptSourceAccessor sourceAccessor, int kind, int primitiveLanguage)
          : this(sourceAccessor, kind, null, null, null, 0) {
            this.primitiveLanguage = primitiveLanguage;
        }

    }
}
