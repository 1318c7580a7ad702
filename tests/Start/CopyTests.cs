/*
 * Copies elements with $copy and pastes them with $paste where the target's kind asks for another
 * form: interface members into classes and structs, members into interfaces, a type onto a
 * diagram, and members with doc comments. After each group of pastes, Errors compiles every source
 * in the project folder with Microsoft.CodeAnalysis and the test expects no errors, so what was
 * written is checked as code and not only as text. The constructor writes both folders and opens
 * only the C# project; VB steps open theirs.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Start
{
	/// <summary>Copies pasted from the program's start where their destination asks another form than their original's (a body, no modifier), onto a diagram, and with their doc comments, on a C# and a VB.NET project whose sources compile after each step.</summary>
	[Collection("Start")]
	public class CopyTests : IDisposable
	{
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "copy-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "copy-vb-" + Guid.NewGuid().ToString("N"));
		private readonly string m_csFile, m_vbFile;
		private Entity m_project;

		public CopyTests()
		{
			m_csFile = Path.Combine(m_cs, "Barn.cs");
			m_vbFile = Path.Combine(m_vb, "Garden.vb");
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			// IFeeder's members have no bodies, Cow's Moo is abstract and has a doc comment, Total
			// is static, and Calf and Pen are empty paste targets.
			File.WriteAllText(m_csFile, "namespace Barn\n{\n\tpublic interface IFeeder\n\t{\n\t\tvoid Pour();\n\t\tint Count(int x);\n\t\tint this[int i] { get; set; }\n\t}\n\n"
				+ "\t/// <summary>A cow.</summary>\n\tpublic abstract class Cow\n\t{\n\t\t/// <summary>Moos.</summary>\n\t\tpublic abstract int Moo();\n\n\t\tpublic int Level { get; set; }\n\n\t\tpublic static int Total { get; set; }\n\t}\n\n"
				+ "\tpublic class Calf\n\t{\n\t}\n\n\tpublic struct Pen\n\t{\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Garden.vbproj"), "<Project />");
			// The VB file has the same shape: bodiless interface members, a class with a shared
			// property, and a structure with a field.
			File.WriteAllText(m_vbFile, "Namespace Garden\n    Public Interface IWater\n        Sub Pour()\n        Function Count(x As Integer) As Integer\n        Default Property Item(i As Integer) As String\n    End Interface\n\n"
				+ "    Public Class Plant\n        Public Sub Grow()\n        End Sub\n\n        Public Shared Property Total As Integer\n    End Class\n\n    Public Structure Pot\n        Public Size As Integer\n    End Structure\nEnd Namespace\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_cs);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		private static Element Find(string name)
		{
			return ModelAccess.getInstance().FindByName(name);
		}

		/// <summary>The errors of compiling the C# project's sources (as C# 7.3, which takes no modifier on an interface's member), or the VB.NET one's (its runtime embedded).</summary>
		private string[] Errors(bool vb)
		{
			// Every .cs or .vb file in the folder is parsed, including any a paste created. The VB
			// side references the assemblies of object and EditorBrowsableAttribute. Both build a
			// library, so no entry point is needed.
			Microsoft.CodeAnalysis.Compilation compilation = vb
				? (Microsoft.CodeAnalysis.Compilation)Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Garden", Directory.GetFiles(m_vb, "*.vb").Select(f => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { typeof(object), typeof(System.ComponentModel.EditorBrowsableAttribute) }.Select(t => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(t.Assembly.Location)),
					new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary).WithEmbedVbCoreRuntime(true))
				: Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Barn", Directory.GetFiles(m_cs, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f), new Microsoft.CodeAnalysis.CSharp.CSharpParseOptions(Microsoft.CodeAnalysis.CSharp.LanguageVersion.CSharp7_3))),
					new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary));
			// Warnings are dropped. Each error becomes its location and message, which a failing
			// Assert.Empty prints.
			return compilation.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		[Fact]
		public void Member_without_a_body_copied_into_a_class_or_struct_is_written_with_one()
		{
			string cs = m_project.getName();
			// Each pair is the copied element, then the paste target: three bodiless interface
			// members and one abstract method.
			foreach (string[] paste in new[] { new[] { "IFeeder.Pour", "Calf" }, new[] { "IFeeder.Count", "Pen" }, new[] { "IFeeder.this", "Calf" }, new[] { "Cow.Moo", "Calf" } })
			{
				HostSession.Run("$copy", cs + ".Barn." + paste[0]);
				Assert.StartsWith("$paste: done", HostSession.Run("$paste", cs + ".Barn." + paste[1]));
			}
			// Count, pasted into the struct, gets public and a body that throws
			// NotImplementedException, while the void Pour gets an empty body.
			Assert.Matches(@"struct Pen\s*\{\s*public int Count\(int x\)\s*\{\s*throw new System.NotImplementedException\(\);\s*\}\s*\}", File.ReadAllText(m_csFile));
			Assert.Matches(@"void Pour\(\)\s*\{\s*\}", File.ReadAllText(m_csFile));
			Assert.Empty(Errors(false));

			string vb = HostSession.OpenProject(m_vb).getName();
			HostSession.Run("$copy", vb + ".Garden.IWater.Pour");
			// VB pastes keep the copied member's name in the target, as the reported names show.
			Assert.Equal("$paste: done (" + vb + ".Garden.Plant.Pour)", HostSession.Run("$paste", vb + ".Garden.Plant"));
			HostSession.Run("$copy", vb + ".Garden.IWater.Count");
			Assert.Equal("$paste: done (" + vb + ".Garden.Pot.Count)", HostSession.Run("$paste", vb + ".Garden.Pot"));
			HostSession.Run("$copy", vb + ".Garden.IWater.Item");
			Assert.Equal("$paste: done (" + vb + ".Garden.Plant.Item)", HostSession.Run("$paste", vb + ".Garden.Plant"));
			Assert.Empty(Errors(true));
		}

		[Fact]
		public void Copy_into_an_interface_is_written_without_modifiers_and_refused_where_static()
		{
			string cs = m_project.getName();
			HostSession.Run("$copy", cs + ".Barn.Cow.Level");
			// Level goes in, and compiling as C# 7.3 then fails if any modifier came with it.
			Assert.Equal("$paste: done (" + cs + ".Barn.IFeeder.Level)", HostSession.Run("$paste", cs + ".Barn.IFeeder"));
			HostSession.Run("$copy", cs + ".Barn.Cow.Total");
			// Total is static, and pasting it into the interface is disabled.
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", cs + ".Barn.IFeeder"));
			Assert.Empty(Errors(false));

			string vb = HostSession.OpenProject(m_vb).getName();
			HostSession.Run("$copy", vb + ".Garden.Plant");
			// A VB class pasted into an interface becomes a type nested in it.
			Assert.Equal("$paste: done (" + vb + ".Garden.IWater.Plant)", HostSession.Run("$paste", vb + ".Garden.IWater"));
			HostSession.Run("$copy", vb + ".Garden.Plant.Total");
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", vb + ".Garden.IWater"));
			Assert.Empty(Errors(true));
		}

		[Fact]
		public void Copy_pasted_onto_a_diagram_is_shown_on_it()
		{
			string cs = m_project.getName();
			ReferenceCollection diagram = m_project.createChildReferenceCollection("Class Diagram", null);
			HostSession.Run("$copy", cs + ".Barn.Calf");
			// The diagram's ID, as a string, is the paste target. The copy lands at the project's
			// top level, outside Barn, and the diagram gets a reference to it.
			Assert.Equal("$paste: done (" + cs + ".Calf)", HostSession.Run("$paste", diagram.getUniqueName().getID().ToString()));
			Assert.NotNull(diagram.findReference(Find(cs + ".Calf").getUniqueName().getID()));
			Assert.Empty(Errors(false));
		}

		[Fact]
		public void Copy_keeps_its_doc_comment()
		{
			string cs = m_project.getName();
			HostSession.Run("$copy", cs + ".Barn.Cow.Moo");
			// Cow already holds Moo, so the paste names the copy Moo1; pasting Cow into Barn
			// likewise gives Cow1, in Cow1.cs.
			HostSession.Run("$paste", cs + ".Barn.Cow");
			HostSession.Run("$copy", cs + ".Barn.Cow");
			HostSession.Run("$paste", cs + ".Barn");
			// The doc comment must come right before Moo1, with only whitespace between them.
			Assert.Matches(@"/// <summary>Moos.</summary>\s*public abstract int Moo1\(\);", File.ReadAllText(m_csFile));
			Assert.Contains("/// <summary>A cow.</summary>", File.ReadAllText(Path.Combine(m_cs, "Cow1.cs")));
			Assert.Empty(Errors(false));
		}
	}
}
