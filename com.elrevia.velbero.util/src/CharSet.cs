/*
 * Reports charset support; isSupported returns true for every name, including null.
 */
using System;
using java.io;

using BitSet = System.Collections.BitArray;

namespace com.elrevia.velbero.util
{
   /**
	* Char encoding handling utility methods
	*/
   public class CharSet
   {
      public static bool isSupported(String logCharset) {
         return true;
      }
   }
}
