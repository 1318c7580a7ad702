/*
 * Loads the saved pattern registry from the file that AppEnvironment resolves for
 * PatternRegistry.xml. Each pattern element under the root becomes a PatternItem built from
 * fourteen named child elements, the same names PatternRegistryBuilder fills and
 * PatternRegistryWriter writes.
 */
using System;
using Elrevia.Together.InternalAPI.Util.XmlUtil;
using System.Collections;

internal class PatternRegistryReader
{
	private PatternRegistry2 m_objRegistry;

	public PatternRegistryReader(PatternRegistry2 objRegistry)
	{
		m_objRegistry = objRegistry;
	}
	
	/// <summary>
	/// Returns false on any exception; items added before the failure remain in the registry.
	/// </summary>
	public bool LoadPatterns()
	{
		bool bResult = false;
		try 
		{
			XDocument objDoc = new XDocument(this.GetFileName(), "patterns");
			XDocNodes objPatterns = objDoc.Root.GetChilds("pattern");
			for(int i = 0; i < objPatterns.Count; i++ )
			{
				XDocNode objPattern = objPatterns[i];
				PatternItem objRegistryPattern = CreateItem( objPattern );
				m_objRegistry.AddItem( objRegistryPattern );
			}
			bResult = true;
		} 
		catch(Exception)
		{
		}
		return bResult;
	}

	private PatternItem CreateItem(XDocNode objData)
	{
		PatternItem objRegItem = new PatternItem();

		Hashtable objProperties = new Hashtable();
		ReadProperty(objData, "parent-upid", "", objProperties );
		ReadProperty(objData, "category", "", objProperties );
		ReadProperty(objData, "default", "", objProperties );
		ReadProperty(objData, "enabled", "", objProperties );
		ReadProperty(objData, "description", "", objProperties );
		ReadProperty(objData, "diagrams", "", objProperties );
		ReadProperty(objData, "goal", "", objProperties );
		ReadProperty(objData, "language", "", objProperties );
		ReadProperty(objData, "name", "", objProperties );
		ReadProperty(objData, "path", "", objProperties );
		ReadProperty(objData, "containerMetaclasses", "", objProperties );
		ReadProperty(objData, "createdMetaclasses", "", objProperties );
		ReadProperty(objData, "type", "", objProperties );
		ReadProperty(objData, "upid", "", objProperties );
		objRegItem.LoadFromTable( objProperties );
		
		return objRegItem;
	}

	/// <summary>
	/// Only the first child with the given name counts; an absent child or absent value attribute
	/// yields the default, which every caller passes as an empty string.
	/// </summary>
	private void ReadProperty(XDocNode objNode, string sName, string sDefaultValue, Hashtable objProperties )
	{
		string sLastValue = sDefaultValue;

		XDocNodes objChilds = objNode.GetChilds( sName );
		if( objChilds.Count > 0 )
		{
			XDocNode objChildNode = objChilds[0];
			sLastValue = objChildNode.GetAttribute("value", sDefaultValue);
		}

		objProperties.Add( sName, sLastValue );
	}

    /// <summary>
    /// Reads through ResolveFile, while PatternRegistryWriter saves through GetUserFile.
    /// </summary>
    string GetFileName()
	{
		return AppEnvironment.GetInstance().ResolveFile("PatternRegistry.xml");
	}
}
