/*
 * An object domain fixed to a single known value, which getValue returns untyped as object.
 */
namespace com.elrevia.velbero.dataflow.values
{
   using com.elrevia.velbero.apt;
   // 
   // Specialization of AptObjectDomain for constant values
   // 
   [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptObjectDomain;"), com.ms.vjsharp.cor.JavaInterface()]
   public interface AptObjectConstant : AptObjectDomain
   {
      object getValue();
   }

}
