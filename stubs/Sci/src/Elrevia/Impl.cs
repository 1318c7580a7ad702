// Stand-in for the platform's .NET source-code model (Elrevia.SCI): the model classes of
// com.tormera.openapi.sci seen through the Elrevia.SCI interfaces.
namespace com.tormera.openapi.sci
{
	using System.Collections;
	using com.tormera.openapi.sci.@enum;

	public abstract partial class SciExpression : Elrevia.SCI.SciExpression
	{
		private IDictionary userData;

		internal static IList list(java.util.Enumeration e)
		{
			ArrayList result = new ArrayList();
			while (e.hasMoreElements())
			{
				result.Add(e.nextElement());
			}
			return result;
		}

		string Elrevia.SCI.SciObject.GetText() { return getText(); }
		Elrevia.SCI.SciProject Elrevia.SCI.SciObject.Project { get { return (Elrevia.SCI.SciProject)getProject(); } }
		Elrevia.SCI.SciFile Elrevia.SCI.SciObject.ContainingFile { get { return (Elrevia.SCI.SciFile)getContainingFile(); } }
		Elrevia.SCI.SciTextPositions Elrevia.SCI.SciObject.Positions { get { return (Elrevia.SCI.SciTextPositions)getPositions(); } }
		int Elrevia.SCI.SciExpression.Kind { get { return getKind(); } }
		IEnumerable Elrevia.SCI.SciExpression.Operands { get { return list(operands()); } }
		IDictionary Elrevia.SCI.SciExpression.UserData { get { return userData ?? (userData = new Hashtable()); } }
	}
}

namespace com.tormera.openapi.sci.model
{
	using System.Collections;
	using com.tormera.openapi.sci;

	public partial class SciModelImpl : Elrevia.SCI.SciModel
	{
		IEnumerable Elrevia.SCI.SciModel.Projects { get { return SciExpression.list(projects()); } }
	}

	public partial class SciTextPositionsImpl : Elrevia.SCI.SciTextPositions
	{
		int Elrevia.SCI.SciTextPositions.StartOffset { get { return getStartOffset(); } }
		int Elrevia.SCI.SciTextPositions.EndOffset { get { return getEndOffset(); } }
	}

	public partial class SciProjectImpl : Elrevia.SCI.SciProject
	{
		string Elrevia.SCI.SciObject.GetText() { return getText(); }
		Elrevia.SCI.SciProject Elrevia.SCI.SciObject.Project { get { return this; } }
		Elrevia.SCI.SciFile Elrevia.SCI.SciObject.ContainingFile { get { return null; } }
		Elrevia.SCI.SciTextPositions Elrevia.SCI.SciObject.Positions { get { return null; } }
		string Elrevia.SCI.SciProject.Name { get { return getName(); } }
		Elrevia.SCI.SciNamespace Elrevia.SCI.SciProject.RootNamespace { get { return (Elrevia.SCI.SciNamespace)getRootNamespace(); } }
		Elrevia.SCI.SciFile Elrevia.SCI.SciProject.FindFile(string path) { return (Elrevia.SCI.SciFile)findFile(path); }
	}

	public partial class SciFileImpl : Elrevia.SCI.SciFile
	{
		string Elrevia.SCI.SciObject.GetText() { return getText(); }
		Elrevia.SCI.SciProject Elrevia.SCI.SciObject.Project { get { return project; } }
		Elrevia.SCI.SciFile Elrevia.SCI.SciObject.ContainingFile { get { return this; } }
		Elrevia.SCI.SciTextPositions Elrevia.SCI.SciObject.Positions { get { return (Elrevia.SCI.SciTextPositions)getPositions(); } }
		string Elrevia.SCI.SciFile.FileName { get { return getQualifiedName(); } }
		IEnumerable Elrevia.SCI.SciFile.Objects { get { return SciExpression.list(objects()); } }
	}

