/*
 * Each test opens a fresh temporary C# project holding a generic class Box<T> and a class Shelf,
 * started as the host starts it, then drives commands, a property change or the audit's command
 * line against it. The constructor writes the source, starts the host session and opens the folder
 * as a project. Dispose closes the project, deletes the folder and disposes the audit's folder.
 * Audit runs one rule by its id on a given source and cuts each printed line down to the part
 * after the file path.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.Start
{
	/// <summary>What a new user meets first: a C# project with a generic class, started as the host starts it, and the code audit's command line on it.</summary>
	[Collection("Start")]
	public class UserTests : IDisposable
	{
		/// <summary>
		/// A new GUID per instance gives each test its own folder.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "user-" + Guid.NewGuid().ToString("N"));
		private readonly string m_file;
		private readonly VelberoFolder m_velbero = new VelberoFolder();
		private readonly Entity m_project;

		public UserTests()
		{
			Directory.CreateDirectory(m_folder);
			m_file = Path.Combine(m_folder, "Box.cs");
			File.WriteAllText(m_file, "namespace Lib\n{\n\tpublic class Box<T> where T : class\n\t{\n\t\tpublic T Item;\n\t}\n\n\tpublic class Shelf\n\t{\n\t}\n}\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
			m_velbero.Dispose();
		}

		[Fact]
		public void A_generic_class_takes_a_member_made_a_rename_and_a_delete_in_its_declaration()
		{
			// Element names are full paths: the project's name, the namespace, then the type, as
			// in "<project>.Lib.Box".
			string lib = m_project.getName() + ".Lib.";
			Assert.Equal("$create_operation: done (" + lib + "Box.Operation1)", HostSession.Run("$create_operation", lib + "Box"));
			// The new operation is written right after the field Item, inside Box.
			Assert.Contains("public T Item;\n\t\tpublic void Operation1()", File.ReadAllText(m_file));
			((Entity)ModelAccess.getInstance().FindByName(lib + "Box")).setPropertyValue("$name", "Crate");
			// The renamed declaration keeps its type parameter and its where clause.
			Assert.Contains("public class Crate<T> where T : class", File.ReadAllText(m_file));
			Assert.Equal("$delete: done", HostSession.Run("$delete", lib + "Crate"));
			Assert.DoesNotContain("Crate", File.ReadAllText(m_file));
			// Deleting Crate removes only its declaration; Shelf in the same file stays in the
			// model.
			Assert.NotNull(ModelAccess.getInstance().FindByName(lib + "Shelf"));
		}

		[Fact]
		public void A_project_is_named_by_its_folder_also_where_a_namespace_has_that_name()
		{
			string folder = Path.Combine(m_folder, "Lib");
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "Shelf.cs"), "namespace Lib\n{\n\tpublic class Shelf\n\t{\n\t}\n}\n");
			// A second project is opened on the subfolder "Lib", whose namespace is also Lib; the
			// reply "Lib.Class1" and the file in that subfolder show where the class went.
			HostSession.OpenProject(folder);
			Assert.Equal("$create_class: done (Lib.Class1)", HostSession.Run("$create_class", "Lib"));
			Assert.True(File.Exists(Path.Combine(folder, "Class1.cs")));
		}

		/// <summary>The messages the audit's command line prints for the rule on the source, "line: message" each (a message's details too).</summary>
		private string[] Audit(string id, string source)
		{
			// The marker is the full path of T.cs plus a colon, so the text after it reads "line:
			// message".
			string file = Path.Combine(m_velbero.Dir, "T.cs") + ":";
			// Empty lines from the split are dropped, so a source with no findings gives an empty
			// array, as the enum test expects.
			return m_velbero.Run(source, "+" + id).Split('\n').Where(l => l.Length > 0).Select(l => l.Substring(l.IndexOf(file) + file.Length)).ToArray();
		}

		[Fact]
		public void The_audit_names_the_declaration_its_message_is_about()
		{
			Assert.Equal(new[] { "6: Class members out of order: Size" },
				Audit("ODCM", "namespace Demo\n{\n    public class T\n    {\n        public void Run() { }\n        public int Size { get { return 1; } }\n    }\n}\n"));
		}

		[Fact]
		public void An_incompatible_cast_names_the_types()
		{
			Assert.Equal(new[] { "16: Cast to an incompatible class: type Demo.B", "15: Cast to an incompatible class: type Demo.A" },
				Audit("CTCOC", "namespace Demo\n{\n    public class A\n    {\n    }\n\n    public class B\n    {\n    }\n\n    public class T\n    {\n        public object F()\n        {\n"
					+ "            object o = new A();\n            return (B)o;\n        }\n    }\n}\n"));
		}

		[Fact]
		public void Overloads_hidden_by_an_override_are_named()
		{
			Assert.Equal(new[] { "16: Overloaded methods hide inherited ones: F(System.String)" },
				Audit("OWS", "namespace Demo\n{\n    public class A\n    {\n        public virtual void F(int x)\n        {\n        }\n\n        public virtual void F(string s)\n        {\n        }\n    }\n\n"
					+ "    public class T : A\n    {\n        public override void F(int x)\n        {\n        }\n    }\n}\n"));
		}

		[Fact]
		public void A_generic_type_with_two_arguments_is_no_array()
		{
			// The field's type Func<int, int> is reported as System.Func, not as an array type.
			Assert.Equal(new[] { "5: One-character variable name: f (type System.Func, allowed: null)" },
				Audit("UCVN", "namespace Demo\n{\n    public class T\n    {\n        public System.Func<int, int> f;\n    }\n}\n"));
		}

		[Fact]
		public void An_enum_is_no_class_with_an_unnecessary_constructor()
		{
			Assert.Empty(Audit("UCD", "namespace Demo\n{\n    public enum T\n    {\n        A,\n        B\n    }\n}\n"));
		}
	}
}
