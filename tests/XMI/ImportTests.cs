/*
 * One test builds a C# project from sources, sets flags on members in the model, and exports it
 * once per entry of XMIExportDialog.VARIANTS. It then imports each file into its own empty
 * project, checks the flags, and compiles the result with Roslyn. The other imports the NoDiagrams
 * text and checks what the default diagram shows. EmptyProject, Child and Errors are the helpers
 * they use.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.Wizards;
using Elrevia.Together.XMIExchange.util;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	/// <summary>
	/// The user's own C# project and XMI files, imported into projects the start opens (the import
	/// is behind the licence: the export of the export dialog and the import driver are called).
	/// </summary>
	[Collection("Start")]
	public class ImportTests : IDisposable
	{
		readonly string m_folder = Path.Combine(Path.GetTempPath(), "xmiimport-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// A UML 1.3 model with no UML:Diagram element. An association joins the Visitor actor and
		/// the Enter use case through the type idrefs of its ends, and the Comment's name is the
		/// text the imported note is expected to carry.
		/// </summary>
		const string NoDiagrams = @"<?xml version='1.0' encoding='UTF-8'?>
<XMI xmi.version='1.1' xmlns:UML='org.omg.xmi.namespace.UML'>
 <XMI.header><XMI.metamodel xmi.name='UML' xmi.version='1.3'/></XMI.header>
 <XMI.content>
  <UML:Model xmi.id='m1' name='Model'>
   <UML:Namespace.ownedElement>
    <UML:Actor xmi.id='a1' name='Ranger' visibility='public'/>
    <UML:Class xmi.id='c1' name='Map' visibility='public'/>
    <UML:Package xmi.id='p1' name='Gates'>
     <UML:Namespace.ownedElement>
      <UML:Class xmi.id='c2' name='Gate' visibility='public'/>
      <UML:Actor xmi.id='a2' name='Visitor' visibility='public'/>
      <UML:UseCase xmi.id='u1' name='Enter' visibility='public'/>
      <UML:Association xmi.id='s1' name=''>
       <UML:Association.connection>
        <UML:AssociationEnd xmi.id='e1' type='a2'/>
        <UML:AssociationEnd xmi.id='e2' type='u1'/>
       </UML:Association.connection>
      </UML:Association>
      <UML:Comment xmi.id='n1' name='Open at nine'/>
     </UML:Namespace.ownedElement>
    </UML:Package>
   </UML:Namespace.ownedElement>
  </UML:Model>
 </XMI.content>
</XMI>";

		public ImportTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>An empty C# project of the folder's name, opened as the start opens it.</summary>
		Entity EmptyProject(string name)
		{
			// Closes whatever project is open first; the project file written below is a bare
			// SDK-style C# project.
			HostSession.CloseProject();
			string folder = Path.Combine(m_folder, name);
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, name + ".csproj"), "<Project Sdk=\"Microsoft.NET.Sdk\"/>");
			return HostSession.OpenProject(folder);
		}

		static Entity Child(Entity parent, string name)
		{
			// Single throws when no child or more than one child has the name, so a missing or
			// duplicated element fails the test here.
			return parent.getChildEntities().Cast<Entity>().Single(e => e.getName() == name);
		}

		static string[] Errors(string folder)
		{
			// Compiles only the .cs files directly in the folder, not in subfolders, against the
			// core library alone. It returns the error diagnostics as text and drops warnings, so
			// an empty array means the sources compile.
			return Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Farm", Directory.GetFiles(folder, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f))),
				new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary))
				.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		// An overriding operation, a static one, a sealed class (from the sources), a native and
		// synchronized operation and a new field (set in the model) come back so in each variant;
		// the imported sources compile.
		[Fact]
		public void Override_and_the_other_flags_come_back_and_the_sources_compile()
		{
			Entity farm = EmptyProject("Farm");
			string folder = farm.getPropertyValue("$path");
			File.WriteAllText(Path.Combine(folder, "Beast.cs"), "namespace Farm\n{\n\tpublic abstract class Beast\n\t{\n\t\tpublic int legs;\n\t\tpublic abstract int Legs();\n\t\tpublic static int Count()\n\t\t{\n\t\t\treturn 0;\n\t\t}\n\t}\n}\n");
			File.WriteAllText(Path.Combine(folder, "Cow.cs"), "namespace Farm\n{\n\tpublic class Cow : Beast\n\t{\n\t\tpublic override int Legs()\n\t\t{\n\t\t\treturn 4;\n\t\t}\n\t}\n}\n");
			File.WriteAllText(Path.Combine(folder, "Calf.cs"), "namespace Farm\n{\n\tpublic sealed class Calf : Cow\n\t{\n\t\tpublic int legs;\n\t}\n}\n");
			// The project is reopened so the model is read from the three files written after it
			// was first opened.
			HostSession.CloseProject();
			Entity package = Child(HostSession.OpenProject(folder), "Farm");
			Child(Child(package, "Cow"), "Legs").setPropertyValue("$native", "True");
			Child(Child(package, "Cow"), "Legs").setPropertyValue("$synchronized", "True");
			// Calf's legs hides the field of the same name in Beast, and New marks that.
			Child(Child(package, "Calf"), "legs").setPropertyValue("New", "True");
			// Writes farm0.xml, farm1.xml and so on, one per variant, all from the same project.
			for (int variant = 0; variant < XMIExportDialog.VARIANTS.Length; variant++)
			{
				XMIExportProperties data = new XMIExportProperties();
				data.setProject(package.getParent());
				data.setFileName(Path.Combine(m_folder, "farm" + variant + ".xml"));
				XMIExportDialog.export(data, variant, false);
			}

			for (int variant = 0; variant < XMIExportDialog.VARIANTS.Length; variant++)
			{
				// Each variant imports into its own empty project, Target0, Target1 and so on.
				Entity target = EmptyProject("Target" + variant);
				XMI11Import.importXMI(new XMIImportData(target, Path.Combine(m_folder, "farm" + variant + ".xml")));
				package = Child(target, "Farm");
				Entity legs = Child(Child(package, "Cow"), "Legs");
				// The values are read in the order Override, $native, $synchronized.
				Assert.Equal(new[] { "True", "True", "True" }, new[] { "Override", "$native", "$synchronized" }.Select(p => legs.getPropertyValue(p)));
				Assert.Equal("True", Child(Child(package, "Beast"), "Count").getPropertyValue("Static"));
				Assert.Equal("True", Child(package, "Calf").getPropertyValue("Sealed"));
				Assert.Equal("True", Child(Child(package, "Calf"), "legs").getPropertyValue("New"));
				Assert.Empty(Errors(target.getPropertyValue("$path")));
			}
		}

		// The file holds no diagram: the actors, the use case and the note are drawn on the
		// project's default diagram, which keeps them.
		[Fact]
		public void What_a_file_without_diagrams_holds_is_drawn_on_the_default_diagram()
		{
			File.WriteAllText(Path.Combine(m_folder, "nodiag.xmi"), NoDiagrams);
			Entity project = EmptyProject("Park");
			XMI11Import.importXMI(new XMIImportData(project, Path.Combine(m_folder, "nodiag.xmi")));

			ReferenceCollection diagram = (ReferenceCollection)Child(project, "PackageDiagram1");
			// Collects every entity the default diagram references; Ranger, Visitor and Enter must
			// each be among them and must also be direct children of the project.
			Entity[] shown = diagram.AllReferences.Cast<Reference>().Select(r => r.getEntity()).ToArray();
			foreach (string name in new[] { "Ranger", "Visitor", "Enter" })
				Assert.Contains(Child(project, name), shown);
			// Single also requires exactly one Note on the diagram.
			Assert.Equal("Open at nine", shown.Single(e => e.getUniqueName().getMetaclass() == "Note").getPropertyValue("$note_text"));
		}
	}
}
