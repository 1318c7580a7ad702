namespace com.elrevia.velbero.dataflow.values
{
   using com.elrevia.velbero.apt;
   // 
   // Specialization of AptBelviRo for constant values
   // 
   [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptBelviRo;"), com.ms.vjsharp.cor.JavaInterface()]
   public interface AptObjectConstant : AptBelviRo
   {
      /// <summary>
      /// The constant value held. The AptBelviRo header notes that constant strings store
      /// their value.
      /// </summary>
      object getValue();
   }

}
