/*
 * Represents an object-creation expression as a method call whose method is the constructor, and
 * adds an optional class body. The created class and declaration come from the expression's type.
 * The body takes part in traversal and equality after the inherited call parts.
 */
using System;
using java.lang;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptObjectCreationExpression;")]
	public class AptObjectCreationExpressionImpl : AptMethodCallExpressionImpl, AptObjectCreationExpression
	{
		private AptClass body = null;

		public virtual AptClass getObjectClass()
		{
			return getType().getReferencedClass();
		}

		public virtual AptDeclaration getCreatedDeclaration()
		{
			return getType().getReferencedDeclaration();
		}

		public virtual AptClass getClassBody()
		{
			return body;
		}

		public virtual void setClassBody(AptClass body)
		{
			this.body = body;
		}

		/// <since>4.5</since>
		public virtual AptMethod getConstructor()
		{
			return getMethod();
		}

		public override void  visit(AptVisitor visitor)
		{
			visitor.visitObjectCreationExpression(this);
		}

		public override void  visitChildren(AptVisitor visitor)
		{
			base.visitChildren(visitor);
			// The body is visited after the inherited call children, so when it is present it is
			// always the last child reported.
			if (body != null)
				visitor.visitClass(body);
		}

		public override bool Equals(System.Object o)
		{
			// Bodies match when they are the same reference, which covers both being null, or when
			// this body equals the other one.
			return base.Equals(o) && (body == ((AptObjectCreationExpressionImpl) o).body || (body != null && body.Equals(((AptObjectCreationExpressionImpl) o).body)));
		}
		
		#region Setters

		public AptObjectCreationExpressionImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptType type, AptExpression base_Renamed, AptMethodReference constructor, AptExpression[] arguments):base(sourceAccessor, 138, ast, type, base_Renamed, constructor, arguments)
		{
		}

		#endregion
	}
}
