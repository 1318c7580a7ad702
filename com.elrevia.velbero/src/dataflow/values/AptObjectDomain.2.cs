namespace com.elrevia.velbero.dataflow.values
{
   using System;
   using com.elrevia.velbero.apt;
   // 
   // An AptObjectDomain is used to track whether EPO's have the
   // value 'null' (CONTAINS_NULL) or can never have the value
   // 'null' (MAY_BE_NULL).  For constant strings, the value
   // of the string is also stored.
   // 
   // 
   //       possible values for EPO's of type 'object'
   // 
   //     contains_null  contains_non_null
   //     may_be_null    may_be_non_null
   // 
   // 1.  constmask = contains_null | may_be_null
   // 
   // 
   // 2.  varmask = contains_null | contains_non_null | contains_null & contains_non_null
   // 
   [com.ms.vjsharp.cor.JavaInterface(), com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptValueDomain;")]
   public interface AptObjectDomain : AptValueDomain
   {
      /// <summary>
      /// The flags are separate bits that combine with OR. For example, the header's constmask is
      /// CONTAINS_NULL | MAY_BE_NULL = 0x1 | 0x4 = 0x5.
      /// </summary>
      public const int CONTAINS_NULL = 0x1;
      public const int CONTAINS_NON_NULL = 0x2;
      public const int MAY_BE_NULL = 0x4;
      public const int MAY_BE_NON_NULL = 0x8;

      // 
      // Object queries
      // 
      int getMask();
      bool containsNull();
      bool containsNonNull();
      bool isNull();
      bool mayBeNull();
      bool mayBeNonNull();
      bool isArrayDomain();
      bool isStringDomain();
      AptIntegralDomain arrayLengthDomain();
      AptType getCompileTimeType();

      // 
      // aptObjectDomain transfer functions for boolean operations
      // 
      AptBooleanDomain doEQ(AptObjectDomain domain);
      AptBooleanDomain doNE(AptObjectDomain domain);
   }

}
