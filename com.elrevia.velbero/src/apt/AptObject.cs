/*
 * Defines the contract shared by the nodes of the analysed program model. Each node reports an
 * integer kind code from the constants below. It links up to its parent, enclosing method, class,
 * compilation unit, package and model, and down to its children. Walking a tree goes through visit
 * and visitChildren with an AptVisitor. Position, comment and language queries let results point
 * back at the source. The statement, type and self-expression interfaces in this package extend
 * it, so these queries work on any of those nodes.
 */
using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
using java.lang;
namespace com.elrevia.velbero.apt
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/// <summary>
	/// Kind codes run from 0 to 145 with no value repeated. The language codes at the end are a
	/// separate set that reuses 0, so a getKind result must never be compared with a language
	/// constant.
	/// </summary>
	public interface AptObject
	{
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
		/// <summary>
		/// Expression kinds start here but do not form one block. ASSERT_STATEMENT and LABEL sit at
		/// 92 and 93, and more expression kinds follow at 135 to 144, so a single numeric range
		/// test would miss some of them.
		/// </summary>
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
		public const int CONSTRUCTOR_INVOCATION_EXPRESSION = 26;
		public const int ARRAY_CREATION_EXPRESSION = 27;
		public const int ARRAY_ACCESS_EXPRESSION = 28;
		public const int ASSIGNMENT_EXPRESSION = 29;
		public const int ASSIGNMENT_MUL_EXPRESSION = 30;
		public const int ASSIGNMENT_DIV_EXPRESSION = 31;
		public const int ASSIGNMENT_MOD_EXPRESSION = 32;
		public const int ASSIGNMENT_ADD_EXPRESSION = 33;
		public const int ASSIGNMENT_SUB_EXPRESSION = 34;
		public const int ASSIGNMENT_SL_EXPRESSION = 35;
		public const int ASSIGNMENT_SR_EXPRESSION = 36;
		public const int ASSIGNMENT_BSR_EXPRESSION = 37;
		public const int ASSIGNMENT_BAND_EXPRESSION = 38;
		public const int ASSIGNMENT_BXOR_EXPRESSION = 39;
		public const int ASSIGNMENT_BOR_EXPRESSION = 40;
		public const int MUL_EXPRESSION = 41;
		public const int DIV_EXPRESSION = 42;
		public const int MOD_EXPRESSION = 43;
		public const int ADD_EXPRESSION = 44;
		public const int SUB_EXPRESSION = 45;
		public const int SL_EXPRESSION = 46;
		public const int SR_EXPRESSION = 47;
		public const int BSR_EXPRESSION = 48;
		public const int IS_EXPRESSION = 49;
		public const int AS_EXPRESSION = 50;
		public const int LT_EXPRESSION = 51;
		public const int GT_EXPRESSION = 52;
		public const int BAND_EXPRESSION = 53;
		public const int BXOR_EXPRESSION = 54;
		public const int BOR_EXPRESSION = 55;
		public const int LAND_EXPRESSION = 56;
		public const int LOR_EXPRESSION = 57;
		public const int LE_EXPRESSION = 58;
		public const int GE_EXPRESSION = 59;
		public const int EQ_EXPRESSION = 60;
		public const int NE_EXPRESSION = 61;
		public const int CONDITIONAL_EXPRESSION = 62;
		public const int STRING_LITERAL_EXPRESSION = 63;
		public const int CHAR_LITERAL_EXPRESSION = 64;
		public const int DECIMAL_LITERAL_EXPRESSION = 65;
		public const int INT_LITERAL_EXPRESSION = 66;
		public const int LONG_LITERAL_EXPRESSION = 67;
		public const int FLOAT_LITERAL_EXPRESSION = 68;
		public const int DOUBLE_LITERAL_EXPRESSION = 69;
		public const int NULL_LITERAL_EXPRESSION = 70;
		public const int BOOLEAN_LITERAL_EXPRESSION = 71;
		public const int METHOD_CALL_EXPRESSION = 72;
		public const int OBJECT_CREATION_EXPRESSION = 73;
		public const int FIELD_ACCESS_EXPRESSION = 74;
		public const int LOCAL_VARIABLE_ACCESS_EXPRESSION = 75;
		public const int FORMAL_PARAMETER_ACCESS_EXPRESSION = 76;
		public const int SUPER_EXPRESSION = 77;
		public const int THIS_EXPRESSION = 78;
		public const int CAST_EXPRESSION = 79;
		public const int IMPLICIT_CAST_EXPRESSION = 80;
		public const int PLUS_EXPRESSION = 81;
		public const int MINUS_EXPRESSION = 82;
		public const int BNOT_EXPRESSION = 83;
		public const int LNOT_EXPRESSION = 84;
		public const int PRE_INC_EXPRESSION = 85;
		public const int PRE_DEC_EXPRESSION = 86;
		public const int POST_INC_EXPRESSION = 87;
		public const int POST_DEC_EXPRESSION = 88;
		public const int TYPEOF_EXPRESSION = 89;
		public const int SIZEOF_EXPRESSION = 90;
		public const int ARRAY_INITIALIZER_EXPRESSION = 91;
		public const int ASSERT_STATEMENT = 92;
		public const int LABEL = 93;
		public const int PACKAGE_DECLARATION = 94;
		public const int CLASS_DECLARATION = 95;
		public const int INTERFACE_DECLARATION = 96;
		public const int STRUCT_DECLARATION = 97;
		public const int LOCAL_VARIABLE_DECLARATION = 98;
		public const int FORMAL_PARAMETER_DECLARATION = 99;
		public const int FIELD_DECLARATION = 100;
		public const int ENUM_DECLARATION = 101;
		public const int EVENT_DECLARATION = 102;
		public const int METHOD_DECLARATION = 103;
		public const int PROPERTY_DECLARATION = 104;
		public const int CONSTRUCTOR_DECLARATION = 105;
		/// <summary>
		/// Declarations otherwise fill 94 to 107, but this one is 145, one past
		/// METHOD_ACCESS_EXPRESSION, so a range check of 94 to 107 leaves destructors out.
		/// </summary>
		public const int DESTRUCTOR_DECLARATION = 145;
		public const int DELEGATE_DECLARATION = 106;
		public const int CLASS_INITIALIZER_DECLARATION = 107;
		/// <summary>
		/// Type kinds run without a gap from BAD_TYPE at 108 to PACKAGE_TYPE at 131, so a range
		/// test on that span matches exactly the type constants listed here.
		/// </summary>
		public const int BAD_TYPE = 108;
		public const int VOID_TYPE = 109;
		public const int BYTE_TYPE = 110;
		public const int UBYTE_TYPE = 111;
		public const int SHORT_TYPE = 112;
		public const int USHORT_TYPE = 113;
		public const int CHAR_TYPE = 114;
		public const int INT_TYPE = 115;
		public const int UINT_TYPE = 116;
		public const int LONG_TYPE = 117;
		public const int ULONG_TYPE = 118;
		public const int FLOAT_TYPE = 119;
		public const int DOUBLE_TYPE = 120;
		public const int BOOLEAN_TYPE = 121;
		public const int NULL_TYPE = 122;
		public const int CLASS_TYPE = 123;
		public const int STRUCT_TYPE = 124;
		public const int INTERFACE_TYPE = 125;
		public const int ENUM_TYPE = 126;
		public const int DELEGATE_TYPE = 127;
		public const int EVENT_TYPE = 128;
		public const int ARRAY_TYPE = 129;
		public const int DECIMAL_TYPE = 130;
		public const int PACKAGE_TYPE = 131;
		public const int ATTRIBUTE = 132;
		public const int MODIFIER = 133;
		public const int COMMENT = 134;
		public const int BAD_LITERAL_EXPRESSION = 135;
		public const int VALUE_EXPRESSION = 136;
		public const int UINT_LITERAL_EXPRESSION = 137;
		public const int ULONG_LITERAL_EXPRESSION = 138;
		public const int CLASS_ACCESS_EXPRESSION = 139;
		public const int GET_PROPERTY_EXPRESSION = 140;
		public const int SET_PROPERTY_EXPRESSION = 141;
		public const int ADD_EVENT_EXPRESSION = 142;
		public const int REMOVE_EVENT_EXPRESSION = 143;
		public const int METHOD_ACCESS_EXPRESSION = 144;
		public const int UNKNOWN_LANGUAGE = 0;
		public const int JAVA_LANGUAGE = 1;
		public const int CSHARP_LANGUAGE = 2;
		/// <summary>
		/// At -1 it lies outside 0 to 2, so it can never be mistaken for a concrete language code.
		/// </summary>
		public const int ANY_LANGUAGE = -1;
		/// <summary>
		/// Returns a kind code from the constants above; for example 29 is plain assignment and 30
		/// to 40 are the compound assignments.
		/// </summary>
		int getKind();
	
		AptObject getParent();
	
		AptObject[] getChildren();
	
		/// <summary>
		/// AptPosition extends Comparable, so the positions returned here can be used to order
		/// nodes by location.
		/// </summary>
		AptPosition getPosition();
	
		AptMethod getDeclaringMethod();
	
		AptClass getDeclaringClass();
	
		AptCompilationUnit getCompilationUnit();
	
		AptPackage getPackage();
	
		AptModel getModel();
	
		bool isReachable();
	
		/// <summary>
		/// visit hands this node to the visitor, and visitChildren is the separate step that passes
		/// the visitor on to the children.
		/// </summary>
		void  visit(AptVisitor visitor);
	
		void  visitChildren(AptVisitor vistor);
	
		AptClass[] getExceptions();
	
		AptDeclaration getTopScope();
	
		bool hasSources();
	
		AptComment getComment(bool before);
	
		/// <summary>
		/// Returned as System.Object, so callers must cast it to whatever type the implementation
		/// wraps.
		/// </summary>
		System.Object getUnderlyingObject();
	
		int getLanguage();
	}

}
