// Stands in for the platform's reading of a VB.NET project's sources into the model: from the
// project's .vb files in the source model (stubs/Sci), namespaces as packages, modules, classes,
// structures, interfaces, enums and delegates, their fields, methods, constructors, properties and
// events, each with its file and offset, and a type's Inherits and Implements as Generalization and
// Implementation links. Elements already in the model are kept and updated; what the sources no
// longer give goes.
namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	public partial class ModelAccess
	{
		/// <summary>A VB.NET project's sources come in through the VB.NET reader.</summary>
		static ModelAccess()
		{
			SourceReaders.Add(new SourceReader(Elrevia.Together.OpenAPI3.SCI.VBNetModelReader.Read));
		}
	}
}

namespace Elrevia.Together.OpenAPI3.SCI
{
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Kind = com.tormera.openapi.sci.SciElement_Kind;

	internal static class VBNetModelReader
	{
		internal static void Read(Entity project, string folder)
		{
			com.tormera.openapi.sci.SciProject source = project.Language == "vbnet" ? (com.tormera.openapi.sci.SciProject)SciHelperAccess.SciHelper.FindSciProject(project.getName()) : null;
			if (source == null)
				return;
			System.Collections.Hashtable kept = new System.Collections.Hashtable(), types = new System.Collections.Hashtable();
			for (java.util.Enumeration files = source.files(); files.hasMoreElements(); )
				SciModelReader.ReadPackages(project, (com.tormera.openapi.sci.SciFile)files.nextElement(), kept);
			for (java.util.Enumeration files = source.files(); files.hasMoreElements(); )
				for (java.util.Enumeration classes = ((com.tormera.openapi.sci.SciFile)files.nextElement()).classes(); classes.hasMoreElements(); )
				{
					com.tormera.openapi.sci.SciClass type = (com.tormera.openapi.sci.SciClass)classes.nextElement();
					ReadType(SciModelReader.Package(project, type.getContainingNamespace(), kept), type, kept, types);
				}
			foreach (System.Collections.DictionaryEntry read in types)
				SciModelReader.ReadLinks((Entity)read.Value, (com.tormera.openapi.sci.SciClass)read.Key, types);
			SciModelReader.Prune(project, kept);
		}

		private static void ReadType(Entity parent, com.tormera.openapi.sci.SciClass type, System.Collections.Hashtable kept, System.Collections.Hashtable types)
		{
			string[] kinds = { "Class", "Struct", "Interface", "Enum", "Delegate" };
			int kind = type.getKind();
			Entity entity = SciModelReader.Element(parent, kind == Elrevia.SCI.SciElementKind.SOURCE_MODULE ? "Module" : kinds[kind - Kind.CLASS], type, kept);
			types[type] = entity;
			for (java.util.Enumeration members = type.members(); members.hasMoreElements(); )
			{
				com.tormera.openapi.sci.SciElement member = (com.tormera.openapi.sci.SciElement)members.nextElement();
				string metaclass = SciModelReader.MemberKind(member.getKind(), kind, true);
				if (member is com.tormera.openapi.sci.SciClass)
					ReadType(entity, (com.tormera.openapi.sci.SciClass)member, kept, types);
				else if (metaclass != null)
					SciModelReader.Element(entity, metaclass, member, kept);
			}
		}
	}
}
