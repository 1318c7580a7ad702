namespace com.elrevia.velbero.dataflow.values
{
   using com.elrevia.velbero.apt;
   // 
   // An AptIntegralDomain is used to represent the domains for
   // integer types byte, short, int, long and char.  An AptIntegralDomain
   // may be a range of integers representing the EPO values.  Or,
   // if any of the range oriented operations are invalid for an EPO,
   // then a set of up to Velbero_AptIntegralDomain_Be_MAX_ENUMERATION
   // integers can be used to represent the EPO value.
   // 
   // You can always get to a range from a set because all integers are
   // totally ordered.  You can never really get to a set from a range
   // unless an EPO can take on all possible values of the integral
   // type.
   // 
   // To represent a precise EPO, you can use a range domain with
   // lowvalue equal to highvalue, or you can use a set domain with
   // just the single element.
   // 
   [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptValueDomain;"), com.ms.vjsharp.cor.JavaInterface()]
   public interface AptIntegralDomain : AptValueDomain
   {
      /// <summary>
      /// IS_OUT_OF_BOUNDS | NOT_OUT_OF_BOUNDS equals MAY_BE_OUT_OF_BOUNDS (0x1 | 0x2 = 0x3), so the
      /// value from getOutOfBounds can be tested bit by bit.
      /// </summary>
      public const int IS_OUT_OF_BOUNDS = 0x1;
      public const int NOT_OUT_OF_BOUNDS = 0x2;
      public const int MAY_BE_OUT_OF_BOUNDS = 0x3;

      int getOutOfBounds();
      long getLowValue();
      long getHighValue();
      long getZeroBitMask();
      long getOnesBitMask();
      /// <summary>
      /// These are limits of the integral type itself, not of this domain. They depend on the
      /// type's bitSize, so a domain of int and one of long with the same range still differ here.
      /// </summary>
      long minTypeValue();
      long maxTypeValue();
      long typeValueMask();
      int bitSize();

      // 
      // aptIntegralDomain transfer functions for boolean operations
      // 
      AptBooleanDomain doEQ(AptIntegralDomain domain);
      AptBooleanDomain doNE(AptIntegralDomain domain);
      AptBooleanDomain doLT(AptIntegralDomain domain);
      AptBooleanDomain doGT(AptIntegralDomain domain);
      AptBooleanDomain doLE(AptIntegralDomain domain);
      AptBooleanDomain doGE(AptIntegralDomain domain);

      // 
      // aptIntegralDomain transfer functions for arithmetic operations
      // 
      AptIntegralDomain doADD(AptIntegralDomain domain);
      AptIntegralDomain doSUB(AptIntegralDomain domain);
      AptIntegralDomain doMUL(AptIntegralDomain domain);
      AptIntegralDomain doDIV(AptIntegralDomain domain);
      AptIntegralDomain doMOD(AptIntegralDomain domain);
      AptIntegralDomain doBAND(AptIntegralDomain domain);
      AptIntegralDomain doBOR(AptIntegralDomain domain);
      AptIntegralDomain doBXOR(AptIntegralDomain domain);
      /// <summary>
      /// The three shift variants match the SL, SR and USR tuple codes. The shift count is itself a
      /// domain.
      /// </summary>
      AptIntegralDomain doShiftLeft(AptIntegralDomain domain);
      AptIntegralDomain doShiftRight(AptIntegralDomain domain);
      AptIntegralDomain doUnsignedShiftRight(AptIntegralDomain domain);

      // 
      // Transfer functions for unary operations
      // 
      AptIntegralDomain doNEG();
      AptIntegralDomain doCOM();
      AptIntegralDomain doDEC();
      AptIntegralDomain doINC();
   }

}
