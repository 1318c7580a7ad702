/*
 * Loads a pattern header from an XML file: the value properties of the first patternheader
 * element, an optional harvesting fact from the first harvesting element, and a companion
 * ExtendedProperties table named after the file path without its extension. GetProperty answers
 * from the header properties, swapping $-prefixed values for text from that companion table.
 */
using System;
using System.Collections;

using Elrevia.Together.InternalAPI.Util.XmlUtil;
using Elrevia.Together.DesignPatterns.Core.Harvesting;
using Elrevia.Together.DesignPatterns.Core.Registry.IO;

internal class PatternDescriptor : IPatternConfig
{
	private Hashtable m_objExtendedProperties;
	private Fact m_objHarvestingContainer;
	private Hashtable m_objFileProperties = new Hashtable();

	public PatternDescriptor() : base()
	{
	}
	
	/// <summary>
	/// Returns true only when a patternheader element was found; every exception is swallowed, so a
	/// failure while parsing the harvesting element still returns true.
	/// </summary>
	public bool Load(string sFileName)
	{
		bool bFlag = false;
		try 
		{
			string sBaseFileName = sFileName.Substring(0, sFileName.LastIndexOf("."));
			m_objExtendedProperties = new ExtendedProperties(sBaseFileName);
			XDocument objDoc = new XDocument(sFileName);
			XDocNodes objHeaders = objDoc.Root.GetChilds("patternheader");
			if (objHeaders.Count > 0)
			{
				XDocNode objHeader = objHeaders[0];
				objHeader.CollectProperties("value", m_objFileProperties);
				bFlag = true;
			}

			objHeaders = objDoc.Root.GetChilds("harvesting");
			if (objHeaders.Count > 0)
			{
				XDocNode objHarvestingContainer = objHeaders[0];
				m_objHarvestingContainer 
					= PatternHarvester.ParseFact( objHarvestingContainer );

			}
		}
		catch (Exception){}
		
		return bFlag;
    }

	public Fact GetHarvestingFact()
	{
		return m_objHarvestingContainer;
	}

	/// <summary>
	/// Returns an empty string for an unknown name. Besides the $ lookup, a language of 'C#'
	/// becomes 'csharp', and an empty containerMetaclasses becomes 'Project,Package' when diagrams
	/// contains 'Class Diagram'.
	/// </summary>
	public string GetProperty(string sName)
	{
		string sValue = "";

		if (m_objFileProperties.ContainsKey(sName))
		{
			sValue = m_objFileProperties[sName] as string;

			// A $ key absent from the companion table is returned unchanged.
			if (sValue != null && sValue.StartsWith("$") &&
				m_objExtendedProperties.Contains(sValue))
			{
				sValue = m_objExtendedProperties[sValue] as string;
			}

			if ("language".Equals(sName) && "C#".Equals(sValue))
			{
				sValue = "csharp";
			}

			if ("containerMetaclasses".Equals(sName))
			{
				if (sValue == null || sValue.Length == 0)
				{
					string sDiagrams = (string)m_objFileProperties["diagrams"];
					if (sDiagrams != null && sDiagrams.IndexOf("Class Diagram") >= 0)
						sValue = "Project,Package";
				}
			}

		}
		return sValue;
	}
}
