namespace com.elrevia.velbero.@internal.apt
{
   using com.elrevia.velbero.apt;
   // 
   // AptPropertyReference is an interface used by VELBERO front-end class
   // AptPropertyImpl to cache additional fields used for implementing pre-release
   // APT properties.
   // 
   [com.ms.vjsharp.cor.JavaInterface()]
   public interface AptPropertyReference
   {
      /// <summary>
      /// The method and property whose cached fields this reference carries.
      /// </summary>
      AptMethod getMethod();
      AptProperty getProperty();
   }

}
