namespace com.elrevia.velbero.dataflow.values
{
   using System;
   using com.elrevia.velbero.apt;
   // 
   // An AptBooleanDomain is used to track the possible values
   // of the EPOs (Abstract Program Objects) of type boolean.
   // The AptBooleanDomain is one of the elements in the FSA
   // (finite state automaton) that corresponds to the program
   // being analyzed.  The possible values are 'may_be_true',
   // 'may_be_false', 'contains_false' and 'contains_true'.
   // 
   // 'may_be_true' corresponds to the statement that the EPO
   // may possibly see 'true' at execution time.
   // 
   // 'may_be_false' corresponds to the statement that the EPO
   // may possibly see 'false' at execution time.
   // 
   // 'contains_true' corresponds to the statement that the EPO
   // contains the value 'true' at anytime during the execution
   // of the program being analyzed.
   // 
   // 'contains_false' corresponds to the statement that the EPO
   // contains the value 'false' at anytime during the execution
   // of the program being analyzed.
   // 
   // Based upon the above description, we can make the following
   // observations.
   // 
   // If an EPO just 'contains' a 'true', it may possibly also
   // contain 'false'.
   // 
   // If an EPO just 'contains' a 'false', it may possibly also
   // contain 'true'.
   // 
   // If an EPO just 'may be' 'true', it may possibly also
   // 'may_be' false.
   // 
   // If an EPO just 'may be' 'false', it may possibly also
   // 'may be' 'true'.
   // 
   // If an EPO just 'contains' a 'true', it may possibly also
   // 'may_be' 'false'.
   // 
   // If an EPO just 'contains' a 'false', it may possibly also
   // 'may be' 'true'.
   // 
   // Notice that if an EPO both 'may be' true and also
   // 'contain' false, then the EPO is unquestionably just
   // a boolean variable.  On the other hand, if an EPO
   // only 'contains' a 'true' it must be a constant
   // equal to 'true'.  Similarly if an EPO only 'may be'
   // 'false' it must have been created by an explicit
   // boolean constant expression equal to 'false'.
   // 
   // If an EPO is both 'contains' and 'may be' the same
   // value, it is unquestionably a boolean variable.
   // An EPO with only values which are both 'may be' and
   // 'contains' is said to be just 'visible'.
   // 
   // We can see from the above that an AptBooleanDomain can be
   // in one of the following significant states.  These states are
   // combinations of the following constants:
   // 
   // MAY_BE_TRUE  MAY_BE_FALSE  CONTAINS_TRUE  CONTAINS_FALSE
   // 
   // MAY_BE_TRUE  MAY_BE_FALSE
   // MAY_BE_TRUE  MAY_BE_FALSE  CONTAINS_TRUE
   // MAY_BE_TRUE  MAY_BE_FALSE  CONTAINS_FALSE
   // MAY_BE_TRUE  MAY_BE_FALSE  CONTAINS_TRUE   CONTAINS_FALSE
   //              MAY_BE_FALSE  CONTAINS_TRUE
   //              MAY_BE_FALSE  CONTAINS_TRUE   CONTAINS_FALSE
   // MAY_BE_TRUE                CONTAINS_TRUE
   // MAY_BE_TRUE                CONTAINS_TRUE   CONTAINS_FALSE
   // MAY_BE_TRUE                               CONTAINS_FALSE
   //              MAY_BE_FALSE                 CONTAINS_FALSE
   // 
   [com.ms.vjsharp.cor.JavaInterface(), com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptValueDomain;")]
   public interface AptBooleanDomain : AptValueDomain
   {
      /// <summary>
      /// The four flags are separate bits, so a state is their OR and fits in 0x0 to 0xF. For
      /// example, MAY_BE_TRUE | CONTAINS_FALSE = 0x1 | 0x8 = 0x9, which is one of the states listed
      /// above. Keep the values distinct powers of two, or the combinations collide.
      /// </summary>
      public const int MAY_BE_TRUE = 0x1;
      public const int MAY_BE_FALSE = 0x2;
      public const int CONTAINS_TRUE = 0x4;
      public const int CONTAINS_FALSE = 0x8;

      // 
      // Query the state of the domain
      // 
      bool mayBeTrue();
      bool mayBeFalse();
      bool containsTrue();
      bool containsFalse();
      AptBooleanConstant asConstant();
      /// <summary>
      /// Returns the flags above combined into one int.
      /// </summary>
      int getMask();

      // 
      // Boolean value operations
      // 
      AptBooleanDomain doEQ(AptBooleanDomain domain);
      AptBooleanDomain doNE(AptBooleanDomain domain);
      AptBooleanDomain doAND(AptBooleanDomain domain);
      AptBooleanDomain doOR(AptBooleanDomain domain);
      AptBooleanDomain doXOR(AptBooleanDomain domain);
      AptBooleanDomain doNOT();
   }

}
