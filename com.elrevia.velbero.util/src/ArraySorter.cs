/*
 * Sorts object arrays with a Java comparator by wrapping the comparator in an IComparer that
 * Array.Sort can call.
 */
namespace com.elrevia.velbero.util
{
	/// <summary>
   /// ArraySorter sorts object arrays with a Java comparator through Array.Sort()
   /// </summary>
   public class ArraySorter 
   {
      public class ComparatorAdapter : System.Collections.IComparer {
		 public java.util.Comparator cmp;

         public ComparatorAdapter(java.util.Comparator cmp) { this.cmp = cmp;}
         public virtual int Compare(System.Object o1, System.Object o2)
         {
            return cmp.compare(o1,o2);
         }

		}

      public static void sort(System.Object[] arr, java.util.Comparator cmp)
      {
         System.Array.Sort((System.Array) arr, (System.Collections.IComparer) new ComparatorAdapter(cmp));
      }

      public static void sort(System.Object[] arr, int from, int to, java.util.Comparator cmp)
      {
         // The range is half-open: from is the first index and to is one past the last, so sorting
         // indices 2 to 5 passes a length of 3.
         System.Array.Sort((System.Array) arr, from, to - from, (System.Collections.IComparer) new ComparatorAdapter(cmp));
      }
	}
}
