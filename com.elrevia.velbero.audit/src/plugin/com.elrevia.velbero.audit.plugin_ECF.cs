/*
 * Reports every method call that resolves to a method named finalize, unless the call is made on
 * super from inside a finalize method. visitMethodCallExpression tests the callee, and
 * callSuperFinalizeFromFinalize then tests the receiver kind and the enclosing method.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
  public class ECF : AuditRuleImpl {
    private const int KindSuperExpression = 142;

    public ECF() : base(2) {
    }

    public override void visitMethodCallExpression(AptMethodCallExpression expr) {
      AptMethod method = expr.getMethod();
      if (isFinalizeMethod(method) && !callSuperFinalizeFromFinalize(expr))
        message(expr, "AuditECF.1", null);
    }

    private bool callSuperFinalizeFromFinalize(AptMethodCallExpression expr) {
      AptExpression target = expr.getTarget();
      return (target != null) && (target.getKind() == KindSuperExpression) && isFinalizeMethod(expr.getDeclaringMethod());
    }

    private bool isFinalizeMethod(AptMethod method) {
      return (method != null) && ("finalize".Equals(method.getName()));
    }
  }
}
