/*
 * Statement node for an assert, kind 26, holding the condition, an argument and a method reference
 * returned by getAssertionErrorConstructor. Only the condition and the argument are visited as
 * children, condition first; the constructor reference is not visited.
 */
namespace com.elrevia.velbero.@internal.apt
{
	using AptAssertStatement = com.elrevia.velbero.apt.AptAssertStatement;
	using AptConstructorInvocationExpression = com.elrevia.velbero.apt.AptConstructorInvocationExpression;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptStatement = com.elrevia.velbero.apt.AptStatement;
	using AptVisitor = com.elrevia.velbero.apt.AptVisitor;

	public class AptAssertStatementImpl : AptStatementImpl, AptAssertStatement
	{
		private AptExpression condition;
		private AptExpression argument;
		private com.elrevia.velbero.apt.AptMethod constructor;

		public virtual AptExpression getCondition()
		{
			return condition;
		}

		public virtual AptExpression getArgument()
		{
			return argument;
		}

		public virtual com.elrevia.velbero.apt.AptMethod getAssertionErrorConstructor()
		{
			return constructor;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitAssertStatement(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			visitor.visitExpression(condition);
			// The argument is passed to the visitor whatever its stored value.
			visitor.visitExpression(argument);
		}

		public AptAssertStatementImpl(AptSourceAccessor sourceAccessor, object ast, AptExpression condition, AptExpression argument, com.elrevia.velbero.apt.AptMethod constructor):base(sourceAccessor, 26, ast)
		{
			this.condition = condition;
			this.argument = argument;
			this.constructor = constructor;
		}
	}
}
