namespace com.tormera.modules.nlayout.geometry
{
	public abstract class  Sorter
	{
		/** Direction of increasing the two orders which are sorted. */
		public const  bool INCREASING_DIRECTION = true;
		
		/** Direction of decreasing the two orders which are sorted. */
		public const  bool DECREASING_DIRECTION = false;
		
		/**
		* Method sort. Sorts in increasing values order a given array of integers.
		* @param array the array to be sorted in increasing values.
		*/

        public static void sort(int[] array)
        {
            // A null or empty array is left as it is and nothing is thrown.
            if (array == null || array.Length == 0)
                return;

            System.Collections.ArrayList res = new System.Collections.ArrayList(array.Length);
            for(int k = 0; k < array.Length; k++)
            {
                int value_Renamed = array[k];
                int i = 0;
                for(; i < res.Count; i++ )
                {
                    // Elements are boxed ints, read back by parsing their text form.
                    System.Int32 index = System.Int32.Parse(res[i].ToString());
                    // The scan stops at the first value strictly greater, so equal values are
                    // inserted after the ones already placed; e.g. {3, 1, 3} becomes {1, 3, 3}.
                    if (index > value_Renamed)
                        break;
                }
                if (i == res.Count)
                    res.Add(value_Renamed);
                else
                    res.Insert(i, value_Renamed);
            }
            
            for(int k = 0; k < res.Count; k++)
                array[k] =  System.Int32.Parse(res[k].ToString());
        }
		
		/**
		* Method sort.
		* Sorts a list of objects by their integer keys.
		* Returns null if one of the parameters is missing or if the sizes of the
		* list and of its ordering keys are different.
		* When direction == INCREASING_DIRECTION the groups of objects with equal keys
		* follow each other in increasing key order, otherwise in decreasing key order.
		* @param objectsToSort
		* @param keys
		* @param direction
		*/
		public static java.util.ArrayList sort(java.util.ArrayList objectsToSort, int[] keys, System.Boolean direction)
		{
            // A size mismatch returns null and not an exception, so callers must check for null.
            if (objectsToSort == null || keys == null || objectsToSort.size() != keys.Length)
            {
                return null;
            }

            // For zero or one element the same list instance is returned, not a copy.
            if (objectsToSort.size() <= 1)
            {
                return objectsToSort;
            }

            int len = keys.Length;
            System.Collections.SortedList orderings = new System.Collections.SortedList();
            for(int i = 0; i < len; i++)
            {
                System.Int32 index = keys[i];
                java.util.ArrayList entry = (java.util.ArrayList) orderings[index];
                if (entry == null)
                {
                    entry = new java.util.ArrayList();
                    // SortedList keeps the keys in ascending order, and within each key the
                    // objects stay in their input order.
                    orderings.Add(index, entry);
                }

                entry.add(objectsToSort.get(i));
            }

            java.util.ArrayList res = new java.util.ArrayList(len);
            System.Collections.IEnumerator iters = orderings.Keys.GetEnumerator();
            while(iters.MoveNext() == true)
            {
                System.Int32 who = (System.Int32)iters.Current;
                java.util.ArrayList what = (java.util.ArrayList) orderings[who];
                if (direction == INCREASING_DIRECTION)
                {
                    // Increasing: each key's group is added at the end of the result.
                    ListUtil.addAll(res, what);
                }
                else
                {
                    // Decreasing: each group is put at the front, so the groups come out in
                    // reverse while each group keeps its input order; keys {2, 1, 2} on objects
                    // {a, b, c} give {a, c, b}.
                    ListUtil.addAll(res, 0, what);
                }
            }

            return res;
		}
		
		/**
		* Sorting function which returns the indices of the sorted objects
		* in increasing order of their keys.
		* Returns null if one of the parameters is missing or if the sizes of the
		* array and of its ordering keys are different.
		* @param objectsToSort the array of object to be sorted.
		* @param keys the array of keys which constitutes the sorting order criteria.
		*/
		public static int[] sort(System.Object[] objectsToSort, int[] keys)
		{
			int[] ret_val;
			
			if (objectsToSort == null || keys == null || objectsToSort.Length != keys.Length)
				return null;
			
			int[] res = new int[objectsToSort.Length];
			// An empty input gives an empty index array rather than null.
			if (objectsToSort.Length == 0)
				return res;
			
			if (objectsToSort.Length <= 1)
			{
				res[0] = 0;
				return res;
			}
			
			int len = keys.Length;

            System.Collections.SortedList orderings = new System.Collections.SortedList();
			for(int i = 0; i < len; i++)
			{
				System.Int32 index=keys[i];

                System.Collections.ArrayList entry = (System.Collections.ArrayList)orderings[index];
				if (entry == null)
				{
                    entry = new System.Collections.ArrayList();
                    orderings.Add(index, entry);
				}

				// Stores the position i and not the object, so the result lists indices into
				// objectsToSort.
				entry.Add(i);
			}

            System.Collections.IEnumerator iters = orderings.Keys.GetEnumerator();
            int len2 = 0;
            while(iters.MoveNext() == true)
			{
                System.Int32 who = (System.Int32) iters.Current;
                System.Collections.ArrayList what = (System.Collections.ArrayList) orderings[who];
                for(int i = 0; i < what.Count; i++)
				{
                    System.Int32 idx = (System.Int32)what[i];
					// Result entries are positions in ascending key order, ties in input order;
					// keys {5, 2, 5} give {1, 0, 2}.
					res[len2] = idx;
					len2++;
				}
			}
			
			ret_val = res;
			return ret_val;
		}
		
		/// <summary>
		/// Manual check: prints a random int array after sorting, then strings reordered by the
		/// returned indices.
		/// </summary>
		public static void  main(System.String[] s)
		{
			int array_len = 45;
			int[] test = new int[array_len];
			for(int x = 0; x < test.Length; x++)
				test[x] = (System.Int32) (java.lang.Math.random() * 1000.0);
			
			sort(test);
			
			System.Console.Error.WriteLine();
			for(int x = 0; x < test.Length; x++)
				System.Console.Error.Write(test[x] + "  ");
			
			System.String[] test_st = new System.String[array_len];
			test = new int[array_len];
			for(int x = 0; x < array_len; x++)
			{
				test[x] = (System.Int32) (java.lang.Math.random() * 45.0);
				test_st[x] = "" + test[x];
			}
			int[] indexes = sort(test_st, test);
			
			for(int x = 0; x < array_len; x++)
				System.Console.Error.Write("\n\t" + test_st[indexes[x]]);
			System.Console.Error.WriteLine();
		}
	}
}
