// Stands in for the platform's namespace rule on names, as the XMI import (XMIExchange) meets it when it
// names the elements it creates: an entity cannot take the name another entity of its kind under
// the same parent already bears, nor a member or nested type one another member of its type bears
// (links and patterns, named after their kind, are exempt; methods overload).
namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	using System.Linq;

	public partial class Entity
	{
		private static readonly string[] s_typeKinds = { "Class", "Interface", "Struct", "Enum", "Delegate", "Module" };

		/// <summary>The kinds of member that share their type's one space of names with each other and with its nested types.</summary>
		private static readonly string[] s_memberKinds = { "Attribute", "Property", "Event", "Operation" };

		/// <summary>Whether a sibling bears the name with the element's parameters (Taken), or one of a member the rename renames with it (a C# interface's member's implementers, its explicit implementations aside); never for a link or a pattern.</summary>
		internal bool NameTaken(string name)
		{
			Elrevia.SCI.SciElement source = Source(this);
			return NameTaken(name, m_properties["Params"] as string) || (source != null && source.Implementers().Select(m => Elrevia.Together.OpenAPI3.SCI.SciHelperAccess.SciHelper.FindModelNode(m) as Entity).Any(m => m != null && !m.getName().Contains(".") && m.NameTaken(name, m.m_properties["Params"] as string)));
		}

		/// <summary>Whether a sibling bears the name with these parameters (Taken), or the name is Item beside an indexer (its name); never for a link or a pattern.</summary>
		internal bool NameTaken(string name, string parameters)
		{
			return m_parent != null && !(this is Link) && getUniqueName_Metaclass() != "Pattern" && (Taken(m_parent, this, getUniqueName_Metaclass(), name, parameters) || name == "Item" && m_parent.m_children.Cast<Element>().Any(c => c.getUniqueName_Metaclass() == "Indexer"));
		}

		/// <summary>
		/// Whether a child of the parent other than the element is of the kind (a type: of any type
		/// kind; a field, property, event, method or nested type: of any of these kinds), bears the name
		/// (in VB.NET in any case) and, a member of the same kind, has the same parameter types (an
		/// overload does not take it); never a link. In C# a member or nested type may not bear its type's name.
		/// </summary>
		internal static bool Taken(Entity parent, Element self, string metaclass, string name, string parameters)
		{
			bool visualBasic = parent.Language == "vbnet", type = System.Array.IndexOf(s_typeKinds, metaclass) >= 0, named = type || System.Array.IndexOf(s_memberKinds, metaclass) >= 0;
			if (named && !visualBasic && name == parent.getName() && System.Array.IndexOf(s_typeKinds, parent.getUniqueName_Metaclass()) >= 0)
				return true;
			foreach (Element sibling in parent.m_children)
			{
				string kind = sibling.getUniqueName_Metaclass();
				if (sibling != self && !(sibling is Link) && (kind == metaclass || (named && (System.Array.IndexOf(s_typeKinds, kind) >= 0 || System.Array.IndexOf(s_memberKinds, kind) >= 0)))
					&& string.Equals(sibling.getName(), name, visualBasic ? System.StringComparison.OrdinalIgnoreCase : System.StringComparison.Ordinal)
					&& (type || kind != metaclass || Elrevia.Together.OpenAPI3.SCI.SciHelper.ParameterTypes(parameters, visualBasic) == Elrevia.Together.OpenAPI3.SCI.SciHelper.ParameterTypes(sibling.m_properties["Params"] as string, visualBasic)))
					return true;
			}
			return false;
		}
	}
}
