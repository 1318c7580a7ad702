/*
 * Saves every registry item into the user's PatternRegistry.xml, replacing the root's previous
 * children and stamping the root with the application version; any failure, including the save
 * itself, returns false.
 */
using System;
using System.Collections;
using Elrevia.Together.InternalAPI.Util.XmlUtil;

internal class PatternRegistryWriter
{
	private PatternRegistry2 m_objRegistry;

	public PatternRegistryWriter(PatternRegistry2 objRegistry)
	{
		m_objRegistry = objRegistry;
	}

    string GetFileName()
	{
		return AppEnvironment.GetInstance().GetUserFile("PatternRegistry.xml");
	}
	
	public bool SavePatterns()
	{
		bool bResult = false;
		try 
		{
			XDocument objDoc = new XDocument(this.GetFileName(), "patterns", "UTF-8");	
			objDoc.Root.Clear();				
			objDoc.Root.SetAttribute("version", AppEnvironment.GetInstance().GetVersion() );
			
            IRegistryItemCollection objList = m_objRegistry.Items;
			for( int i= 0; i< objList.Count; ++ i )
			{
				IRegistryItem objRegistryItem = objList[ i ];
				this.WritePattern( objDoc.Root, objRegistryItem as PatternItem );
			}
			
			objDoc.Save();
			bResult = true;
		} 
		catch(Exception)
		{
		}
		return bResult;
	}

	/// <summary>
	/// Writes one child element per property from SaveToTable, holding the value in a value
	/// attribute as PatternRegistryReader expects; element order follows the Hashtable's
	/// enumeration, and a non-string value is written as null.
	/// </summary>
	private void WritePattern(XDocNode objParentNode, PatternItem objData )
	{
		XDocNode objPattern = objParentNode.AddNode( "pattern" );
		Hashtable objProperties = new Hashtable();
		objData.SaveToTable( objProperties );
		IDictionaryEnumerator objDialogs = objProperties.GetEnumerator();
		while( objDialogs.MoveNext() )
		{
			string sKey = objDialogs.Key as string;
			string sValue = objDialogs.Value as string;

			this.WriteProperty(objPattern, sKey, sValue);
		}
	}

	private void WriteProperty(XDocNode objParent, string sKey, string sValue)
	{
		XDocNode objProperty = objParent.AddNode( sKey );
		objProperty.SetAttribute("value", sValue);
	}
}
