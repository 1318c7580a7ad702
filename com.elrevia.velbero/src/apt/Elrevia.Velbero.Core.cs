/*
 * Defines the interfaces for a parsed program and for the analyzers that inspect it. In the first
 * namespace every node is an AptObject, which has an int kind code, a parent and children, a
 * source position and visitor entry points; sub-interfaces add typed accessors for statements,
 * expressions, declarations and types. The second namespace arranges analyzer descriptors into a
 * tree of categories. Each descriptor is linked to a code inspector descriptor and a parameter
 * registry. An inspector descriptor creates an ICodeInspector, which is given a registry and
 * parameters and is then run over a project with the chosen analyzer descriptors.
 */
using System;

namespace com.elrevia.velbero.apt
{
	/// <summary>
	/// Base of every expression node. Apart from TYPEID_EQ_EXPRESSION, the AptObject kind codes
	/// ending in _EXPRESSION fall in 100 to 179 and 200 to 210. Three type views and
	/// getExpressionBeforeCast let a check compare an operand's type before and after a conversion.
	/// </summary>
	public interface AptExpression : AptObject
	{
	    AptType getType();
	    AptType getDeclaredType();
	    AptType getRuntimeType();
	    AptExpression getExpressionBeforeCast();
	    com.elrevia.velbero.dataflow.values.AptValueDomain getDomain();
	    AptDeclaration getReferencedDeclaration();
	    AptVariable getReferencedVariable();
	    AptExpression[] getOperands();
	    bool isConstant();
	    bool isUsed();
	    bool hasSideEffect();
	    bool isChecked();
	    bool isPassedByRef();
	    bool isLValue();
	    int getAutoDereference();
	    /// <summary>
	    /// The return type is the boxed java.lang.Boolean, so null is a possible result besides
	    /// true and false; check for null before unboxing.
	    /// </summary>
	    java.lang.Boolean overflow();
	    /// <summary>
	    /// Takes a java.lang.Class and returns Object, so the caller must cast the result itself;
	    /// the compiler does not check that the class passed and the cast agree.
	    /// </summary>
	    Object getAuditSpecificDomain(java.lang.Class cls);
	    int getNumberOfParentheses();
	    AptComment getCommentAfter();
	}

	public interface AptExpressionStatement : AptStatement
	{
	    AptExpression getExpression();
	}

	public interface AptFinallyClause : AptObject
	{
	    AptCompoundStatement getBody();
	}

	/// <summary>
	/// Extends AptLoopStatement, so a foreach also answers the general loop queries; only the
	/// iterator variable and the enumerated collection are added here.
	/// </summary>
	public interface AptForeachStatement : AptLoopStatement
	{
	    AptVariable getIteratorVariable();
	    AptExpression getEnumerableCollection();
	}

	public interface AptIfStatement : AptStatement
	{
	    AptExpression getCondition();
	    AptStatement getThenStatement();
	    AptStatement getElseStatement();
	}

	public interface AptImport : AptObject
	{
	    AptDeclaration getImportedDeclaration();
	    bool isOnDemand();
	    String getAlias();
	}

	public interface AptIndirectExpression : AptAccessExpression
	{
	    AptExpression getPointer();
	    AptExpression getShift();
	}

	public interface AptInheritance : AptDeclaration
	{
	    AptClass getInheritedClass();
	}

	public interface AptInstanceofExpression : AptExpression
	{
	    AptType getCheckedType();
	    AptExpression getExpression();
	}

	public interface AptLabel : AptObject
	{
	    AptStatement getTarget();
	    AptStatement[] getReferences();
	    String getLabelName();
	    AptComment getCommentBefore();
	}

	/// <summary>
	/// The value comes back as Object and also through typed getters; pick the getter that matches
	/// the node's literal kind code, such as INT_LITERAL_EXPRESSION for getIntValue or
	/// LONG_LITERAL_EXPRESSION for getLongValue.
	/// </summary>
	public interface AptLiteralExpression : AptExpression
	{
	    Object getValue();
	    bool getBooleanValue();
	    long getLongValue();
	    int getIntValue();
	    char getCharValue();
	    double getDoubleValue();
	    String getStringValue();
	    String getText();
	    bool isMacro();
	}

