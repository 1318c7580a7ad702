// Stand-in for the platform's source-code model constants (com.tormera.openapi.sci): element
// kinds, element properties, statement kinds, directive kinds and argument passing modes, with the
// numbers the converter (com.elrevia.velbero SciToApt) and the resolver (com.elrevia.sci.csharp) rely on.
namespace com.tormera.openapi.sci
{
	public partial class SciElement_Kind
	{
		public const int CLASS = 1;
		public const int STRUCT = 2;
		public const int INTERFACE = 3;
		public const int ENUM = 4;
		public const int DELEGATE = 5;
		public const int EVENT = 6;
		public const int GETTER = 11;
		public const int SETTER = 12;
		public const int COMPOUND_MEMBER = 15;
		public const int INDEXER = 16;
		public const int ADDER = 17;
		public const int REMOVER = 18;
		public const int ATTRIBUTE = 19;
		public const int OPERATION = 20;
		public const int NAMESPACE = 21;
		public const int PARAMETER = 22;
		public const int LOCAL_VARIABLE = 23;
		public const int CONSTRUCTOR = 24;
		public const int DESTRUCTOR = 25;
	}

	public partial class SciClass_Kind
	{
		public const int CLASS = SciElement_Kind.CLASS;
		public const int STRUCT = SciElement_Kind.STRUCT;
		public const int INTERFACE = SciElement_Kind.INTERFACE;
		public const int CONSTANTS = SciElement_Kind.ENUM;
		public const int DELEGATE = SciElement_Kind.DELEGATE;
	}

	public partial class SciElement_Property
	{
		public const int PUBLIC = 0;
		public const int PRIVATE = 1;
		public const int PROTECTED = 2;
		public const int INTERNAL = 3;
		public const int PROTECTED_INTERNAL = 4;
		public const int INSTANCE = 7;
		public const int STATIC = 8;
		public const int FINAL = 9;
		public const int ABSTRACT = 10;
		public const int VIRTUAL = 11;
		public const int CONST = 12;
		public const int OVERRIDE = 13;
		/// <summary>Declared new (VB.NET: Shadows), hiding an inherited member.</summary>
		public const int NEW = 14;
		public const int READONLY = 15;
		public const int SEALED = 16;
		public const int VOLATILE = 24;
		public const int UNSAFE = 25;
		public const int EXPLICIT = 26;
		public const int IMPLICIT = 27;
		public const int EXTERN = 29;
		public const int OUT = 54;
		public const int REF = 56;
		public const int THIS = 57;
		public const int PARAMS = 59;
	}

	public partial class SciDotNetElement
	{
		public const int KIND_CLASS = SciElement_Kind.CLASS;
		public const int KIND_STRUCT = SciElement_Kind.STRUCT;
		public const int CLASS_PROPERTY_ISABSTRACT = SciElement_Property.ABSTRACT;
	}

	public partial class SciCSharpElement
	{
		public const int USING_DIRECTIVE = 1;
		public const int ALIAS_DIRECTIVE = 2;
	}

	public partial class SciStatement_Kind
	{
		public const int IF = 1;
		public const int FOR = 2;
		public const int WHILE = 3;
		public const int DO = 4;
		public const int SWITCH = 6;
		public const int CASE = 7;
		public const int BREAK = 8;
		public const int CONTINUE = 9;
		public const int GOTO = 10;
		public const int RETURN = 11;
		public const int DECLARATION = 12;
		public const int EXPRESSION = 13;
		public const int BLOCK = 14;
		public const int EMPTY = 15;
		public const int TRY = 17;
		public const int CATCH = 18;
		public const int FINALLY = 19;
		public const int THROW = 21;
		public const int LOCK = 22;
		public const int DEFAULT = 23;
		public const int EXPRESSION_LIST = 24;
		public const int CHECKED = 28;
		public const int UNCHECKED = 29;
		public const int UNSAFE = 30;
		public const int USING = 31;
		public const int FOREACH = 27;
		public const int FIXED = 26;
	}

	public partial class SciNetHelper_Fields
	{
		public const int PASS_BY_VALUE = 1;
		public const int PASS_BY_REF = 2;
		public const int PASS_OUT = 3;
	}
}

namespace com.elrevia.sci.jcparser
{
	/// <summary>Creation expression kinds as the C# front end reports them.</summary>
	public partial class SciExpressionKind
	{
		public const int NEW = com.tormera.openapi.sci.SciExpression.EXPRESSION_NEW_OBJECT;
		public const int NEWARRAY = com.tormera.openapi.sci.SciExpression.EXPRESSION_ARRAY_CREATION;
	}

	/// <summary>C#-specific expression kinds of the front end.</summary>
	public partial class Scicsharp
	{
		public const int CSHARP_ARRAY_ACCESS = com.tormera.openapi.sci.SciExpression.EXPRESSION_ARRAY_RANK;
	}
}
