/*
 * Expression rule that flags assignments in certain statement contexts. It climbs from the
 * assignment past all enclosing expressions to the first ancestor that is not an expression. If
 * that ancestor's kind is one of the listed codes, it reports AuditACE.2 when the assignment is
 * nested in a larger expression and AuditACE.1 when the assignment is the whole expression.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.audit.plugin
{
   public class ACE : AuditRuleImpl
   {
      public ACE()
         : base( AuditRule.EXPRESSION_GRP )
      {
      }

      public override void visitAssignmentExpression( AptAssignmentExpression expr )
      {
         AptObject parent = expr;
         // The empty loop body does the climb; it assumes a non-expression ancestor exists.
         while ( ( parent = parent.getParent() ) is AptExpression )
            ;

         switch ( parent.getKind() )
         {
            case AptObject.FOR_STATEMENT :
            case AptObject.WHILE_STATEMENT  :
            case AptObject.DO_STATEMENT :
            case AptObject.UNTIL_STATEMENT :
            case AptObject.IF_STATEMENT  :
            case AptObject.SWITCH_STATEMENT  :
               if ( expr.getParent() is AptExpression )
                  message( expr, "AuditACE.2", null );
               else
                  message( expr, "AuditACE.1", null );
               break;
         }
      }
   }
}
