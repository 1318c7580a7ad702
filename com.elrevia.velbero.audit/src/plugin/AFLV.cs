/*
 * Expression rule that reports writes to a variable declared in a declaration statement whose
 * parent has kind 10, which this code handles as an AptLoopStatement, when the write lies inside
 * that statement's body.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.audit.plugin
{
   public class AFLV : AuditRuleImpl
   {
      public AFLV()
         : base( AuditRule.EXPRESSION_GRP )
      {
      }

      public override void visitVariableAccessExpression( AptVariableAccessExpression expr )
      {
         // Only writes count; reads of the variable are ignored.
         if ( expr.isLValue() == false )
            return;

         AptDeclaration decl = expr.getReferencedDeclaration();
         if ( decl == null )
            return;

         AptObject parent = decl.getParent();
         if ( parent is AptDeclarationStatement )
         {
            parent = parent.getParent();
            if ( parent.getKind() == AptObject.FOR_STATEMENT &&
                 isViolation( (AptLoopStatement)parent, expr ) == true )
            {
               message( expr, "AuditAFLV.1", new object[]{ decl.getName() } );
            }
         }
      }

      /// <summary>
      /// Walks up from expr, tracking the child it came from. Returns true only when it reaches
      /// stmt through its body; a write reached through any other child of stmt gives false.
      /// </summary>
      private bool isViolation( AptLoopStatement stmt, AptExpression expr )
      {
         AptObject parent = expr.getParent(), child = expr;
         for ( ; parent != null; parent = parent.getParent() )
         {
            if ( parent == stmt && stmt.getBody() == child )
               return true;
            child = parent;
         }
         return false;
      }
   }
}
