/*
 * Rebuilds the pattern registry from three sources: XML design templates in the install and user
 * templets folders, the code patterns from PatternToolSmithAccess and the code templates from
 * TemplateAccess. Each source is collected into m_objItems keyed by UPID, and a later source
 * replaces an earlier entry with the same UPID, so code templates win over code patterns, which
 * win over design templates. MergeRegistry then flags registry items absent from the collected set
 * and adds or updates the rest, filling each from the same fourteen property names that
 * PatternRegistryReader reads.
 */
using System;
using System.IO;
using System.Collections;
using Elrevia.Together.DesignPatterns.Core.Pattern;
using Elrevia.Together.DesignPatterns.Core.Template;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

internal class PatternRegistryBuilder
{
	/// <summary>
	/// The meaning of path depends on the source: the XML file for design templates, the template
	/// path for code templates, and the implementing type's full name for code patterns.
	/// </summary>
	internal struct PatternEntry 
	{
		public string path;
		public PatternType patternType;
		public IPatternConfig source;
	}
	
	private PatternRegistry2 m_objRegistry;
	/// <summary>
	/// Maps UPID to PatternEntry; it is never cleared, so entries from an earlier Refresh stay in
	/// it.
	/// </summary>
	private Hashtable m_objItems = new Hashtable();

	public PatternRegistryBuilder(PatternRegistry2 objRegistry)
	{
		m_objRegistry = objRegistry;
	}

	/// <summary>
	/// The collection order decides which source wins on a shared UPID, and merging has to come
	/// last.
	/// </summary>
	public void Refresh()
	{
		this.CollectDesignTemplates();
		this.CollectCodePatterns();
		this.CollectCodeTemplates();
		this.MergeRegistry();
	}
	
	/// <summary>
	/// Template files in the user folder are read after the installed ones, so a user file
	/// overrides an installed one with the same UPID. A file that cannot be read is skipped silently.
	/// </summary>
	private void CollectDesignTemplates()
	{
		try 
		{
			// An absent install folder leaves the file list empty instead of throwing, so the user
			// folder is still read.
			string sSizePath = AppEnvironment.GetInstance().GetInstallPath();
			sSizePath += "\\templets";
			string[] arrXMLFiles= new string[0];
			if(Directory.Exists(sSizePath))
				arrXMLFiles=
						Directory.GetFiles(
						sSizePath,
						"*.xml" );
			foreach( string sXMLFile in arrXMLFiles )
			{
				try
				{
				PatternDescriptor objHeader = new PatternDescriptor();
				// The return value is ignored: a file with no patternheader has no properties,
				// GetProperty returns an empty UPID and the file is dropped below.
				objHeader.Load( sXMLFile );
				PatternRegistryBuilder.PatternEntry objShared = new PatternRegistryBuilder.PatternEntry();
				objShared.patternType = PatternType.DesignTemplate;
				objShared.source = objHeader;
				objShared.path = sXMLFile;

				string sElementUPID = objHeader.GetProperty( "upid" );					
				// Files without a UPID are ignored. A null property value would throw here and skip
				// only this file.
				if( sElementUPID.Length > 0 )
				{
					m_objItems[ sElementUPID ] = objShared;
				}
				} catch(Exception)
				{
				}
			}

			sSizePath = AppEnvironment.GetInstance().GetUserPath();
			sSizePath += "\\templets";
			if(Directory.Exists(sSizePath))
			{
				arrXMLFiles=
					Directory.GetFiles(
					sSizePath, "*.xml" );
				foreach( string sXMLFile in arrXMLFiles )
				{
					try
					{
					PatternDescriptor objHeader = new PatternDescriptor();
					objHeader.Load( sXMLFile );
					PatternRegistryBuilder.PatternEntry objShared = new PatternRegistryBuilder.PatternEntry();
					objShared.patternType = PatternType.DesignTemplate;
					objShared.source = objHeader;
					objShared.path = sXMLFile;

					string sElementUPID = objHeader.GetProperty( "upid" );					
					if( sElementUPID.Length > 0 )
					{
						m_objItems[ sElementUPID ] = objShared;
					}
					} catch(Exception)
					{
					}
				}
			}
		} catch(Exception)
		{
		}
	}		

	private void CollectCodeTemplates()
	{
		try 
		{
			// A null template value or a failure in its Header or path ends the whole loop through
			// the outer catch, so later templates are not collected.
			Hashtable objCache =
				TemplateAccess.getTemplates();
			IDictionaryEnumerator objTemplates = objCache.GetEnumerator();
			while( objTemplates.MoveNext() )
			{
				string sUPID = objTemplates.Key as string;
				TemplateImpl objTemplate = objTemplates.Value as TemplateImpl;
				PatternRegistryBuilder.PatternEntry objShared = new PatternRegistryBuilder.PatternEntry();
				objShared.patternType = PatternType.CodeTemplate;
				objShared.source = objTemplate.Header;
				objShared.path = objTemplate.GetTemplatePath();
				m_objItems[ sUPID ] = objShared;	
			}
		} 
		catch(Exception)
		{
		}
	}

