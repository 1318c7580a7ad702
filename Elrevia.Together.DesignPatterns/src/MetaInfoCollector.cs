using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;

/// <summary>
/// Collects metaclass information from the model.
/// </summary>
internal class MetaInfoCollector
{
	public MetaInfoCollector()
	{
	}

	/// <summary>
	/// Recursively get the metaclass's all childnodes, push them into al.
	/// </summary>
	/// <param name="metaclass">The metaclass name you want to get childnodes.</param>
	/// <param name="al">Push childnodes's name into this. Only unique.</param>
	internal static void CollectChildNodes(string metaclass, IList al)
	{
		Elrevia.Together.OpenAPI3.Model.Elements.MetaInfo mi = ModelAccess.getInstance().getMetaInfo(metaclass);
		if(mi != null && mi.ChildNodes != null)
		{
			string[] childNodes = mi.ChildNodes;
			for(int i = 0; i< childNodes.Length; i++)
			{
				// The Contains check stops the recursion on cycles and repeated nodes. Each new
				// node is recursed into straight after it is added, so al ends up in depth-first
				// order. Pattern nodes are skipped along with everything beneath them.
				if(!al.Contains(childNodes[i])
					&& !"Pattern".Equals(childNodes[i]))
				{
					al.Add(childNodes[i]);
					// Recursion depth grows with the nesting depth of the hierarchy, and every
					// Contains call is a linear scan of al.
					CollectChildNodes(childNodes[i], al);
				}
			}
		}
	}

	/// <summary>
	/// Get all childnodes whose childnodes is not empty.
	/// </summary>
	/// <param name="metaclass">The metaclass name you want to analy.</param>
	/// <param name="al">Push the metaclass name into this.</param>
	internal static void CollectChildMetaclasses(string metaclass, IList al)
	{
		ArrayList ali = new ArrayList();
		// The starting metaclass is not added to the list itself, so only its descendants are
		// checked.
		CollectChildNodes(metaclass,ali);
		for(int i=0;i<ali.Count;i++)
		{
			string mc = ali[i] as string;
			Elrevia.Together.OpenAPI3.Model.Elements.MetaInfo mi = ModelAccess.getInstance().getMetaInfo(mc);
			// al may already hold entries from earlier calls, and the Contains check keeps it
			// unique across calls.
			if(mi != null && mi.ChildNodes != null
				&& mi.ChildNodes.Length > 0
				&& !al.Contains(mc))
			{
				al.Add(mc);
			}
		}
	}

	/// <summary>
	/// Get all opposite relations for metaclass's all childnodes, push them into al.
	/// </summary>
	/// <param name="metaclass">The metaclass name you want to get opposite relations.</param>
	/// <param name="al">Push relations's name into this. Only unique.</param>
	internal static void CollectOutgoingLinks(string metaclass, IList al)
	{
		ArrayList als = new ArrayList();
		CollectChildNodes(metaclass,als);
		for(int i=0;i<als.Count;i++)
		{
			string tmp = als[i] as string;
			Elrevia.Together.OpenAPI3.Model.Elements.MetaInfo mi = ModelAccess.getInstance().getMetaInfo(tmp);
			if(mi != null && mi.OutgoingLinks != null)
			{
				string[] outLinks = mi.OutgoingLinks;
				for(int j=0; j<outLinks.Length; j++)
				{
					if(!al.Contains(outLinks[j])
						&& !"Pattern Link".Equals(outLinks[j]))
					{
						al.Add(outLinks[j]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Get all childnodes whose outgoing links is not empty.
	/// </summary>
	/// <param name="metaclass">The metaclass name you want to analy.</param>
	/// <param name="al">Push the metaclass name into this.</param>
	internal static void CollectLinkingMetaclasses(string metaclass, IList al)
	{
		ArrayList ali = new ArrayList();
		CollectChildNodes(metaclass,ali);
		for(int i=0;i<ali.Count;i++)
		{
			string mc = ali[i] as string;
			Elrevia.Together.OpenAPI3.Model.Elements.MetaInfo mi = ModelAccess.getInstance().getMetaInfo(mc);
			if(mi != null && mi.OutgoingLinks != null
				&& mi.OutgoingLinks.Length > 0
				&& !al.Contains(mc))
			{
				al.Add(mc);
			}
		}
	}

	/// <summary>
	/// Reads the meta information of the metaclass.
	/// </summary>
	/// <param name="metaclass">The metaclass name.</param>
	internal static void LoadMetaInfo(string metaclass)
	{
		Elrevia.Together.OpenAPI3.Model.Elements.MetaInfo mi = ModelAccess.getInstance().getMetaInfo(metaclass);
		if(mi != null)
		{
			string[] childNodes = mi.ChildNodes;
			string[] links = mi.OutgoingLinks;
			string cat = mi.TheMetaCategory;
			// A null array counts as zero, but neither count is stored or returned.
			int count1 = (childNodes == null) ? 0 : childNodes.Length;
			int count2 = (links == null) ? 0 : links.Length;
		}
	}
}
