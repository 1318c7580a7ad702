/*
 * Represents a call expression: an optional target, a reference to the called method, and the
 * argument expressions. The called method is resolved through the method reference on each
 * request. The call's exceptions come from that method's declaration, or are an empty set when the
 * method cannot be resolved. Every call is treated as having a side effect. Equality requires
 * matching base data, method reference, target and arguments.
 */
using com.elrevia.velbero.apt;
using System;
using java.lang.reflect;

namespace com.elrevia.velbero.@internal.apt
{
	
	
	
	
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptMethodCallExpression;")]	public class AptMethodCallExpressionImpl:AptExpressionImpl, AptMethodCallExpression
	{
		private AptExpression target;
		private AptMethodReference methodRef;
		private AptExpression[] arguments;
		
		private bool isDirectInit = false;
		
		public virtual AptMethod getMethod()
		{
			return methodRef.getMethod();
		}
		
		public override AptDeclaration getReferencedDeclaration()
		{
			return getMethod();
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
			AptDeclaration decl = getMethod();
			return decl == null?AptObjectImpl.EMPTY_CLASS_SET:decl.getExceptions();
		}
		
		public override bool hasSideEffect()
		{
			return true;
		}
		
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitMethodCallExpression(this);
		}
		
		public override void  visitChildren(AptVisitor visitor)
		{
			// Visits the target before the arguments; the method reference itself is not visited.
			visitor.visitExpression(target);
			visitor.visitExpressions(arguments);
		}
		
		private bool compareMetodRef(AptMethodCallExpressionImpl o)
		{
			// Two null references match, and one null with one set does not; otherwise the
			// reference's own Equals decides.
			return ((this.methodRef == null && o.methodRef == null) || (this.methodRef != null && o.methodRef != null && this.methodRef.Equals(o.methodRef)));
		}

		private bool compareTarget(AptMethodCallExpressionImpl o)
		{
			return ((this.target == null && o.target == null) || (this.target != null && o.target != null && this.target.Equals(o.target)));
		}


		public override bool Equals(System.Object o)
		{
			AptMethodCallExpressionImpl t = this;

			if (base.Equals(o) && t.compareMetodRef((AptMethodCallExpressionImpl)o) &&  t.compareTarget((AptMethodCallExpressionImpl)o))
			{
				AptExpression[] argsOther = ((AptMethodCallExpressionImpl) o).arguments;
				// Null argument arrays on both sides count as equal. Otherwise both arrays must
				// exist and have the same length before the elements are compared pairwise in
				// order.
				if (argsOther == null && this.arguments == null)
					return true;
				if (argsOther != null && this.arguments != null && argsOther.Length == this.arguments.Length)
				{
					for (int i = 0; i < argsOther.Length; i++)
					{
						if (argsOther[i] != null && argsOther[i].Equals(this.arguments[i]))
							continue;
						return false;
					}
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// A plain flag that stays false until setDirectInitCall is called; this class does not
		/// derive it from anything.
		/// </summary>
		public virtual bool isDirectInitCall()
		{
			return isDirectInit;
		}
		
		public virtual void  setDirectInitCall(bool isDirectInit)
		{
			this.isDirectInit = isDirectInit;
		}
		
		public AptMethodCallExpressionImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptType type, AptExpression target, AptMethodReference methodRef, AptExpression[] arguments):base(sourceAccessor, kind, ast, type)
		{
			
			this.target = target;
			this.methodRef = methodRef;
			this.arguments = arguments;
		}
	}
}