	/// <summary>
	/// Common shape for loops: a general condition next to separate pre- and post-conditions, and
	/// arrays of initializers and updates that may hold several statements. The three bool queries
	/// below classify the loop without the caller evaluating its condition.
	/// </summary>
	public interface AptLoopStatement : AptStatement
	{
	    AptStatement[] getInitializers();
	    AptExpression getCondition();
	    AptExpression getPreCondition();
	    AptExpression getPostCondition();
	    AptStatement[] getUpdateStatements();
	    AptStatement getBody();
	    bool isForeverLoop();
	    bool isExecutedOnceLoop();
	    bool isZeroIterationsLoop();
	}

	/// <summary>
	/// Extends AptTemplate, so a method's generic parameters come from getTemplateParameters.
	/// Overridden and overriding methods are returned as arrays, so one method can relate to
	/// several others in each direction.
	/// </summary>
	public interface AptMethod : AptTemplate
	{
	    AptClass[] getExceptions();
	    AptClass[] getDeclaredExceptions();
	    AptVariable[] getParameters();
	    AptType getReturnType();
	    AptCompoundStatement getBody();
	    String getSignature();
	    AptExpression[] getPreconditions();
	    AptExpression[] getPostconditions();
	    bool isConstructor();
	    bool isDestructor();
	    bool isOperator();
	    bool isInitializer();
	    bool isGetter();
	    bool isSetter();
	    bool isDelegate();
	    bool hasSideEffect();
	    AptMethod[] getOverridden();
	    AptMethod[] getOverriddenClosure();
	    AptMethod[] getOverriders();
	    AptMethod[] getOverridersClosure();
	    AptAttribute[] getReturnAttributes();
	    AptConstructorInvocationExpression getConstructorInvocation();
	    AptExpression[] getConstructorInitialization();
	    AptMethod[] getAlwaysCalledMethods();
	    com.elrevia.velbero.dataflow.IKnownMethod getKnownInfo();
	    bool isObscure();
	    AptMethod getDefinition();
	}

	/// <summary>
	/// Both AptObjectCreationExpression and AptPropertyAccessExpression derive from this interface,
	/// so code written for calls also receives object creations and property accesses.
	/// </summary>
	public interface AptMethodCallExpression : AptAccessExpression
	{
	    AptMethod getMethod();
	    bool isDirectInitCall();
	    AptExpression getTarget();
	    AptExpression[] getArguments();
	}

	/// <summary>
	/// The model is itself a declaration, and MODEL is kind code 0. Packages and classes are looked
	/// up here by String name.
	/// </summary>
	public interface AptModel : AptDeclaration
	{
	    AptPackage[] getPackages();
	    AptPackage findPackage(String name);
	    AptClass findClass(String name);
	}

	public interface AptModifier : AptObject
	{
	    
		/// <summary>
		/// Each flag is a distinct power of two, from 1 up to 134217728 (2 to the 27th), so any set
		/// of flags fits in one positive int combined with bitwise OR. For example, PUBLIC | STATIC
		/// is 17, and 17 &amp; STATIC gives 16, which is nonzero. Because these are compile-time
		/// constants, callers copy the numbers in when they are compiled.
		/// </summary>
		public const int PUBLIC = 1;
		public const int PRIVATE = 2;
		public const int PROTECTED = 4;
		public const int INTERNAL = 8;
		public const int STATIC = 16;
		public const int FINAL = 32;
		public const int SYNCHRONIZED = 64;
		public const int VOLATILE = 128;
		public const int TRANSIENT = 256;
		public const int NATIVE = 512;
		public const int ABSTRACT = 1024;
		public const int CONST = 2048;
		public const int OVERRIDE = 4096;
		public const int READONLY = 8192;
		public const int UNSAFE = 16384;
		public const int VIRTUAL = 32768;
		public const int IMPLICIT = 65536;
		public const int EXPLICIT = 131072;
		public const int OUT = 262144;
		public const int REF = 524288;
		public const int PARAMS = 1048576;
		public const int PROPERTY_DEFAULT = 2097152;
		public const int OPERATOR = 4194304;
		public const int RESOURCE_STRING = 8388608;
		public const int IMPLEMENTS = 16777216;
		public const int INLINE = 33554432;
		public const int UNNAMED = 67108864;
		public const int MUTABLE = 134217728;
	    /// <summary>
	    /// The single int result matches the flag layout above. Test one flag with bitwise AND;
	    /// comparing for equality only matches an exact combination, so 17 == STATIC is false.
	    /// </summary>
	    int getModifier();
	}

