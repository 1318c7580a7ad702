/*
 * Represents a foreach loop of kind 11, adding the iteration variable and the enumerated
 * collection to the shared loop base.
 */
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptForeachStatement;")]
	public class AptForeachStatementImpl : AptLoopStatementImpl, AptForeachStatement
	{
		private AptExpression collection;
		private AptVariable iteratorVariable;

		public virtual AptVariable getIteratorVariable()
		{
			return iteratorVariable;
		}

		public virtual AptExpression getEnumerableCollection()
		{
			return collection;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitForeachStatement(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			// Only the collection and the body are visited; the iterator variable is not handed to
			// the visitor.
			visitor.visitExpression(collection);
			visitor.visitStatement(body);
		}

		public AptForeachStatementImpl(object ast, AptVariable iterVar, AptExpression collection, AptStatement body)
			:base(11, ast, null, null, null, body, null)
		{
			iteratorVariable = iterVar;
			this.collection = collection;
		}
	}
}
