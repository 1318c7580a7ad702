///business/core/pattern/template
using System;
using System.Collections;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.InternalAPI;
using Elrevia.Together.DesignPatterns.Model.Utils;
using Elrevia.Together.DesignPatterns.Core.Registry.IO;

/// <summary>
/// Answers template configuration queries. Identity keys such as upid, name, description, language,
/// goal and diagrams are handled first. Other keys are resolved by the template file's extension
/// ("member", "link", "cs" or "vb"), with property-file overrides for the container and created
/// metaclasses. Unknown keys return an empty string.
/// </summary>
internal class TemplateHeader : IPatternConfig
{
	// obj variables
	private Hashtable m_prop;
	private string m_sName;
	private string m_sExtension = "";
	private string m_sLanguage;

	/// <summary>
	/// The extension is the text after the last dot of the template path, so "Getter.member" gives
	/// "member". With no dot, or a dot only at index 0, it stays empty and category keys resolve to
	/// "".
	/// </summary>
	public TemplateHeader(string name, string sFileName, string language)
	{
		m_sName = name;
		m_sLanguage = language;
		int i = sFileName.LastIndexOf(".");  //$NON-NLS-1$
		if(i > 0)
			m_sExtension = sFileName.Substring(i + 1);
	}

	/// <summary>
	/// The stored properties are set only here, so Load must run before GetStoredProperty or any
	/// lookup of name, description or metaclasses.
	/// </summary>
	public bool Load(string sFileName)
	{
		m_prop = new ExtendedProperties(sFileName);
		return true;
	}

	/// <summary>
	/// Returns null when the key is missing or its value is not a string.
	/// </summary>
	internal string GetStoredProperty(string sKey)
	{
		return m_prop[sKey] as string;
	}

	public string GetProperty(string sName)
	{
		switch (sName)
		{
				// for organizer
			case "upid":  //$NON-NLS-1$
				return m_sName;
			case "name":  //$NON-NLS-1$
				if(m_prop.ContainsKey("patternDisplayName"))  //$NON-NLS-1$
				{
					return m_prop["patternDisplayName"] as string;  //$NON-NLS-1$
				}
				// Without a display name, the last UPID segment with underscores as spaces is
				// used, so "csharp-member/Basic/Get_Set" gives "Get Set". The description falls
				// back the same way.
				string[] tems = m_sName.Split( '/' );
					return tems[tems.Length-1].Replace("_", " ");
			case "description":  //$NON-NLS-1$
				if(m_prop.ContainsKey("patternDescription"))  //$NON-NLS-1$
				{
					return m_prop["patternDescription"] as string;  //$NON-NLS-1$
				}
				tems = m_sName.Split( '/' );
					return tems[tems.Length-1].Replace("_", " ");
			case "language":  //$NON-NLS-1$
				return m_sLanguage;
			case "goal":  //$NON-NLS-1$
				return "SourceCode";//$NON-NLS-1$
			case "diagrams":  //$NON-NLS-1$
				return "Class Diagram,Package Diagram";//$NON-NLS-1$
		}
		// The fixed keys above take priority; all others depend on the template kind.
		switch (m_sExtension)
		{
				// for member
			case "member":  //$NON-NLS-1$
				return loadMembersToPropertyForMember(sName);
				// for link
			case "link":  //$NON-NLS-1$
				return loadMembersToPropertyForLink(sName);
				// for class
			case "cs":  //$NON-NLS-1$
			case "vb":  //$NON-NLS-1$
				return loadMembersToPropertyForClass(sName);
		}			
		return "";  //$NON-NLS-1$
	}
	
	/// <summary>
	/// The stored "containerMetaclasses" and "createdMetaclasses" override the member defaults.
	/// </summary>
	private string loadMembersToPropertyForMember(string sPropertyName)
	{
		switch (sPropertyName)
		{
			case "category":  //$NON-NLS-1$
				return "Member";  //$NON-NLS-1$
			case "containerMetaclasses":  //$NON-NLS-1$
				if(m_prop.Contains("containerMetaclasses"))  //$NON-NLS-1$
				{
					return m_prop["containerMetaclasses"] as string;  //$NON-NLS-1$
				}
				return "Class,Interface";  //$NON-NLS-1$
			case "createdMetaclasses":  //$NON-NLS-1$
				if(m_prop.Contains("createdMetaclasses"))  //$NON-NLS-1$
				{
					return m_prop["createdMetaclasses"] as string;  //$NON-NLS-1$
				}
				return "Attribute,Operation,Property";  //$NON-NLS-1$
		}
		return "";  //$NON-NLS-1$
	}

	private string loadMembersToPropertyForLink(string sPropertyName)
	{
		switch (sPropertyName)
		{
			case "category":  //$NON-NLS-1$
				return "Link";  //$NON-NLS-1$
			case "containerMetaclasses":  //$NON-NLS-1$
				if(m_prop.Contains("containerMetaclasses"))  //$NON-NLS-1$
				{
					return m_prop["containerMetaclasses"] as string;  //$NON-NLS-1$
				}
				return "Class";  //$NON-NLS-1$
			case "createdMetaclasses":  //$NON-NLS-1$
				if(m_prop.Contains("createdMetaclasses"))  //$NON-NLS-1$
				{
					return m_prop["createdMetaclasses"] as string;  //$NON-NLS-1$
				}
				return "Association Link,Attribute";  //$NON-NLS-1$
		}
		return "";  //$NON-NLS-1$
	}

	/// <summary>
	/// Both C# and VB class templates come here, and the same stored keys override the class
	/// defaults.
	/// </summary>
	private string loadMembersToPropertyForClass(string sPropertyName)
	{
		switch (sPropertyName)
		{
			case "category":  //$NON-NLS-1$
				return "Class";  //$NON-NLS-1$
			case "containerMetaclasses":  //$NON-NLS-1$
				if(m_prop.Contains("containerMetaclasses"))  //$NON-NLS-1$
				{
					return m_prop["containerMetaclasses"] as string;  //$NON-NLS-1$
				}
				return "Project,Package,Class";  //$NON-NLS-1$
			case "createdMetaclasses":  //$NON-NLS-1$
				if(m_prop.Contains("createdMetaclasses"))  //$NON-NLS-1$
				{
					return m_prop["createdMetaclasses"] as string;  //$NON-NLS-1$
				}
				return "Class,Interface";  //$NON-NLS-1$
		}
		return "";  //$NON-NLS-1$
	}
}
