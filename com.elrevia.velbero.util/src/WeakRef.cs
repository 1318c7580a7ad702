/*
 * Wraps a .NET weak reference with a Java-style get that returns null once the object has been
 * collected.
 */
namespace com.elrevia.velbero.util
{
   using Object = System.Object;
   
   public class WeakRef : System.WeakReference
   {
      public WeakRef(Object o) : base(o)
      {
      }

      public virtual Object get()
      {
         return this.Target;
      }
   }
}
