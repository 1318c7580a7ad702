/*
 * Keeps named criteria in the order they were first added and checks them in that order against a
 * registry item, stopping at the first one that fails. GetKey writes the same ordered pairs as one
 * string. Adding a name again replaces its value but keeps its first position.
 */
using System;
using System.Collections;
using System.Text;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

/// <summary>
/// A registry query: every criterion added must hold for an item to pass. Criteria: "diagram",
/// "shapetype", "destinationshapetype" (the subject and the pointed-at shape types, both among
/// those the item supports), "goal", "category", "enabled" and "language".
/// </summary>
internal class CriteriaSet : IRegistryItemFilter
{
	private ArrayList m_objNames = new ArrayList();
	private Hashtable m_objValues = new Hashtable();

	public void Add(string sName, object objValue)
	{
		if (!m_objValues.ContainsKey(sName))
			m_objNames.Add(sName);
		m_objValues[sName] = objValue;
	}

	public bool CanPass(IRegistryItem objItem)
	{
		foreach (string sName in m_objNames)
		{
			object objValue = m_objValues[sName];
			switch (sName)
			{
				case "diagram":
					// The stored value is cast to the type its name expects, so a value of the
					// wrong type throws InvalidCastException here rather than in Add.
					if (!objItem.IsSupportDiagram((string)objValue)) return false;
					break;
				case "shapetype":
					if (!objItem.IsSupportShapetype((string)objValue)) return false;
					break;
				case "destinationshapetype":
					// The value must be a string array of at least two entries, and only the first
					// two are checked.
					string[] arrTypes = (string[])objValue;
					if (!objItem.IsSupportShapetype(arrTypes[0]) || !objItem.IsSupportShapetype(arrTypes[1])) return false;
					break;
				case "goal":
					if (objItem.Goal != (PatternGoal)objValue) return false;
					break;
				case "category":
					if (objItem.Category != (PatternCategory)objValue) return false;
					break;
				case "enabled":
					if (objItem.Enabled != (bool)objValue) return false;
					break;
				case "language":
					if (!objItem.IsSupportLanguage((string)objValue)) return false;
					break;
				// An unknown name is accepted by Add and only throws when an item is tested.
				default:
					throw new ArgumentException(sName);
			}
		}
		// An empty set lets every item pass.
		return true;
	}

	public string GetKey()
	{
		StringBuilder objKey = new StringBuilder();
		foreach (string sName in m_objNames)
		{
			object objValue = m_objValues[sName];
			objKey.Append(sName).Append('=');
			// String arrays are joined with commas, and other values go through Convert.ToString.
			// For example, "diagram=Class;destinationshapetype=A,B;". The same criteria added in a
			// different order give a different key.
			objKey.Append(objValue is string[] ? string.Join(",", (string[])objValue) : Convert.ToString(objValue));
			objKey.Append(';');
		}
		return objKey.ToString();
	}
}
