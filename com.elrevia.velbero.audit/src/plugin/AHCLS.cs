/*
 * Expression rule that reports literals of kind 200 whose value, read as a string, contains a line
 * feed or a carriage return.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
   public class AHCLS : AuditRuleImpl
   {
      public AHCLS()
         : base( EXPRESSION_GRP )
      {
      }

      public override void visitLiteralExpression( AptLiteralExpression expr )
      {
         if ( expr.getKind() == AptObject.STRING_LITERAL_EXPRESSION )
         {
            string value = (string) expr.getValue();
            // Either character alone is enough, and each literal is reported at most once.
            if ( value.IndexOf( "\n", System.StringComparison.Ordinal ) >= 0 || value.IndexOf( "\r", System.StringComparison.Ordinal ) >= 0 )
               message( expr, "AuditAHCLS.1", null );
         }
      }
   }
}
