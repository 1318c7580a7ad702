/*
 * Represents an access to an event as a kind of method call. The referenced declaration, the
 * thrown exceptions and the visitor hook all come from the accessor method, which is resolved
 * through the event reference on each call. A null target means the access is on the instance
 * itself. The node always reports a side effect, and equality and hashing compare its kind, its
 * event reference and its target.
 */
using System;
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptEventAccessExpression;")]
	public class AptEventAccessExpressionImpl : AptExpressionImpl, AptEventAccessExpression
	{
		AptExpression target;
		AptEventReference eventRef;
		AptExpression[] arguments;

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
			return getMethod();
		}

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

		public override AptClass[] getExceptions()
		{
			// When no method resolves, the node throws nothing and returns the shared empty class
			// set.
			AptDeclaration d = getMethod();
			return d == null ? EMPTY_CLASS_SET : d.getExceptions();
		}
		public override bool hasSideEffect()
		{
			return true;
		}

		public virtual bool isExecutedAlwaysCall()
		{
			// Tests the CALLED_ALWAYS bit in the mask inherited from the base node.
			return (this.mask & CALLED_ALWAYS) != 0;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitMethodCallExpression(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			// The target is visited before the arguments, and the target may be null for a self
			// access.
			visitor.visitExpression(target);
			visitor.visitExpressions(arguments);
		}

		/// <summary>
		/// Two expression types are equal if they represent the same expression semantically
		/// </summary>
		public override bool Equals(Object o)
		{
			if (o is AptEventAccessExpressionImpl)
			{
				AptEventAccessExpressionImpl other = (AptEventAccessExpressionImpl)o;
				// Targets are compared with a null-safe check, so two self accesses through equal
				// event references match. Arguments and type are not compared.
				return
					this.kind == other.getKind() &&
					this.eventRef.Equals(other.eventRef) &&
					(target == null ? other.target == null : target.Equals(other.target));
			}
			return false;
		}

		public override int GetHashCode()
		{
			// The hash uses the same parts as Equals, with 0 for a null target, so equal nodes
			// hash alike.
			return this.kind ^ this.eventRef.GetHashCode() ^
				(target != null ? target.GetHashCode() : 0);
		}

		public AptEventAccessExpressionImpl(int kind, System.Object ast, AptType type, AptExpression target, AptEventReference eventRef, AptExpression[] arguments)
			: base(kind, ast, type)
		{
			this.target = target;
			this.eventRef = eventRef;
			this.arguments = arguments;
		}
	}
}
