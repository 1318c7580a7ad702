namespace com.elrevia.velbero.@internal.apt
{
	using System;
	using java = com.ms.vjsharp;
	using apt=com.elrevia.velbero.apt;
	using internal1=com.elrevia.velbero.@internal;

	/// <remarks>
    /// An object creation expression, Java only<para>
    /// <b>Parents:</b> , class:AptExpressionImpl, class:AptObjectImpl, interface:AptObject</para><para>
    /// <b>Children:</b> AptClass</para><para>
    /// <b>Semantics:</b> Creates a new object. The created object can have a body.</para>
	/// </remarks>
	public class AptObjectCreationExpressionImpl : AptMethodCallExpressionImpl, apt.AptObjectCreationExpression
	{
	  public virtual apt.AptClass getObjectClass()
	  {
		  // Throws if the creation expression has no type, since the type is dereferenced
		  // unchecked.
		  return this.getType().getReferencedClass();
	  }

	  /// <summary>Specification does not specify if this method is supposed to return the constructor if it is available.</summary>
	  public virtual apt.AptDeclaration getCreatedDeclaration()
	  {
		  return this.getType().getReferencedDeclaration();
	  }


	  public virtual apt.AptClass getClassBody()
	  {
		  return bodyClass;
	  }

	  public virtual apt.AptMethod getConstructor()
	  {
		  return this.getMethod();
	  }

	  
	  public override void  visit(apt.AptVisitor visitor)
	  {
		visitor.visitObjectCreationExpression(this);
	  }

	  public override void  visitChildren(apt.AptVisitor visitor)
	  {
		base.visitChildren(visitor);
		// The anonymous body class is visited after the base children, and a null body is passed
		// to the visitor as is.
		visitor.visitClass(bodyClass);
	  }

	  public override bool  Equals(System.Object o)
	  {
        // The cast assumes the base comparison already rejected objects of other types; two null
        // bodies count as equal.
        return base.Equals(o) && (bodyClass == ((AptObjectCreationExpressionImpl)o).bodyClass || (bodyClass != null && bodyClass.Equals(((AptObjectCreationExpressionImpl)o).bodyClass)));
	  }

      public AptObjectCreationExpressionImpl(object ast, apt.AptType type, apt.AptExpression @base, AptMethodReference constructor, apt.AptExpression[] arguments, apt.AptClass body) : base(apt.AptKind.OBJECT_CREATION_EXPR, ast, type, @base, constructor, arguments) { this.bodyClass = body; }

      private apt.AptClass bodyClass;
	}
}
