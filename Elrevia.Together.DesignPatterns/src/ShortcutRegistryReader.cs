/*
 * Builds the shortcut tree of a PatternOrganizer from the resolved ShortcutRegistry.xml, turning
 * $-prefixed names into text from a companion properties file. When the file carries a different
 * version and is not the installed copy, MergeDefaults adds entries from the installed file:
 * MarkExisting first tags subtrees already covered by known UPIDs, then MergeShortcut copies the
 * untagged ones, reusing folders of the same name.
 */
using System;
using Elrevia.Together.InternalAPI.Util.XmlUtil;
using Elrevia.Together.DesignPatterns.Core.Registry.IO;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using System.Collections;

internal class ShortcutRegistryReader
{
	private PatternOrganizer m_objRegistry;
	/// <summary>
	/// Static, so ids keep rising across instances and loads; it is incremented before each use,
	/// making the first id 11.
	/// </summary>
	private static int m_nLevelIndex = 10;
	private Hashtable m_objProperties;

	public ShortcutRegistryReader(PatternOrganizer objRegistry)
	{
		m_objRegistry = objRegistry;
	}

    string GetFileName()
	{
		return AppEnvironment.GetInstance().ResolveFile("ShortcutRegistry.xml");
	}
	
	/// <summary>
	/// Clears the organizer before reading, so a failed load returns false and can leave the tree
	/// empty or partly filled.
	/// </summary>
	public bool Load()
	{
		m_objRegistry.Clear();
		bool bResult = false;
		try 
		{
			string sFileName = this.GetFileName();
			string sBaseFileName = sFileName.Substring(0, sFileName.LastIndexOf("."));
			m_objProperties = new ExtendedProperties(sBaseFileName);
			XDocument objDoc = new XDocument(sFileName, "shortcuts");
			XDocNodes objChilds = objDoc.Root.GetChilds("shortcut");
			objChilds.SetParentFilter(objDoc.Root, true);

			int i = 0;
			for(; i < objChilds.Count; i++ )
			{
				XDocNode objChild = objChilds[i];
				this.ReadShortcut(objChild, m_objRegistry.Root as PatternShortcut );
			}
			string sVersion = objDoc.Root.GetAttribute("version");
			// Merging is skipped when the loaded file is the installed copy, since the defaults
			// come from that file.
			if (!AppEnvironment.GetInstance().GetVersion().Equals(sVersion) && !sFileName.Equals(AppEnvironment.GetInstance().GetInstallFile("ShortcutRegistry.xml")) )
			{
				MergeDefaults(sVersion);
			}

			bResult = true;
		} catch(Exception)
		{}
		return bResult;
	}

	/// <summary>
	/// Switches m_objProperties to the installed file's table, so merged names resolve against that
	/// file. Marking must finish before merging, because MergeShortcut skips every node tagged
	/// exist.
	/// </summary>
	private void MergeDefaults(string sVersion)
	{
		string sUserLocalHome = AppEnvironment.GetInstance().GetInstallFile("ShortcutRegistry.xml");
		Hashtable objUpIDs = m_objRegistry.GetAllUpids();
		try 
		{
			string sBaseFileName = sUserLocalHome.Substring(0, sUserLocalHome.LastIndexOf("."));
			m_objProperties = new ExtendedProperties(sBaseFileName);
			XDocument objDoc = new XDocument(sUserLocalHome, "shortcuts");
			XDocNodes objChilds = objDoc.Root.GetChilds("shortcut");
			objChilds.SetParentFilter(objDoc.Root, true);

			int i = 0;
			for(; i < objChilds.Count; i++ )
			{
				XDocNode objChild = objChilds[i];
				this.MarkExisting(objChild, objUpIDs );
			}
			for(i = 0; i < objChilds.Count; i++ )
			{
				XDocNode objChild = objChilds[i];
				this.MergeShortcut(objChild, m_objRegistry.Root as PatternShortcut );
			}
		} catch(Exception)
		{}
	}

