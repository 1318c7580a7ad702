namespace com.elrevia.velbero.@internal.apt
{
   using com.elrevia.velbero.apt;
   // 
   // AptMethodReference is an interface used by VELBERO front-end class
   // implementation classes to implement a method cache.
   // 
   [com.ms.vjsharp.cor.JavaInterface(), com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/internal/apt/AptDeclarationReference;")]
   public interface AptMethodReference : AptDeclarationReference
   {
      /// <summary>
      /// The method held in the method cache described above, typed as AptMethod.
      /// </summary>
      AptMethod getMethod();
   }

}
