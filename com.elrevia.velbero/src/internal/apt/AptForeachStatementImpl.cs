/*
 * Represents a foreach loop over a collection expression, passing only the body to the loop base
 * class and keeping the iterator variable, an optional iterator expression and the collection
 * itself.
 */
using System;
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptForeachStatement;")]
	public class AptForeachStatementImpl : AptLoopStatementImpl, com.elrevia.velbero.apt.AptForeachStatement
	{
		private AptExpression collection;
		private AptVariable iterVar;
		private AptExpression iterExpr;
		private bool localVarable;
		
		public virtual AptVariable getIteratorVariable()
		{
			return iterVar;
		}
		public virtual AptExpression getEnumerableCollection()
		{
			return collection;
		}
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitForeachStatement(this);
		}
		/// <summary>
		/// Visits the collection, then the iterator expression if present, then the body, and only
		/// last the iterator variable, which is skipped unless setLocalVarable(true) was called;
		/// the constructor starts the flag false.
		/// </summary>
		public override void  visitChildren(AptVisitor visitor)
		{
			visitor.visitExpression(collection);
			if (iterExpr != null)
			{
				visitor.visitExpression(iterExpr);
			}
			visitor.visitStatement(body);
			if (localVarable)
			{
				visitor.visitVariable(iterVar);
			}
		}
		public AptForeachStatementImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptVariable iterVar, AptExpression iterExpr, AptExpression collection, AptStatement body) : base(sourceAccessor, 11, ast, null, null, null, body, null)
		{
			this.iterVar = iterVar;
			this.iterExpr = iterExpr;
			this.collection = collection;
			localVarable = false;
		}
		public virtual void  setLocalVarable(bool localVarable)
		{
			this.localVarable = localVarable;
		}
	}
}
