// Stand-in for the platform's source-code model interfaces (com.tormera.openapi.sci): code
// blocks, statements and expressions. Kind numbers are in SciStatement_Kind and SciExpression.
namespace com.tormera.openapi.sci
{
	using com.tormera.openapi.sci.@enum;

	public partial interface SciCodeBlock : SciScope
	{
		/// <summary>The function, accessor, catch clause or statement the block belongs to.</summary>
		SciObject getOwner();
		SciStatementEnumeration statements();
	}

	public partial interface SciStatement : SciScope
	{
		int getKind();
	}

	public partial interface SciCompoundStatement : SciStatement
	{
		SciCodeBlock getCodeBlock();
	}

	public partial interface SciIfStatement : SciStatement
	{
		SciExpression getCondition();
		SciStatement getThenStatement();
		SciStatement getElseStatement();
	}

	public partial interface SciLoopStatement : SciStatement
	{
		SciStatement getInitialization();
		SciExpression getRepeatCondition();
		SciStatement getIteration();
		SciStatement getBodyStatement();
	}

	public partial interface SciSwitchStatement : SciCompoundStatement
	{
		SciExpression getExpression();
	}

	public partial interface SciCaseStatement : SciStatement
	{
		SciExpression getExpression();
	}

	public partial interface SciFlowChangeStatement : SciStatement
	{
		SciStatement getTargetStatement();
	}

	public partial interface SciReturnStatement : SciStatement
	{
		SciExpression getReturnExpression();
	}

	public partial interface SciDeclarationStatement : SciStatement
	{
		SciElementEnumeration elements();
	}

	public partial interface SciExpressionStatement : SciStatement
	{
		SciExpression getExpression();
	}

	public partial interface SciExpressionListStatement : SciStatement
	{
		SciExpressionEnumeration expressions();
	}

	public partial interface SciTryStatement : SciStatement
	{
		SciStatement getTryBlock();
		SciStatementEnumeration catchBlocks();
		SciStatement getFinallyBlock();
	}

	public partial interface SciCatchBlockStatement : SciCompoundStatement
	{
		SciVariable getParameter();
	}

	public partial interface SciThrowStatement : SciStatement
	{
		SciExpression getExpression();
	}

	public partial interface SciAssertStatement : SciStatement
	{
		SciExpression getCondition();
		SciExpression getError();
	}

	/// <summary>lock, using, fixed, checked: a parameter (expression or declaration) and a body.</summary>
	public partial interface SciParametrizedStatement : SciStatement
	{
		SciObject getParameterObject();
		SciStatement getBodyStatement();
	}

	public partial interface SciParametrizedCompoundStatement : SciCompoundStatement
	{
	}

	public partial interface SciForeachStatement : SciStatement
	{
		SciVariable getParameter();
		SciExpression getExpression();
		SciStatement getBodyStatement();
	}

	public partial interface SciExpressionList : SciObject
	{
		SciExpressionEnumeration expressions();
	}

}

namespace Elrevia.SCI
{
	public partial interface SciElement
	{
		/// <summary>Names the declaration anew in its source files: each part of a class with its constructors and destructor, each declaration of a namespace.</summary>
		void Rename(string name);
		/// <summary>Takes each declaration of the element, with the comments before it, out of its source file; a file left blank goes.</summary>
		void Remove();
		/// <summary>Writes its type ("TypeName", an operation's return type), parameters ("Params", as written), visibility ("Visibility"), abstract, override, static and sealed modifiers ("$abstract", "Override", "Static", "Sealed"), a field's const and readonly ("Const", "ReadOnlyModifier"; a const in the place of static) or a type's bases ("ExtendsText", "ImplementsText", as written) into the declaration.</summary>
		void Declare(string property, string value);
	}

	public partial interface SciClass
	{
		/// <summary>Adds the type to the class's base list (a class first), or takes it out.</summary>
		void Inherit(SciClass type, bool inherits);
	}

	public partial interface SciNamespace
	{
		/// <summary>Declares a namespace of that name inside this one, in a new file named after it in this namespace's folder.</summary>
		SciNamespace AddNamespace(string name);
	}
}