	private void CollectCodePatterns()
	{
		try 
		{
			Hashtable objCache
				= PatternToolSmithAccess.getToolSmith();
			IDictionaryEnumerator objSmiths = objCache.GetEnumerator();
			while( objSmiths.MoveNext() )
			{
				string sUPID = objSmiths.Key as string;
				PatternImpl objPattern = objSmiths.Value as PatternImpl;
				PatternRegistryBuilder.PatternEntry objShared = new PatternRegistryBuilder.PatternEntry();
				objShared.patternType = PatternType.CodePattern;
				objShared.source = objPattern.Header;
				// Code patterns have no file, so the type's full name is stored as the path.
				objShared.path = objPattern.GetType().FullName;
				m_objItems[ sUPID ] = objShared;	
			}
		} 
		catch(Exception)
		{
		}
	}

	/// <summary>
	/// Unlike the collectors, this catches nothing, so a registry item that is not a PatternItem
	/// makes Refresh throw.
	/// </summary>
	private void MergeRegistry()
	{
		IRegistryItemCollection objRegistryItems = m_objRegistry.Items;
		int i= 0;
		for( ; i< objRegistryItems.Count; i++ )
		{
			PatternItem objRegistryItem
				= objRegistryItems[ i ] as PatternItem;
			// The flag pass runs before any additions, so only items already in the registry can
			// receive flag 8.
			if( !m_objItems.ContainsKey( objRegistryItem.UPID )  )
				objRegistryItem.SetFlag( 8 );
		}
		
		IDictionaryEnumerator objSharedItems = m_objItems.GetEnumerator();
		while( objSharedItems.MoveNext() )
		{
			string sUPID = objSharedItems.Key as string;
			PatternRegistryBuilder.PatternEntry objShared = (PatternRegistryBuilder.PatternEntry)objSharedItems.Value;

			PatternItem objRegistryItem = m_objRegistry.FindItem( sUPID ) as PatternItem;
			if( objRegistryItem == null )
			{
				this.AddNewItem( objShared );
			}
			else 
			{
				this.UpdateItem( objRegistryItem, objShared );
			}
		}
	}

	/// <summary>
	/// New items get flags 4 and 2, updated ones only flag 2. Only a source that is a
	/// PatternDescriptor supplies a harvesting fact; any other source adds the item without one.
	/// </summary>
	private void AddNewItem( PatternRegistryBuilder.PatternEntry objShared )
	{
		PatternItem objRegItem = new PatternItem();
		objRegItem.SetFlag( 4 );
		objRegItem.SetFlag( 2 );

		Hashtable objProperties = new Hashtable();
		this.FillProperties( objShared, objProperties );
		objRegItem.LoadFromTable( objProperties );

		PatternDescriptor objXmlHeader = objShared.source as PatternDescriptor;
		if( objXmlHeader != null )
		{
			objRegItem.SetHarvestFact( objXmlHeader.GetHarvestingFact() );
		}

		m_objRegistry.AddItem( objRegItem );
	}

	private void UpdateItem( PatternItem objRegItem,
		PatternRegistryBuilder.PatternEntry objShared )
	{
		// An item updated from a source that is not a PatternDescriptor keeps whatever harvesting
		// fact it already had.
		objRegItem.SetFlag( 2 );
		Hashtable objProperties = new Hashtable();
		this.FillProperties( objShared, objProperties );
		objRegItem.LoadFromTable( objProperties );
		PatternDescriptor objXmlHeader = objShared.source as PatternDescriptor;
		if( objXmlHeader != null )
		{
			objRegItem.SetHarvestFact( objXmlHeader.GetHarvestingFact() );
		}
	}

	/// <summary>
	/// Fills a fresh table, so Add never meets a duplicate key. Header values come from the
	/// source's GetProperty while path and type come from the entry itself, and the diagram and
	/// metaclass lists pass through PatternNameMap.NormalizeNames.
	/// </summary>
	private void FillProperties( PatternRegistryBuilder.PatternEntry objShared, Hashtable objProperties )
	{
		objProperties.Add("upid", objShared.source.GetProperty("upid"));
		objProperties.Add("parent-upid", objShared.source.GetProperty("parent-upid"));
		objProperties.Add("name", objShared.source.GetProperty("name"));
		objProperties.Add("description", objShared.source.GetProperty("description"));
		objProperties.Add("path", objShared.path);
		objProperties.Add("goal", objShared.source.GetProperty("goal"));
		objProperties.Add("type", PatternNameMap.GetTypeName(objShared.patternType));
		objProperties.Add("category", objShared.source.GetProperty("category"));
		objProperties.Add("language",	objShared.source.GetProperty("language"));
		objProperties.Add("default", objShared.source.GetProperty("default"));
		objProperties.Add("enabled", objShared.source.GetProperty("enabled"));
		objProperties.Add("diagrams", PatternNameMap.NormalizeNames(objShared.source.GetProperty("diagrams")));
		objProperties.Add("containerMetaclasses", PatternNameMap.NormalizeNames(objShared.source.GetProperty("containerMetaclasses")));
		objProperties.Add("createdMetaclasses", PatternNameMap.NormalizeNames(objShared.source.GetProperty("createdMetaclasses")));
	}
}
