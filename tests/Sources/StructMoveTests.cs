/*
 * Cuts, copies and pastes members into structs through HostSession.Run and checks the source text
 * after each paste. It then compiles the folder with Roslyn and expects no errors. The C# tests
 * use the Farm folder written by the constructor. The mixed test also writes Kennel (VB.NET, with
 * a .vbproj) and Shed folders under the same root and opens each in turn. Errors is internal and
 * static, so other test classes, such as StandInSourceTests, compile their folders with it too.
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
	/// A user's C# members moved and copied into a struct from the program's start (VB.NET ones into a Structure
	/// and a class too), the sources compiling after each step.
	/// </summary>
	[Collection("Start")]
	public class StructMoveTests : IDisposable
	{
		/// <summary>
		/// Root of every folder a test makes; Dispose deletes it with all its contents.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "structmove-" + Guid.NewGuid().ToString("N"));
		private readonly string m_farm;

		public StructMoveTests()
		{
			m_farm = Path.Combine(m_folder, "Farm");
			Directory.CreateDirectory(m_farm);
			// Beast's only constructor takes an int, so Goat's constructor must call base(age).
			// Bleat is virtual, Hide is protected, and Stall is the target struct.
			File.WriteAllText(Path.Combine(m_farm, "Goat.cs"), "using System;\n\nnamespace Barn\n{\n\tpublic class Beast\n\t{\n\t\tpublic Beast(int legs)\n\t\t{\n\t\t}\n\t}\n\n"
				+ "\tpublic class Goat : Beast\n\t{\n\t\tpublic Goat(int age) : base(age)\n\t\t{\n\t\t}\n\n"
				+ "\t\tpublic virtual void Bleat()\n\t\t{\n\t\t\tConsole.WriteLine(\"meh\");\n\t\t}\n\n\t\tprotected void Hide()\n\t\t{\n\t\t}\n\t}\n\n"
				+ "\tpublic struct Stall\n\t{\n\t\tpublic int Size;\n\t}\n}\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>The errors of compiling a folder's C# sources as C# 7.3, or its VB.NET ones (the runtime embedded).</summary>
		internal static string[] Errors(string folder, bool vb)
		{
			// The caller names the language. C# is parsed as C# 7.3, so features of later versions
			// come out as errors. Both compilations are named Farm.
			Microsoft.CodeAnalysis.Compilation compilation = vb
				? (Microsoft.CodeAnalysis.Compilation)Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Farm", Directory.GetFiles(folder, "*.vb").Select(f => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { typeof(object), typeof(System.ComponentModel.EditorBrowsableAttribute) }.Select(t => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(t.Assembly.Location)),
					new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary).WithEmbedVbCoreRuntime(true))
				: Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Farm", Directory.GetFiles(folder, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f), new Microsoft.CodeAnalysis.CSharp.CSharpParseOptions(Microsoft.CodeAnalysis.CSharp.LanguageVersion.CSharp7_3))),
					new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary));
			// Only errors are returned; warnings pass.
			return compilation.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		[Fact]
		public void A_virtual_member_moved_into_a_struct_loses_virtual_and_a_protected_one_is_not_moved()
		{
			// The trailing dot lets member paths be appended directly.
			string barn = HostSession.OpenProject(m_farm).getName() + ".Barn.";
			HostSession.Run("$cut", barn + "Goat.Bleat");
			Assert.Equal("$paste: done", HostSession.Run("$paste", barn + "Stall"));
			// Bleat must follow Size in Stall with no virtual, which a struct does not allow; the
			// regex accepts any whitespace between the parts.
			Assert.Matches(@"struct Stall\s*\{\s*public int Size;\s*public void Bleat\(\)", File.ReadAllText(Path.Combine(m_farm, "Goat.cs")));
			Assert.Empty(Errors(m_farm, false));
			HostSession.Run("$cut", barn + "Goat.Hide");
			// C# does not allow protected members in a struct, so pasting Hide is refused.
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", barn + "Stall"));
		}

		[Fact]
		public void A_constructor_copied_into_a_struct_calls_this_in_the_place_of_its_base_call()
		{
			string barn = HostSession.OpenProject(m_farm).getName() + ".Barn.";
			HostSession.Run("$copy", barn + "Goat.Goat");
			// The reply names the new member: the copied constructor becomes Stall.Stall.
			Assert.Equal("$paste: done (" + barn + "Stall.Stall)", HostSession.Run("$paste", barn + "Stall"));
			// A struct has no base constructor to call, so base(age) must become this(). Carriage
			// returns are stripped before matching "\n".
			Assert.Contains("public Stall(int age) : this()\n", File.ReadAllText(Path.Combine(m_farm, "Goat.cs")).Replace("\r", ""));
			Assert.Empty(Errors(m_farm, false));
		}

		[Fact]
		public void A_constructor_copied_into_a_struct_leaves_its_MyBase_New_and_this_calls_and_an_interface_Sub_moved_gets_its_End_Sub()
		{
			// Both folders sit under m_folder, so Dispose removes them.
			string kennel = Path.Combine(m_folder, "Kennel"), shed = Path.Combine(m_folder, "Shed");
			Directory.CreateDirectory(kennel);
			File.WriteAllText(Path.Combine(kennel, "Kennel.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(kennel, "Dog.vb"), "Namespace Barn\n    Public Class Beast\n        Public Sub New(legs As Integer)\n        End Sub\n    End Class\n\n"
				+ "    Public Class Dog\n        Inherits Beast\n\n        Public Sub New(legs As Integer)\n            MyBase.New(legs)\n        End Sub\n    End Class\n\n"
				+ "    Public Interface IBark\n        Sub Bark(loud As Integer)\n        Sub Wag()\n    End Interface\n\n"
				+ "    Public Structure Point\n        Public X As Integer\n    End Structure\n\n    Public Class Yard\n        Public Size As Integer\n    End Class\nEnd Namespace\n");
			string barn = HostSession.OpenProject(kennel).getName() + ".Barn.";
			HostSession.Run("$copy", barn + "Dog.Dog");
			Assert.Equal("$paste: done (" + barn + "Point.Point)", HostSession.Run("$paste", barn + "Point"));
			// The copy in Point must lose MyBase.New(legs) and keep an empty body.
			Assert.Matches(@"Structure Point\s*Public X As Integer\s*Public Sub New\(legs As Integer\)\s*End Sub\s*End Structure", File.ReadAllText(Path.Combine(kennel, "Dog.vb")));
			Assert.Empty(Errors(kennel, true));
			// Interface members have no body, so Bark moved into the Structure and Wag into the
			// class must each be given an End Sub.
			HostSession.Run("$cut", barn + "IBark.Bark");
			Assert.Equal("$paste: done", HostSession.Run("$paste", barn + "Point"));
			HostSession.Run("$cut", barn + "IBark.Wag");
			Assert.Equal("$paste: done", HostSession.Run("$paste", barn + "Yard"));
			Assert.Matches(@"Sub New\(legs As Integer\)\s*End Sub\s*Sub Bark\(loud As Integer\)\s*End Sub\s*End Structure", File.ReadAllText(Path.Combine(kennel, "Dog.vb")));
			Assert.Matches(@"Public Size As Integer\s*Sub Wag\(\)\s*End Sub\s*End Class", File.ReadAllText(Path.Combine(kennel, "Dog.vb")));
			Assert.Empty(Errors(kennel, true));
			Directory.CreateDirectory(shed);
			File.WriteAllText(Path.Combine(shed, "Calf.cs"), "namespace Barn\n{\n\tpublic class Calf\n\t{\n\t\tpublic Calf(int c, int d)\n\t\t{\n\t\t}\n\n"
				+ "\t\tpublic Calf(int c) : this(c, 1)\n\t\t{\n\t\t}\n\t}\n\n\tpublic struct Pen\n\t{\n\t\tpublic int Size;\n\t}\n}\n");
			barn = HostSession.OpenProject(shed).getName() + ".Barn.";
			// Calf has two constructors, both named Calf. Single picks the one whose Params is
			// "int c", and the copy is then run by its unique ID.
			Entity calf = ((Entity)ModelAccess.getInstance().FindByName(barn + "Calf")).getChildEntities().Cast<Entity>().Single(e => "int c".Equals(e.getPropertyValue("Params")));
			HostSession.Run("$copy", calf.getUniqueName().getID().ToString());
			Assert.Equal("$paste: done (" + barn + "Pen.Pen)", HostSession.Run("$paste", barn + "Pen"));
			// Pen has no two-argument constructor, so this(c, 1) must become this().
			Assert.Contains("public Pen(int c) : this()\n", File.ReadAllText(Path.Combine(shed, "Calf.cs")).Replace("\r", ""));
			Assert.Empty(Errors(shed, false));
		}
	}
}