	public interface AptObject
	{
	    
		/// <summary>
		/// Kind codes are grouped by range: statements and clauses 0 to 29, expressions 100 to 179,
		/// literals and TYPEID_EQ 200 to 211, declarations 300 to 318, built-in types 400 to 416,
		/// composite types plus attribute, modifier and comment 500 to 511, and constraints 600 to
		/// 603. As const values they are built into every caller, so renumbering one means
		/// recompiling all of them.
		/// </summary>
		public const int MODEL = 0;
		public const int COMPILATION_UNIT = 1;
		public const int IMPORT = 2;
		public const int WHILE_STATEMENT = 3;
		public const int TRY_STATEMENT = 4;
		public const int SYNCHRONIZED_STATEMENT = 5;
		public const int SWITCH_STATEMENT = 6;
		public const int RETURN_STATEMENT = 7;
		public const int THROW_STATEMENT = 8;
		public const int IF_STATEMENT = 9;
		public const int FOR_STATEMENT = 10;
		public const int FOREACH_STATEMENT = 11;
		public const int BREAK_STATEMENT = 12;
		public const int GOTO_STATEMENT = 13;
		public const int CASE_LABEL = 14;
		public const int CATCH_CLAUSE = 15;
		public const int FINALLY_CLAUSE = 16;
		public const int COMPOUND_STATEMENT = 17;
		public const int EMPTY_STATEMENT = 18;
		public const int EXPRESSION_STATEMENT = 19;
		public const int DECLARATION_STATEMENT = 20;
		public const int FIXED_STATEMENT = 21;
		public const int USING_STATEMENT = 22;
		public const int SWITCH_GROUP = 23;
		public const int DO_STATEMENT = 24;
		public const int CONTINUE_STATEMENT = 25;
		public const int ASSERT_STATEMENT = 26;
		public const int LABEL = 27;
		public const int UNTIL_STATEMENT = 28;
		public const int WITH_STATEMENT = 29;
		public const int CONSTRUCTOR_INVOCATION_EXPRESSION = 100;
		public const int ARRAY_CREATION_EXPRESSION = 101;
		public const int ARRAY_ACCESS_EXPRESSION = 102;
		public const int ASSIGNMENT_EXPRESSION = 103;
		public const int ASSIGNMENT_MUL_EXPRESSION = 104;
		public const int ASSIGNMENT_DIV_EXPRESSION = 105;
		public const int ASSIGNMENT_MOD_EXPRESSION = 106;
		public const int ASSIGNMENT_ADD_EXPRESSION = 107;
		public const int ASSIGNMENT_SUB_EXPRESSION = 108;
		public const int ASSIGNMENT_SL_EXPRESSION = 109;
		public const int ASSIGNMENT_SR_EXPRESSION = 110;
		public const int ASSIGNMENT_BSR_EXPRESSION = 111;
		public const int ASSIGNMENT_BAND_EXPRESSION = 112;
		public const int ASSIGNMENT_BXOR_EXPRESSION = 113;
		public const int ASSIGNMENT_BOR_EXPRESSION = 114;
		public const int MUL_EXPRESSION = 115;
		public const int DIV_EXPRESSION = 116;
		public const int MOD_EXPRESSION = 117;
		public const int ADD_EXPRESSION = 118;
		public const int SUB_EXPRESSION = 119;
		public const int SL_EXPRESSION = 120;
		public const int SR_EXPRESSION = 121;
		public const int BSR_EXPRESSION = 122;
		public const int IS_EXPRESSION = 123;
		public const int AS_EXPRESSION = 124;
		public const int LT_EXPRESSION = 125;
		public const int GT_EXPRESSION = 126;
		public const int BAND_EXPRESSION = 127;
		public const int BXOR_EXPRESSION = 128;
		public const int BOR_EXPRESSION = 129;
		public const int LAND_EXPRESSION = 130;
		public const int LOR_EXPRESSION = 131;
		public const int LE_EXPRESSION = 132;
		public const int GE_EXPRESSION = 133;
		public const int EQ_EXPRESSION = 134;
		public const int NE_EXPRESSION = 135;
		public const int CONDITIONAL_EXPRESSION = 136;
		public const int METHOD_CALL_EXPRESSION = 137;
		public const int OBJECT_CREATION_EXPRESSION = 138;
		public const int FIELD_ACCESS_EXPRESSION = 139;
		public const int LOCAL_VARIABLE_ACCESS_EXPRESSION = 140;
		public const int FORMAL_PARAMETER_ACCESS_EXPRESSION = 141;
		public const int SUPER_EXPRESSION = 142;
		public const int THIS_EXPRESSION = 143;
		public const int CAST_EXPRESSION = 144;
		public const int IMPLICIT_CAST_EXPRESSION = 145;
		public const int PLUS_EXPRESSION = 146;
		public const int MINUS_EXPRESSION = 147;
		public const int BNOT_EXPRESSION = 148;
		public const int LNOT_EXPRESSION = 149;
		public const int PRE_INC_EXPRESSION = 150;
		public const int PRE_DEC_EXPRESSION = 151;
		public const int POST_INC_EXPRESSION = 152;
		public const int POST_DEC_EXPRESSION = 153;
		public const int TYPEOF_EXPRESSION = 154;
		public const int SIZEOF_EXPRESSION = 155;
		public const int ARRAY_INITIALIZER_EXPRESSION = 156;
		public const int VALUE_EXPRESSION = 157;
		public const int UINT_LITERAL_EXPRESSION = 158;
		public const int ULONG_LITERAL_EXPRESSION = 159;
		public const int CLASS_ACCESS_EXPRESSION = 160;
		public const int GET_PROPERTY_EXPRESSION = 161;
		public const int SET_PROPERTY_EXPRESSION = 162;
		public const int ADD_EVENT_EXPRESSION = 163;
		public const int REMOVE_EVENT_EXPRESSION = 164;
		public const int METHOD_ACCESS_EXPRESSION = 165;
		public const int POWER_EXPRESSION = 166;
		public const int ASSIGNMENT_POWER_EXPRESSION = 167;
		public const int INT_DIV_EXPRESSION = 168;
		public const int IN_EXPRESSION = 169;
		public const int INDIRECT_EXPRESSION = 170;
		public const int RANGE_EXPRESSION = 171;
		public const int DELEGATE_EXPRESSION = 172;
		public const int DELETE_EXPRESSION = 173;
		public const int COMMA_EXPRESSION = 174;
		public const int STATIC_CAST_EXPRESSION = 175;
		public const int CONST_CAST_EXPRESSION = 176;
		public const int REINTERPRET_CAST_EXPRESSION = 177;
		public const int ADDRESS_OF_EXPRESSION = 178;
		public const int BAD_EXPRESSION = 179;
		public const int STRING_LITERAL_EXPRESSION = 200;
		public const int CHAR_LITERAL_EXPRESSION = 201;
		public const int DECIMAL_LITERAL_EXPRESSION = 202;
		public const int INT_LITERAL_EXPRESSION = 203;
		public const int LONG_LITERAL_EXPRESSION = 204;
		public const int FLOAT_LITERAL_EXPRESSION = 205;
		public const int DOUBLE_LITERAL_EXPRESSION = 206;
		public const int NULL_LITERAL_EXPRESSION = 207;
		public const int BOOLEAN_LITERAL_EXPRESSION = 208;
		public const int DATE_LITERAL_EXPRESSION = 209;
		public const int BAD_LITERAL_EXPRESSION = 210;
		public const int TYPEID_EQ_EXPRESSION = 211;
		public const int PACKAGE_DECLARATION = 300;
		public const int CLASS_DECLARATION = 301;
		public const int INTERFACE_DECLARATION = 302;
		public const int STRUCT_DECLARATION = 303;
		public const int LOCAL_VARIABLE_DECLARATION = 304;
		public const int FORMAL_PARAMETER_DECLARATION = 305;
		public const int FIELD_DECLARATION = 306;
		public const int ENUM_DECLARATION = 307;
		public const int EVENT_DECLARATION = 308;
		public const int METHOD_DECLARATION = 309;
		public const int PROPERTY_DECLARATION = 310;
		public const int CONSTRUCTOR_DECLARATION = 311;
		public const int DESTRUCTOR_DECLARATION = 312;
		public const int DELEGATE_DECLARATION = 313;
		public const int CLASS_INITIALIZER_DECLARATION = 314;
		public const int MODULE_DECLARATION = 315;
		public const int GENERIC_PARAMETER_DECLARATION = 316;
		public const int CLASS_PART_DECLARATION = 317;
		public const int INHERITANCE_DECLARATION = 318;
		public const int BAD_TYPE = 400;
		public const int VOID_TYPE = 401;
		public const int BYTE_TYPE = 402;
		public const int UBYTE_TYPE = 403;
		public const int SHORT_TYPE = 404;
		public const int USHORT_TYPE = 405;
		public const int CHAR_TYPE = 406;
		public const int INT_TYPE = 407;
		public const int UINT_TYPE = 408;
		public const int LONG_TYPE = 409;
		public const int ULONG_TYPE = 410;
		public const int FLOAT_TYPE = 411;
		public const int DOUBLE_TYPE = 412;
		public const int BOOLEAN_TYPE = 413;
		public const int DATE_TYPE = 414;
		public const int DECIMAL_TYPE = 415;
		public const int NULL_TYPE = 416;
		public const int CLASS_TYPE = 500;
		public const int STRUCT_TYPE = 501;
		public const int INTERFACE_TYPE = 502;
		public const int ENUM_TYPE = 503;
		public const int DELEGATE_TYPE = 504;
		public const int EVENT_TYPE = 505;
		public const int ARRAY_TYPE = 506;
		public const int POINTER_TYPE = 507;
		public const int PACKAGE_TYPE = 508;
		public const int ATTRIBUTE = 509;
		public const int MODIFIER = 510;
		public const int COMMENT = 511;
		public const int REFERENCE_CONSTRAINT = 600;
		public const int CLASS_CONSTRAINT = 601;
		public const int STRUCT_CONSTRAINT = 602;
		public const int NEW_CONSTRAINT = 603;
		/// <summary>
		/// Language codes are a separate set from the kind codes and reuse small numbers;
		/// UNKNOWN_LANGUAGE and MODEL are both 0. Apart from 0, each code is a single bit.
		/// ANY_LANGUAGE is -1, which in two's complement has every bit set, so -1 &amp;
		/// CSHARP_LANGUAGE gives 2 and -1 &amp; CPP_LANGUAGE gives 32.
		/// </summary>
		public const int UNKNOWN_LANGUAGE = 0;
		public const int JAVA_LANGUAGE = 1;
		public const int CSHARP_LANGUAGE = 2;
		public const int VBNET_LANGUAGE = 4;
		public const int MSIL_LANGUAGE = 8;
		public const int DELPHI_LANGUAGE = 16;
		public const int CPP_LANGUAGE = 32;
		public const int ANY_LANGUAGE = -1;
	    int getKind();
		AptComment getComment(bool before);
	    int getTranslatedKind();
	    AptObject getParent();
	    AptObject[] getChildren();
	    AptPosition getPosition();
	    AptMethod getDeclaringMethod();
	    AptClass getDeclaringClass();
	    AptCompilationUnit getCompilationUnit();
	    String getText();
	    AptPackage getPackage();
	    AptModel getModel();
	    bool isReachable();
	    void visit(AptVisitor visitor);
	    void visitChildren(AptVisitor vistor);
	    AptClass[] getExceptions();
	    AptDeclaration getTopScope();
	    bool hasSources();
	    /// <summary>
	    /// Returns Object, so any use needs a cast to a type the caller must already know.
	    /// </summary>
	    Object getUnderlyingObject();
	    int getLanguage();
	}

