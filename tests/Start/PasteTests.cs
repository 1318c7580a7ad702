/*
 * Cuts, copies and pastes declarations between and within types of one C# file and one VB.NET
 * file, and deletes links shown on a class diagram. Each step is followed by a check of the
 * written source and a Roslyn compile that must report no errors. The constructor writes both
 * projects to per-instance temporary folders, starts the host and opens the C# project into
 * m_project. VB.NET tests open their project later, which replaces the C# project as the open one.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Start
{
	/// <summary>Cut, copy and paste of declarations and the delete of links drawn on a class diagram, run from the program's start on a C# and a VB.NET project whose sources compile after each step.</summary>
	[Collection("Start")]
	public class PasteTests : IDisposable
	{
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "paste-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "paste-vb-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Full paths of the one source file in each project, which the tests read back after each
		/// paste.
		/// </summary>
		private readonly string m_csFile, m_vbFile;
		/// <summary>
		/// The C# project opened by the constructor. Its name is the prefix of every full element
		/// name used in the C# tests.
		/// </summary>
		private Entity m_project;

		public PasteTests()
		{
			m_csFile = Path.Combine(m_cs, "Barn.cs");
			m_vbFile = Path.Combine(m_vb, "Garden.vb");
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			// Cow implements IFeeder and holds a field, a parameterless constructor, Moo (which
			// needs System.Text) and an indexer. There are also an empty class, a struct, an
			// interface and two enums, so that pastes between kinds of type can be tried. Breed
			// has two constants and Colour has one.
			File.WriteAllText(m_csFile, "using System.Text;\n\nnamespace Barn\n{\n\tpublic class Cow : IFeeder\n\t{\n\t\tprivate int milk;\n\n\t\tpublic Cow()\n\t\t{\n\t\t}\n\n"
				+ "\t\tpublic void Moo(int times)\n\t\t{\n\t\t\tStringBuilder b = new StringBuilder();\n\t\t}\n\n\t\tpublic int this[int i]\n\t\t{\n\t\t\tget { return 0; }\n\t\t}\n\t}\n\n"
				+ "\tpublic class Calf\n\t{\n\t}\n\n\tpublic struct Pen\n\t{\n\t}\n\n\tpublic interface IFeeder\n\t{\n\t}\n\n\tpublic enum Breed\n\t{\n\t\tJersey,\n\t\tAngus\n\t}\n\n\tpublic enum Colour\n\t{\n\t\tBlack\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Garden.vbproj"), "<Project />");
			// Tree inherits Plant, and Writer names StringBuilder and Plant. The empty namespace
			// Other is the destination for a copied type that needs imports.
			File.WriteAllText(m_vbFile, "Imports System.Text\n\nNamespace Garden\n    Public Class Plant\n        Public Sub Grow()\n        End Sub\n    End Class\n\n    Public Class Tree\n        Inherits Plant\n    End Class\n\n"
				+ "    Public Interface IWater\n    End Interface\n\n    Public Class Writer\n        Private b As StringBuilder\n        Private p As Plant\n    End Class\nEnd Namespace\n\nNamespace Other\nEnd Namespace\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_cs);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		/// <summary>
		/// Shorthand for a model lookup by full name.
		/// </summary>
		private static Element Find(string name)
		{
			return ModelAccess.getInstance().FindByName(name);
		}

		/// <summary>The errors of compiling the C# project's sources, or the VB.NET one's (its runtime embedded).</summary>
		private string[] Errors(bool vb)
		{
			Microsoft.CodeAnalysis.Compilation compilation = vb
				? (Microsoft.CodeAnalysis.Compilation)Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Garden", Directory.GetFiles(m_vb, "*.vb").Select(f => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { typeof(object), typeof(System.ComponentModel.EditorBrowsableAttribute) }.Select(t => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(t.Assembly.Location)),
					new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary).WithEmbedVbCoreRuntime(true))
				: Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Barn", Directory.GetFiles(m_cs, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary));
			return compilation.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		[Fact]
		public void Paste_is_refused_where_the_type_may_not_hold_what_is_pasted()
		{
			string cs = m_project.getName(), before = File.ReadAllText(m_csFile);
			// Each triple is a command, a source and a destination, both relative to Barn. The
			// cases are: a struct into an enum, copied and cut; a field and a method into an
			// interface; an enum constant into a class; and a constructor into a struct.
			foreach (string[] paste in new[] { new[] { "$copy", "Pen", "Breed" }, new[] { "$cut", "Pen", "Breed" }, new[] { "$copy", "Cow.milk", "IFeeder" }, new[] { "$copy", "Cow.Moo", "IFeeder" }, new[] { "$copy", "Breed.Angus", "Calf" }, new[] { "$copy", "Cow.Cow", "Pen" } })
			{
				HostSession.Run(paste[0], cs + ".Barn." + paste[1]);
				Assert.Equal("$paste: disabled", HostSession.Run("$paste", cs + ".Barn." + paste[2]));
			}
			// The file is identical to its snapshot, so neither the refused pastes nor the cut of
			// Pen changed any source.
			Assert.Equal(before, File.ReadAllText(m_csFile));
			// The interface has no child elements in the model either, so the refusals left no
			// trace there.
			Assert.Empty(((Entity)Find(cs + ".Barn.IFeeder")).getChildEntities().Cast<Element>());

			string vb = HostSession.OpenProject(m_vb).getName();
			HostSession.Run("$copy", vb + ".Garden.Plant.Grow");
			// A method pasted into a VB.NET interface is refused too, and the project still
			// compiles.
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", vb + ".Garden.IWater"));
			Assert.Empty(Errors(true));
		}

		[Fact]
		public void Cut_pasted_into_its_own_file_is_written_where_the_file_has_its_destination_after_the_cut()
		{
			string cs = m_project.getName();
			HostSession.Run("$cut", cs + ".Barn.Breed.Jersey");
			// Cutting Jersey shortens the file before Colour is reached. The paste has to find
			// Colour where it sits after the cut, not at its earlier offset.
			Assert.Equal("$paste: done", HostSession.Run("$paste", cs + ".Barn.Colour"));
			Assert.Matches(@"enum Breed\s*\{\s*Angus\s*\}", File.ReadAllText(m_csFile));
			// The result is Breed holding only Angus and Colour holding Black, Jersey, with a
			// comma added after Black.
			Assert.Matches(@"enum Colour\s*\{\s*Black,\s*Jersey\s*\}", File.ReadAllText(m_csFile));
			// The model also moves Jersey under Colour.
			Assert.Equal("Colour", Find(cs + ".Barn.Colour.Jersey").getParent().getName());
			Assert.Empty(Errors(false));
		}

		[Fact]
		public void Copy_in_a_new_file_starts_with_the_usings_of_its_original_and_its_namespace()
		{
			string cs = m_project.getName();
			HostSession.Run("$copy", cs + ".Barn.Cow");
			// Pasting onto the project puts the class outside any namespace, so its full name is
			// the project name followed by Cow, and it gets a file of its own.
			Assert.Equal("$paste: done (" + cs + ".Cow)", HostSession.Run("$paste", cs));
			// The new Cow.cs starts with using System.Text from Barn.cs, then using Barn because
			// Cow still implements IFeeder there.
			Assert.StartsWith("using System.Text;\nusing Barn;\n", File.ReadAllText(Path.Combine(m_cs, "Cow.cs")).Replace("\r", ""));
			Assert.Empty(Errors(false));

			string vb = HostSession.OpenProject(m_vb).getName();
			HostSession.Run("$copy", vb + ".Garden.Writer");
			Assert.Equal("$paste: done (" + vb + ".Other.Writer)", HostSession.Run("$paste", vb + ".Other"));
			// Likewise, Writer.vb imports System.Text from Garden.vb and imports Garden because
			// the field p names Plant.
			Assert.StartsWith("Imports System.Text\nImports Garden\n", File.ReadAllText(Path.Combine(m_vb, "Writer.vb")).Replace("\r", ""));
			Assert.Empty(Errors(true));
		}

		[Fact]
		public void Copied_constructor_takes_the_name_of_its_class_and_one_of_a_signature_there_is_refused()
		{
			string cs = m_project.getName();
			HostSession.Run("$copy", cs + ".Barn.Cow.Cow");
			// The copied constructor is renamed after its new class, so Cow becomes Calf.
			Assert.Equal("$paste: done (" + cs + ".Barn.Calf.Calf)", HostSession.Run("$paste", cs + ".Barn.Calf"));
			// Calf now has a parameterless constructor, so a second paste of the same signature is
			// refused.
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", cs + ".Barn.Calf"));
			HostSession.Run("$copy", cs + ".Barn.Cow.this");
			// Cow already has this indexer, so pasting it back into Cow is refused, while Calf
			// accepts it.
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", cs + ".Barn.Cow"));
			Assert.Equal("$paste: done (" + cs + ".Barn.Calf.this)", HostSession.Run("$paste", cs + ".Barn.Calf"));
			// Calf ends up holding the renamed constructor followed by the indexer with its
			// original int parameter.
			Assert.Matches(@"class Calf\s*\{\s*public Calf\(\)\s*\{\s*\}\s*public int this\[int i\]", File.ReadAllText(m_csFile));
			Assert.Empty(Errors(false));
		}

		[Fact]
		public void Class_diagram_deletes_the_links_it_draws_with_their_clause_and_pastes_onto_its_classes()
		{
			string cs = m_project.getName();
			ReferenceCollection diagram = m_project.createChildReferenceCollection("Class Diagram", null);
			Entity cow = (Entity)Find(cs + ".Barn.Cow");
			// The implementation of IFeeder is the only link among Cow's children.
			Link implementation = cow.getChildEntities().Cast<Element>().OfType<Link>().Single();
			foreach (Entity shown in new Entity[] { cow, (Entity)Find(cs + ".Barn.IFeeder"), (Entity)Find(cs + ".Barn.Calf"), implementation })
				diagram.addReference(shown, null);
			// Deleting the implementation link, shown on the diagram, removes the ": IFeeder"
			// clause, leaving "public class Cow" at the end of its line.
			Assert.Equal("$delete: done", HostSession.Run("$delete", implementation.getUniqueName().getID().ToString()));
			Assert.Contains("public class Cow\n", File.ReadAllText(m_csFile).Replace("\r", ""));
			// This association link is made directly in the model, with no clause in the source,
			// and is then shown on the diagram before it is deleted.
			Link association = ModelAccess.getInstance().CreateLink("Association Link", cow, (Entity)Find(cs + ".Barn.Calf"));
			diagram.addReference(association, null);
			Assert.Equal("$delete: done", HostSession.Run("$delete", association.getUniqueName().getID().ToString()));
			Assert.True(association.isDeleted());
			HostSession.Run("$copy", cs + ".Barn.Cow.Moo");
			// After both deletes, copying Moo onto Calf still works, and its StringBuilder
			// compiles because Barn.cs already has using System.Text.
			Assert.Equal("$paste: done (" + cs + ".Barn.Calf.Moo)", HostSession.Run("$paste", cs + ".Barn.Calf"));
			Assert.Empty(Errors(false));

			Entity project = HostSession.OpenProject(m_vb);
			diagram = project.createChildReferenceCollection("Class Diagram", null);
			Entity tree = (Entity)Find(project.getName() + ".Garden.Tree");
			Link generalization = tree.getChildEntities().Cast<Element>().OfType<Link>().Single();
			foreach (Entity shown in new Entity[] { tree, (Entity)Find(project.getName() + ".Garden.Plant"), generalization })
				diagram.addReference(shown, null);
			// For VB.NET, deleting the generalization link from Tree to Plant must remove the
			// Inherits line from the source.
			Assert.Equal("$delete: done", HostSession.Run("$delete", generalization.getUniqueName().getID().ToString()));
			Assert.DoesNotContain("Inherits", File.ReadAllText(m_vbFile));
			Assert.Empty(Errors(true));
		}
	}
}
