// Stands in for the source model's walks over code (Elrevia.SCI.SciCodeBlock.VisitStatements and
// VisitExpressions, SciVisitFlag) and its view of an object creation (SciNewExpression): a code
// block's statements and expressions, nested ones included, in source order.
namespace Elrevia.SCI
{
	public delegate void SciStatementVisitor(SciStatement statement);

	public delegate void SciExpressionVisitor(SciExpression expression);

	/// <summary>What a walk over a code block reaches besides its own statements.</summary>
	public partial class SciVisitFlag
	{
		/// <summary>The statements and expressions inside nested bodies (blocks, loops, branches).</summary>
		public const int VISIT_BODY_EXPRESSIONS = 1;
		/// <summary>The expressions of expression statements.</summary>
		public const int VISIT_EXPRESSION_STATEMENTS = 2;
		/// <summary>Return statements and their expressions.</summary>
		public const int VISIT_RETURN_STATEMENTS = 4;
	}

	public partial interface SciNewExpression : SciExpression
	{
		/// <summary>The type created.</summary>
		SciType Type { get; }
	}

	public static partial class SciCodeBlockVisits
	{
		public static void VisitStatements(this SciCodeBlock block, SciStatementVisitor visitor, int flags)
		{
			foreach (object node in com.tormera.openapi.sci.model.SciCodeWalk.Nodes(block, flags, false))
				visitor((SciStatement)node);
		}

		public static void VisitExpressions(this SciCodeBlock block, SciExpressionVisitor visitor, int flags)
		{
			foreach (object node in com.tormera.openapi.sci.model.SciCodeWalk.Nodes(block, flags, true))
				visitor((SciExpression)node);
		}
	}
}

namespace com.tormera.openapi.sci.model
{
	using System.Collections;
	using System.Linq;
	using Microsoft.CodeAnalysis;
	using Microsoft.CodeAnalysis.CSharp;
	using Microsoft.CodeAnalysis.CSharp.Syntax;

	internal static class SciCodeWalk
	{
		/// <summary>
		/// The statements (or expressions) of the block: without VISIT_BODY_EXPRESSIONS only the
		/// block's own statements; return statements only with VISIT_RETURN_STATEMENTS, expressions
		/// of expression statements only with VISIT_EXPRESSION_STATEMENTS.
		/// </summary>
		internal static IList Nodes(Elrevia.SCI.SciCodeBlock block, int flags, bool expressions)
		{
			ArrayList result = new ArrayList();
			SciStatementImpl owner = block as SciStatementImpl;
			if (owner == null)
				return result;
			bool nested = (flags & Elrevia.SCI.SciVisitFlag.VISIT_BODY_EXPRESSIONS) != 0;
			bool returns = (flags & Elrevia.SCI.SciVisitFlag.VISIT_RETURN_STATEMENTS) != 0;
			bool expressionStatements = (flags & Elrevia.SCI.SciVisitFlag.VISIT_EXPRESSION_STATEMENTS) != 0;
			foreach (SyntaxNode node in owner.syntax.DescendantNodes(n => nested || n == owner.syntax))
			{
				StatementSyntax statement = node as StatementSyntax;
				if (statement == null || (!returns && statement is ReturnStatementSyntax))
					continue;
				if (!expressions)
				{
					result.Add(owner.project.node(statement));
					continue;
				}
				if (statement is ExpressionStatementSyntax && !expressionStatements)
					continue;
				foreach (ExpressionSyntax expression in statement.ChildNodes().OfType<ExpressionSyntax>())
					foreach (ExpressionSyntax part in expression.DescendantNodesAndSelf(n => !(n is StatementSyntax)).OfType<ExpressionSyntax>())
					{
						object sci = owner.project.node(part);
						if (sci is Elrevia.SCI.SciExpression && !result.Contains(sci))
							result.Add(sci);
					}
			}
			return result;
		}
	}

	public partial class SciNewImpl : Elrevia.SCI.SciNewExpression
	{
		Elrevia.SCI.SciType Elrevia.SCI.SciNewExpression.Type { get { return getType() as Elrevia.SCI.SciType; } }
	}
}