	/// <summary>
	/// Extends AptMethodCallExpression, so a creation also answers getMethod and getArguments,
	/// besides the constructor and created class given here.
	/// </summary>
	public interface AptObjectCreationExpression : AptMethodCallExpression
	{
	    AptClass getObjectClass();
	    AptDeclaration getCreatedDeclaration();
	    AptClass getClassBody();
	    AptMethod getConstructor();
	}

	public interface AptPackage : AptDeclaration
	{
	    bool isDefaultPackage();
	    AptDeclaration[] getMembers();
	    AptDeclaration findMember(String name);
	    AptClass[] getClasses();
	    AptClass findClass(String name);
	}

	/// <summary>
	/// Extends java.lang.Comparable, so positions can be sorted with compareTo, which returns a
	/// negative, zero or positive int.
	/// </summary>
	public interface AptPosition : java.lang.Comparable
	{
	    int getStartOffset();
	    int getEndOffset();
	    String getFilePath();
	    int getStartLine();
	    int getEndLine();
	    int getStartColumn();
	    int getEndColumn();
	    AptDeclaration getScope();
	    AptMethod getDeclaringMethod();
	    AptClass getDeclaringClass();
	    String getComment();
	    /// <summary>
	    /// The range is given as a start offset and a length, not as start and end, so the caller
	    /// must subtract to go from an end point to a length.
	    /// </summary>
	    AptPosition getSubposition(int offs, int length);
	    bool isSourcePosition();
	}

