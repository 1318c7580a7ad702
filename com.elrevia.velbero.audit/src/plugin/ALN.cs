/*
 * Dataflow and expression rule that reports, in each reachable array creation, any dimension
 * expression whose known integral range lies wholly below zero.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.audit.plugin
{
   public class ALN : AuditRuleImpl
   {
      public ALN()
         : base( DATAFLOW_REQ | EXPRESSION_GRP )
      {
      }

      public override void visitArrayCreationExpression( AptArrayCreationExpression expr )
      {
         // no message if expression is not reachable
         if ( expr.isReachable() == false )
            return;

         AptExpression[] dims = expr.getDimensions();
         for ( int i = 0; i < dims.Length; i++ )
         {
            // asIntegral yields null for non-integral domains; such dimensions, and empty ranges,
            // are skipped.
            AptIntegralDomain iVal = dims[ i ].getDomain().asIntegral();
            if ( iVal != null && iVal.isEmpty() == false )
            {
               long highValue = iVal.getHighValue();
               // Uses the high end of the range, so -3..2 is not reported but -3..-1 is.
               if ( highValue < 0 )
                  message( dims[ i ], "AuditALN.1", null );
            }
         }
      }
   }
}
