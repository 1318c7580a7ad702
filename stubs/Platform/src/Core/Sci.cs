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
	/// namespaces as packages, classes, interfaces, structs, enums and delegates, their fields and
	/// methods, each with its file and offset. Elements already in the model are kept and updated.
	/// </summary>
	internal static class SciModelReader
	{
		internal static void Read(Entity project, string folder)
		{
			SciProject source = project.Language == "csharp" ? SciHelperAccess.SciHelper.FindSciProject(project.getName()) : null;
			if (source == null)
				return;
			java.util.Enumeration files = ((com.tormera.openapi.sci.SciProject)source).files();
			while (files.hasMoreElements())
			{
				java.util.Enumeration classes = ((com.tormera.openapi.sci.SciFile)files.nextElement()).classes();
				while (classes.hasMoreElements())
				{
					com.tormera.openapi.sci.SciClass c = (com.tormera.openapi.sci.SciClass)classes.nextElement();
					Entity package = project;
					foreach (string name in c.getContainingNamespace().getQualifiedName().Split(new char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries))
						package = Child(package, "Package", name);
					ReadClass(package, c);
				}
			}
		}

		private static void ReadClass(Entity parent, com.tormera.openapi.sci.SciClass c)
		{
			string[] kinds = { "Class", "Struct", "Interface", "Enum", "Delegate" };
			Entity entity = Element(parent, kinds[c.getKind() - com.tormera.openapi.sci.SciElement_Kind.CLASS], c);
			java.util.Enumeration e = c.classes();
			while (e.hasMoreElements())
				ReadClass(entity, (com.tormera.openapi.sci.SciClass)e.nextElement());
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
			return entity;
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
