/*
 * Represents an if statement of kind 9, holding its condition and its then and else branches, each
 * exposed unchanged by a getter.
 */
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptIfStatement;")]
	public class AptIfStatementImpl : AptStatementImpl, AptIfStatement
	{
		private AptExpression condition;
		private AptStatement thenStatement;
		private AptStatement elseStatement;

		public virtual AptExpression getCondition()
		{
			return condition;
		}

		public virtual AptStatement getThenStatement()
		{
			return thenStatement;
		}

		public virtual AptStatement getElseStatement()
		{
			return elseStatement;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitIfStatement(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			// Children are visited condition first, then the then branch, then the else branch;
			// the else branch is passed as stored, so an if built without one gives visitStatement
			// a null.
			visitor.visitExpression(condition);
			visitor.visitStatement(thenStatement);
			visitor.visitStatement(elseStatement);
		}

		public AptIfStatementImpl(object ast, AptExpression condition, AptStatement thenStmt, AptStatement elseStmt)
			:base(9, ast)
		{
			this.condition = condition;
			thenStatement = thenStmt;
			elseStatement = elseStmt;
		}
	}
}
