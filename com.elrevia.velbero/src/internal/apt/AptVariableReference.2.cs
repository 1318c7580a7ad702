/*
 * A declaration reference that also returns the declaration it refers to as a variable.
 */
namespace com.elrevia.velbero.@internal.apt
{
   using com.elrevia.velbero.apt;
   [com.ms.vjsharp.cor.JavaInterface(), com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/internal/apt/AptDeclarationReference;")]
   public interface AptVariableReference : AptDeclarationReference
   {
      AptVariable getVariable();
   }

}
