using System.Collections;

/// <summary>
/// Parameters kept in the order they were added and found by name; a parameter added under a name
/// already present takes that name's place.
/// </summary>
internal class ParameterMap
{
	private ArrayList m_objNames = new ArrayList();
	private Hashtable m_objValues = new Hashtable();

	public int GetCount()
	{
		return m_objNames.Count;
	}

	public object Get(int nIndex)
	{
		return m_objValues[m_objNames[nIndex]];
	}

	public object Get(string sName)
	{
		return m_objValues[sName];
	}

	public void Add(string sName, object objValue)
	{
		if (!m_objValues.ContainsKey(sName))
			m_objNames.Add(sName);
		m_objValues[sName] = objValue;
	}
}

/// <summary>
/// A value a templet hands back after it has run.
/// </summary>
internal interface IOutputParameter : IVariable
{
}
