// Stands in for the platform's bridge between the source-code model (Elrevia.SCI, stubs/Sci) and the
// UML model (Elrevia.Together.OpenAPI3.SCI.SciHelperAccess), and for its reading of a project's C#
// sources into the model.
using System.Collections;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.OpenAPI3.SCI
{
	public partial class SciHelper
	{
		/// <summary>The source project of that name in the open source model.</summary>
		public SciProject FindSciProject(string projectName)
		{
			SciModel model = SciModelAccess.Model;
			if (model == null || projectName == null)
				return null;
			foreach (SciProject p in model.Projects)
				if (p.Name == projectName)
					return p;
			return null;
		}

		/// <summary>The source element code made in a model element goes into: a project's root namespace, else the namespace or class the element stands for.</summary>
		public SciContainer FindSciContainer(Entity entity)
		{
			SciProject project = FindSciProject(entity);
			if (project != null && entity.getUniqueName().getMetaclass() == "Project")
				return project.RootNamespace;
			return FindSciElement(entity) as SciContainer;
		}

		/// <summary>The source element of the element's name declared at its offset in its file, where the sources last put it.</summary>
		public SciElement FindSciElementAt(Entity entity)
		{
			SciProject project = FindSciProject(entity);
			SciFile file = project == null || entity.getPropertyValue("$file") == null ? null : project.FindFile(entity.getPropertyValue("$file"));
			int offset;
			SciElement found = file == null || !int.TryParse(entity.getPropertyValue("$offset"), out offset) ? null : file.ObjectAtPosition(SciObjectAtPositionLevel.SCI_POSITION_LEVEL_ELEMENT, offset) as SciElement;
			return found != null && found.Name == entity.getName() ? found : null;
		}

		/// <summary>The model element standing for a source element: same project, same dotted name below the project.</summary>
		public Element FindModelNode(SciObject sciObject)
		{
			SciElement element = sciObject as SciElement;
			if (element == null || element.Project == null)
				return null;
			foreach (Entity project in ModelAccess.getInstance().Projects)
			{
				if (project.getName() != element.Project.Name)
					continue;
				Element found = ModelAccess.getInstance().FindByName(project.getName() + "." + element.QualifiedName);
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public partial class SciHelperAccess
	{
		public static SciHelper SciHelper = new SciHelper();
	}

	/// <summary>
	/// Fills a C# project's model from its sources (the source model the project's folder opened):
	/// namespaces as nested packages with their qualified names, classes, interfaces, structs, enums
	/// and delegates with their qualified names, their fields and methods, each with its file,
	/// offset, visibility and doc comment; a class's base class and the interfaces it implements
	/// as links to them. Elements already in the model are kept and updated.
	/// </summary>
	internal static class SciModelReader
	{
		internal static void Read(Entity project, string folder)
		{
			SciProject source = project.Language == "csharp" ? SciHelperAccess.SciHelper.FindSciProject(project.getName()) : null;
			if (source == null)
				return;
			Hashtable classes = new Hashtable();
			ArrayList read = new ArrayList();
			java.util.Enumeration files = ((com.tormera.openapi.sci.SciProject)source).files();
			while (files.hasMoreElements())
			{
				java.util.Enumeration e = ((com.tormera.openapi.sci.SciFile)files.nextElement()).classes();
				while (e.hasMoreElements())
				{
					com.tormera.openapi.sci.SciClass c = (com.tormera.openapi.sci.SciClass)e.nextElement();
					Entity package = project;
					string qualified = "";
					foreach (string name in c.getContainingNamespace().getQualifiedName().Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries))
					{
						package = Child(package, "Package", name);
						qualified += (qualified.Length == 0 ? "" : ".") + name;
						package.m_properties["$qualified_name"] = qualified;
					}
					ReadClass(package, c, classes, read);
				}
			}
			foreach (com.tormera.openapi.sci.SciClass c in read)
				ReadLinks((Entity)classes[c], c, classes);
		}

		private static void ReadClass(Entity parent, com.tormera.openapi.sci.SciClass c, Hashtable classes, ArrayList read)
		{
			string[] kinds = { "Class", "Struct", "Interface", "Enum", "Delegate" };
			Entity entity = Element(parent, kinds[c.getKind() - com.tormera.openapi.sci.SciElement_Kind.CLASS], c);
			entity.m_properties["$qualified_name"] = c.getQualifiedName();
			classes[c] = entity;
			read.Add(c);
			if (c.getKind() == com.tormera.openapi.sci.SciElement_Kind.DELEGATE)
				return;
			java.util.Enumeration e = c.classes();
			while (e.hasMoreElements())
				ReadClass(entity, (com.tormera.openapi.sci.SciClass)e.nextElement(), classes, read);
			e = c.attributes();
			while (e.hasMoreElements())
				Element(entity, c.getKind() == com.tormera.openapi.sci.SciElement_Kind.ENUM ? "EnumValue" : "Attribute", (com.tormera.openapi.sci.SciElement)e.nextElement());
			e = c.operations();
			while (e.hasMoreElements())
			{
				com.tormera.openapi.sci.SciElement o = (com.tormera.openapi.sci.SciElement)e.nextElement();
				Element(entity, o.getKind() == com.tormera.openapi.sci.SciElement_Kind.CONSTRUCTOR ? "Constructor" : o.getKind() == com.tormera.openapi.sci.SciElement_Kind.DESTRUCTOR ? "Destructor" : "Operation", o);
			}
		}

		/// <summary>The element for a declaration in the sources; one the sources do not spell out (a default constructor) is left out.</summary>
		internal static Entity Element(Entity parent, string metaclass, com.tormera.openapi.sci.SciElement source)
		{
			com.tormera.openapi.sci.SciTextPositions positions = source.getPositions();
			if (positions == null)
				return parent;
			Entity entity = Child(parent, metaclass, source.getName());
			entity.m_properties["$isSourceCode"] = bool.TrueString;
			entity.m_properties["$file"] = source.getContainingFile().getQualifiedName();
			entity.m_properties["$offset"] = positions.getStartOffset().ToString();
			entity.m_properties["$language"] = entity.Language;
			Put(entity, "Visibility", Visibility(source));
			Put(entity, "$documentation", Documentation(source));
			return entity;
		}

		private static void Put(Entity entity, string key, string value)
		{
			if (value == null)
				entity.m_properties.Remove(key);
			else
				entity.m_properties[key] = value;
		}

		/// <summary>"public", "private", "protected", "internal" or "protected internal", as declared or by default; null where none applies.</summary>
		private static string Visibility(com.tormera.openapi.sci.SciElement source)
		{
			if (source.hasProperty(com.tormera.openapi.sci.SciElement_Property.PROTECTED_INTERNAL))
				return "protected internal";
			if (source.hasProperty(com.tormera.openapi.sci.SciElement_Property.PUBLIC))
				return "public";
			if (source.hasProperty(com.tormera.openapi.sci.SciElement_Property.PRIVATE))
				return "private";
			if (source.hasProperty(com.tormera.openapi.sci.SciElement_Property.PROTECTED))
				return "protected";
			return source.hasProperty(com.tormera.openapi.sci.SciElement_Property.INTERNAL) ? "internal" : null;
		}

		/// <summary>The doc comment (/// or /**) before the declaration: the text of its summary, else all its text; null without one.</summary>
		private static string Documentation(com.tormera.openapi.sci.SciElement source)
		{
			com.tormera.openapi.sci.SciComment comment = source.getProject().getLanguageHelper().getComment(source, true);
			string text = comment == null ? "" : comment.getText().TrimStart();
			if (!text.StartsWith("///") && !text.StartsWith("/**"))
				return null;
			string content = comment.getContent();
			try
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				doc.LoadXml("<doc>" + content + "</doc>");
				content = (doc.DocumentElement.SelectSingleNode("summary") ?? doc.DocumentElement).InnerText;
			}
			catch (System.Xml.XmlException)
			{
			}
			return content.Trim();
		}

		/// <summary>
		/// Generalization links to the classes (or interfaces) the class extends and implementation
		/// links to the interfaces it implements, where those are in the model; links read from the
		/// sources before that the sources no longer give go.
		/// </summary>
		private static void ReadLinks(Entity entity, com.tormera.openapi.sci.SciClass c, Hashtable classes)
		{
			ArrayList wanted = new ArrayList();
			com.tormera.openapi.sci.SciInheritanceList[] lists = { c.getExtendsList(), c.getImplementsList() };
			for (int i = 0; i < lists.Length; i++)
				for (java.util.Enumeration e = lists[i].inheritances(); e.hasMoreElements(); )
				{
					Entity target = classes[((com.tormera.openapi.sci.SciReference)e.nextElement()).getReferencedElement()] as Entity;
					if (target != null)
						wanted.Add((i == 0 ? "Generalization Link" : "Implementation Link") + "|" + target.getUniqueName().getID());
				}
			foreach (Element child in entity.m_children.ToArray())
			{
				Link link = child as Link;
				if (link == null || !bool.TrueString.Equals(link.m_properties["$isSourceCode"]))
					continue;
				string key = link.getUniqueName().getMetaclass() + "|" + link.Destination.getUniqueName().getID();
				if (wanted.Contains(key))
					wanted.Remove(key);
				else
					ModelAccess.getInstance().deleteEntity(link);
			}
			foreach (string key in wanted)
			{
				string[] parts = key.Split('|');
				Link link = ModelAccess.getInstance().CreateLink(parts[0], entity, (Entity)ModelAccess.getInstance().findElement(int.Parse(parts[1])));
				link.m_properties["$isSourceCode"] = bool.TrueString;
			}
		}

		internal static Entity Child(Entity parent, string metaclass, string name)
		{
			foreach (Element child in parent.m_children)
				if (child is Entity && child.getName() == name && child.getUniqueName().getMetaclass() == metaclass)
					return (Entity)child;
			return ModelAccess.getInstance().CreateEntity(parent, metaclass, name);
		}
	}
}
