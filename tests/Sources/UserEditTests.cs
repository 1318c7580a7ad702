/*
 * Builds a temporary C# folder and a temporary VB.NET folder, each holding one Zoo source, then
 * starts the host and opens the C# project. Each test edits the sources through HostSession.Run
 * commands or setPropertyValue, checks the rewritten text, and compiles the folder with Roslyn
 * through Errors. Some tests then reopen the project and use Find to check what the model reads
 * back. xUnit builds a fresh instance for every test, so no test sees another's edits. Dispose
 * closes the project before deleting both folders.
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
	/// What a new user does from the program's start to a C# and a VB.NET project of their own (member
	/// commands, copy, cut and paste), the sources compiling after each step and the next start reading
	/// them back.
	/// </summary>
	[Collection("Start")]
	public class UserEditTests : IDisposable
	{
		/// <summary>
		/// The GUID's "N" form is 32 hex digits with no hyphens, so every instance gets folders of
		/// its own.
		/// </summary>
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "useredit-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "useredit-vb-" + Guid.NewGuid().ToString("N"));
		private readonly string m_csFile, m_vbFile;
		/// <summary>
		/// Reassigned whenever a test reopens a project; its getName() prefixes every qualified
		/// name passed to Run and Find.
		/// </summary>
		private Entity m_project;

		public UserEditTests()
		{
			m_csFile = Path.Combine(m_cs, "Zoo.cs");
			m_vbFile = Path.Combine(m_vb, "Zoo.vb");
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			// Tests depend on exact substrings of this text: "public int Age;" and "public class
			// Cage\n" are swapped out by Replace calls, and the regexes expect Point to hold only
			// X and Y and Cage to be empty.
			File.WriteAllText(m_csFile, "namespace Zoo\n{\n    public class Animal\n    {\n        public virtual void Feed(int amount) { }\n        public int Age;\n    }\n\n"
				+ "    public struct Point\n    {\n        public int X;\n        public int Y;\n    }\n\n    public class Cage\n    {\n    }\n\n"
				+ "    public static class Util\n    {\n        public static int Twice(int x) { return 2 * x; }\n    }\n}\n");
			// Only the VB.NET folder gets a project file beside its source; the C# folder holds
			// just Zoo.cs.
			File.WriteAllText(Path.Combine(m_vb, "Zoo.vbproj"), "<Project />");
			// Animal's Feed carries an Implements IAnimal.Feed clause, and Util is a Module. Tests
			// depend on the exact substring "Public Size As Integer".
			File.WriteAllText(m_vbFile, "Namespace Zoo\n    Public Interface IAnimal\n        Sub Feed(amount As Integer)\n    End Interface\n\n"
				+ "    Public Class Animal\n        Implements IAnimal\n\n        Public Overridable Sub Feed(amount As Integer) Implements IAnimal.Feed\n        End Sub\n    End Class\n\n"
				+ "    Public Class Cage\n        Public Size As Integer\n    End Class\n\n    Public Structure Point\n        Public X As Integer\n    End Structure\n\n"
				+ "    Public Module Util\n    End Module\nEnd Namespace\n");
			// Start must come before OpenProject. Tests working on VB.NET open m_vb themselves.
			HostSession.Start();
			m_project = HostSession.OpenProject(m_cs);
		}

		public void Dispose()
		{
			// The project is closed before its folders are deleted.
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		/// <summary>
		/// Takes the full name including the project prefix. A test asserts null when no element
		/// has the name.
		/// </summary>
		private static Element Find(string name)
		{
			return ModelAccess.getInstance().FindByName(name);
		}

		/// <summary>The errors of compiling the C# project's sources as C# 7.3, or the VB.NET one's (its runtime embedded).</summary>
		private string[] Errors(bool vb)
		{
			// Only the folder's top-level files are compiled. C# is parsed as 7.3. VB.NET
			// references the assemblies of object and EditorBrowsableAttribute and embeds the VB
			// core runtime, so Microsoft.VisualBasic is not referenced.
			Microsoft.CodeAnalysis.Compilation compilation = vb
				? (Microsoft.CodeAnalysis.Compilation)Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Zoo", Directory.GetFiles(m_vb, "*.vb").Select(f => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(f))),
					new[] { typeof(object), typeof(System.ComponentModel.EditorBrowsableAttribute) }.Select(t => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(t.Assembly.Location)),
					new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary).WithEmbedVbCoreRuntime(true))
				: Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Zoo", Directory.GetFiles(m_cs, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f), new Microsoft.CodeAnalysis.CSharp.CSharpParseOptions(Microsoft.CodeAnalysis.CSharp.LanguageVersion.CSharp7_3))),
					new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary));
			// Warnings are dropped. Each error becomes its text, so a failing Assert.Empty shows
			// the messages.
			return compilation.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		[Fact]
		public void A_static_class_takes_static_members_from_the_member_commands_and_a_copy_and_no_instance_member()
		{
			string util = m_project.getName() + ".Zoo.Util";
			foreach (string command in new[] { "$create_attribute", "$create_operation", "$create_constructor", "$create_property", "$create_event" })
				Assert.StartsWith(command + ": done", HostSession.Run(command, util));
			// $create_constructor is refused the second time because the first loop already wrote
			// static Util(), and a class has at most one static constructor.
			foreach (string command in new[] { "$create_constructor", "$create_indexer", "$create_destructor" })
				Assert.Equal(command + ": disabled", HostSession.Run(command, util));
			HostSession.Run("$copy", m_project.getName() + ".Zoo.Animal.Feed");
			Assert.Equal("$paste: done (" + util + ".Feed)", HostSession.Run("$paste", util));
			HostSession.Run("$cut", m_project.getName() + ".Zoo.Animal.Age");
			// An instance field cut from Animal is refused by the static class, so Age stays where
			// it was.
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", util));
			string source = File.ReadAllText(m_csFile);
			// The members are written static, with default numbered names. The pasted Feed also
			// loses its virtual.
			foreach (string written in new[] { "public static int Attribute1;", "public static void Operation1()", "static Util()", "public static int Property1 { get; set; }", "public static event System.EventHandler Event1;", "public static void Feed(int amount) { }" })
				Assert.Contains(written, source);
			Assert.Empty(Errors(false));
			m_project = HostSession.OpenProject(m_cs);
			// Ordinal order puts capitals by code point. "Util" here is the static constructor,
			// which the model lists under the class's name.
			Assert.Equal("Attribute1, Event1, Feed, Operation1, Property1, Twice, Util", string.Join(", ", ((Entity)Find(util)).getChildEntities().Cast<Element>().Select(e => e.getName()).OrderBy(n => n, StringComparer.Ordinal)));
		}

		[Fact]
		public void A_field_cut_and_pasted_moves_its_declaration_and_a_VB_field_is_copied()
		{
			string zoo = m_project.getName() + ".Zoo.";
			HostSession.Run("$cut", zoo + "Point.Y");
			Assert.Equal("$paste: done", HostSession.Run("$paste", zoo + "Cage"));
			// \s* lets the regexes ignore how the writer spaces and breaks lines.
			Assert.Matches(@"struct Point\s*\{\s*public int X;\s*\}", File.ReadAllText(m_csFile));
			Assert.Matches(@"class Cage\s*\{\s*public int Y;\s*\}", File.ReadAllText(m_csFile));
			Assert.Empty(Errors(false));

			// From here zoo prefixes names in the VB.NET project.
			zoo = HostSession.OpenProject(m_vb).getName() + ".Zoo.";
			HostSession.Run("$copy", zoo + "Cage.Size");
			Assert.Equal("$paste: done (" + zoo + "Point.Size)", HostSession.Run("$paste", zoo + "Point"));
			HostSession.Run("$cut", zoo + "Point.X");
			Assert.Equal("$paste: done", HostSession.Run("$paste", zoo + "Cage"));
			Assert.Matches(@"Class Cage\s*Public Size As Integer\s*Public X As Integer\s*End Class", File.ReadAllText(m_vbFile));
			Assert.Matches(@"Structure Point\s*Public Size As Integer\s*End Structure", File.ReadAllText(m_vbFile));
			Assert.Empty(Errors(true));
			// Reopening reads the VB.NET file again, so the model must agree with the moved X.
			HostSession.OpenProject(m_vb);
			Assert.NotNull(Find(zoo + "Cage.X"));
			Assert.Null(Find(zoo + "Point.X"));
		}

		[Fact]
		public void A_VB_member_copied_leaves_its_Implements_clause_and_into_a_module_what_a_module_refuses()
		{
			string zoo = HostSession.OpenProject(m_vb).getName() + ".Zoo.";
			HostSession.Run("$copy", zoo + "Animal.Feed");
			Assert.Equal("$paste: done (" + zoo + "Cage.Feed)", HostSession.Run("$paste", zoo + "Cage"));
			Assert.Equal("$paste: done (" + zoo + "Util.Feed)", HostSession.Run("$paste", zoo + "Util"));
			// Animal already has Feed, so the third paste is named Feed1.
			Assert.Equal("$paste: done (" + zoo + "Animal.Feed1)", HostSession.Run("$paste", zoo + "Animal"));
			string source = File.ReadAllText(m_vbFile);
			// Splitting on the clause gives one more piece than it has occurrences. Exactly one
			// must remain: the original on Animal.Feed.
			Assert.Equal(1, source.Split(new[] { "Implements IAnimal.Feed" }, StringSplitOptions.None).Length - 1);
			// In the module, Feed is written without Overridable or any Implements clause.
			Assert.Matches(@"Module Util\s*Public Sub Feed\(amount As Integer\)\s*End Sub\s*End Module", source);
			Assert.Empty(Errors(true));
		}

		[Fact]
		public void A_namespace_renamed_is_renamed_where_the_sources_use_it()
		{
			// App.cs both imports Zoo and qualifies Zoo.Cage, so the rename has to reach both
			// kinds of use.
			File.WriteAllText(Path.Combine(m_cs, "App.cs"), "using Zoo;\n\nnamespace App\n{\n    public class Program\n    {\n        public Zoo.Cage Cage = new Cage();\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "App.vb"), "Imports Zoo\n\nNamespace App\n    Public Class Program\n        Public Pen As Zoo.Cage = New Cage()\n    End Class\nEnd Namespace\n");
			// The same steps run on both folders; folder == m_vb picks the VB.NET compile and the
			// *.vb pattern.
			foreach (string folder in new[] { m_cs, m_vb })
			{
				m_project = HostSession.OpenProject(folder);
				Find(m_project.getName() + ".Zoo").setPropertyValue("$name", "Park");
				Assert.Empty(Errors(folder == m_vb));
				// Only source contents are searched, so file names such as Zoo.cs and Zoo.vbproj
				// do not count.
				Assert.DoesNotContain("Zoo", string.Concat(Directory.GetFiles(folder, folder == m_vb ? "*.vb" : "*.cs").Select(File.ReadAllText)));
				m_project = HostSession.OpenProject(folder);
				Assert.NotNull(Find(m_project.getName() + ".Park.Cage"));
			}
		}

		[Fact]
		public void A_field_declared_beside_others_is_deleted_copied_and_moved_alone_and_a_VB_one_deleted()
		{
			// Age, Legs and Tail = 1 now share one declaration, so each edit below must split it.
			File.WriteAllText(m_csFile, File.ReadAllText(m_csFile).Replace("public int Age;", "public int Age, Legs, Tail = 1;"));
			string zoo = HostSession.OpenProject(m_cs).getName() + ".Zoo.";
			Assert.Equal("$delete: done", HostSession.Run("$delete", zoo + "Animal.Legs"));
			HostSession.Run("$copy", zoo + "Animal.Tail");
			Assert.Equal("$paste: done (" + zoo + "Cage.Tail)", HostSession.Run("$paste", zoo + "Cage"));
			HostSession.Run("$cut", zoo + "Animal.Age");
			Assert.Equal("$paste: done", HostSession.Run("$paste", zoo + "Point"));
			// After Legs is deleted and Age is cut, Tail keeps its initializer as Animal's last
			// member, directly before the struct.
			Assert.Contains("public int Tail = 1;\n    }\n\n    public struct", File.ReadAllText(m_csFile));
			Assert.Matches(@"class Cage\s*\{\s*public int Tail = 1;\s*\}", File.ReadAllText(m_csFile));
			// The moved Age is written after Point's Y as a declaration of its own.
			Assert.Matches(@"public int Y;\s*public int Age;\s*\}", File.ReadAllText(m_csFile));
			Assert.Empty(Errors(false));

			// Three VB.NET fields, two of them sharing one As clause.
			File.WriteAllText(m_vbFile, File.ReadAllText(m_vbFile).Replace("Public Size As Integer", "Public Size, Depth As Integer, Name As String"));
			zoo = HostSession.OpenProject(m_vb).getName() + ".Zoo.";
			Assert.Equal("$delete: done", HostSession.Run("$delete", zoo + "Cage.Depth"));
			Assert.Equal("$delete: done", HostSession.Run("$delete", zoo + "Cage.Name"));
			// With Depth and Name deleted, Size's declaration keeps only itself before End Class.
			Assert.Contains("Public Size As Integer\n    End Class", File.ReadAllText(m_vbFile));
			Assert.Empty(Errors(true));
		}

		[Fact]
		public void A_VB_interface_member_renamed_is_renamed_in_the_Implements_clauses_naming_it()
		{
			string zoo = HostSession.OpenProject(m_vb).getName() + ".Zoo.";
			Find(zoo + "IAnimal.Feed").setPropertyValue("$name", "Eat");
			// The implementing Sub keeps its own name Feed; only the clause naming the interface
			// member changes.
			Assert.Contains("Public Overridable Sub Feed(amount As Integer) Implements IAnimal.Eat", File.ReadAllText(m_vbFile));
			Assert.Empty(Errors(true));
		}

		[Fact]
		public void An_interface_deleted_leaves_the_base_lists_and_Implements_clauses_that_named_it()
		{
			// Adds an empty IPen before Cage and makes Cage implement it.
			File.WriteAllText(m_csFile, File.ReadAllText(m_csFile).Replace("public class Cage\n", "public interface IPen\n    {\n    }\n\n    public class Cage : IPen\n"));
			m_project = HostSession.OpenProject(m_cs);
			Assert.Equal("$delete: done", HostSession.Run("$delete", m_project.getName() + ".Zoo.IPen"));
			// Deleting IPen also strips Cage's base list, returning the header to its original
			// text.
			Assert.Contains("public class Cage\n", File.ReadAllText(m_csFile));
			Assert.Empty(Errors(false));
			string zoo = HostSession.OpenProject(m_vb).getName() + ".Zoo.";
			Assert.Equal("$delete: done", HostSession.Run("$delete", zoo + "IAnimal"));
			// Both the class's Implements line and Feed's Implements clause must be gone.
			Assert.DoesNotContain("IAnimal", File.ReadAllText(m_vbFile));
			Assert.Empty(Errors(true));
		}

		[Fact]
		public void A_member_moved_into_a_class_of_another_file_brings_the_usings_it_needs()
		{
			// Store's field needs System.Collections.Generic, which Zoo.cs does not import.
			File.WriteAllText(Path.Combine(m_cs, "Shop.cs"), "using System.Collections.Generic;\n\nnamespace Zoo\n{\n    public class Store\n    {\n        public List<int> Items = new List<int>();\n    }\n}\n");
			string zoo = HostSession.OpenProject(m_cs).getName() + ".Zoo.";
			HostSession.Run("$cut", zoo + "Store.Items");
			Assert.Equal("$paste: done", HostSession.Run("$paste", zoo + "Cage"));
			// The using the moved field needs is placed at the top of Zoo.cs.
			Assert.StartsWith("using System.Collections.Generic;", File.ReadAllText(m_csFile));
			Assert.Empty(Errors(false));
		}
	}
}
