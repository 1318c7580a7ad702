namespace com.elrevia.velbero.@internal.apt
{
   using com.elrevia.velbero.apt;
   // 
   // AptEventReference is an interface used by VELBERO front-end class
   // AptMethodImpl to cache additional fields used for implementing pre-release
   // APT events.
   // 
   [com.ms.vjsharp.cor.JavaInterface()]
   public interface AptEventReference
   {
      /// <summary>
      /// The method and event whose cached fields this reference carries.
      /// </summary>
      AptMethod getMethod();
      AptEvent getEvent();
   }

}
