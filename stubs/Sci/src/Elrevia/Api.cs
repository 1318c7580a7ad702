// Stand-in for the platform's .NET source-code model interfaces (Elrevia.SCI): the same model as
// com.tormera.openapi.sci, seen through properties. Implemented by the classes in ../Model
// (Impl.cs beside this file).
namespace Elrevia.SCI
{
	using System.Collections;

	public static partial class SciModelAccess
	{
		/// <summary>The current model (the one com.tormera.openapi.sci.SciModelAccess opened last), read again when its files changed.</summary>
		public static SciModel Model
		{
			get
			{
				com.tormera.openapi.sci.SciModelAccess.followFiles();
				return com.tormera.openapi.sci.SciModelAccess.getModel() as SciModel;
			}
		}
	}

	public partial interface SciModel
	{
		IEnumerable Projects { get; }
	}

	public partial interface SciObject
	{
		string GetText();
		SciProject Project { get; }
		SciFile ContainingFile { get; }
		SciTextPositions Positions { get; }
	}

	public partial interface SciTextPositions
	{
		int StartOffset { get; }
		int EndOffset { get; }
	}

	public partial interface SciProject : SciObject
	{
		string Name { get; }
		SciNamespace RootNamespace { get; }
		SciFile FindFile(string path);
	}

	public partial interface SciFile : SciObject
	{
		string FileName { get; }
		IEnumerable Objects { get; }
	}

	public partial interface SciElement : SciObject
	{
		int Kind { get; }
		string Name { get; }
		string QualifiedName { get; }
		SciClass ContainingClass { get; }
		/// <summary>True once the element is gone from the sources (never, for a model read from files).</summary>
		bool Deleted { get; }
	}

	public partial interface SciNamespace : SciElement
	{
	}

	public partial interface SciReference : SciObject
	{
		SciElement ReferencedElement { get; set; }
	}

	public partial interface SciType : SciReference
	{
		string GetCanonicalText();
	}

	public partial interface SciInheritanceList : SciObject
	{
		IEnumerable Inheritences { get; }
	}

	public partial interface SciClass : SciElement
	{
		IEnumerable Members { get; }
		SciInheritanceList ExtendsList { get; }
		SciInheritanceList ImplementsList { get; }
	}

	public partial interface SciMember : SciElement
	{
	}

	public partial interface SciVariable : SciElement
	{
		SciType Type { get; }
		SciExpression InitialValue { get; }
	}

	public partial interface SciParameter : SciVariable
	{
	}

	public partial interface SciCodeBlock : SciObject
	{
		IEnumerable Statements { get; }
	}

	public partial interface SciStatement : SciObject
	{
		int Kind { get; }
	}

	public partial interface SciCompoundStatement : SciStatement
	{
		SciCodeBlock CodeBlock { get; }
	}

	public partial interface SciIfStatement : SciStatement
	{
		SciExpression Condition { get; }
	}

	public partial interface SciLoopStatement : SciStatement
	{
		SciStatement Initialization { get; }
		SciExpression RepeatCondition { get; }
		SciStatement Iteration { get; }
		SciStatement BodyStatement { get; }
	}

	public partial interface SciForeachStatement : SciStatement
	{
		SciExpression Expression { get; }
		SciStatement BodyStatement { get; }
	}

	public partial interface SciSwitchStatement : SciCompoundStatement
	{
		SciExpression Expression { get; }
	}

	public partial interface SciCaseStatement : SciStatement
	{
		SciExpression Expression { get; }
	}

	public partial interface SciReturnStatement : SciStatement
	{
		SciExpression ReturnExpression { get; }
	}

	public partial interface SciThrowStatement : SciStatement
	{
		SciExpression Expression { get; }
	}

	public partial interface SciExpressionStatement : SciStatement
	{
		SciExpression Expression { get; }
	}

	public partial interface SciExpressionListStatement : SciStatement
	{
		IEnumerable Expressions { get; }
	}

	public partial interface SciDeclarationStatement : SciStatement
	{
		IEnumerable Elements { get; }
	}

	public partial interface SciTryStatement : SciStatement
	{
		IEnumerable CatchBlocks { get; }
		SciStatement FinallyBlock { get; }
	}

