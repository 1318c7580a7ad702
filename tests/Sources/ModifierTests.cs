/*
 * Writes a C# project of partial, abstract and interface types and a VB.NET project with a module.
 * The constructor opens the C# project and keeps its entity; tests then set model properties or
 * copy and paste members, and check the text written. Find and Source work on the C# project only,
 * while the VB.NET test opens its own project. This class compiles the sources itself with Roslyn
 * through Errors rather than through StructMoveTests.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// Modifiers set in the model and copies pasted from the start, on a C# and a VB.NET project of a user's own, written as the
	/// compiler takes them: a modifier before `partial`, an abstract property's accessors without bodies, a module's function copied
	/// into a class with its doc comment, an interface's member copied into a class public.
	/// </summary>
	[Collection("Start")]
	public class ModifierTests : IDisposable
	{
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "modifier-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "modifier-vb-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Set in the constructor after Start, before any test runs; Find builds every qualified
		/// name from its name.
		/// </summary>
		private Entity m_project;

		public ModifierTests()
		{
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			File.WriteAllText(Path.Combine(m_cs, "Shapes.cs"), "namespace Shapes\n{\n    public partial class Circle\n    {\n    }\n\n    public partial class Square\n    {\n    }\n\n"
				+ "    public abstract class Shape\n    {\n        public virtual string Name { get { return \"shape\"; } }\n\n        public virtual int this[int i] { get { return i; } set { } }\n    }\n\n"
				+ "    public interface IDraw\n    {\n        void Draw();\n    }\n\n    public class Canvas\n    {\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Shop.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_vb, "Program.vb"), "Namespace Shop\n    Public Module Program\n        ''' <summary>Twice the value.</summary>\n        Public Function Twice(x As Integer) As Integer\n"
				+ "            Return x * 2\n        End Function\n    End Module\n\n    Public Class Item\n    End Class\nEnd Namespace\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_cs);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		private Entity Find(string path)
		{
			// A null result passes the cast as null, while an element that is not an Entity makes
			// the cast throw.
			return (Entity)ModelAccess.getInstance().FindByName(m_project.getName() + "." + path);
		}

		private string Source()
		{
			// Carriage returns are stripped so that expected text written with LF alone matches
			// whatever line ends the writer used.
			return File.ReadAllText(Path.Combine(m_cs, "Shapes.cs")).Replace("\r", "");
		}

		/// <summary>The errors of compiling the C# project's sources, or the VB.NET one's (its runtime embedded), as a library.</summary>
		private string[] Errors(bool vb)
		{
			// For VB.NET, it compiles every .vb file against the assemblies of object and
			// EditorBrowsableAttribute, with the VB core runtime embedded; for C#, it compiles
			// every .cs file against object's assembly only.
			Microsoft.CodeAnalysis.Compilation compilation = vb
				? (Microsoft.CodeAnalysis.Compilation)Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Shop", Directory.GetFiles(m_vb, "*.vb").Select(f => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { typeof(object), typeof(System.ComponentModel.EditorBrowsableAttribute) }.Select(t => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(t.Assembly.Location)),
					new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary).WithEmbedVbCoreRuntime(true))
				: Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Shapes", Directory.GetFiles(m_cs, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary));
			// Only diagnostics of Error severity are kept and warnings are ignored, so an empty
			// array means the sources compile.
			return compilation.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		[Fact]
		public void Modifier_set_on_a_partial_class_is_written_before_partial()
		{
			// The model property names differ, "Sealed" and "$abstract", and both take
			// bool.TrueString as their value.
			Find("Shapes.Circle").setPropertyValue("Sealed", bool.TrueString);
			Find("Shapes.Square").setPropertyValue("$abstract", bool.TrueString);
			// C# requires the modifier to stand before partial, which is what both checks pin
			// down.
			Assert.Contains("public sealed partial class Circle", Source());
			Assert.Contains("public abstract partial class Square", Source());
			Assert.Empty(Errors(false));
		}

		[Fact]
		public void Abstract_property_or_indexer_has_accessors_without_bodies_and_gets_them_back()
		{
			Find("Shapes.Shape.Name").setPropertyValue("$abstract", bool.TrueString);
			Find("Shapes.Shape.this").setPropertyValue("$abstract", bool.TrueString);
			// Abstract accessors lose their bodies: the property becomes "{ get; }" and the
			// indexer "{ get; set; }".
			Assert.Contains("public abstract string Name { get; }", Source());
			Assert.Contains("public abstract int this[int i] { get; set; }", Source());
			Assert.Empty(Errors(false));
			Find("Shapes.Shape.Name").setPropertyValue("$abstract", bool.FalseString);
			Find("Shapes.Shape.this").setPropertyValue("$abstract", bool.FalseString);
			// When abstract is turned off again, the original "shape" getter body does not return;
			// Name stays "{ get; }", and the indexer's getter gets a throwing body while the
			// setter is written as an empty block.
			Assert.Contains("public virtual string Name { get; }", Source());
			Assert.Contains("public virtual int this[int i] { get { throw new System.NotImplementedException(); } set { } }", Source());
			Assert.Empty(Errors(false));
		}

		[Fact]
		public void Interface_member_copied_into_a_class_is_public()
		{
			HostSession.Run("$copy", m_project.getName() + ".Shapes.IDraw.Draw");
			// The paste's answer names the new element, Canvas.Draw.
			Assert.Equal("$paste: done (" + m_project.getName() + ".Shapes.Canvas.Draw)", HostSession.Run("$paste", m_project.getName() + ".Shapes.Canvas"));
			// The interface member, which has no modifier, is written into the class as public.
			Assert.Matches(@"class Canvas\s*\{\s*public void Draw\(\)", Source());
			Assert.Empty(Errors(false));
		}

		[Fact]
		public void Module_function_copied_into_a_class_is_found_with_its_doc_comment()
		{
			string vb = HostSession.OpenProject(m_vb).getName();
			HostSession.Run("$copy", vb + ".Shop.Program.Twice");
			Assert.Equal("$paste: done (" + vb + ".Shop.Item.Twice)", HostSession.Run("$paste", vb + ".Shop.Item"));
			// The copy's doc comment comes with it and stands before the function inside Item.
			Assert.Matches(@"Class Item\s*''' <summary>Twice the value.</summary>\s*Public Function Twice", File.ReadAllText(Path.Combine(m_vb, "Program.vb")));
			Assert.Empty(Errors(true));
		}
	}
}
