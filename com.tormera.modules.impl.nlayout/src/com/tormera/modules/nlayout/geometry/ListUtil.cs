namespace com.tormera.modules.nlayout.geometry
{
	/// <summary>
	/// List helpers that tolerate null lists.
	/// </summary>
	public abstract class ListUtil
	{
		/// <summary>
		/// Adds the element unless the list already holds it.
		/// </summary>
		public static bool add(java.util.List list, object element)
		{
			if (list == null || list.contains(element))
			{
				return false;
			}
			return list.add(element);
		}

		public static void addAll(java.util.List list, java.util.List elements)
		{
			if (list != null && elements != null)
			{
				list.addAll(elements);
			}
		}

		public static void addAll(java.util.List list, int index, java.util.List elements)
		{
			if (list != null && elements != null)
			{
				list.addAll(index, elements);
			}
		}

		public static bool contains(java.util.List list, object element)
		{
			return list != null && list.contains(element);
		}

		public static bool remove(java.util.List list, object element)
		{
			return list != null && list.remove(element);
		}
	}
}
