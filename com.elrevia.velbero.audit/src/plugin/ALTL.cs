/*
 * Dataflow and expression rule that reports, in each reachable array creation, any dimension whose
 * smallest possible value is at least 0x3FFFFFFF, passing the value domain to AuditALTL.1.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.audit.plugin
{
   public class ALTL : AuditRuleImpl
   {
      public ALTL()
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
            AptIntegralDomain iVal = dims[ i ].getDomain().asIntegral();
            if ( iVal != null && iVal.isEmpty() == false )
            {
               long lowValue = iVal.getLowValue();
               // Tests the low end of the range, so the whole range must reach the limit; a range
               // from 0 up to the limit is not reported.
               if ( lowValue >= 0x3FFFFFFF )
                  message( dims[ i ], "AuditALTL.1", new object[]{ iVal } );
            }
         }
      }
   }
}
