/*
 * Pastes copied and cut members and types into other files, namespaces and kinds of type, and
 * checks what the pasted code gains: usings, renamed constructors and destructors, an added static
 * modifier, or a chained this() call. Each step is followed by a Roslyn compile that must report
 * no errors. The C# sources are parsed as C# 7.3, so the rules of that version decide what
 * compiles. The constructor writes a C# and a VB.NET project into per-instance temporary folders
 * and starts the host. Dispose closes the project and deletes both folders.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.Start
{
	/// <summary>Copies and moves into other files, namespaces and kinds of type, run from the program's start on a C# (C# 7.3) and a VB.NET project whose sources compile after each step.</summary>
	[Collection("Start")]
	public class PasteMoveTests : IDisposable
	{
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "pastemove-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "pastemove-vb-" + Guid.NewGuid().ToString("N"));

		public PasteMoveTests()
		{
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			// Bleat needs using System for Console. Milk needs System.Collections.Generic for
			// List, and it names Goat from Farm.Barn. Goat has a constructor with a parameter and
			// a destructor to copy elsewhere. Pen is a class with no destructor, and Stall is a
			// struct with a field.
			File.WriteAllText(Path.Combine(m_cs, "Animals.cs"), "using System;\nusing System.Collections.Generic;\n\nnamespace Farm.Barn\n{\n\tpublic abstract class Beast\n\t{\n\t}\n\n"
				+ "\tpublic class Goat : Beast\n\t{\n\t\tpublic Goat(int age)\n\t\t{\n\t\t}\n\n\t\t~Goat()\n\t\t{\n\t\t}\n\n\t\tpublic void Bleat()\n\t\t{\n\t\t\tConsole.WriteLine(\"meh\");\n\t\t}\n\t}\n\n"
				+ "\tpublic class Farmer\n\t{\n\t\tpublic void Milk(Goat g)\n\t\t{\n\t\t\tList<Goat> goats = new List<Goat>();\n\t\t}\n\t}\n\n\tpublic class Pen\n\t{\n\t}\n\n\tpublic struct Stall\n\t{\n\t\tpublic int Size;\n\t}\n}\n");
			// Shed is split over two files, and only the second file has using System.Text. Close
			// in this part calls Open from the other part.
			File.WriteAllText(Path.Combine(m_cs, "Shed.cs"), "namespace Farm.Barn\n{\n\tpublic partial class Shed\n\t{\n\t\tpublic void Close()\n\t\t{\n\t\t\tOpen();\n\t\t}\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_cs, "Shed2.cs"), "using System.Text;\n\nnamespace Farm.Barn\n{\n\tpublic partial class Shed\n\t{\n\t\tpublic void Open()\n\t\t{\n\t\t\tStringBuilder b = new StringBuilder();\n\t\t}\n\t}\n}\n");
			// Tools is a static class and Stand an ordinary one; both are paste targets in a
			// namespace other than Farm.Barn.
			File.WriteAllText(Path.Combine(m_cs, "Market.cs"), "namespace Farm.Market\n{\n\tpublic static class Tools\n\t{\n\t}\n\n\tpublic class Stand\n\t{\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Farm.vbproj"), "<Project />");
			// IPicker.Pick names Tree, so moving Tree out of Grove leaves a reference that must be
			// imported.
			File.WriteAllText(Path.Combine(m_vb, "Grove.vb"), "Namespace Grove\n    Public Class Tree\n    End Class\n\n    Public Interface IPicker\n        Sub Pick(t As Tree)\n    End Interface\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_vb, "Barn.vb"), "Namespace Grove\n    Partial Public Class Barn\n        Public Sub Close()\n            Open()\n        End Sub\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_vb, "Barn2.vb"), "Imports System.Text\n\nNamespace Grove\n    Partial Public Class Barn\n        Public Sub Open()\n            Dim b As New StringBuilder()\n        End Sub\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_vb, "Yard.vb"), "Namespace Yard\n    Public Class Bin\n    End Class\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		/// <summary>The errors of compiling the C# project's sources as C# 7.3, or the VB.NET one's (its runtime embedded).</summary>
		private string[] Errors(bool vb)
		{
			// Same as the other start tests' compile helper, except that each C# file is parsed
			// with LanguageVersion.CSharp7_3.
			Microsoft.CodeAnalysis.Compilation compilation = vb
				? (Microsoft.CodeAnalysis.Compilation)Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Farm", Directory.GetFiles(m_vb, "*.vb").Select(f => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { typeof(object), typeof(System.ComponentModel.EditorBrowsableAttribute) }.Select(t => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(t.Assembly.Location)),
					new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary).WithEmbedVbCoreRuntime(true))
				: Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Farm", Directory.GetFiles(m_cs, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f), new Microsoft.CodeAnalysis.CSharp.CSharpParseOptions(Microsoft.CodeAnalysis.CSharp.LanguageVersion.CSharp7_3))),
					new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary));
			return compilation.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		[Fact]
		public void Member_copied_into_another_namespace_brings_the_usings_of_its_file_and_one_of_its_namespace()
		{
			string cs = HostSession.OpenProject(m_cs).getName();
			HostSession.Run("$copy", cs + ".Farm.Barn.Farmer.Milk");
			// A copy into another namespace keeps its name, so it is reported as Stand.Milk.
			Assert.Equal("$paste: done (" + cs + ".Farm.Market.Stand.Milk)", HostSession.Run("$paste", cs + ".Farm.Market.Stand"));
			// Market.cs must begin with the two usings taken from Animals.cs, then using Farm.Barn
			// for Goat, then the namespace. The Replace removes carriage returns so that line
			// endings do not matter.
			Assert.StartsWith("using System;\nusing System.Collections.Generic;\nusing Farm.Barn;\n\nnamespace Farm.Market", File.ReadAllText(Path.Combine(m_cs, "Market.cs")).Replace("\r", ""));
			Assert.Empty(Errors(false));

			string vb = HostSession.OpenProject(m_vb).getName();
			HostSession.Run("$copy", vb + ".Grove.IPicker.Pick");
			// The interface method is copied into a class in another namespace. The compile only
			// passes if the copy is valid inside a class and Tree can be resolved from Yard.
			Assert.Equal("$paste: done (" + vb + ".Yard.Bin.Pick)", HostSession.Run("$paste", vb + ".Yard.Bin"));
			Assert.Empty(Errors(true));
		}

		[Fact]
		public void Copied_destructor_takes_the_name_of_its_class_and_one_into_a_class_with_one_is_refused()
		{
			string cs = HostSession.OpenProject(m_cs).getName();
			HostSession.Run("$copy", cs + ".Farm.Barn.Goat.~Goat");
			// The copied destructor takes the name of its new class, so ~Goat becomes ~Pen.
			Assert.Equal("$paste: done (" + cs + ".Farm.Barn.Pen.~Pen)", HostSession.Run("$paste", cs + ".Farm.Barn.Pen"));
			// Pen now has a destructor, and a class can have only one, so a second paste is
			// refused.
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", cs + ".Farm.Barn.Pen"));
			Assert.Empty(Errors(false));
		}

		[Fact]
		public void Constructor_copied_into_a_struct_calls_this()
		{
			string cs = HostSession.OpenProject(m_cs).getName();
			HostSession.Run("$copy", cs + ".Farm.Barn.Goat.Goat");
			Assert.Equal("$paste: done (" + cs + ".Farm.Barn.Stall.Stall)", HostSession.Run("$paste", cs + ".Farm.Barn.Stall"));
			// The constructor is renamed to Stall and keeps int age. Under C# 7.3 a struct
			// constructor must assign every field before it returns, and Size is never assigned,
			// so the copy chains to this() to compile.
			Assert.Contains("public Stall(int age) : this()", File.ReadAllText(Path.Combine(m_cs, "Animals.cs")));
			Assert.Empty(Errors(false));
		}

		[Fact]
		public void Member_copied_into_a_static_class_is_static()
		{
			string cs = HostSession.OpenProject(m_cs).getName();
			HostSession.Run("$copy", cs + ".Farm.Barn.Goat.Bleat");
			Assert.Equal("$paste: done (" + cs + ".Farm.Market.Tools.Bleat)", HostSession.Run("$paste", cs + ".Farm.Market.Tools"));
			// Tools is static, so the pasted method must be made static as well; C# forbids
			// instance members in a static class.
			Assert.Contains("public static void Bleat()", File.ReadAllText(Path.Combine(m_cs, "Market.cs")));
			Assert.Empty(Errors(false));
			HostSession.Run("$copy", cs + ".Farm.Barn.Goat.~Goat");
			// C# allows no destructor in a static class, so this paste is refused.
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", cs + ".Farm.Market.Tools"));
		}

		[Fact]
		public void Partial_class_moves_with_every_part_and_its_copy_takes_the_usings_of_every_part()
		{
			string cs = HostSession.OpenProject(m_cs).getName();
			HostSession.Run("$cut", cs + ".Farm.Barn.Shed");
			Assert.Equal("$paste: done", HostSession.Run("$paste", cs + ".Farm.Market"));
			// Looking up the old name returns null, which shows both parts of Shed left Farm.Barn
			// and not only the part the model lists first.
			Assert.Null(Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().FindByName(cs + ".Farm.Barn.Shed"));
			Assert.Empty(Errors(false));

			string vb = HostSession.OpenProject(m_vb).getName();
			HostSession.Run("$cut", vb + ".Grove.Barn");
			Assert.Equal("$paste: done", HostSession.Run("$paste", vb + ".Yard"));
			Assert.Empty(Errors(true));
			HostSession.Run("$copy", vb + ".Yard.Barn");
			// The copy goes back to Grove under its own name, because the cut left no Barn there.
			// Open in the copy uses StringBuilder, which comes from Barn2.vb's Imports, so the
			// compile passes only if the copy has the imports of every part.
			Assert.Equal("$paste: done (" + vb + ".Grove.Barn)", HostSession.Run("$paste", vb + ".Grove"));
			Assert.Empty(Errors(true));
		}

		[Fact]
		public void Type_moved_to_another_namespace_is_imported_where_the_sources_name_it()
		{
			string cs = HostSession.OpenProject(m_cs).getName();
			HostSession.Run("$cut", cs + ".Farm.Barn.Beast");
			Assert.Equal("$paste: done", HostSession.Run("$paste", cs + ".Farm.Market"));
			// Goat in Animals.cs still derives from Beast, so the file that names Beast gets a
			// using for Beast's new namespace.
			Assert.Contains("using Farm.Market;", File.ReadAllText(Path.Combine(m_cs, "Animals.cs")));
			Assert.Empty(Errors(false));

			string vb = HostSession.OpenProject(m_vb).getName();
			HostSession.Run("$cut", vb + ".Grove.Tree");
			Assert.Equal("$paste: done", HostSession.Run("$paste", vb + ".Yard"));
			// IPicker in Grove still names Tree, so the compile passes only if Grove.vb now
			// imports Yard.
			Assert.Empty(Errors(true));
		}
	}
}
