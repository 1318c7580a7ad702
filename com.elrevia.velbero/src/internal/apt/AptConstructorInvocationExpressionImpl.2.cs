/*
 * Represents a this(...) or super(...) constructor call as a method call node of void type. It
 * passes null before the constructor reference and arguments to the method call base. A single
 * flag decides which form it is, so isSuperCall and isThisCall always return opposite values.
 */
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptConstructorInvocationExpression;")]
	public class AptConstructorInvocationExpressionImpl : AptMethodCallExpressionImpl, AptConstructorInvocationExpression
	{
		private bool isSuper;

		public virtual bool isSuperCall()
		{
			return isSuper;
		}

		public virtual bool isThisCall()
		{
			return !isSuper;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitConstructorInvocationExpression(this);
		}

		public AptConstructorInvocationExpressionImpl(System.Object ast, bool isSuper, AptMethodReference constructor, AptExpression[] arguments)
			: base(AptKind.ConstructorInvocationExpression, ast, AptTypeImpl.Void, null, constructor, arguments)
		{
			this.isSuper = isSuper;
		}
	}
}
