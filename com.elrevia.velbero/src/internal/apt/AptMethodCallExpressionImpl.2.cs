/*
 * Represents a method call: an optional target expression, a reference that resolves to the called
 * method, and the argument expressions.
 */
using System;
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptMethodCallExpression;")]
	public class AptMethodCallExpressionImpl : AptExpressionImpl, AptMethodCallExpression
	{
		private AptExpression target;
		private AptMethodReference methodRef;
		private AptExpression[] arguments;

		public virtual AptMethod getMethod()
		{
			// Resolves through the method reference on each call; getExceptions treats a null
			// result as EMPTY_CLASS_SET.
			return methodRef.getMethod();
		}

		public override AptDeclaration getReferencedDeclaration()
		{
			return (AptDeclaration)getMethod();
		}

		public virtual AptExpression getTarget()
		{
			return target;
		}

		public virtual AptExpression getReference()
		{
			return target;
		}

		public virtual AptExpression[] getArguments()
		{
			return arguments;
		}

		public override AptClass[] getExceptions()
		{
			AptDeclaration method = (AptDeclaration)getMethod();
			return method == null ? EMPTY_CLASS_SET : method.getExceptions();
		}

		public override bool hasSideEffect()
		{
			// Every call counts as having a side effect, whatever the callee.
			return true;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitMethodCallExpression(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			// The target is visited first, then the arguments in order.
			visitor.visitExpression(target);
			visitor.visitExpressions(arguments);
		}

		public override bool Equals(object o)
		{
			// Requires base equality first and only then casts the other object and compares
			// method references; target and arguments are not compared here.
			return base.Equals(o) && methodRef.Equals(((AptMethodCallExpressionImpl)o).methodRef);
		}

		public AptMethodCallExpressionImpl(int kind, object ast, AptType type, AptExpression target, AptMethodReference methodRef, AptExpression[] arguments)
			:base(kind, ast, type)
		{
			this.target = target;
			this.methodRef = methodRef;
			this.arguments = arguments;
		}
	}
}
