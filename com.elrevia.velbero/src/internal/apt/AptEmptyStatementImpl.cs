/*
 * Represents a statement that does nothing: it is built with kind 18, has no children of its own
 * and sends visitors to visitEmptyStatement.
 */
using System;
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptEmptyStatement;")]
	public class AptEmptyStatementImpl : AptStatementImpl, com.elrevia.velbero.apt.AptEmptyStatement
	{
		public AptEmptyStatementImpl(AptSourceAccessor sourceAccessor, System.Object ast) : base(sourceAccessor, 18, ast)
		{
		}
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitEmptyStatement(this);
		}
	}
}