	/// <summary>
	/// A property is an AptVariable, which is why AptVariable.isProperty exists. Its getter and
	/// setter are full AptMethod objects, and getParameters serves indexers.
	/// </summary>
	public interface AptProperty : AptVariable
	{
	    AptMethod getGetter();
	    AptMethod getSetter();
	    bool isIndexer();
	    AptVariable[] getParameters();
	}

	/// <summary>
	/// Inherits from both the variable-access and the method-call interfaces, so a property access
	/// is seen by checks written for either one.
	/// </summary>
	public interface AptPropertyAccessExpression : AptVariableAccessExpression, AptMethodCallExpression
	{
	    AptProperty getProperty();
	}

	public interface AptRangeExpression : AptExpression
	{
	    AptExpression getLowExpression();
	    AptExpression getHighExpression();
	}

	/// <summary>
	/// The bounds are long values, and the expression they came from is kept as well.
	/// </summary>
	public interface AptRangeType : AptType
	{
	    long getLowBound();
	    long getHighBound();
	    AptExpression getBoundExpression();
	}

	public interface AptRecordInitializerExpression : AptExpression
	{
	    AptAssignmentExpression[] getInitializers();
	}

	public interface AptReturnStatement : AptStatement
	{
	    AptExpression getReturnExpression();
	}