	public partial class SciElementImpl : Elrevia.SCI.SciElement
	{
		string Elrevia.SCI.SciObject.GetText() { return getText(); }
		Elrevia.SCI.SciProject Elrevia.SCI.SciObject.Project { get { return project; } }
		Elrevia.SCI.SciFile Elrevia.SCI.SciObject.ContainingFile { get { return (Elrevia.SCI.SciFile)getContainingFile(); } }
		Elrevia.SCI.SciTextPositions Elrevia.SCI.SciObject.Positions { get { return (Elrevia.SCI.SciTextPositions)getPositions(); } }
		int Elrevia.SCI.SciElement.Kind { get { return getKind(); } }
		string Elrevia.SCI.SciElement.Name { get { return getName(); } }
		string Elrevia.SCI.SciElement.QualifiedName { get { return getQualifiedName(); } }
		Elrevia.SCI.SciClass Elrevia.SCI.SciElement.ContainingClass { get { return (Elrevia.SCI.SciClass)getContainingClass(); } }
		bool Elrevia.SCI.SciElement.Deleted { get { return false; } }
	}

	public partial class SciNamespaceImpl : Elrevia.SCI.SciNamespace
	{
	}

	public partial class SciClassImpl : Elrevia.SCI.SciClass
	{
		IEnumerable Elrevia.SCI.SciClass.Members { get { return declared(); } }
		Elrevia.SCI.SciInheritanceList Elrevia.SCI.SciClass.ExtendsList { get { return (Elrevia.SCI.SciInheritanceList)getExtendsList(); } }
		Elrevia.SCI.SciInheritanceList Elrevia.SCI.SciClass.ImplementsList { get { return (Elrevia.SCI.SciInheritanceList)getImplementsList(); } }
	}

	public partial class SciOperationImpl : Elrevia.SCI.SciMember
	{
	}

	public partial class SciCompoundMemberImpl : Elrevia.SCI.SciMember
	{
	}

	public partial class SciVariableImpl : Elrevia.SCI.SciVariable
	{
		Elrevia.SCI.SciType Elrevia.SCI.SciVariable.Type { get { return (Elrevia.SCI.SciType)getType(); } }
		Elrevia.SCI.SciExpression Elrevia.SCI.SciVariable.InitialValue { get { return getInitialValue(); } }
	}

	public partial class SciFieldImpl : Elrevia.SCI.SciMember
	{
	}

	public partial class SciParameterImpl : Elrevia.SCI.SciParameter
	{
	}

	public partial class SciTypeImpl : Elrevia.SCI.SciType
	{
		string Elrevia.SCI.SciObject.GetText() { return getText(); }
		Elrevia.SCI.SciProject Elrevia.SCI.SciObject.Project { get { return project; } }
		Elrevia.SCI.SciFile Elrevia.SCI.SciObject.ContainingFile { get { return (Elrevia.SCI.SciFile)getContainingFile(); } }
		Elrevia.SCI.SciTextPositions Elrevia.SCI.SciObject.Positions { get { return (Elrevia.SCI.SciTextPositions)getPositions(); } }
		Elrevia.SCI.SciElement Elrevia.SCI.SciReference.ReferencedElement { get { return (Elrevia.SCI.SciElement)getReferencedElement(); } set { throw new System.NotSupportedException(); } }
		string Elrevia.SCI.SciType.GetCanonicalText() { return getCanonicalText(); }
	}

	public partial class SciInheritanceListImpl : Elrevia.SCI.SciInheritanceList
	{
		string Elrevia.SCI.SciObject.GetText() { return getText(); }
		Elrevia.SCI.SciProject Elrevia.SCI.SciObject.Project { get { return (Elrevia.SCI.SciProject)getProject(); } }
		Elrevia.SCI.SciFile Elrevia.SCI.SciObject.ContainingFile { get { return (Elrevia.SCI.SciFile)getContainingFile(); } }
		Elrevia.SCI.SciTextPositions Elrevia.SCI.SciObject.Positions { get { return null; } }
		IEnumerable Elrevia.SCI.SciInheritanceList.Inheritences { get { return items; } }
	}

