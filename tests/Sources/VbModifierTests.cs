/*
 * Sets modifiers in the model as the property inspector does, then checks the source each
 * project's writer produces. The C# project opened by the constructor holds an expression-bodied
 * virtual method. The VB.NET test reopens its project to read the modifiers back and compiles with
 * Errors. Find and Source both depend on the currently opened project or folder.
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
	/// Modifiers set in the model as the property inspector sets them: a C# method with an expression body made abstract, and
	/// a VB.NET class's and members' modifiers written as VB.NET spells them, compiled and read back at the next start.
	/// </summary>
	[Collection("Start")]
	public class VbModifierTests : IDisposable
	{
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "vbmodifier-cs-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "vbmodifier-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Reassigned when the VB.NET test opens its folder. Find prefixes names with its
		/// getName().
		/// </summary>
		private Entity m_project;

		public VbModifierTests()
		{
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			// Legs uses an expression body (=> 4), which an abstract method cannot keep.
			File.WriteAllText(Path.Combine(m_cs, "Zoo.cs"), "namespace Zoo\n{\n    public abstract class Animal\n    {\n        public virtual int Legs() => 4;\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Shop.vbproj"), "<Project />");
			// Shape has overridable Area and Draw, a plain Clear and a field Count. Circle
			// overrides Area and declares its own Overridable Draw. Label is empty.
			File.WriteAllText(Path.Combine(m_vb, "Shapes.vb"), "Namespace Shop\n    Public Class Shape\n        Public Overridable Function Area() As Integer\n            Return 0\n        End Function\n\n"
				+ "        Public Overridable Sub Draw()\n        End Sub\n\n        Public Sub Clear()\n        End Sub\n\n        Public Count As Integer\n    End Class\n\n    Public Class Circle\n        Inherits Shape\n\n"
				+ "        Public Overrides Function Area() As Integer\n            Return 1\n        End Function\n\n        Public Overridable Sub Draw()\n        End Sub\n    End Class\n\n    Public Class Label\n    End Class\nEnd Namespace\n");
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
		/// Takes a name relative to the project, such as "Shop.Shape".
		/// </summary>
		private Entity Find(string path)
		{
			return (Entity)ModelAccess.getInstance().FindByName(m_project.getName() + "." + path);
		}

		/// <summary>
		/// Carriage returns are stripped so the "\n" strings in the assertions match on any
		/// line-ending convention.
		/// </summary>
		private string Source(string folder, string file)
		{
			return File.ReadAllText(Path.Combine(folder, file)).Replace("\r", "");
		}

		private string[] Errors(bool vb)
		{
			// Unlike the C# compile in UserEditTests, no language version is given here, so the
			// parser's default applies.
			Microsoft.CodeAnalysis.Compilation compilation = vb
				? (Microsoft.CodeAnalysis.Compilation)Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Shop", Directory.GetFiles(m_vb, "*.vb").Select(f => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { typeof(object), typeof(System.ComponentModel.EditorBrowsableAttribute) }.Select(t => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(t.Assembly.Location)),
					new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary).WithEmbedVbCoreRuntime(true))
				: Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Zoo", Directory.GetFiles(m_cs, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary));
			return compilation.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		[Fact]
		public void Abstract_method_loses_its_expression_body()
		{
			// Properties take strings, so true is passed as bool.TrueString, "True".
			Find("Zoo.Animal.Legs").setPropertyValue("$abstract", bool.TrueString);
			// The body is removed and replaced by a semicolon.
			Assert.Contains("public abstract int Legs();", Source(m_cs, "Zoo.cs"));
			Assert.Empty(Errors(false));
		}

		[Fact]
		public void Vb_modifiers_are_written_as_vb_spells_them_and_read_back()
		{
			m_project = HostSession.OpenProject(m_vb);
			// The class and its members are made abstract. Clear was not overridable before.
			Find("Shop.Shape").setPropertyValue("$abstract", bool.TrueString);
			Find("Shop.Shape.Area").setPropertyValue("$abstract", bool.TrueString);
			Find("Shop.Shape.Clear").setPropertyValue("$abstract", bool.TrueString);
			Find("Shop.Shape.Count").setPropertyValue("Static", bool.TrueString);
			Find("Shop.Circle.Draw").setPropertyValue("Override", bool.TrueString);
			Find("Shop.Circle.Draw").setPropertyValue("Sealed", bool.TrueString);
			Find("Shop.Label").setPropertyValue("Sealed", bool.TrueString);
			string source = Source(m_vb, "Shapes.vb");
			// Area's body is removed, so the next thing after its header is a blank line.
			Assert.Contains("Public MustInherit Class Shape\n        Public MustOverride Function Area() As Integer\n\n", source);
			Assert.Contains("Public MustOverride Sub Clear()\n\n", source);
			Assert.Contains("Public Shared Count As Integer", source);
			Assert.Contains("Public NotInheritable Class Label", source);
			Assert.Contains("Public Overrides NotOverridable Sub Draw()", source);
			HostSession.CloseProject();
			// Closing and reopening makes the model read the modifiers back from the rewritten
			// file.
			m_project = HostSession.OpenProject(m_vb);
			// Each entry is "element property"; Split(' ') picks both parts. The entry text is on
			// both sides, so a failure names the entry.
			foreach (string set in new[] { "Shape $abstract", "Shape.Area $abstract", "Shape.Count Static", "Label Sealed", "Circle.Draw Override", "Circle.Draw Sealed" })
				Assert.Equal(set + " True", set + " " + Find("Shop." + set.Split(' ')[0]).getPropertyValue(set.Split(' ')[1]));
			Find("Shop.Shape.Clear").setPropertyValue("$abstract", bool.FalseString);
			// Setting $abstract back to false brings back Clear's End Sub.
			Assert.Contains("Public Sub Clear()\n        End Sub", Source(m_vb, "Shapes.vb"));
			// The VB.NET sources are compiled only after Clear has its body again.
			Assert.Empty(Errors(true));
		}
	}
}
