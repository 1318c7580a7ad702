/*
 * Represents an empty statement: a node with no children that records only its kind and syntax
 * object and dispatches to the visitor's empty-statement hook.
 */
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptEmptyStatement;")]
	public class AptEmptyStatementImpl : AptStatementImpl, AptEmptyStatement
	{
		public AptEmptyStatementImpl(System.Object ast)
			: base(AptKind.EmptyStatement, ast)
		{
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitEmptyStatement(this);
		}
	}
}
