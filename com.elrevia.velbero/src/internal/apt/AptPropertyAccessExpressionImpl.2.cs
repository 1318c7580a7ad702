namespace com.elrevia.velbero.@internal.apt
{
	using System;
	using java = com.ms.vjsharp;
	using apt=com.elrevia.velbero.apt;
	using internal1=com.elrevia.velbero.@internal;

	/// <remarks>
    /// A property reference<para>
    /// <b>Parents:</b> , class:AptExpressionImpl, class:AptObjectImpl, interface:AptObject</para><para>
    /// <b>Children:</b> AptExpression, AptType, Array of AptExpression, AptType</para><para>
    /// <b>Semantics:</b> A property access references a property of a class and/or provides arguments to
    /// the property. A property reference with no arguments is equivalent to a method call and 
    /// does not provide access to the backing variable which is not available in C#.</para>
	/// </remarks>
	public class AptPropertyAccessExpressionImpl : AptExpressionImpl, apt.AptPropertyAccessExpression
	{
	  /// <summary>Gets the referenced property as an apt method or null if the property does not exist or the method can not be resolved.</summary>
	  public virtual apt.AptMethod getMethod()
	  {
		  return propRef.getMethod();
	  }
	  public override apt.AptDeclaration getReferencedDeclaration()
	  {
		  return getMethod();
	  }
	  
	  /// <summary>Checks if the property in the expression is a reference to a variable defined in context
	  /// where this expression is evaluted.</summary>
	  /// <returns> <code>true</code> iff <code>getTarget() == null</code></returns>
	  /// <see cref="com.elrevia.velbero.apt.AptPropertyAccessExpression"/>
	  public virtual bool isSelfVariable()
	  {
		  // No target means the property is accessed on the enclosing instance.
		  return target == null;
	  }

	  public virtual apt.AptVariable getVariable()
	  {
		  return getProperty();
	  }
	  public virtual apt.AptProperty getProperty()
	  {
		  return propRef.getProperty();
	  }
	  public virtual apt.AptExpression getTarget()
	  {
		  return target;
	  }
	  public virtual apt.AptExpression getReference()
	  {
		  return target;
	  }
	  public virtual apt.AptExpression[] getArguments()
	  {
		  return arguments;
	  }
	  
	  /// <summary>Gets the exceptions thrown.</summary>
	  /// <returns> An array containing all the thrown exceptions. The array can be empty but not 
	  /// <code>null</code>.</returns>
	  public override apt.AptClass[] getExceptions()
	  {
		apt.AptDeclaration method = getMethod();
		// An unresolved property throws nothing rather than failing.
		return method == null ? EMPTY_CLASS_SET : method.getExceptions();
	  }
	  
	  /// <summary>Property access causes a side effect</summary>
	  public override bool hasSideEffect()
	  {
		  // Always true, since a property access runs accessor code that may change state.
		  return true;
	  }
	  
	  /// <summary> Returns <code>true</code> if this expression is always called, e.g. it is
	  /// not used in the conditional expression of a conditional expression.</summary>
	  /// <returns> <code>true</code> iff this expression is always called.</returns>
	  public virtual bool isExecutedAlwaysCall()
	  {
		  return (mask & CALLED_ALWAYS) != 0;
	  }

	  public override void  visit(apt.AptVisitor visitor)
	  {
		// Dispatched as a method call, so visitors treat property access like a call.
		visitor.visitMethodCallExpression(this);
	  }
	  public override void  visitChildren(apt.AptVisitor visitor)
	  {
		// The target may be null for a self access and is passed to the visitor as is.
		visitor.visitExpression(target);
		visitor.visitExpressions(arguments);
	  }

	  public override bool Equals(object o)
	  {
		if (o is AptPropertyAccessExpressionImpl)
		{
		  AptPropertyAccessExpressionImpl other = (AptPropertyAccessExpressionImpl) o;
		  // Arguments are left out of equality and hashing, so accesses differing only in
		  // arguments compare equal.
		  return
			kind == other.getKind() &&
			propRef.Equals(other.propRef) &&
			(target == null ? other.target == null : target.Equals(other.target));
		}
		return false;
	  }
	  public override int GetHashCode()
	  {
		return kind ^ propRef.GetHashCode() ^ (target == null ? 0 : target.GetHashCode());
	  }

      public AptPropertyAccessExpressionImpl(int kind, object ast, apt.AptType type, apt.AptExpression target, AptPropertyReference propRef, apt.AptExpression[] arguments) : base(kind, ast, type) { this.target = target; this.propRef = propRef; this.arguments = arguments; }

      private apt.AptExpression target;
	  private AptPropertyReference propRef;
	  private apt.AptExpression[] arguments;
	}
}
