// Stands in for the platform model members the XMI exchange (XMIExchange) calls: the model of an element
// and its lookups by qualified name and unique name, named properties with their values,
// multi-valued properties, and the property-map, container and model interfaces used through
// casts. Only what XMIExchange calls.
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	public partial class Element
	{
		public Model getModel()
		{
			return ModelAccess.getInstance();
		}

		/// <summary>True when the property holds exactly this value.</summary>
		public bool hasPropertyValue(string key, string value)
		{
			return value != null && value == getPropertyValue(key);
		}

		public void removePropertyValue(string key)
		{
			m_properties.Remove(key);
			ModelAccess.getInstance().MarkChanged();
		}

		public bool canAddProperty(string key, string value)
		{
			return !isDeleted() && value != null;
		}

		/// <summary>
		/// Adds a value to a multi-valued property: the next "key[N]" (see properties(key)); a list the
		/// kind holds as one string ("Params": "int a, string b", as the sources write it) gets it at its end.
		/// </summary>
		public void addProperty(string key, string value)
		{
			if (key == "Params")
			{
				string list = getPropertyValue(key);
				setPropertyValue(key, string.IsNullOrEmpty(list) ? value : list + ", " + value);
				return;
			}
			int n = 0;
			while (getPropertyValue(key + "[" + n + "]") != null)
				n++;
			setPropertyValue(key + "[" + n + "]", value);
		}

		/// <summary>The property as one value, null when the element has none by that name.</summary>
		public Property getProperty(string key)
		{
			string value = getPropertyValue(key);
			return value == null ? null : new Property(this, key, value);
		}

		/// <summary>Every property of the element with its name and value.</summary>
		public PropertyEnumeration properties()
		{
			ArrayList list = new ArrayList();
			foreach (DictionaryEntry p in m_properties)
				list.Add(new Property(this, (string)p.Key, p.Value as string));
			return new PropertyList(list);
		}
	}

	public partial class Property
	{
		private string m_name;
		private Element m_element;

		internal Property(Element element, string name, string value) : this(value)
		{
			m_element = element;
			m_name = name;
		}

		public string getName() { return m_name; }
		public string getValue() { return Value; }
		public Element getElement() { return m_element; }

		public void setValue(string value)
		{
			Value = value;
			if (m_element != null && m_name != null)
				m_element.setPropertyValue(m_name, value);
		}
	}

	/// <summary>
	/// The members of the property-map, container and model interfaces reached through them: the
	/// element (or model) behind the interface does the work.
	/// </summary>
	public static partial class ModelInterfaceMethods
	{
		public static Property setPropertyValue(this PropertyMap map, string key, string value) { Element e = (Element)map; e.setPropertyValue(key, value); return e.getProperty(key); }
		public static bool canSetPropertyValue(this PropertyMap map, string key, string value) { Element e = map as Element; return e != null && e.canSetPropertyValue(key, value); }
		public static bool hasPropertyValue(this PropertyMap map, string key, string value) { return value != null && value == map.getPropertyValue(key); }
		public static void removePropertyValue(this PropertyMap map, string key) { ((Element)map).removePropertyValue(key); }
		public static bool canAddProperty(this PropertyMap map, string key, string value) { Element e = map as Element; return e != null && e.canAddProperty(key, value); }
		public static void addProperty(this PropertyMap map, string key, string value) { ((Element)map).addProperty(key, value); }
		public static PropertyEnumeration properties(this PropertyMap map) { return ((Element)map).properties(); }

		public static bool canCreateChildEntity(this Container container, string metaclass, Entity template) { Entity e = container as Entity; return e != null && e.canCreateChildEntity(metaclass, template); }
		public static Entity createChildEntity(this Container container, string metaclass, Entity template) { return ((Entity)container).createChildEntity(metaclass, template); }
		public static bool canCreateChildReferenceCollection(this Container container, string metaclass, Entity template) { Entity e = container as Entity; return e != null && e.canCreateChildReferenceCollection(metaclass, template); }
		public static ReferenceCollection createChildReferenceCollection(this Container container, string metaclass, Entity template) { return ((Entity)container).createChildReferenceCollection(metaclass, template); }

		public static Entity createEntityTemplate(this Model model) { return ModelAccess.getInstance().createEntityTemplate(); }

		/// <summary>A reference template: the layout properties given to the reference made from it.</summary>
		public static Reference createReferenceTemplate(this Model model) { return ModelAccess.getInstance().createReferenceCollectionTemplate(); }

		/// <summary>The entity with the dotted name ("Package.Class"), below a project or with it.</summary>
		public static Entity findByQualifiedName(this Model model, string name)
		{
			foreach (Entity project in ModelAccess.getInstance().Projects)
			{
				Entity found = ModelAccess.getInstance().FindByName(project.getName() + "." + name) as Entity;
				if (found != null)
					return found;
			}
			return ModelAccess.getInstance().FindByName(name) as Entity;
		}

		/// <summary>The element a unique name in text form ("metaclass:id") or an id names.</summary>
		public static Element findReferencedElement(this Model model, string uniqueName)
		{
			if (uniqueName == null)
				return null;
			int id;
			string number = uniqueName.Substring(uniqueName.LastIndexOf(':') + 1);
			return int.TryParse(number, out id) ? ModelAccess.getInstance().findElement(id) : null;
		}

		/// <summary>As findReferencedElement, when the element lies in one of the given ones.</summary>
		public static Element findReferencedElement(this Model model, string uniqueName, java.util.Vector scope)
		{
			Element found = findReferencedElement(model, uniqueName);
			if (found == null || scope == null || scope.isEmpty())
				return found;
			for (Element e = found; e != null; e = e.getParent())
				if (scope.contains(e))
					return found;
			return null;
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	public static partial class ModelInterfaceMethods
	{
		/// <summary>The in-memory model is no element of itself and has no unique name.</summary>
		public static UniqueName getUniqueName(this Model model) { return null; }
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Utils
{
	using Elrevia.Together.OpenAPI3.Model.Elements;

	public partial class ModelSearchHelper
	{
		/// <summary>The diagram a reference lies on.</summary>
		public static ReferenceCollection FindParentDiagram(Reference reference)
		{
			return reference == null ? null : reference.getReferenceCollection();
		}
	}
}
