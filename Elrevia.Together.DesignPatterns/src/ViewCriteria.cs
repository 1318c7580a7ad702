using System.Collections;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

/// <summary>
/// Decides which shortcuts a pattern tree shows: "valid", "visible" and "subroot" (the name of the
/// top folder the shortcut lies under); with no criteria every shortcut shows.
/// </summary>
internal class ViewCriteria : IShortcutFilter
{
	private Hashtable m_objCriteria = new Hashtable();

	public void Add(string sName, object objValue)
	{
		m_objCriteria[sName] = objValue;
	}

	public virtual bool CanPass(IShortcutItem objItem)
	{
		foreach (DictionaryEntry objEntry in m_objCriteria)
		{
			switch ((string)objEntry.Key)
			{
				case "valid":
					if (objItem.IsValid != (bool)objEntry.Value) return false;
					break;
				case "visible":
					if (objItem.Visible != (bool)objEntry.Value) return false;
					break;
				case "subroot":
					IShortcutItem objTop = objItem;
					while (objTop.Parent != null && objTop.Parent.Parent != null)
						objTop = objTop.Parent;
					if (objTop.Parent != null && !objEntry.Value.Equals(objTop.Name)) return false;
					break;
			}
		}
		return true;
	}
}

/// <summary>
/// Shortcut criteria plus criteria on the place of use (diagram, shape type, language, ...) that a
/// pattern's registry item must meet; folders are judged by the shortcut criteria only.
/// </summary>
internal class ViewCriteriaBuilder : IShortcutFilter
{
	private ViewCriteria m_objPatternCriteria = new ViewCriteria();
	private CriteriaSet m_objLocationCriteria = new CriteriaSet();

	public ViewCriteria GetPatternCriteria()
	{
		return m_objPatternCriteria;
	}

	public CriteriaSet GetLocationCriteria()
	{
		return m_objLocationCriteria;
	}

	public bool CanPass(IShortcutItem objItem)
	{
		if (!m_objPatternCriteria.CanPass(objItem))
			return false;
		if (objItem.Type == PatternShortcutType.Folder)
			return true;
		return objItem.RegistryItem != null && m_objLocationCriteria.CanPass(objItem.RegistryItem);
	}
}
