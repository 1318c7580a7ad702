/*
 * Flags a binary expression that mixes operator groups without parentheses and offers an autofix
 * that parenthesises its binary operands. visitBinaryExpression strips one cast from each operand,
 * then tries five predicates. Each predicate first requires the expression itself to belong to its
 * group, passing true so its own parentheses are ignored. It then tests the operands with false,
 * so any operand wrapped in parentheses never matches a group. The groups are the kind lists in
 * isArithmeticOp, isShiftOp, isBitOp, isCmpOp and isLogicalOp.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.util;
using com.elrevia.velbero.core.misc.audit;

namespace com.elrevia.velbero.audit.plugin
{

/**
 * @plugin-class:  audit_standalone_Elrevia_MWAOP
 * @plugin-category: Possible errors in heavy dependent code
 * Mixed Within an Expression of Arithmetic and logical Operators [MWAOP]
 * 
 * This audit rule logic is based on the type of operators used in an
 * expression, If MIXED use within the same expression, then an audit
 * messsage will appear
 */
public class MWAOP : AuditRuleImpl
{
   /**
    * Check if mixed arithmetics are used within an expression.
    */
   private bool mixArithmetic(AptBinaryExpression ex, AptExpression left, AptExpression right)
   {
      // Arithmetic over arithmetic operands is allowed; only a shift or bit operand makes the mix.
      if (!isArithmeticOp(ex, true))
         return false;
     return isShiftOp(left, false) || isShiftOp(right, false)
             || isBitOp(left, false) || isBitOp(right, false);
   }  
	/**
    * Check if mixed shift are used within an expression.
    * e.g : a+b>>c;
    */
   private bool mixShift(AptBinaryExpression ex, AptExpression left, AptExpression right) 
   {
      if (!isShiftOp(ex, true))
         return false;
      int kind = ex.getKind();
      // Chaining the same shift kind passes, while a different shift kind, or any arithmetic or
      // bit operand, is reported. Example: an outer isShiftOp kind whose left operand is an
      // unparenthesised isArithmeticOp kind is flagged. With parentheses around that operand,
      // isArithmeticOp returns false and nothing is reported.
      return isArithmeticOp(left, false) || isArithmeticOp(right, false)
             || isBitOp(left, false) || isBitOp(right, false) 
             || (isShiftOp(left, false) && ((com.elrevia.velbero.apt.AptObject) left).getKind() != kind)
             || (isShiftOp(right, false) && ((com.elrevia.velbero.apt.AptObject) right).getKind() != kind);
   }   
   /**
    * Check if mixed comparison operators are used within an expression.
    * e.g : a>b<c;
    */
   private bool mixCmp(AptBinaryExpression ex, AptExpression left, AptExpression right)
   {
      if (!isCmpOp(ex, true))
         return false;
      int kind = ex.getKind();
      // Arithmetic and shift operands are not counted under a comparison; a bit, logical or
      // different comparison kind is.
      return isBitOp(left, false) || isBitOp(right, false)
             || isLogicalOp(left, false) || isLogicalOp(right, false)
             || (isCmpOp(left, false) && ((com.elrevia.velbero.apt.AptObject) left).getKind() != kind)
             || (isCmpOp(right, false) && ((com.elrevia.velbero.apt.AptObject) right).getKind() != kind);
   }
   /**
    * Check if mixed bit operators are used within an expression.
    * e.g : a!=b^c;
    */
   private bool mixBit(AptBinaryExpression ex, AptExpression left, AptExpression right)
   {
      if (!isBitOp(ex, true))
         return false;
      int kind = ex.getKind();
      // Arithmetic operands pass under a bit operator; a comparison, shift or different bit kind
      // is reported.
      return isCmpOp(left, false) || isCmpOp(right, false)
             || isShiftOp(left, false) || isShiftOp(right, false)
             || (isBitOp(left, false) && ((com.elrevia.velbero.apt.AptObject) left).getKind() != kind)
             || (isBitOp(right, false) && ((com.elrevia.velbero.apt.AptObject) right).getKind() != kind);
   } 
   /**
    * Check if mixed logical operators are used within an expression.
    * e.g : a && b & c;
    */ 
   private bool mixLogical(AptBinaryExpression ex, AptExpression left, AptExpression right)
   {
      if (!isLogicalOp(ex, true))
         return false;
      // Logical operands of either logical kind pass; a comparison operand counts only when
      // isBoolenCmp holds for it.
      return ((isCmpOp(left, false) && isBoolenCmp(left))
         || (isCmpOp(right, false) && isBoolenCmp(right))
         || isBitOp(left, false) || isBitOp(right, false));
   }
   /**
    * Check if comparison operators are used on booleans.
    * e.g : a==true==b;
    */  
   private bool isBoolenCmp(AptExpression expr)
   {
      // Only kinds 134 and 135 go on to the operand test, which is true when either side has
      // boolean type, so a comparison of non-boolean values under a logical operator is not
      // reported.
      if ((!(expr is AptBinaryExpression)
         || ((com.elrevia.velbero.apt.AptObject) expr).getKind() != AptObject.EQ_EXPRESSION)
         && ((com.elrevia.velbero.apt.AptObject) expr).getKind() != AptObject.NE_EXPRESSION)
         return false;
      AptExpression left = ((AptBinaryExpression) expr).getLeftOperand();
      AptExpression right = ((AptBinaryExpression) expr).getRightOperand();
      return left.getType().isBooleanType() || right.getType().isBooleanType();
   }