	public partial class SciStatementImpl : Elrevia.SCI.SciStatement
	{
		string Elrevia.SCI.SciObject.GetText() { return getText(); }
		Elrevia.SCI.SciProject Elrevia.SCI.SciObject.Project { get { return project; } }
		Elrevia.SCI.SciFile Elrevia.SCI.SciObject.ContainingFile { get { return (Elrevia.SCI.SciFile)getContainingFile(); } }
		Elrevia.SCI.SciTextPositions Elrevia.SCI.SciObject.Positions { get { return (Elrevia.SCI.SciTextPositions)getPositions(); } }
		int Elrevia.SCI.SciStatement.Kind { get { return getKind(); } }
	}

	public partial class SciBlockImpl : Elrevia.SCI.SciCodeBlock, Elrevia.SCI.SciCompoundStatement
	{
		IEnumerable Elrevia.SCI.SciCodeBlock.Statements { get { return SciExpression.list(statements()); } }
		Elrevia.SCI.SciCodeBlock Elrevia.SCI.SciCompoundStatement.CodeBlock { get { return this; } }
	}

	public partial class SciSwitchBlockImpl : Elrevia.SCI.SciCodeBlock
	{
		IEnumerable Elrevia.SCI.SciCodeBlock.Statements { get { return SciExpression.list(statements()); } }
	}

	public partial class SciArrowStatementImpl : Elrevia.SCI.SciReturnStatement, Elrevia.SCI.SciExpressionStatement
	{
		Elrevia.SCI.SciExpression Elrevia.SCI.SciReturnStatement.ReturnExpression { get { return getReturnExpression(); } }
		Elrevia.SCI.SciExpression Elrevia.SCI.SciExpressionStatement.Expression { get { return getExpression(); } }
	}

	public partial class SciIfStatementImpl : Elrevia.SCI.SciIfStatement
	{
		Elrevia.SCI.SciExpression Elrevia.SCI.SciIfStatement.Condition { get { return getCondition(); } }
	}

	public partial class SciLoopStatementImpl : Elrevia.SCI.SciLoopStatement
	{
		Elrevia.SCI.SciStatement Elrevia.SCI.SciLoopStatement.Initialization { get { return (Elrevia.SCI.SciStatement)getInitialization(); } }
		Elrevia.SCI.SciExpression Elrevia.SCI.SciLoopStatement.RepeatCondition { get { return getRepeatCondition(); } }
		Elrevia.SCI.SciStatement Elrevia.SCI.SciLoopStatement.Iteration { get { return (Elrevia.SCI.SciStatement)getIteration(); } }
		Elrevia.SCI.SciStatement Elrevia.SCI.SciLoopStatement.BodyStatement { get { return (Elrevia.SCI.SciStatement)getBodyStatement(); } }
	}

	public partial class SciForeachStatementImpl : Elrevia.SCI.SciForeachStatement
	{
		Elrevia.SCI.SciExpression Elrevia.SCI.SciForeachStatement.Expression { get { return getExpression(); } }
		Elrevia.SCI.SciStatement Elrevia.SCI.SciForeachStatement.BodyStatement { get { return (Elrevia.SCI.SciStatement)getBodyStatement(); } }
	}

	public partial class SciSwitchStatementImpl : Elrevia.SCI.SciSwitchStatement
	{
		Elrevia.SCI.SciCodeBlock Elrevia.SCI.SciCompoundStatement.CodeBlock { get { return (Elrevia.SCI.SciCodeBlock)getCodeBlock(); } }
		Elrevia.SCI.SciExpression Elrevia.SCI.SciSwitchStatement.Expression { get { return getExpression(); } }
	}

	public partial class SciCaseStatementImpl : Elrevia.SCI.SciCaseStatement
	{
		Elrevia.SCI.SciExpression Elrevia.SCI.SciCaseStatement.Expression { get { return getExpression(); } }
	}

	public partial class SciReturnStatementImpl : Elrevia.SCI.SciReturnStatement
	{
		Elrevia.SCI.SciExpression Elrevia.SCI.SciReturnStatement.ReturnExpression { get { return getReturnExpression(); } }
	}

