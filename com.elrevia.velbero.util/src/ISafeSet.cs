/*
 * Declares the set contract that SafeHashSet implements; its addAll and removeAll accept only
 * SafeHashSet arguments, while retainAll works through contains alone.
 */
namespace com.elrevia.velbero.util
{
	/// <summary>
	/// Set implementaiton which guarantee access to all its items even during concurrent modification.
	/// </summary>
   public interface ISafeSet
   {
      // Query operations

      bool contains(System.Object x);

      // Modification Operations

      void add(System.Object x);

      void remove(System.Object x);

      // Bulk Operations

      void addAll(ISafeSet set);

      void removeAll(ISafeSet set);

      void retainAll(ISafeSet set);
   }
}
