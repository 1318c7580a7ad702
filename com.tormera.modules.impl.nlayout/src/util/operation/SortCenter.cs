/*
 * Orders lists in two ways: line segments by their minimum coordinate, or any objects by a
 * parallel array of integer keys. sortSegments inserts each segment into a new list that it keeps
 * sorted. sort groups the objects under each key in a TreeMap and then reads the groups back in
 * key order.
 */
namespace com.tormera.modules.impl.nlayout.util.operation
{
	using Integer		= java.lang.Integer;
	using LineSegment	= com.tormera.modules.nlayout.geometry.LineSegment;
	using ListUtil	= com.tormera.modules.nlayout.geometry.ListUtil;
	using ObjectImpl	= com.ms.vjsharp.lang.ObjectImpl;
	using TreeMap	= java.util.TreeMap;
	
	public abstract class SortCenter
	{
		/* The direction of a sorted line segment set. */
		public const bool INCREASING_DIRECTION = true;
		
		public const bool DECREASING_DIRECTION = false;
		
		/*
		* Sort the set of line segments by their min coordinates in increasing
		* order.
		*/
		public static java.util.ArrayList sortSegments(java.util.ArrayList lineSegments)
		{
			// A null list gives null, and the result is always a new list.
			if (lineSegments == null)
				return null;
			
			java.util.ArrayList result = new java.util.ArrayList();
			
			LineSegment segment, addSeg;
			
			float nextMin, curMin;
			
			int pos;
			
			java.util.Iterator it = lineSegments.iterator();
			
			while (it.hasNext())
			{
				segment = (LineSegment) it.next();
				nextMin = segment.getMin();
				// Finds the first kept segment whose min is larger than the new one's, so segments
				// with equal min keep their input order. For example, mins 5, 3, 5 (with different
				// maxes) come out as 3, 5, 5, with the first 5 still ahead.
				for (pos = 0; pos < result.size(); pos++)
				{
					addSeg = (LineSegment) result.get(pos);
					curMin = addSeg.getMin();
					if (curMin == nextMin && addSeg.getMax() == segment.getMax())
					{
						//there is the segment which started on the same position and ended on the same position 
						pos = - 1;
						break;
					}
					else if (curMin > nextMin)
					{
						break;
					}
				}
				if (pos == - 1)
				{
					continue;
				}
				else if (pos == result.size())
				{
					result.add(segment);
				}
				else
				{//pos < result.size()
					result.add(pos, segment);
				}
			}
			return result;
		}
		
		/*
		* @param objectsToSort List
		* @param keys Array
		* @param direction boolean
		* @return List
		* return sorted objects
		*/
		public static java.util.ArrayList sort(java.util.ArrayList objectsToSort, int[] keys, bool direction)
		{
			// If the key count differs from the list size, the result is null. A list of zero or
			// one elements is returned itself, not copied.
			if (objectsToSort == null || keys == null || objectsToSort.size() != keys.Length)
				return null;
			int size;
			if (objectsToSort.size() <= 1)
				return objectsToSort;
			else
			{
				size = keys.Length;
				TreeMap map = new TreeMap();
				for (int i = 0; i < size; i++)
				{
					Integer key = new Integer(keys[i]);
					// Objects that share a key go into one list, in input order.
					java.util.ArrayList list = (java.util.ArrayList) map.get(key);
					if (list == null)
					{
						list = new java.util.ArrayList();
						map.put(key, list);
					}
					list.add(objectsToSort.get(i));
				}
				java.util.ArrayList result = new java.util.ArrayList(size);
				java.util.Iterator itKeys = map.keySet().iterator();
				while (itKeys.hasNext())
				{
					java.util.ArrayList list = (java.util.ArrayList) map.get(itKeys.next());
					
					// For keys 2, 1, 2 on a, b, c, increasing order gives b, a, c. In the
					// decreasing case each group is added at index 0, so groups for higher keys
					// end up in front.
					if (direction == SortCenter.INCREASING_DIRECTION)
						ListUtil.addAll(result, list);
					else
						ListUtil.addAll(result, 0, list);
				}
				
				return result;
			}
		}
		
		public SortCenter()
		{
		}
		
		public new virtual object MemberwiseClone()
		{
			object _jlo_clone_this = this;
			ObjectImpl.clone(_jlo_clone_this);
			return base.MemberwiseClone();
		}
		
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
