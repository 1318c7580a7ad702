/*
 * Represents a use of an event through a method supplied by its event reference, with an optional
 * target object and argument list. Most queries go through that reference: getEvent and
 * getVariable return the event itself, while getMethod, getReferencedDeclaration and getExceptions
 * work from the method. Visitors see the node as a method call, and it always reports a side
 * effect.
 */
using System;
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptEventAccessExpression;")]
	public class AptEventAccessExpressionImpl : AptExpressionImpl, com.elrevia.velbero.apt.AptEventAccessExpression
	{
		private AptExpression target;
		private AptEventReference eventRef;
		private AptExpression[] arguments;
		public virtual AptEvent getEvent()
		{
			return eventRef.getEvent();
		}
		public virtual AptMethod getMethod()
		{
			return eventRef.getMethod();
		}
		public override AptDeclaration getReferencedDeclaration()
		{
			AptMethod method = getMethod();
			return method;
		}
		/// <summary>
		/// A null target means the event is accessed on the current instance.
		/// </summary>
		public virtual bool isSelfVariable()
		{
			return target == null;
		}
		public virtual AptVariable getVariable()
		{
			return getEvent();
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
		/// <summary>
		/// Falls back to the shared empty set when the reference yields no method.
		/// </summary>
		public override AptClass[] getExceptions()
		{
			AptDeclaration method = getMethod();
			return method == null?EMPTY_CLASS_SET:method.getExceptions();
		}
		public override bool hasSideEffect()
		{
			return true;
		}
		/// <summary>
		/// Reads the CALLED_ALWAYS bit of the inherited mask, which this class never sets itself.
		/// </summary>
		public virtual bool isExecutedAlwaysCall()
		{
			return (mask & AptObjectImpl.CALLED_ALWAYS) != 0;
		}
		/// <summary>
		/// Dispatches to visitMethodCallExpression, so visitors handle event access like a call.
		/// </summary>
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitMethodCallExpression(this);
		}
		public override void  visitChildren(AptVisitor visitor)
		{
			visitor.visitExpression(target);
			visitor.visitExpressions(arguments);
		}
		/// <summary>
		/// Two nodes are equal when kind, event reference and target match, with two null targets
		/// counting as equal; arguments are not compared.
		/// </summary>
		public override bool Equals(System.Object o)
		{
			if (o is AptEventAccessExpressionImpl)
			{
				AptEventAccessExpressionImpl expr = (AptEventAccessExpressionImpl) o;
				return this.kind == expr.getKind() && this.eventRef.Equals(expr.eventRef) && (this.target == null && expr.target == null || this.target != null && this.target.Equals(expr.target));
			}
			else
			{
				return false;
			}
		}
		public override int GetHashCode()
		{
			return this.kind ^ ((System.Object)this.eventRef is System.String?com.ms.vjsharp.lang.StringImpl.hashCode((System.String)(System.Object) this.eventRef):com.ms.vjsharp.lang.ObjectImpl.hashCode((System.Object) this.eventRef)) ^ (this.target == null?0:((System.Object)this.target is System.String?com.ms.vjsharp.lang.StringImpl.hashCode((System.String)(System.Object) this.target):com.ms.vjsharp.lang.ObjectImpl.hashCode((System.Object) this.target)));
		}
		
		public virtual bool isDirectInitCall()
		{
			return false;
		}
		public AptEventAccessExpressionImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptType type, AptExpression target, AptEventReference eventRef, AptExpression[] arguments) : base(sourceAccessor, kind, ast, type)
		{
			this.target = target;
			this.eventRef = eventRef;
			this.arguments = arguments;
		}
	}
}