	public interface AptSelfExpression : AptExpression
	{
	    AptClass getReferencedClass();
	    AptExpression getBase();
	}

	public interface AptStatement : AptObject
	{
	    AptLabel[] getLabels();
	    bool isUnsafe();
	    bool isPseudo();
	}

	/// <summary>
	/// One group carries several case labels that share one statement list.
	/// </summary>
	public interface AptSwitchGroup : AptStatement
	{
	    AptCaseLabel[] getCaseLabels();
	    AptStatement[] getStatements();
	    bool isDefaultGroup();
	    bool isFallThrogh();
	}

	/// <summary>
	/// Case labels are reachable both per group and for the whole switch, and the default group is
	/// also returned on its own.
	/// </summary>
	public interface AptSwitchStatement : AptStatement
	{
	    AptExpression getSelector();
	    AptSwitchGroup[] getBody();
	    AptSwitchGroup getDefaultGroup();
	    AptCaseLabel[] getCaseLabels();
	}

	public interface AptSynchronizedStatement : AptStatement
	{
	    AptExpression getExpression();
	    AptStatement getBody();
	}

	public interface AptTemplate : AptDeclaration
	{
	    AptTemplateParameter[] getTemplateParameters();
	    AptTemplate getReferencedTemplate();
	}

	public interface AptTemplateParameter : AptDeclaration
	{
	    AptTemplateParameterConstraint[] getConstraints();
	    bool isDerivedFrom(AptClass cls);
	    bool isDerivedFrom(AptTemplateParameter type);
	    bool isObject();
	    bool isStruct();
	}

	/// <summary>
	/// Does not extend AptObject, so a constraint has no kind code, position, parent or visitor
	/// entry; only the declaration it refers to is exposed.
	/// </summary>
	public interface AptTemplateParameterConstraint
	{
	    AptDeclaration getReferencedDeclaration();
	}

	public interface AptThrowStatement : AptStatement
	{
	    AptExpression getExpression();
	}

	public interface AptTryStatement : AptStatement
	{
	    AptCompoundStatement getBody();
	    AptCatchClause[] getCatchClauses();
	    AptFinallyClause getFinallyClause();
	}

