/*
 * Pairs a display name with a stored value and sorts by name; comparing with anything that is not
 * a SelectOption returns -1.
 */
using System;

internal class SelectOption: System.IComparable
{
	private string m_Name;
	private string m_Value;

	public SelectOption(
	string Name, 
	string Value)
	{
		m_Name=Name; 
		m_Value=Value;
	}

	public string GetName() { return m_Name; }
	public string GetValue() { return m_Value; }

	public virtual int CompareTo(object Obj)
	{
		SelectOption other=Obj as SelectOption; 
		if (other==null) return -1;
		return GetName().CompareTo(other.GetName()); // sort by option names
	}
}
