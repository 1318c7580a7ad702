/*
 * Copies a partial class whose two parts sit in different files, pastes the copy into the same
 * namespace, and checks that the one new file holds the members of every part. Roslyn then
 * compiles the project to show the copy builds beside the originals. The C# and VB.NET projects
 * live in per-instance temporary folders that the constructor fills and Dispose deletes after
 * closing the project. Errors compiles every source file of one project and keeps only the error
 * diagnostics, so an empty array means the project compiles.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.Start
{
	/// <summary>A partial class copied and pasted from the program's start, on a C# and a VB.NET project whose sources compile after it.</summary>
	[Collection("Start")]
	public class PartialCopyTests : IDisposable
	{
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "partial-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "partial-vb-" + Guid.NewGuid().ToString("N"));

		public PartialCopyTests()
		{
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			File.WriteAllText(Path.Combine(m_cs, "Circle.cs"), "namespace Lib\n{\n\tpublic partial class Circle\n\t{\n\t\tpublic double Radius;\n\t}\n}\n");
			// This second part declares the constructor, and Diameter reads Radius from the other
			// part. The copy therefore compiles only if the constructor is renamed along with the
			// class and both parts' members end up in the copy together.
			File.WriteAllText(Path.Combine(m_cs, "Circle2.cs"), "namespace Lib\n{\n\tpublic partial class Circle\n\t{\n\t\tpublic Circle(double r) { Radius = r; }\n\n\t\tpublic double Diameter() { return 2 * Radius; }\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Shapes.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_vb, "Circle.vb"), "Namespace Shapes\n    Partial Public Class Circle\n        Public Radius As Double\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_vb, "Circle2.vb"), "Namespace Shapes\n    Partial Public Class Circle\n        Public Function Diameter() As Double\n            Return 2 * Radius\n        End Function\n    End Class\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		/// <summary>The errors of compiling the C# project's sources, or the VB.NET one's (its runtime embedded).</summary>
		private string[] Errors(bool vb)
		{
			// For VB.NET the compilation references the assemblies that hold object and
			// EditorBrowsableAttribute, and it embeds the VB core runtime instead of referencing
			// it. For C#, only the assembly that holds object is referenced.
			Microsoft.CodeAnalysis.Compilation compilation = vb
				? (Microsoft.CodeAnalysis.Compilation)Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Shapes", Directory.GetFiles(m_vb, "*.vb").Select(f => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { typeof(object), typeof(System.ComponentModel.EditorBrowsableAttribute) }.Select(t => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(t.Assembly.Location)),
					new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary).WithEmbedVbCoreRuntime(true))
				: Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Lib", Directory.GetFiles(m_cs, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary));
			// Warnings and other non-error diagnostics are dropped. ToString keeps each error's
			// location and message, so a failing assertion shows them.
			return compilation.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		[Fact]
		public void Copy_of_a_partial_class_holds_the_members_of_every_part()
		{
			string cs = HostSession.OpenProject(m_cs).getName();
			HostSession.Run("$copy", cs + ".Lib.Circle");
			// Circle is already taken in Lib, so the paste gives the copy the free name Circle1
			// and reports its full name.
			Assert.Equal("$paste: done (" + cs + ".Lib.Circle1)", HostSession.Run("$paste", cs + ".Lib"));
			// The constructor must be renamed to Circle1 with the same parameter list. Radius from
			// the first part must come before the constructor and Diameter from the second part.
			Assert.Matches(@"class Circle1\s*\{\s*public double Radius;\s*public Circle1\(double r\) \{ Radius = r; \}\s*public double Diameter\(\)", File.ReadAllText(Path.Combine(m_cs, "Circle1.cs")));
			Assert.Empty(Errors(false));

			string vb = HostSession.OpenProject(m_vb).getName();
			HostSession.Run("$copy", vb + ".Shapes.Circle");
			Assert.Equal("$paste: done (" + vb + ".Shapes.Circle1)", HostSession.Run("$paste", vb + ".Shapes"));
			// For VB.NET, only the presence of Diameter from the second part is checked; compiling
			// the project covers the rest.
			Assert.Contains("Public Function Diameter() As Double", File.ReadAllText(Path.Combine(m_vb, "Circle1.vb")));
			Assert.Empty(Errors(true));
		}
	}
}