	public partial interface SciCatchBlockStatement : SciCompoundStatement
	{
	}

	public partial interface SciParametrizedStatement : SciStatement
	{
		SciObject ParameterObject { get; }
		SciStatement BodyStatement { get; }
	}

	public partial interface SciExpression : SciObject
	{
		int Kind { get; }
		IEnumerable Operands { get; }
		/// <summary>Values callers attach to the expression.</summary>
		IDictionary UserData { get; }
	}

	public partial interface SciReferenceExpression : SciExpression, SciReference
	{
	}

	public partial interface SciMemberAccessExpression : SciExpression
	{
		SciExpression ObjectExpression { get; }
		SciExpression MemberExpression { get; }
	}

	public partial interface SciFunctionCallExpression : SciExpression
	{
	}

	public partial interface SciConstantExpression : SciExpression
	{
	}

	public partial interface SciAssignmentExpression : SciExpression
	{
		SciExpression LValue { get; }
		SciExpression RValue { get; }
	}

	public partial interface SciTypeCastExpression : SciExpression
	{
		SciExpression CastWhat { get; }
	}

	/// <summary>Statement kinds (the numbers of com.tormera.openapi.sci.SciStatement_Kind).</summary>
	public partial class SciStatementKind
	{
		public const int ForStatement = com.tormera.openapi.sci.SciStatement_Kind.FOR;
		public const int WhileStatement = com.tormera.openapi.sci.SciStatement_Kind.WHILE;
		public const int DoWhileStatement = com.tormera.openapi.sci.SciStatement_Kind.DO;
		public const int Empty = com.tormera.openapi.sci.SciStatement_Kind.EMPTY;
		public const int Default = com.tormera.openapi.sci.SciStatement_Kind.DEFAULT;
		public const int ForeachStatement = com.tormera.openapi.sci.SciStatement_Kind.FOREACH;
	}

	/// <summary>Expression kinds (the numbers of com.tormera.openapi.sci.SciExpression).</summary>
	public partial class SciExpressionKind
	{
		public const int Invocation = com.tormera.openapi.sci.SciExpression.EXPRESSION_INVOKE;
		public const int New = com.tormera.openapi.sci.SciExpression.EXPRESSION_NEW_OBJECT;
		public const int NewExpression = com.tormera.openapi.sci.SciExpression.EXPRESSION_NEW_OBJECT;
		public const int NEW = com.tormera.openapi.sci.SciExpression.EXPRESSION_NEW_OBJECT;
		public const int NEWARRAY = com.tormera.openapi.sci.SciExpression.EXPRESSION_ARRAY_CREATION;
		public const int Index = com.tormera.openapi.sci.SciExpression.EXPRESSION_ELEMENT_ACCESS;
		public const int Parentheses = com.tormera.openapi.sci.SciExpression.EXPRESSION_PARENTHESIZED;
		public const int AddressOf = com.tormera.openapi.sci.SciExpression.EXPRESSION_ADDRESS_OF;
		public const int Dereference = com.tormera.openapi.sci.SciExpression.EXPRESSION_DEREFERENCE;
	}

	/// <summary>Element kinds (the numbers of com.tormera.openapi.sci.SciElement_Kind).</summary>
	public partial class SciElementKind
	{
		public const int CLASS = com.tormera.openapi.sci.SciElement_Kind.CLASS;
		public const int STRUCT = com.tormera.openapi.sci.SciElement_Kind.STRUCT;
		public const int INTERFACE = com.tormera.openapi.sci.SciElement_Kind.INTERFACE;
		public const int ENUM = com.tormera.openapi.sci.SciElement_Kind.ENUM;
		public const int DELEGATE = com.tormera.openapi.sci.SciElement_Kind.DELEGATE;
		public const int Constructor = com.tormera.openapi.sci.SciElement_Kind.CONSTRUCTOR;
		public const int Destructor = com.tormera.openapi.sci.SciElement_Kind.DESTRUCTOR;
		public const int PropertyGetAccessor = com.tormera.openapi.sci.SciElement_Kind.GETTER;
		public const int PropertySetAccessor = com.tormera.openapi.sci.SciElement_Kind.SETTER;
	}
}