	public partial class SciDeclarationStatementImpl : Elrevia.SCI.SciDeclarationStatement
	{
		IEnumerable Elrevia.SCI.SciDeclarationStatement.Elements { get { return SciExpression.list(elements()); } }
	}

	public partial class SciExpressionStatementImpl : Elrevia.SCI.SciExpressionStatement, Elrevia.SCI.SciThrowStatement
	{
		Elrevia.SCI.SciExpression Elrevia.SCI.SciExpressionStatement.Expression { get { return getExpression(); } }
		Elrevia.SCI.SciExpression Elrevia.SCI.SciThrowStatement.Expression { get { return getExpression(); } }
	}

	public partial class SciExpressionListStatementImpl : Elrevia.SCI.SciExpressionListStatement
	{
		IEnumerable Elrevia.SCI.SciExpressionListStatement.Expressions { get { return SciExpression.list(expressions()); } }
	}

	public partial class SciTryStatementImpl : Elrevia.SCI.SciTryStatement
	{
		IEnumerable Elrevia.SCI.SciTryStatement.CatchBlocks { get { return SciExpression.list(catchBlocks()); } }
		Elrevia.SCI.SciStatement Elrevia.SCI.SciTryStatement.FinallyBlock { get { return (Elrevia.SCI.SciStatement)getFinallyBlock(); } }
	}

	public partial class SciCatchBlockStatementImpl : Elrevia.SCI.SciCatchBlockStatement
	{
		Elrevia.SCI.SciCodeBlock Elrevia.SCI.SciCompoundStatement.CodeBlock { get { return (Elrevia.SCI.SciCodeBlock)getCodeBlock(); } }
	}

	public partial class SciParametrizedStatementImpl : Elrevia.SCI.SciParametrizedStatement
	{
		Elrevia.SCI.SciObject Elrevia.SCI.SciParametrizedStatement.ParameterObject { get { return (Elrevia.SCI.SciObject)getParameterObject(); } }
		Elrevia.SCI.SciStatement Elrevia.SCI.SciParametrizedStatement.BodyStatement { get { return (Elrevia.SCI.SciStatement)getBodyStatement(); } }
	}

	public partial class SciParametrizedCompoundStatementImpl : Elrevia.SCI.SciCompoundStatement
	{
		Elrevia.SCI.SciCodeBlock Elrevia.SCI.SciCompoundStatement.CodeBlock { get { return (Elrevia.SCI.SciCodeBlock)getCodeBlock(); } }
	}

	public partial class SciRefImpl : Elrevia.SCI.SciReferenceExpression
	{
		Elrevia.SCI.SciElement Elrevia.SCI.SciReference.ReferencedElement { get { return (Elrevia.SCI.SciElement)getReferencedElement(); } set { throw new System.NotSupportedException(); } }
	}

	public partial class SciMemberAccessImpl : Elrevia.SCI.SciMemberAccessExpression
	{
		Elrevia.SCI.SciExpression Elrevia.SCI.SciMemberAccessExpression.ObjectExpression { get { return getObjectExpression(); } }
		Elrevia.SCI.SciExpression Elrevia.SCI.SciMemberAccessExpression.MemberExpression { get { return getMemberExpression(); } }
	}

	public partial class SciCallImpl : Elrevia.SCI.SciFunctionCallExpression
	{
	}

	public partial class SciConstantImpl : Elrevia.SCI.SciConstantExpression
	{
	}

	public partial class SciAssignImpl : Elrevia.SCI.SciAssignmentExpression
	{
		Elrevia.SCI.SciExpression Elrevia.SCI.SciAssignmentExpression.LValue { get { return getLValue(); } }
		Elrevia.SCI.SciExpression Elrevia.SCI.SciAssignmentExpression.RValue { get { return getRValue(); } }
	}

	public partial class SciCastImpl : Elrevia.SCI.SciTypeCastExpression
	{
		Elrevia.SCI.SciExpression Elrevia.SCI.SciTypeCastExpression.CastWhat { get { return (SciExpression)core.project.node(operand); } }
	}
}
