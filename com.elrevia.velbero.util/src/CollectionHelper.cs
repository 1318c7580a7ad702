/*
 * Copies every element of one Java collection, or every entry of one Java map, into another, and
 * does nothing when either side is null.
 */
using System;
namespace com.elrevia.velbero.util
{
   using java.lang;
   using java.util;

	/*
    * A convenience class with several static methods which operate on collections:
  	* to - a target collection
    * from - a source collection
	*/
   public class CollectionHelper
   {
      public static void addAll(java.util.Collection to, java.util.Collection from) 
      {
         if (to == null || from == null) // both collections must be non-null
            return;

         java.util.Iterator it = from.iterator();
         while(it.hasNext()) 
         {
            Object entry = it.next();
            // Uses the target's own add, so a set target drops duplicates while a list target
            // keeps them.
            to.add(entry);
         }
      }

      public static void addAll(java.util.Map to, java.util.Map from) 
      {
         if (to == null || from == null) // both maps must be non-null
            return;

		java.util.Iterator it = from.entrySet().iterator();
         while(it.hasNext()) 
         {
            java.util.Map.Entry entry = (java.util.Map.Entry)it.next();
            // put replaces any value already stored under the same key, so entries from the source
            // win.
            to.put(entry.getKey(), entry.getValue());
         }
      }
   }
}
