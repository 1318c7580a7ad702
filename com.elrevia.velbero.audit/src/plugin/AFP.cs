/*
 * Expression rule that reports an assignment target of kind 141 whose referenced variable is
 * neither an out nor a ref parameter, naming the referenced declaration in AuditAFP.1. Targets
 * without a resolved variable are skipped.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.audit.plugin
{
   public class AFP : AuditRuleImpl
   {
      public AFP()
         : base( AuditRule.EXPRESSION_GRP )
      {
      }

      public override void visitVariableAccessExpression( AptVariableAccessExpression expr )
      {
         if ( expr.getKind() == AptObject.FORMAL_PARAMETER_ACCESS_EXPRESSION &&
              expr.isLValue() == true )
         {
            AptVariable var = expr.getReferencedVariable();
            if ( var != null && ( var.isOutParameter() == false && var.isRefParameter() == false ) )
               message( expr, "AuditAFP.1", new object[]{ expr.getReferencedDeclaration() } );
         }
      }
   }
}
