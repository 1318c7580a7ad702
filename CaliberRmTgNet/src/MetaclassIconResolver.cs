using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;

class MetaclassIconResolver
{
	#region singleton

	/// <summary>
	/// access singleton
	/// </summary>
	public static MetaclassIconResolver GetInstance()
	{
		return instance;
	}

	private static MetaclassIconResolver instance = new MetaclassIconResolver();
	#endregion

	#region methods
	
	/// <summary>
	/// add a resource key-icon mapping to this object
	/// </summary>
	public void AddMapping(IconMapping Pair)
	{
		mappings.Add(Pair);
	}

	/// <summary>
	/// icon for element
	/// </summary>
	public string ResolveIcon(Element Elem)
	{
		ResourceKey key = new ResourceKey();
		key.Metaclass = ((PropertyMap)Elem).getPropertyValue("$metaclass");
		key.Stereotype = ((PropertyMap)Elem).getPropertyValue("@stereotype");
		key.Orientation = ((PropertyMap)Elem).getPropertyValue("$orientation");
		key.Shortcut = ((PropertyMap)Elem).getPropertyValue("Shortcut");
		key.Viewtype = ((PropertyMap)Elem).getPropertyValue("ViewType");
		return ResolveIcon(key);
	}

	/// <summary>
	/// icon for resourcekey
	/// </summary>
	/// <remarks>
	/// pick the mapping with the best match
	/// </remarks>
	public string ResolveIcon(ResourceKey Key)
	{
		// Returned when no mapping scores above 0.
		string iconid = "Together";
			
		int bestMatch = 0;

		foreach (IconMapping pair in mappings)
		{
			int curMatch = MatchScore(Key,pair.Key);
			// Strict greater-than keeps the first of equally scored mappings.
			if (curMatch > bestMatch)
			{
				bestMatch = curMatch;
				iconid = pair.IconId;
			}
		}

		CaliberRmTgNet.Logger.GetInstance().Debug(this,"metaclass=" + Key.Metaclass + " iconid=" + iconid);

		return iconid;
	}

	/// <summary>
	/// compute weighted sum of matches between 
	/// keys - prioritize left over right
	/// </summary>
	public static int MatchScore(
		ResourceKey Key1,ResourceKey Key2)
	{
		// metaclass
		int match = MatchValue(Key1.Metaclass,Key2.Metaclass);
		if (0 == match)
			return 0;

		// Weights 10000/1000/100/10/1 with scores 1 or 2 keep each field dominant over all later
		// ones, e.g. exact metaclass with all else blank scores 20000+1000+100+10+1 = 21111.
		int match2 = match*10000;

		// stereotype
		match = MatchValue(Key1.Stereotype,Key2.Stereotype);
		// Any field with conflicting non-empty values disqualifies the mapping.
		if (0 == match)
			return 0;
		int match3 = match*1000;

		// orientation
		match = MatchValue(Key1.Orientation,Key2.Orientation);
		if (0 == match)
			return 0;
		int match4 = match*100;

		// shortcut
		match = MatchValue(Key1.Shortcut,Key2.Shortcut);
		if (0 == match)
			return 0;
		int match5 = match*10;

		// viewtype
		match = MatchValue(Key1.Viewtype,Key2.Viewtype);
		if (0 == match)
			return 0;
		int match6 = match*1;

		return match2 + match3 + match4 + match5 + match6;
	}

	/// <summary>
	/// a simple match between strings
	/// </summary>
	public static int MatchValue(
		string s1,string s2)
	{
		// 2 for equal (including both null), 1 if either side is empty or null acting as a
		// wildcard, else 0.
		return object.Equals(s1,s2)? 2 : null == s1 || 0 == s1.Length || null == s2 || 0 == s2.Length? 1 : 0;
	}
	#endregion

	#region construction

	private MetaclassIconResolver()
	{
		mappings = new ArrayList();

		// make sure mappings are loaded
		ResolverRegistrar.Register(this);
	}
	#endregion

	#region fields
	private ArrayList mappings = null;
	#endregion
}
