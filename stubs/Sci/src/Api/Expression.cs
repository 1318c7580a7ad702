// Stand-in for the platform's source-code model (com.tormera.openapi.sci): expressions. The kind
// numbers are the ones the converter (com.elrevia.velbero SciToApt) and the resolver (com.elrevia.sci.csharp) rely on.
namespace com.tormera.openapi.sci
{
	using com.tormera.openapi.sci.@enum;

	public abstract partial class SciExpression : SciObject
	{
		public const int EXPRESSION_ASSIGNMENT = 1;
		public const int EXPRESSION_PLUS_ASSIGN = 2;
		public const int EXPRESSION_MINUS_ASSIGN = 3;
		public const int EXPRESSION_MULTIPLY_ASSIGN = 4;
		public const int EXPRESSION_DIVIDE_ASSIGN = 5;
		public const int EXPRESSION_REMAINDER_ASSIGN = 6;
		public const int EXPRESSION_LEFT_SHIFT_ASSIGN = 7;
		public const int EXPRESSION_RIGHT_SHIFT_ASSIGN = 8;
		public const int EXPRESSION_AND_ASSIGN = 10;
		public const int EXPRESSION_OR_ASSIGN = 11;
		public const int EXPRESSION_EXCLUSIVE_OR_ASSIGN = 12;
		public const int EXPRESSION_INVOKE = 13;
		public const int EXPRESSION_LITERAL = 14;
		public const int EXPRESSION_CAST = 15;
		public const int EXPRESSION_REFERENCE = 16;
		public const int EXPRESSION_TYPENAME = 17;
		public const int EXPRESSION_ASSIGNED_TYPE = 18;
		public const int EXPRESSION_CONDITIONAL = 19;
		public const int EXPRESSION_NEW_OBJECT = 20;
		public const int EXPRESSION_ARRAY_CREATION = 21;
		public const int EXPRESSION_ELEMENT_ACCESS = 22;
		public const int EXPRESSION_CONDITIONAL_OR = 23;
		public const int EXPRESSION_CONDITIONAL_AND = 24;
		public const int EXPRESSION_LOGICAL_NOT = 26;
		public const int EXPRESSION_OR = 27;
		public const int EXPRESSION_AND = 28;
		public const int EXPRESSION_EXCLUSIVE_OR = 29;
		public const int EXPRESSION_COMPLEMENT = 30;
		public const int EXPRESSION_EQUAL = 31;
		public const int EXPRESSION_NOTEQUAL = 32;
		public const int EXPRESSION_RELATIONALGREATER = 33;
		public const int EXPRESSION_RELATIONALLESS = 34;
		public const int EXPRESSION_RELATIONALGREATEROREQUAL = 35;
		public const int EXPRESSION_RELATIONALLESSOREQUAL = 36;
		public const int EXPRESSION_TYPECOMPATIBLE = 37;
		public const int EXPRESSION_LEFT_SHIFT = 38;
		public const int EXPRESSION_RIGHT_SHIFT = 39;
		public const int EXPRESSION_PLUS = 41;
		public const int EXPRESSION_MINUS = 42;
		public const int EXPRESSION_DIVIDE = 43;
		public const int EXPRESSION_MULTIPLY = 44;
		public const int EXPRESSION_REMAINDER = 45;
		public const int EXPRESSION_UNARY_PLUS = 46;
		public const int EXPRESSION_NEGATE = 47;
		public const int EXPRESSION_PRE_INCREMENT = 48;
		public const int EXPRESSION_PRE_DECREMENT = 49;
		public const int EXPRESSION_POST_INCREMENT = 50;
		public const int EXPRESSION_POST_DECREMENT = 51;
		public const int EXPRESSION_PARENTHESIZED = 52;
		public const int EXPRESSION_MEMBER_ACCESS = 54;
		public const int EXPRESSION_SIZEOF = 60;
		public const int EXPRESSION_AS = 63;
		public const int EXPRESSION_TYPEOF = 71;
		public const int EXPRESSION_ARRAY_INITIALIZER = 72;
		public const int EXPRESSION_CHECKED = 75;
		public const int EXPRESSION_UNCHECKED = 76;
		public const int EXPRESSION_ARRAY_RANK = 77;
		public const int EXPRESSION_OMITTED_DIMENSION = 78;
		public const int EXPRESSION_ADDRESS_OF = 79;
		public const int EXPRESSION_DEREFERENCE = 80;

		public abstract int getKind();
		public abstract SciType getType();
		public abstract SciExpressionEnumeration operands();
		public abstract SciExpression getParent();
		public abstract string getText();
		public abstract string getLanguage();
		public abstract SciProject getProject();
		public abstract SciTextPositions getPositions();
		public abstract SciFile getContainingFile();
		public abstract SciScope getContainingScope();
	}

	public abstract partial class SciReferenceExpression : SciExpression, SciReference
	{
		public abstract SciElement getReferencedElement();
		public abstract string getReferenceText();
	}

	public abstract partial class SciMemberAccessExpression : SciReferenceExpression
	{
		public abstract SciExpression getObjectExpression();
		public abstract SciExpression getMemberExpression();
	}

	public abstract partial class SciTypeExpression : SciReferenceExpression, SciType
	{
		public abstract bool isNull();
		public abstract bool isVoid();
		public abstract bool isArray();
		public abstract string getCanonicalText();
	}

	public abstract partial class SciFunctionCallExpression : SciExpression
	{
		public abstract SciExpression getFunction();
		public abstract SciExpressionList getParameterList();
		/// <summary>The constructor for a constructor initializer (: base(...), : this(...)); else the enclosing expression, or the statement.</summary>
		public abstract SciObject getOwner();
	}

	public abstract partial class SciNewExpression : SciExpression
	{
	}

	public abstract partial class SciConstantExpression : SciExpression
	{
		public abstract object getValue();
	}

	public abstract partial class SciAssignmentExpression : SciExpression
	{
		public abstract SciExpression getLValue();
		public abstract SciExpression getRValue();
	}

	public abstract partial class SciTypeCastExpression : SciExpression
	{
		/// <summary>The target type expression (kind EXPRESSION_ASSIGNED_TYPE).</summary>
		public abstract SciExpression getCastTo();
	}
}
