namespace com.elrevia.velbero.dataflow.values
{
   using System;
   using com.elrevia.velbero.apt;
   // 
   // An AptFloatingPointDomain is used to represent the domains of
   // both 'float' and 'double' types.  It is based upon the IEEE 754-1985
   // floating-point standard.
   // 
   [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptValueDomain;"), com.ms.vjsharp.cor.JavaInterface()]
   public interface AptFloatingPointDomain : AptValueDomain
   {
      /// <summary>
      /// Flag bits for getStateMask. Each is a distinct power of two from 0x1 to 0x40, so they
      /// combine with OR. For example, MAY_BE_NAN | CONTAINS_ZERO = 0x4 | 0x40 = 0x44.
      /// </summary>
      public const int MAY_BE_POSITIVE_INFINITY = 0x1;
      public const int MAY_BE_NEGATIVE_INFINITY = 0x2;
      public const int MAY_BE_NAN = 0x4;
      public const int CONTAINS_POSITIVE_INFINITY = 0x8;
      public const int CONTAINS_NEGATIVE_INFINITY = 0x10;
      public const int CONTAINS_NAN = 0x20;
      /// <summary>
      /// CONTAINS_ZERO has no MAY_BE counterpart, unlike the infinity and NaN flags.
      /// </summary>
      public const int CONTAINS_ZERO = 0x40;

      // 
      // Return min and max values of 'float' or 'double'
      // 
      double minTypeValue();
      double maxTypeValue();
      double getLowValue();
      double getHighValue();

      // 
      // Query the state of the AptFloatingPointDomain
      // 
      bool mayBePositiveInfinity();
      bool mayBeNegativeInfinity();
      bool mayBeNaN();
      bool containsPositiveInfinity();
      bool containsNegativeInfinity();
      bool containsNaN();
      bool containsZero();
      int getStateMask();

      // 
      // Boolean value operations
      // 
      AptBooleanDomain doEQ(AptFloatingPointDomain domain);
      AptBooleanDomain doNE(AptFloatingPointDomain domain);
      AptBooleanDomain doLT(AptFloatingPointDomain domain);
      AptBooleanDomain doGT(AptFloatingPointDomain domain);
      AptBooleanDomain doLE(AptFloatingPointDomain domain);
      AptBooleanDomain doGE(AptFloatingPointDomain domain);

      // 
      // Arithmetic value operations
      // 
      AptFloatingPointDomain doADD(AptFloatingPointDomain domain);
      AptFloatingPointDomain doSUB(AptFloatingPointDomain domain);
      AptFloatingPointDomain doMUL(AptFloatingPointDomain domain);
      AptFloatingPointDomain doDIV(AptFloatingPointDomain domain);
      AptFloatingPointDomain doMOD(AptFloatingPointDomain domain);

      // 
      // Transfer functions for unary operations
      // 
      AptFloatingPointDomain doNEG();
      AptFloatingPointDomain doDEC();
      AptFloatingPointDomain doINC();
   }

}
