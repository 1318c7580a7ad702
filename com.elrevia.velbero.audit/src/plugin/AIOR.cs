/*
 * Dataflow and expression rule that reports index values the value domains prove out of range. For
 * array element access it checks every index; for pointer indirection it checks the shift.
 * Unreachable expressions and empty or non-integral domains are skipped. An index whose whole
 * range is negative is reported with its domain. Otherwise the base's known length range of the
 * index's dimension decides, or, when no length range is known, the first-dimension bounds of the
 * base's compile-time type.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.audit.plugin
{
   public class AIOR : AuditRuleImpl
   {
      public AIOR()
         : base( DATAFLOW_REQ | EXPRESSION_GRP )
      {
      }

      public override void visitArrayAccessExpression( AptArrayAccessExpression expr )
      {
         // no message if expression is not reachable
         if ( expr.isReachable() == false )
            return;

         // Every index of a multi-dimensional access is tested, each against the base's length
         // domain of its own dimension, or against the base's dimension-0 bounds.
         AptExpression[] indices = expr.getIndex();
         for ( int i = 0; i < indices.Length; i++ )
         {
            AptExpression index = indices[ i ];
            AptValueDomain valueDomain = index.getDomain();

            // An empty domain gives no range to test, so such an index is skipped.
            if ( valueDomain is AptIntegralDomain && valueDomain.isEmpty() == false )
            {
               AptIntegralDomain indexValue = (AptIntegralDomain)valueDomain;
               long lowIndex = indexValue.getLowValue();
               long highIndex = indexValue.getHighValue();

               // Reported when even the largest possible index is below zero, for example a range
               // of -5..-1.
               if ( highIndex < 0 )
                  message( expr, "AuditAIOR.1", new object[]{ indexValue  } );
               else
               {
                  AptValueDomain baseValueDomain = expr.getBase().getDomain();
                  if ( baseValueDomain is AptObjectDomain )
                  {
                     AptIntegralDomain baseIndexValue = ((AptObjectDomain)baseValueDomain).arrayLengthDomain( i );
                     if ( baseIndexValue != null )
                     {
                        // Compares the smallest possible index with the largest possible length.
                        // With length 3..5, an index range of 5..7 is reported because 5 >= 5,
                        // while 4..7 is not.
                        long baseIndex = baseIndexValue.getHighValue();
                        if ( lowIndex >= baseIndex )
                           message( expr, "AuditAIOR.1", null);
                     }
                     else
                     {
                        // Without a length domain, the declared bounds of the first dimension are
                        // used: a message is given when the whole index range lies above the high
                        // bound or below the low bound. With bounds 0..9, an index of 10..12 is
                        // reported but 9..12 is not.
                        AptType type = ( (AptObjectDomain)baseValueDomain ).getCompileTimeType();
                        if ( type != null && type.getNumberOfArrayDimensions() > 0 )
                           if ( lowIndex > type.getHighArrayBound( 0 ) )
                              message( expr, "AuditAIOR.1", null );
                           else if ( highIndex < type.getLowArrayBound( 0 ) )
                              message( expr, "AuditAIOR.1", null );
                     }
                  }
               }
            }
         }
      }

      public override void visitIndirectExpression( AptIndirectExpression expr )
      {
         // no message if expression is not reachable
         if ( expr.isReachable() == false )
            return;

         // A null shift means there is no index to check.
         AptExpression pointer = expr.getPointer(), index = expr.getShift();
         if ( index == null )
            return;
         AptValueDomain valueDomain = index.getDomain();

         if ( valueDomain is AptIntegralDomain && valueDomain.isEmpty() == false )
         {
            AptIntegralDomain indexValue = (AptIntegralDomain)valueDomain;
            long lowIndex = indexValue.getLowValue();
            long highIndex = indexValue.getHighValue();

            if ( highIndex < 0 )
               message( expr, "AuditAIOR.1", new object[]{ indexValue } );
            else
            {
               // Same test as for arrays, with the pointer's domain as the base.
               AptValueDomain baseValueDomain = pointer.getDomain();
               if ( baseValueDomain is AptObjectDomain )
               {
                  AptIntegralDomain baseIndexValue = ((AptObjectDomain)baseValueDomain).arrayLengthDomain();
                  if ( baseIndexValue != null )
                  {
                     long baseIndex = baseIndexValue.getHighValue();
                     if ( lowIndex >= baseIndex )
                        message( expr, "AuditAIOR.1", null);
                  }
                  else
                  {
                     AptType type = ( (AptObjectDomain)baseValueDomain ).getCompileTimeType();
                     if ( type != null && type.getNumberOfArrayDimensions() > 0 )
                        if ( lowIndex > type.getHighArrayBound( 0 ) )
                           message( expr, "AuditAIOR.1", null );
                        else if ( highIndex < type.getLowArrayBound( 0 ) )
                           message( expr, "AuditAIOR.1", null );
                  }
               }
            }
         }
      }
   }
}
