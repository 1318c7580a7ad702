// Stands in for the platform's model export to XML (Elrevia.Together.XMLExport): the export
// options (visibility filter and scope below a root), the listener told of each exported element,
// and the plugin that writes the elements in scope, nested as in the model, to a plain XML file.
using System;
using System.Collections;
using System.Xml;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMLExport.Schema.Types;

namespace Elrevia.Together.XMLExport
{
	public partial interface ExportListener
	{
		void startExport();
		void stopExport();
		void exportEntity(Entity entity);
		void exportMessage(string message);
		/// <summary>Throws when the user has asked to cancel.</summary>
		void checkCanceled();
	}

	/// <summary>Which members (by visibility) and which part of the model below the root are exported.</summary>
	public partial class ModelExportOptions
	{
		private Entity m_root;
		private bool m_public = true, m_protectedInternal = true, m_internal = true, m_protected = true, m_private = true,
			m_packageLocal = true, m_subpackages = true;

		public ModelExportOptions() { }

		public ModelExportOptions(Entity root) { m_root = root; }

		public Entity Root { get { return m_root; } set { m_root = value; } }

		public void setExportPublicMembers(bool value) { m_public = value; }
		public void setExportProtectedInternalMembers(bool value) { m_protectedInternal = value; }
		public void setExportInternalMembers(bool value) { m_internal = value; }
		public void setExportProtectedMembers(bool value) { m_protected = value; }
		public void setExportPrivateMembers(bool value) { m_private = value; }
		public void setExportSubpackages(bool value) { m_subpackages = value; }
		public bool getExportPublicMembers() { return m_public; }
		public bool getExportProtectedInternalMembers() { return m_protectedInternal; }
		public bool getExportInternalMembers() { return m_internal; }
		public bool getExportProtectedMembers() { return m_protected; }
		public bool getExportPrivateMembers() { return m_private; }
		public bool getExportPackageLocalMembers() { return m_packageLocal; }

		/// <summary>Whether the entity's visibility is exported; an entity without a known visibility is.</summary>
		public bool isSatisfyOptions(Entity entity)
		{
			if (entity == null)
				return false;
			string visibility = Visibility.getBaseValue(entity.getPropertyValue("Visibility"));
			if (Visibility.PRIVATE == visibility) return m_private;
			if (Visibility.PROTECTED == visibility) return m_protected;
			if (Visibility.INTERNAL == visibility) return m_internal;
			if (Visibility.PUBLIC == visibility) return m_public;
			if (Visibility.PROTECTED_INTERNAL == visibility) return m_protectedInternal;
			if (Visibility.PACKAGE == visibility) return m_packageLocal;
			return true;
		}

		/// <summary>
		/// Whether the entity lies in the exported part: the root's project when there is no root,
		/// else the root and what it holds (a package below the root and its content only with
		/// subpackages), plus the parents above the root, which the export writes as the path to it.
		/// A diagram's export holds, the same way, the elements the diagram shows.
		/// </summary>
		public bool isSatisfyScope(Entity entity)
		{
			if (entity == null)
				return false;
			if (m_root == null)
				return true;
			ArrayList tops = new ArrayList();
			tops.Add(m_root);
			if (m_root is ReferenceCollection)
				Shown(((ReferenceCollection)m_root).references(), tops);
			foreach (Entity top in tops)
			{
				for (Entity e = top; e != null; e = e.getParent())
					if (e == entity)
						return true;
				for (Entity e = entity; e != null; e = e.getParent())
				{
					if (e == top)
						return true;
					if (!m_subpackages && "Package".Equals(e.getUniqueName().getMetaclass()))
						break;
				}
			}
			return false;
		}

		private static void Shown(ReferenceEnumeration references, ArrayList entities)
		{
			while (references.hasMoreElements())
			{
				Reference r = references.next();
				if (!r.isDeleted() && r.getEntity() != null)
					entities.Add(r.getEntity());
				Shown(r.references(), entities);
			}
		}

		public bool isSatisfy(Entity entity)
		{
			return isSatisfyScope(entity) && isSatisfyOptions(entity);
		}

		/// <summary>The exported entities below the root (the root included), parents before children.</summary>
		public IList getInScopeElements()
		{
			ArrayList list = new ArrayList();
			if (m_root != null)
				Collect(m_root, list);
			return list;
		}

		private void Collect(Entity entity, ArrayList list)
		{
			if (!isSatisfy(entity))
				return;
			list.Add(entity);
			for (EntityEnumeration e = entity.childrenAndDefaultDiagram(); e.hasMoreElements(); )
				Collect(e.next(), list);
		}
	}

	/// <summary>Writes the model below a root to an XML file.</summary>
	public partial class XmlPlugin
	{
		public void exportModel(Entity root, string file, ModelExportOptions options)
		{
			exportModel(root, file, options, null);
		}

