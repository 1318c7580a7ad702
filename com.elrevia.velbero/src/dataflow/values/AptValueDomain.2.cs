namespace com.elrevia.velbero.dataflow.values
{
   using com.elrevia.velbero.apt;
   // 
   // An AptValueDomain is the root of all the AptValueDomains.
   // 
   [com.ms.vjsharp.cor.JavaInterface()]
   public interface AptValueDomain
   {
      AptExpression getSymbolicValue();
      AptType frontEndType();

      // 
      // Simple queries about AptValueDomains
      // 
      bool isNumeric();
      bool isIntegral();
      bool isFloatingPoint();
      bool isDecimal();
      bool isBoolean();
      bool isVoid();
      bool isBad();
      bool isObject();
      bool isStruct();
      bool isMethod();

      // 
      // Cast functions for dynamic types of all subclasses of
      // AptValueDomain.
      // 
      AptBooleanDomain asBoolean();
      AptDecimalDomain asDecimal();
      AptFloatingPointDomain asFloatingPoint();
      AptIntegralDomain asIntegral();
      AptObjectDomain asObject();
      AptStructDomain asStruct();
      AptMethodDomain asMethod();

      // Tells you what kind of domain you have
      int getValueType();

      // 
      // Empty, full, and constant tests
      // 
      bool isEmpty();
      bool isFullDomain();
      bool isConstant();

      void printBrief(java.io.PrintStream @out);

      /// <summary>
      /// The parameter is AptValueDomain, so this is an overload and does not replace
      /// equals(Object).
      /// </summary>
      bool equals(AptValueDomain domain);

      // 
      // Some useful set operations
      // 
      AptValueDomain intersect(AptValueDomain domain);
      AptValueDomain join(AptValueDomain domain);
   }

}