	/// <summary>
	/// Many is* predicates classify a type. Array dimensions are read one at a time by index, next
	/// to getNumberOfArrayDimensions.
	/// </summary>
	public interface AptType : AptObject
	{
		/// <summary>
		/// Value-type codes of the dataflow domains (the AptDomainType numbering), named the way the
		/// tuples and value tables read them, and the type kinds they name that the kind table lacks.
		/// </summary>
		public const int TYPE_I1 = 1, TYPE_U1 = 2, TYPE_I2 = 3, TYPE_U2 = 4, TYPE_I4 = 5, TYPE_U4 = 6, TYPE_I8 = 7, TYPE_U8 = 8,
			TYPE_CHAR = 9, TYPE_FLOAT = 10, TYPE_DOUBLE = 11, TYPE_BOOLEAN = 13, TYPE_OBJECT = 14, TYPE_ARRAY = 15,
			TYPE_STRING = 16, TYPE_POINTER = 20, TYPE_NULLABLE = 21;
		public const int I1 = 1, U1 = 2, I2 = 3, U2 = 4, I4 = 5, U4 = 6, I8 = 7, U8 = 8, CHAR = 9, F4 = 10, F8 = 11,
			BOOL = 13, OBJECT = 14, ARRAY = 15, STRING = 16;
		public const int U1_TYPE = UBYTE_TYPE, U2_TYPE = USHORT_TYPE, U4_TYPE = UINT_TYPE, U8_TYPE = ULONG_TYPE,
			NAMESPACE_TYPE = PACKAGE_TYPE, ENUM_CONSTANT_TYPE = 512, CS_ENUM_TYPE = 513, ANNOTATION_TYPE = 514;
	    AptObject[] getTemplateParameters();
	    int getNumberOfArrayDimensions();
	    int getLowArrayBound(int index);
	    int getHighArrayBound(int index);
	    AptExpression getArrayBoundExpression(int index);
	    bool isBuitlinType();
	    bool isStaticType();
	    bool isBooleanType();
	    bool isIntegerType();
	    bool isSignedIntegerType();
	    bool isUnsignedIntegerType();
	    bool isRealType();
	    bool isDecimalType();
	    bool isInterface();
	    bool isClass();
	    bool isStruct();
	    bool isArray();
	    bool isPointer();
	    bool isString();
	    bool isRoot();
	    bool isEnum();
	    bool isNullable();
	    bool isEvent();
	    bool isDelegate();
	    bool isPackage();
	    bool isBad();
	    bool isConst();
	    bool isVolatile();
	    /// <summary>
	    /// Takes the language as an int, the same type as the *_LANGUAGE codes in AptObject and as
	    /// AptObject.getLanguage's result.
	    /// </summary>
	    String getTypeName(int language);
	    bool isDerivedFrom(AptType type);
	    bool isAssignableTo(AptType type);
	    AptType getElementType();
	    AptDeclaration getReferencedDeclaration();
	    AptClass getReferencedClass();
	    AptDeclaration getReferencedTemplateDeclaration();
	    AptClass getReferencedTemplateClass();
	}

	public interface AptUnaryExpression : AptExpression
	{
	    AptExpression getOperand();
	}

	/// <summary>
	/// The acquired resources come back as a plain AptObject, so the caller must check getKind
	/// before casting to a declaration or an expression.
	/// </summary>
	public interface AptUsingStatement : AptStatement
	{
	    AptObject getAcquiredResources();
	    AptStatement getBody();
	}

	/// <summary>
	/// Four predicates tell local variables, formal parameters, fields and properties apart.
	/// getParameterIndex is an int, used alongside isFormalParameter.
	/// </summary>
	public interface AptVariable : AptDeclaration
	{
	    bool isLocalVariable();
	    bool isFormalParameter();
	    bool isObjectField();
	    bool isProperty();
	    AptExpression getInitValue();
	    AptExpression getInitializer();
	    int getParameterIndex();
	    AptType getType();
	    bool isValueUsed();
	    bool isValueSet();
	    bool hasDisjointLiveArea();
	    AptPosition getDeclarationPosition();
	    bool isSingleDeclaration();
	}

	public interface AptVariableAccessExpression : AptAccessExpression
	{
	    AptVariable getVariable();
	    bool isSelfVariable();
	}

	public interface AptVisitorContext
	{
	    /// <summary>
	    /// Counterpart of ICodeInspector.pushContext, which receives an AptVisitorContext.
	    /// </summary>
	    void pop();
	}

	public interface AptWithStatement : AptStatement
	{
	    AptExpression[] getExpressions();
	    AptStatement getBody();
	}
}

