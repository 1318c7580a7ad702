using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DesignPatterns.Core.Code
{
	/// A helper class to assist in identifying element types and organize
	/// source code support
	public class SourceMetaclasses
	{
		/// source and namespace
		private static System.Collections.Hashtable packageMap;
		/// fully source
		private static System.Collections.Hashtable sourceMap;
		/// source member
		private static System.Collections.Hashtable memberMap;
		
		/// <summary>
		/// Only the keys matter; the "" values are placeholders for set membership.
		/// </summary>
		static SourceMetaclasses() {
			packageMap = new System.Collections.Hashtable();
			packageMap["Package"] = "";
			packageMap["Project"] = "";
			
			sourceMap = new System.Collections.Hashtable();
			sourceMap["Module"] = "";
			sourceMap["Class"] = "";
			sourceMap["Interface"] = "";
			sourceMap["Enum"] = "";
			sourceMap["Struct"] = "";
			sourceMap["Delegate"] = "";
			
			memberMap = new System.Collections.Hashtable();
			memberMap["Operation"] = "";
			memberMap["Operator"] = "";
			memberMap["Destructor"] = "";
			memberMap["Constructor"] = "";
			memberMap["Attribute"] = "";
			memberMap["Property"] = "";
			memberMap["Indexer"] = "";
			memberMap["EnumValue"] = "";
			memberMap["Event"] = "";
		}

		/// is this metaclass considered a source or a package?
		public static bool IsSourceAndNamespace(string metaclass) {
			return sourceMap.ContainsKey(metaclass) || memberMap.ContainsKey(metaclass) || packageMap.ContainsKey(metaclass);
		}
		
		/// is this metaclass considered a source or a package?
		public static bool IsSourceAndNamespace(Element element)	{
			if (element == null) return false;
			return IsSourceAndNamespace(element.getUniqueName().getMetaclass());
		}

		/// is this metaclass considered a source?
		public static bool IsSource(string metaclass) {
			return sourceMap.ContainsKey(metaclass) || memberMap.ContainsKey(metaclass);
		}
		
		/// is this metaclass considered a source?
		public static bool IsSource(Element element) {
			if (element == null) return false;
			return IsSource(element.getUniqueName().getMetaclass());
		}
		
		/// is this metaclass considered a source root?
		public static bool IsSourceTopNode(string metaclass) {
			return sourceMap.ContainsKey(metaclass);
		}
		
		/// is this metaclass considered a source root?
		public static bool IsSourceTopNode(Element element) {
			if (element == null) return false;
			return IsSourceTopNode(element.getUniqueName().getMetaclass());
		}
		
		/// is this metaclass considered a source non-root node?
		public static bool IsSourceNode(string metaclass) {
			return memberMap.ContainsKey(metaclass);
		}
		
		/// is this metaclass considered a source non-root node?
		public static bool IsSourceNode(Element element) {
			if (element == null) return false;
			return IsSourceNode(element.getUniqueName().getMetaclass());
		}

		/// find the fully qualified name of the element according to its package-structure
		public static string getFQN(Element element) {
			if (!IsSourceAndNamespace(element)) return null;
			// Starts from the element's own name and prepends the name of each enclosing source or
			// package element. It stops at a Project, at a non-source parent, or at a self-parent.
			System.Text.StringBuilder qualifiedName = new System.Text.StringBuilder(((PropertyMap)element).getPropertyValue("$name"));
			bool simpleName = true;
			while (true) { // climb stack
				Element container = element.getParent();
				if (container == null || container.Equals(element)) break;
				string containerMetaclass = container.getUniqueName().getMetaclass();
				if (!IsSourceAndNamespace(containerMetaclass)) break;
				if ("Project".Equals(containerMetaclass)) break;
				element = container;
				string name = ((PropertyMap)element).getPropertyValue("$name");
				if (name != null) {
					simpleName = false;
					qualifiedName.Insert(0, '.');
					qualifiedName.Insert(0, name);
				}
			}
			// Returns null if nothing was prepended, so a top-level name gives null rather than
			// itself.
			if (!simpleName) return qualifiedName.ToString();
			return null;
		}

		/// recursively search indth child of entity to determine source code language support
		public static string hasSourceCode(Entity entity) {
			if (IsSource(entity)) {
				return entity.getPropertyValue("$language");
			} else {
				EntityEnumeration children = entity.childEntities();
				while (children.hasMoreElements()) {
					string snapshot = hasSourceCode(children.next());
					if (snapshot != null && snapshot.Length > 0) return snapshot;
				}
			}
			return null;
		}
	}
}