   /**
    * Constructor
    */
   public MWAOP()
      : base(2)
   {
   }
   /**
    * Visitor method.
    */
   public override void visitBinaryExpression(AptBinaryExpression ex)
   {
      // Operands are classified after one cast is removed, so a cast around an unparenthesised
      // operand does not hide the mix, and the autofix targets the inner expression.
      AptExpression left = skipCast(ex.getLeftOperand());
      AptExpression right = skipCast(ex.getRightOperand());
      if (mixArithmetic(ex, left, right) || mixShift(ex, left, right) || mixBit(ex, left, right) || mixCmp(ex, left, right) || mixLogical(ex, left, right))
      {
         IAuditMessage message = this.message(ex, "AuditMWAOP", null);
         if (message != null)
         {
            // Adding parenthesis to all expressions
            SafeArrayList l = new SafeArrayList();            
            // Every binary operand is listed for parentheses, whichever group caused the report; a
            // non-binary side is left as is.
            if (left is AptBinaryExpression)
               l.add(left);
            if (right is AptBinaryExpression)
               l.add(right);
            RefactoringAutofixFactory.addParentheses(message, 
               getAutoFixName(message), 
               (AptExpression[])l.toArray(new AptExpression[l.size()]));
         }
      }
   }
   /**
    * Skip cast if it exists.
    */
   private AptExpression skipCast(AptExpression ex)
   {
      // Only one level is removed; the operand of a nested cast is still a kind 145 cast and
      // matches no group.
      if (((com.elrevia.velbero.apt.AptObject) ex).getKind() == AptObject.IMPLICIT_CAST_EXPRESSION)
         ex = ((AptCastExpression) ex).getOperand();
      return ex;
   }
   
   /**
    * Checks if its an arithmetic expression.
    */
   static private bool isArithmeticOp(AptExpression expr, bool parent)
   {
      // With parent false, a parenthesised expression never counts, which is how explicit grouping
      // silences the rule; the same guard opens each of the five classifiers.
      if (expr.getNumberOfParentheses() != 0 && !parent)
         return false;
      switch (((com.elrevia.velbero.apt.AptObject) expr).getKind())
      {
         case AptObject.ADD_EXPRESSION:
         case AptObject.SUB_EXPRESSION:
         case AptObject.MUL_EXPRESSION:
         case AptObject.DIV_EXPRESSION:
         case AptObject.INT_DIV_EXPRESSION:
         case AptObject.MOD_EXPRESSION:
         case AptObject.POWER_EXPRESSION:
            return true;
         default:
            return false;
      }
   }

   /**
    * Checks if its a shift expression.
    */
   static private bool isShiftOp(AptExpression expr, bool parent)
   {
      if (expr.getNumberOfParentheses() != 0 && !parent)
         return false;
      switch (((com.elrevia.velbero.apt.AptObject) expr).getKind())
      {
         case AptObject.SR_EXPRESSION:
         case AptObject.SL_EXPRESSION:
         case AptObject.BSR_EXPRESSION:
            return true;
         default:
            return false;
      }
   }

   /**
    * Checks if its a bit operation expression.
    */
   static private bool isBitOp(AptExpression expr, bool parent)
   {
      if (expr.getNumberOfParentheses() != 0 && !parent)
         return false;
      switch (((com.elrevia.velbero.apt.AptObject) expr).getKind())
      {
         case AptObject.BAND_EXPRESSION:
         case AptObject.BXOR_EXPRESSION:
         case AptObject.BOR_EXPRESSION:
            return true;
         default:
            return false;
      }
   }

   /**
    * Checks if its a comparison expression.
    */
   static private bool isCmpOp(AptExpression expr, bool parent)
   {
      if (expr.getNumberOfParentheses() != 0 && !parent)
         return false;
      switch (((com.elrevia.velbero.apt.AptObject) expr).getKind())
      {
         case AptObject.GT_EXPRESSION :
         case AptObject.LT_EXPRESSION:
         case AptObject.GE_EXPRESSION :
         case AptObject.LE_EXPRESSION :
         case AptObject.EQ_EXPRESSION :
         case AptObject.NE_EXPRESSION :
            return true;
         default:
            return false;
      }
   }

   /**
    * Checks if its a logical operation.
    */
   static private bool isLogicalOp(AptExpression expr, bool parent)
   {
      if (expr.getNumberOfParentheses() != 0 && !parent)
         return false;
      switch (((com.elrevia.velbero.apt.AptObject) expr).getKind())
      {
         case AptObject.LAND_EXPRESSION :
         case AptObject.LOR_EXPRESSION :
            return true;
         default:
            return false;
      }
   }
}

}