namespace com.elrevia.velbero.core
{
	/// <summary>
	/// Categories nest. getCategories and addCategory deal with child categories, and descriptors
	/// are attached with addDescriptor; both add methods change the category in place.
	/// </summary>
	public interface IAnalyzerCategory
	{
	    IAnalyzerCategory getCategory();
	    String getId();
	    String getName();
	    IAnalyzerCategory[] getCategories();
	    IAnalyzerDescriptor[] getDescriptors();
	    /// <summary>
	    /// This filtered overload takes the language and the platform as Strings, unlike the int
	    /// language codes of the syntax tree.
	    /// </summary>
	    IAnalyzerDescriptor[] getDescriptors(String language, String platformName);
	    void addDescriptor(IAnalyzerDescriptor desc);
	    void addCategory(IAnalyzerCategory cat);
	    /// <summary>
	    /// Declared here so that a copy can be requested through the interface; the result is typed
	    /// Object and must be cast back.
	    /// </summary>
	    Object MemberwiseClone();
	}

	public interface IAnalyzerDescriptor
	{
	    
		/// <summary>
		/// These ids are const strings, so callers build the literal text in when compiled, and
		/// changing one needs every comparing caller rebuilt.
		/// </summary>
		public const String PARAM_SEVERITY_ID = "severity";
		public const String PARAM_ENABLED_ID = "enabled";
		public const String PARAM_LANGUAGE_ID = "language";
		public const String FILTER_OUT = "filter-out";
		public const String MESSAGE_OUT = "message-out";
	    /// <summary>
	    /// A descriptor links back to its inspector and its category, so from any analyzer both the
	    /// inspector that runs it and its place in the category tree can be reached.
	    /// </summary>
	    ICodeInspectorDescriptor getInspector();
	    IAnalyzerCategory getCategory();
	    String getId();
	    String getName();
	    String getImplementation();
	    String getLibrary();
	    IParameterRegistry getParameterRegistry();
	    bool isEnabled();
	    void enable(bool enabled);
	    Object MemberwiseClone();
	}

	/// <summary>
	/// A lookup by String id for categories and descriptors, next to methods that return all of
	/// them.
	/// </summary>
	public interface IAnalyzerRegistry
	{
	    IAnalyzerCategory[] getCategories();
	    IAnalyzerCategory getCategory(String id);
	    IAnalyzerDescriptor[] getDescriptors();
	    IAnalyzerDescriptor getDescriptor(String id);
	}

	public interface IBooleanParameter : IParameter
	{
	    bool getValue();
	    void setValue(bool value);
	    Object MemberwiseClone();
	}

	/// <summary>
	/// Being an IExtension, an inspector also receives its parameters through setParameters.
	/// </summary>
	public interface ICodeInspector : IExtension
	{
	    void configureRegistry(IAnalyzerRegistry registry);
	    void pushContext(com.elrevia.velbero.apt.AptVisitorContext ctx);
	    /// <summary>
	    /// Takes the project, the subset of analyzer descriptors to apply, a JobControl and the
	    /// platform as a String.
	    /// </summary>
	    void run(IProject project, IAnalyzerDescriptor[] analyzers, JobControl jobControl, String platform);
	}

	/// <summary>
	/// Has two factories: the inherited createExecutableExtension typed as IExtension, and
	/// createExecutableCodeInspector typed as ICodeInspector, which needs no cast.
	/// </summary>
	public interface ICodeInspectorDescriptor : IExtensionDescriptor
	{
	    IAnalyzerRegistry getRegistry();
	    ICodeInspector createExecutableCodeInspector();
	}

	/// <summary>
	/// The value can be read both as a String and as an int ordinal, and it can be set either way.
	/// Both setters return bool, so the caller can test the result instead of assuming the update
	/// happened.
	/// </summary>
	public interface IEnumParameter : IParameter
	{
	    String getValue();
	    int getOrdinalValue();
	    String[] getEnumValues();
	    bool setValue(String value);
	    bool setValue(int index);
	    Object MemberwiseClone();
	}

	public interface IExtension
	{
	    void setParameters(IParameterRegistry registry);
	}

	public interface IExtensionDescriptor
	{
	    String getId();
	    String getName();
	    /// <summary>
	    /// Returns a String here, while IAnalyzerDescriptor.getCategory returns an
	    /// IAnalyzerCategory object.
	    /// </summary>
	    String getCategory();
	    java.net.URL getLocation();
	    java.net.URL getLocalizedLocation();
	    /// <summary>
	    /// Resolves a String path to a java.net.URL; the locations above are URLs too, not file
	    /// paths.
	    /// </summary>
	    java.net.URL find(String path);
	    IParameterRegistry getParameterRegistry();
	    IExtension createExecutableExtension();
	}
}
