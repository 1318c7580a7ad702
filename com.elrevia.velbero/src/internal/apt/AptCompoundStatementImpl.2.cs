/*
 * Represents a block of statements stored under the compound-statement kind. visit dispatches the
 * block to the visitor's compound-statement hook. visitChildren hands the whole statement array to
 * visitStatements in one call instead of visiting each item here.
 */
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptCompoundStatement;")]
	public class AptCompoundStatementImpl : AptStatementImpl, AptCompoundStatement
	{
		private AptStatement[] statements;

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
			visitor.visitStatements(statements);
		}
		public AptCompoundStatementImpl(System.Object ast, AptStatement[] statements)
			: base(AptKind.CompoundStatement, ast)
		{
			this.statements = statements;
		}
	}
}