		/// <summary>
		/// &lt;model root="id" language=".."&gt; holds the project and the parents down to the root
		/// (and to what a diagram root shows), then each exported entity as &lt;element id metaclass
		/// name parent [source destination]&gt; with its properties as &lt;property
		/// name=".."&gt;value&lt;/property&gt;, nested as in the model.
		/// </summary>
		public void exportModel(Entity root, string file, ModelExportOptions options, ExportListener listener)
		{
			if (options.Root == null)
				options.Root = root;
			ModelExporter.s_language = root.Language;
			if (listener != null)
				listener.startExport();
			XmlTextWriter writer = new XmlTextWriter(file, System.Text.Encoding.UTF8);
			try
			{
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
				writer.WriteStartElement("model");
				writer.WriteAttributeString("root", root.getUniqueName().getID().ToString());
				writer.WriteAttributeString("language", root.Language ?? "");
				Entity top = root;
				while (top.getParent() != null)
					top = top.getParent();
				Write(writer, top, options, listener);
				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
			finally
			{
				writer.Close();
				if (listener != null)
					listener.stopExport();
			}
		}

		private void Write(XmlTextWriter writer, Entity entity, ModelExportOptions options, ExportListener listener)
		{
			if (!options.isSatisfy(entity))
				return;
			if (listener != null)
			{
				listener.checkCanceled();
				listener.exportEntity(entity);
			}
			writer.WriteStartElement("element");
			WriteHead(writer, entity);
			for (EntityEnumeration e = entity.childrenAndDefaultDiagram(); e.hasMoreElements(); )
				Write(writer, e.next(), options, listener);
			if (entity is ReferenceCollection)
				WriteReferences(writer, ((ReferenceCollection)entity).references());
			writer.WriteEndElement();
		}

		/// <summary>What a diagram shows: &lt;reference id entity&gt;, nested as on the diagram.</summary>
		private void WriteReferences(XmlTextWriter writer, ReferenceEnumeration references)
		{
			while (references.hasMoreElements())
			{
				Reference r = references.next();
				if (r.isDeleted())
					continue;
				writer.WriteStartElement("reference");
				writer.WriteAttributeString("id", r.getUniqueName().getID().ToString());
				writer.WriteAttributeString("entity", r.getEntity().getUniqueName().getID().ToString());
				WriteReferences(writer, r.references());
				writer.WriteEndElement();
			}
		}

		private static void WriteHead(XmlTextWriter writer, Entity entity)
		{
			writer.WriteAttributeString("id", entity.getUniqueName().getID().ToString());
			writer.WriteAttributeString("metaclass", entity.getUniqueName().getMetaclass());
			writer.WriteAttributeString("name", entity.getName() ?? "");
			if (entity.getParent() != null)
				writer.WriteAttributeString("parent", entity.getParent().getUniqueName().getID().ToString());
			Link link = entity as Link;
			if (link != null)
			{
				writer.WriteAttributeString("source", link.Source.getUniqueName().getID().ToString());
				writer.WriteAttributeString("destination", link.Destination.getUniqueName().getID().ToString());
			}
			ArrayList keys = new ArrayList(entity.m_properties.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string key in keys)
			{
				writer.WriteStartElement("property");
				writer.WriteAttributeString("name", key);
				writer.WriteString(entity.m_properties[key] as string ?? "");
				writer.WriteEndElement();
			}
		}
	}

	public partial class ModelExporter
	{
		internal static string s_language;

		/// <summary>The language of the project last exported ("csharp", "vbnet", "delphi", ...).</summary>
		public static string getLanguage() { return s_language; }
	}

	/// <summary>Kinds of model elements as the export sees them, from their meta information.</summary>
	public partial class ModelUtil
	{
		private static MetaInfo Meta(Entity entity)
		{
			return entity.getMetaInfo();
		}

		public static bool isPackage(Entity entity) { return "Package".Equals(entity.getUniqueName().getMetaclass()); }

		public static bool isDiagram(Entity entity) { return "Category_Diagram" == Meta(entity).TheMetaCategory; }

		public static bool isLink(Entity entity) { return entity is Link || "Category_Link" == Meta(entity).TheMetaCategory; }

		public static bool isClassifier(Entity entity)
		{
			string type = Meta(entity).TheMetaType;
			return "mt:Class" == type || "mt:Interface" == type || "mt:Struct" == type || "mt:Enum" == type
				|| "mt:Delegate" == type || "mt:Module" == type;
		}

		/// <summary>The names of the generic parameters ("$generic_parameters", sub-property "$g$name"), comma separated.</summary>
		public static string getTemplateparamsText(Entity entity)
		{
			string text = "";
			for (PropertyEnumeration e = entity.properties("$generic_parameters"); e != null && e.hasMoreElements(); )
			{
				string name = e.next().getSubproperties().getPropertyValue("$g$name");
				text += (text.Length > 0 ? "," : "") + name;
			}
			return text;
		}
	}
}

namespace Elrevia.Together.XMLExport.Schema.Types
{
	/// <summary>Visibility values as the model stores them ("public", "private", ...).</summary>
	public partial class Visibility
	{
		public const string PUBLIC = "public";
		public const string PROTECTED = "protected";
		public const string INTERNAL = "internal";
		public const string PROTECTED_INTERNAL = "protected internal";
		public const string PRIVATE = "private";
		public const string PACKAGE = "package";

		/// <summary>The visibility without qualifiers: "protected internal" stays, "public static" gives "public".</summary>
		public static string getBaseValue(string value)
		{
			if (value == null)
				return null;
			string v = value.Trim().ToLowerInvariant();
			if (v.StartsWith(PROTECTED_INTERNAL) || v.StartsWith("internal protected"))
				return PROTECTED_INTERNAL;
			int space = v.IndexOf(' ');
			return space < 0 ? v : v.Substring(0, space);
		}
	}
}
