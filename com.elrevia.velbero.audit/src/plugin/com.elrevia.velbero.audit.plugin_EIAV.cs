/*
 * Reports every local variable declared without an initial value, except catch-clause parameters
 * and foreach loop variables, which take their values from the exception or the loop.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
  public class EIAV : AuditRuleImpl {
    public EIAV() : base(4) {
    }

    public override void visitVariable(AptVariable var) {
      if (!var.isLocalVariable() || (var.getParent() is AptCatchClause) ||
        (var.getParent() is AptForeachStatement) ||
        (var.getInitValue() != null)) {
        return;
      }
      message(var, "AuditEIAV.1", null);
    }
  }
}
