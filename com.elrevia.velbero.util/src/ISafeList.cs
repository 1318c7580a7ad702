/*
 * Declares the small Java-style list contract that SafeArrayList implements, covering indexed
 * access, insertion, membership, bulk removal and copying to an array.
 */
namespace com.elrevia.velbero.util
{

        /// <summary> The Safe List interface, a much smaller subset of a normal list.
        /// </summary>
	public interface ISafeList
	{
		int size();
		System.Object get(int index);
		bool add(System.Object obj);
		void add(int index, System.Object obj);
		System.Object[] toArray(System.Object[] col);
		bool removeAll(ISafeList col);
		bool contains(System.Object obj);
		void clear();
		bool isEmpty();
	}
}
