/*
 * Reports non-static nested classes that never use a non-static member declared in another class.
 * The visit methods look at self variable accesses, variable accesses whose reference has kind 78,
 * and calls without a target. handleOuterAccess marks the accessing class by storing an
 * OuterClassAccess object as its audit data. analyzeClass reports each non-static nested class
 * that is still unmarked, so the marks must be set before it runs.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
/**
 * INUO - Inner class No Underscore Outer class
 *   Small sample Java Audit plugin
 */
public class INUO : com.elrevia.velbero.audit.impl.AuditRuleImpl
{
  public INUO()
    : base(6)
  {
  }
  
  /**
   * Visit the self-variable and qualified variable accesses
   */
  public override void visitVariableAccessExpression(AptVariableAccessExpression expr)
  {
    if (expr.isSelfVariable()) handleOuterAccess(expr);
    else
    {
      AptExpression reference = expr.getReference();

      if (reference != null && reference.getKind() == 78)
        handleOuterAccess(expr);
    }
  }

  /**
   * Visit the self-calls
   */
  public override void visitMethodCallExpression(AptMethodCallExpression expr)
  {
    if (expr.getTarget() == null)
      handleOuterAccess(expr);
  }

  /// <summary>
  /// A declaration counts only when it is non-static and declared outside the accessing class; each
  /// class is marked at most once.
  /// </summary>
  private void handleOuterAccess(AptExpression expr)
  {
    com.elrevia.velbero.apt.AptDeclaration @ref = expr.getReferencedDeclaration();

    if (@ref != null && !@ref.isStatic())
    {
      AptClass thisClass = expr.getDeclaringClass();
      if (@ref.getDeclaringClass() != thisClass &&
          (thisClass.getParent() is AptClass) &&
          !thisClass.isStatic()                       && 
          thisClass.getAuditData(java.lang.Class.FromType(typeof(OuterClassAccess))) == null)
        thisClass.setAuditData(new OuterClassAccess());
    }
  }

  /**
   * Visit class definitions
   */
  public override void analyzeClass(AptClass cls)
  {
    if (!cls.isStatic() && 
        (cls.getParent() is AptClass) && 
            cls.getAuditData(java.lang.Class.FromType(typeof(OuterClassAccess))) == null)
      message(cls, "AuditINUO.1", new object[] {cls});
  }

  /// <summary>
  /// A marker with no data; only its presence as audit data matters.
  /// </summary>
  public class OuterClassAccess : AptAuditData
  {
  	public OuterClassAccess()
  	{
  	}
  }
}
}
