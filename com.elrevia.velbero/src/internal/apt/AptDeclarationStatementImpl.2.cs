/*
 * Represents a statement that introduces an array of declarations. The visitor first receives the
 * statement itself through visit. visitChildren then passes the whole array to visitDeclarations
 * in one call.
 */
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptDeclarationStatement;")]
	public class AptDeclarationStatementImpl : AptStatementImpl, AptDeclarationStatement
	{
		private AptDeclaration[] declarations;
		public AptDeclarationStatementImpl(System.Object ast, AptDeclaration[] declarations)
			: base(AptKind.DeclarationStatement, ast)
		{
			this.declarations = declarations;
		}

		public virtual AptDeclaration[] getDeclarations()
		{
			return declarations;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitDeclarationStatement(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			visitor.visitDeclarations(declarations);
		}
	}
}
