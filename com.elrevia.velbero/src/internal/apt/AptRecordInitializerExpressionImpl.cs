/*
 * A record initializer expression: an object creation node that also carries assignment
 * expressions, which a visitor reaches after the creation's own children.
 */
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{

	[JavaInterfaces("1;com/elrevia/velbero/apt/AptRecordInitializerExpression;")]
	public class AptRecordInitializerExpressionImpl:AptObjectCreationExpressionImpl, com.elrevia.velbero.apt.AptRecordInitializerExpression
	{
		private com.elrevia.velbero.apt.AptAssignmentExpression[] initializers;
		public AptRecordInitializerExpressionImpl(AptSourceAccessor sourceAccessor, System.Object ast, com.elrevia.velbero.apt.AptType type, AptMethodReference constructor, com.elrevia.velbero.apt.AptExpression[] arguments, com.elrevia.velbero.apt.AptAssignmentExpression[] initializers) : base(sourceAccessor, ast, type, null, constructor, arguments)
		{
			this.initializers = initializers;
		}

		public virtual com.elrevia.velbero.apt.AptAssignmentExpression[] getInitializers()
		{
			return this.initializers;
		}

		public override  void  visit(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			// It has no dispatch of its own, so visitors handle it exactly as they handle the base
			// creation node.
			base.visit(visitor);
		}

		public override  void  visitChildren(com.elrevia.velbero.apt.AptVisitor visitor)
		{
			base.visitChildren(visitor);
			visitor.visitExpressions(this.initializers);
		}
	}
}
