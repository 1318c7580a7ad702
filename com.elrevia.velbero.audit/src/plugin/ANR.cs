/*
 * Dataflow and expression rule that reports dereferences of values the dataflow domain proves to
 * be null. Member accesses are checked on their reference expression and explicit casts on their
 * operand; unreachable code is skipped in both cases.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.audit.plugin
{
   public class ANR : AuditRuleImpl
   {
      public ANR()
         : base( DATAFLOW_REQ | EXPRESSION_GRP )
      {
      }

      public override void visitAccessExpression( AptAccessExpression expr )
      {
         AptExpression reference = expr.getReference();
         // An access without a reference expression has nothing to dereference.
         if ( reference == null || expr.isReachable() == false || expr.getKind() == AptObject.ADDRESS_OF_EXPRESSION )
            return;

         AptValueDomain value = reference.getDomain();
         // Only a domain known to be null is reported, so a value that may or may not be null
         // passes; the message is placed on the reference rather than on the whole access.
         if ( value is AptObjectDomain && ((AptObjectDomain)value).isNull() )
            message( reference, "AuditANR.1", null );
      }

      public override void visitCastExpression( AptCastExpression expr )
      {
         // Only explicit casts are checked.
         if ( expr.isReachable() == false || expr.isImplicitCast() == true )
            return;

         AptExpression reference = expr.getOperand();

         // don't report things like (Object)(Runnable)null
         if ( reference.getType().isNullable() && expr.getType().isBuitlinType() )
         {
            AptValueDomain value = reference.getDomain();
            if ( value is AptObjectDomain && ((AptObjectDomain)value).isNull() )
               message( expr, "AuditANR.1", null );
         }
      }
   }
}
