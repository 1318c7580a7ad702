namespace com.elrevia.velbero.dataflow.values
{
   using com.elrevia.velbero.apt;
   // 
   // An AptDecimalDomain considers a
   // domain of integer values as a region of bit-strings and applies decimal
   // arithmetic constraints to the number represented by the bit-strings.
   // 
   [com.ms.vjsharp.cor.JavaInterface(), com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptValueDomain;")]
   public interface AptDecimalDomain : AptValueDomain
   {
      /// <summary>
      /// The bounds are arrays of longs, not a single long, which matches the bit-string view
      /// described above.
      /// </summary>
      long[] getMinValue();
      long[] getMaxValue();

      // 
      // aptDecimalDomain transfer functions for boolean operations
      // 
      AptBooleanDomain doEQ(AptDecimalDomain domain);
      AptBooleanDomain doNE(AptDecimalDomain domain);
      AptBooleanDomain doLT(AptDecimalDomain domain);
      AptBooleanDomain doGT(AptDecimalDomain domain);
      AptBooleanDomain doLE(AptDecimalDomain domain);
      AptBooleanDomain doGE(AptDecimalDomain domain);

      // 
      // AptDecimalDomain transfer functions for arithmetic operations
      // 
      AptDecimalDomain doADD(AptDecimalDomain domain);
      AptDecimalDomain doSUB(AptDecimalDomain domain);
      AptDecimalDomain doMUL(AptDecimalDomain domain);
      AptDecimalDomain doDIV(AptDecimalDomain domain);
      AptDecimalDomain doMOD(AptDecimalDomain domain);

      // 
      // Transfer functions for unary operations
      // 
      AptDecimalDomain doNEG();
      AptDecimalDomain doDEC();
      AptDecimalDomain doINC();
   }

}
