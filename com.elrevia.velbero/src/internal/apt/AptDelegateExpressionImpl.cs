/*
 * Models a delegate expression whose target method comes either from a method reference given at
 * construction or from a body attached later with setMethod; traversal visits the inherited
 * children and then that method.
 */
using System;
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptDelegateExpression;")]
	public class AptDelegateExpressionImpl : AptExpressionImpl, com.elrevia.velbero.apt.AptDelegateExpression
	{
		private AptMethodReference method;
		private com.elrevia.velbero.apt.AptMethod body;
		/// <summary>
		/// A body set through setMethod wins over the reference, so the reference is resolved only
		/// while no body is attached.
		/// </summary>
		public virtual AptMethod getReferencedMethod()
		{
			if (body != null)
			{
				return body;
			}
			return method.getMethod();
		}
		public override void  visitChildren(AptVisitor visitor)
		{
			base.visitChildren(visitor);
			visitor.visitMethod(getReferencedMethod());
		}
		public AptDelegateExpressionImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptType type, AptMethodReference method) : base(sourceAccessor, 172, ast, type)
		{
			this.method = method;
		}
		public virtual void  setMethod(AptMethod body)
		{
			this.body = body;
		}
	}
}
