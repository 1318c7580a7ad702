/*
 * Represents an if statement of kind 9 holding a condition, a then branch and an else branch, with
 * accessors returning them exactly as stored.
 */
using System;
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptIfStatement;")]
	public class AptIfStatementImpl : AptStatementImpl, com.elrevia.velbero.apt.AptIfStatement
	{
		private AptExpression condition;
		private AptStatement thenStmt;
		private AptStatement elseStmt;
		public virtual AptExpression getCondition()
		{
			return condition;
		}
		public virtual AptStatement getThenStatement()
		{
			return thenStmt;
		}
		public virtual AptStatement getElseStatement()
		{
			return elseStmt;
		}
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitIfStatement(this);
		}
		/// <summary>
		/// Children are visited condition first, then the then branch, then the else branch; the
		/// else branch is passed on even when it is null.
		/// </summary>
		public override void  visitChildren(AptVisitor visitor)
		{
			visitor.visitExpression(condition);
			visitor.visitStatement(thenStmt);
			visitor.visitStatement(elseStmt);
		}
		public AptIfStatementImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptExpression condition, AptStatement thenStmt, AptStatement elseStmt) : base(sourceAccessor, 9, ast)
		{
			this.condition = condition;
			this.thenStmt = thenStmt;
			this.elseStmt = elseStmt;
		}
	}
}