	/// <summary>
	/// A node tagged exist is skipped with its whole subtree. A folder reuses a same-named folder
	/// among objParent's direct children; any other node, or a folder with no match, is created
	/// with a new id. For example, a default folder holding one known and one unknown pattern is
	/// matched to the user's folder, and only the unknown pattern is added to it.
	/// </summary>
	private void MergeShortcut(XDocNode objData, PatternShortcut objParent)
	{
		string sExist = objData.GetAttribute("exist");
		if ("true".Equals(sExist))
			return;

		string sName = objData.GetAttribute("name");
		if (sName != null && sName.StartsWith("$") && m_objProperties.ContainsKey(sName))
		{
			sName = m_objProperties[sName] as string;
		}
		
		PatternShortcutType nType = PatternNameMap.ParseShortcutType(objData.GetAttribute("type"));
		
		PatternShortcut objLevel = null;
		if( PatternShortcutType.Folder.Equals(nType) ) 
		{
			int i = 0;
			for (; i < objParent.Count; i++)
			{
				IShortcutItem objNode = objParent[i];
				if (PatternShortcutType.Folder.Equals(objNode.Type) && objNode.Name.Equals(sName))
				{
					objLevel = objNode as PatternShortcut;
					break;
				}
			}			
		}
		if ( objLevel == null )
		{
			objLevel = new PatternShortcut(m_objRegistry, objParent);
			m_nLevelIndex++;
			objLevel.SetId(m_nLevelIndex);
			objLevel.Name= sName;
			objLevel.Type = nType;
			if (objLevel.Type == PatternShortcutType.Pattern)
				objLevel.UPID = objData.GetAttribute("upid");
			objLevel.Visible = PatternNameMap.ParseBool(objData.GetAttribute("visible"));

			objParent.AddChild( objLevel );
		}
		
		XDocNodes objChilds = objData.GetChilds("shortcut");
		objChilds.SetParentFilter(objData, true);

		for(int i = 0; i < objChilds.Count; i++ )
		{
			XDocNode objChild = objChilds[i];
			this.MergeShortcut(objChild, objLevel);
		}
	}

	/// <summary>
	/// A node is valid when its UPID is empty, absent or known to the organizer and every
	/// descendant is valid; only valid nodes get exist="true", in the in-memory document. The
	/// non-short-circuit &amp;= visits every child, so known children inside an invalid folder are
	/// still tagged.
	/// </summary>
	private bool MarkExisting(XDocNode objData, Hashtable objUpIDs)
	{
		bool isValid = true;
		string sUPID = objData.GetAttribute("upid");
		if (sUPID != null && sUPID.Length >0 && !objUpIDs.ContainsKey( sUPID ))
		{
			isValid = false;
		}

		XDocNodes objChilds = objData.GetChilds("shortcut");
		objChilds.SetParentFilter(objData, true);
		for(int i = 0; i < objChilds.Count; i++ )
		{
			XDocNode objChild = objChilds[i];
			isValid &= MarkExisting(objChild, objUpIDs);
		}
		if (isValid)
			objData.SetAttribute("exist", "true");

		return isValid;
	}

	/// <summary>
	/// Attaches each node to its parent before reading its children, so the tree follows the XML
	/// nesting; the file's id attribute is not read and a fresh id comes from the counter, and a
	/// UPID is kept only for Pattern nodes.
	/// </summary>
	private void ReadShortcut(XDocNode objData, PatternShortcut objParent)
	{
		PatternShortcut objRegItem = new PatternShortcut(m_objRegistry, objParent);
		m_nLevelIndex++;
		objRegItem.SetId(m_nLevelIndex);
		string sName = objData.GetAttribute("name");
		if (sName != null && sName.StartsWith("$") && m_objProperties.ContainsKey(sName))
		{
			sName = m_objProperties[sName] as string;
		}
		objRegItem.Name = sName;
		objRegItem.Type = PatternNameMap.ParseShortcutType(objData.GetAttribute("type"));
		if (objRegItem.Type == PatternShortcutType.Pattern)
			objRegItem.UPID = objData.GetAttribute("upid");
		objRegItem.Visible = PatternNameMap.ParseBool(objData.GetAttribute("visible"));

		objParent.AddChild( objRegItem );

		XDocNodes objChilds = objData.GetChilds("shortcut");
		objChilds.SetParentFilter(objData, true);

		int i = 0;
		for(; i < objChilds.Count; i++ )
		{
			XDocNode objChild = objChilds[i];
			this.ReadShortcut ( objChild, objRegItem );
		}
	}
}
