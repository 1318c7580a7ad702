using System;
using System.Resources;

using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.DesignPatterns;

using Elrevia.Together.OpenAPI3.DesignPatterns.Templet;
using Elrevia.Together.OpenAPI3.Model.Elements;
using System.Collections;

using Elrevia.Together.DesignPatterns;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.Core.Pattern;
using Elrevia.Together.DesignPatterns.Core.Template;
using Elrevia.Together.DesignPatterns.Core.Templet;
using Elrevia.Together.DesignPatterns.MetaInfo;

internal class PatternManager : IPatternManager
{
	private Elrevia.Together.DesignPatterns.PatternMetaInfo metainfo = null;

	/// <summary > Returns properly described pattern </summary>
	public IPattern GetPattern( string UniquePatternID )
	{
		IPattern	pattern = null;
		PatternImpl	impl = null;


		IRegistryItem registryItem = PatternRegistry.GetRegistry().FindItem(UniquePatternID);
		if (registryItem != null)
		{
			switch (registryItem.Type)
			{
				case PatternType.DesignTemplate:
					pattern = new Elrevia.Together.DesignPatterns.Core.Templet.TempletPatternImpl(UniquePatternID);
					break;

				case PatternType.CodePattern:
					// The cast throws if the returned object is not a PatternImpl.
					impl = (PatternImpl) PatternToolSmithAccess.getToolSmith(UniquePatternID);
					if (impl != null)
					{
						// Initialize is only called on code patterns and code templates; templets
						// are returned as constructed.
						impl.Initialize();
					}

					pattern = impl;
					break;

				case PatternType.CodeTemplate:
					impl = (PatternImpl) TemplateAccess.getTemplate( UniquePatternID );
					if (impl != null)
					{
						impl.Initialize();
					}
			
					pattern = impl;
			
					break;
			}
		}

		return pattern;
	}

	/// <summary> Prepares the pattern and checks whether it can create a link between source and destination </summary>
	public bool CanCreateLinkByPattern(IPattern pattern, Element source, Element destination)
	{
		bool result = false;

		// Properties only exist after a successful Prepare, so the container and link ends are set
		// after it and before CanApply.
		if (pattern.Prepare())
		{
			Hashtable props = pattern.GetProperties();
			// For links, the source element serves both as container and as client; the
			// destination is the supplier.
			props["$container"] = source.getUniqueName().getID();
			props["$in_linkclient"] = source.getUniqueName().getID();
			props["$in_linksupplier"] = destination.getUniqueName().getID();

			if (pattern.CanApply())
			{
				result = true;
			}
		}

		return result;
	}

	/// <summary> Prepares and applies the pattern to create a link; returns the new link or null </summary>
	public Element CreateLinkByPattern(IPattern pattern, Element source, Element destination)
	{
		Element link = null;
		
		// Same property setup as CanCreateLinkByPattern; Apply runs only if CanApply agrees.
		if (pattern.Prepare())
		{
			Hashtable props = pattern.GetProperties();
			props["$container"] = source.getUniqueName().getID();
			props["$in_linkclient"] = source.getUniqueName().getID();
			props["$in_linksupplier"] = destination.getUniqueName().getID();

			if (pattern.CanApply() && pattern.Apply())
			{
				// After a successful Apply the pattern is expected to put the new element id under
				// "$out_element"; a missing or non-int value throws here.
				int linkID = (int)pattern.GetProperties()["$out_element"];
				link = source.getModel().findElement(linkID);
			}
		}

		return link;
	}

	/// <summary> Prepares the pattern and checks whether it can create a node in the container </summary>
	public bool CanCreateNodeByPattern(IPattern pattern, Entity container)
	{
		bool result = false;
		
		if (pattern.Prepare())
		{
			Hashtable props = pattern.GetProperties();
			props["$container"] = container.getUniqueName().getID();

			if (pattern.CanApply())
			{
				result = true;
			}
		}

		return result;
	}


	/// <summary> Prepares and applies the pattern to create a node in the parent; returns the new node or null </summary>
	public Element CreateNodeByPattern(IPattern pattern, Entity parent)
	{
		Element node = null;

		// Nodes need only "$container"; the result id is read the same way as for links.
		if (pattern.Prepare())
		{
			Hashtable props = pattern.GetProperties();
			props ["$container" ] = parent.getUniqueName().getID();
			if (pattern.CanApply() && pattern.Apply())
			{
				int nodeId = (int)pattern.GetProperties()["$out_element"];
				node = parent.getModel().findElement( nodeId );
			}
		}

		return node;
	}

	/// <summary> Not supported; always returns false </summary>
	public bool CanApplyPatternToLink(IPattern pattern, Entity container, Element source, Element destination)
	{
		return false;
	}
	
	/// <summary> Not supported; always returns null </summary>
	public Element ApplyPatternToLink(IPattern pattern, Entity container, Element source, Element destination)
	{
		return null;
	}	


	/// <summary> Not supported; always returns false </summary>
	public bool CanApplyPatternToNode(IPattern pattern, Entity container)
	{
		return false;
	}


	/// <summary> Not supported; always returns null </summary>
	public Element ApplyPatternToNode(IPattern pattern, Entity container) 
	{
		return null;
	}

	/// <summary> Pattern meta information, loaded on first access </summary>
	public IPatternMetaInfo PatternMetaInfo
	{
		get
		{
			// Loaded once per manager instance and then reused.
			if (metainfo == null)
			{
				metainfo = new MetaInfoLoader().MetaInfo;
			}

			return metainfo;
		}
	}
}
