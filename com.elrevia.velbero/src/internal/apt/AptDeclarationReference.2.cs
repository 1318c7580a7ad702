namespace com.elrevia.velbero.@internal.apt
{
   using com.elrevia.velbero.apt;
   // 
   // AptDeclarationReference is an interface used by AptDeclarations that
   // cache pointers to the referred declaration.
   // 
   // Currently these declarations are
   // AptSourceLink in VELBERO
   // APTPropertyImplOld in pre-release APT
   // APTClassImplOld in pre-release APT
   // APTSourceLink in Stinger's pre-relase APT
   // APTClassRev in Stinger's pre-release APT
   // 
   [com.ms.vjsharp.cor.JavaInterface()]
   public interface AptDeclarationReference
   {
      /// <summary>
      /// Returns the referred declaration that implementers cache.
      /// </summary>
      AptDeclaration getDeclaration();
      /// <summary>
      /// Full name of the referred declaration.
      /// </summary>
      string getQualifiedName();
   }

}
