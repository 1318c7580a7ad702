/*
 * Statement node for a braced block: it stores the inner statements in order and hands the whole
 * array to the visitor in one call.
 */
using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

	/// <summary>
	/// Description of a compound statement (a block of statements with a new scope, also called code block).
	/// The surrounding accolades { and } are not part of the blocks description.
	/// </summary>
	public class AptCompoundStatementImpl : AptStatementImpl, AptCompoundStatement
	{
		private readonly AptStatement[] statements;
		public virtual AptStatement[] getStatements()
		{
			return statements;
		}
		public override void visit(AptVisitor visitor)
		{
			visitor.visitCompoundStatement(this);
		}
		public override void visitChildren(AptVisitor visitor)
		{
			// The array is passed as one unit rather than element by element.
			visitor.visitStatements(statements);
		}

		public AptCompoundStatementImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptStatement[] statements) : base(sourceAccessor, 17, ast)
		{
			this.statements = statements;
		}
	}
}
