// Stands in for the platform's namespace rule on names, as the XMI import (016) meets it when it
// names the elements it creates: an entity cannot take the name another entity of its kind under
// the same parent already bears (links, named after their kind, are exempt).
namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	public partial class Entity
	{
		/// <summary>Whether a sibling of the same kind bears the name (and, where they have parameters, the same parameter types: an overload does not take it); never for a link.</summary>
		internal bool NameTaken(string name)
		{
			if (m_parent != null && !(this is Link))
				foreach (Element sibling in m_parent.m_children)
					if (sibling != this && !(sibling is Link) && sibling.getUniqueName_Metaclass() == getUniqueName_Metaclass() && sibling.getName() == name && Elrevia.Together.OpenAPI3.SCI.SciHelper.SameParameters(this, (Entity)sibling))
						return true;
			return false;
		}
	}
}
