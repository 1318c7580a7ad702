/*
 * A boolean domain fixed to one known value, read with getValue; AptBooleanDomain.asConstant
 * returns this type.
 */
namespace com.elrevia.velbero.dataflow.values
{
   // 
   // Specialization of AptBooleanDomain for constant values
   // 
   [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptBooleanDomain;"), com.ms.vjsharp.cor.JavaInterface()]
   public interface AptBooleanConstant : AptBooleanDomain
   {
      bool getValue();
   }

}
