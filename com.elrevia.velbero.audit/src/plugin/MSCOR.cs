/*
 * Reports reachable binary expressions of the listed kinds whose right operand has a value domain
 * lying partly outside 0 to 31, or 0 to 63 when isTypeLong holds for the expression's type.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.audit.plugin
{

/**
 * @plugin-class: Elrevia_MSCOR
 * @plugin-category: Possible errors in heavy dependent code
 * Method superflous code [MSCOR]
 */

public class MSCOR : AuditRuleImpl
{
   public MSCOR ()
      : base(4098)
   {
   }

   public override void visitBinaryExpression (AptBinaryExpression expr)
   {
      if (!expr.isReachable()) return;
      switch (expr.getKind()){
         case AptObject.SL_EXPRESSION : 
         case AptObject.SR_EXPRESSION : 
         case AptObject.BSR_EXPRESSION :
         case AptObject.ASSIGNMENT_SL_EXPRESSION :
         case AptObject.ASSIGNMENT_SR_EXPRESSION :
         case AptObject.ASSIGNMENT_BSR_EXPRESSION : 
            AptIntegralDomain shift = getAsIntegral(expr.getRightOperand().getDomain());
            if (shift != null && !shift.isEmpty())
            {
               int maxSize = isTypeLong(expr.getType()) ? 64 : 32;
               long hv = shift.getHighValue(), lv = shift.getLowValue();
               // Only a bounded domain that overlaps the valid range and spans fewer than 255
               // values is judged. Example with maxSize 32: [0,40] is reported since 40 >= 32;
               // [40,50] is skipped because lv is not below 32; [-300,5] is skipped for its width.
               if (hv >= 0 && lv < maxSize && !(hv == long.MaxValue && lv == long.MinValue) && hv - lv < 255)
                  if (hv >= maxSize || lv < 0)
                     message(expr, "AuditMSCOR.1", new object [] {
                        expr.getType(), new java.lang.Integer(maxSize), shift
                        });
            }
            break;
      }
   }
   
   private AptIntegralDomain getAsIntegral (AptValueDomain domain)
   {
      return domain is AptNullableDomain
             ? ((AptNullableDomain) domain).nullableAsIntegral()
             : domain.asIntegral();
   }
   private bool isTypeLong (AptType type)
   {
      // A nullable type is judged by its first template parameter.
      if (type.isNullable())
         type = (AptType) type.getTemplateParameters()[0];
      switch (type.getKind())
      {
         case AptObject.LONG_TYPE :
         case AptObject.ULONG_TYPE : return true;
         default : return false;
      }
   }
}

}
