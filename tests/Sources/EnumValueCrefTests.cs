/*
 * Three tests each write a source file into a per-instance temporary folder, open it as a project,
 * drive cut, copy, paste, rename or create commands by qualified name, then read the file back and
 * match its text. An element's name is the project name returned by OpenProject, then its
 * namespace path, type and member. Each test ends by asserting that StructMoveTests.Errors is
 * empty for the folder, passing true only for the VB.NET project.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// A new user's own projects opened by the start: an enum's values cut or copied into another enum with their
	/// values, a type and a member renamed in the inspector where doc comments name them, and members written
	/// into a file whose lines end in CRLF; the sources compiling after each step.
	/// </summary>
	[Collection("Start")]
	public class EnumValueCrefTests : IDisposable
	{
		/// <summary>
		/// Unique per instance, and xUnit constructs the class again for every test, so no two
		/// tests share a folder.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "enumcref-" + Guid.NewGuid().ToString("N"));

		public EnumValueCrefTests()
		{
			Directory.CreateDirectory(m_folder);
			// No sources are written here; each test writes its own file before opening the folder
			// as a project.
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void An_enum_value_cut_or_copied_into_another_enum_keeps_its_value()
		{
			string file = Path.Combine(m_folder, "Colors.cs");
			// Color.Green and Color.Red carry explicit values (2 and 1), and F.AB is defined from
			// other members; these are the three cases pasted below.
			File.WriteAllText(file, "using System;\n\nnamespace N\n{\n    public enum Color { Red = 1, Green = 2, Blue }\n    enum Size { Small, Large }\n    [Flags] enum F : byte { A = 1, B = 4, AB = A | B }\n}\n");
			string n = HostSession.OpenProject(m_folder).getName() + ".N.";
			// Cut and paste moves Green into F; the expected source shows it gone from Color and
			// appended to F with "= 2".
			HostSession.Run("$cut", n + "Color.Green");
			Assert.Equal("$paste: done", HostSession.Run("$paste", n + "F"));
			HostSession.Run("$copy", n + "Color.Red");
			// The copy's answer names the new element, and it keeps "= 1" although Size's own
			// members have implicit values.
			Assert.Equal("$paste: done (" + n + "Size.Red)", HostSession.Run("$paste", n + "Size"));
			// A value naming other values goes by its name alone, as they are not there.
			HostSession.Run("$copy", n + "F.AB");
			// Size has no A or B, so AB has to arrive with no initializer, matched below as a bare
			// AB.
			HostSession.Run("$paste", n + "Size");
			string source = File.ReadAllText(file);
			Assert.Matches(@"enum Color \{ Red = 1, Blue \}", source);
			// \s* lets the appended members sit on new lines after the original one-line body.
			Assert.Matches(@"enum Size \{ Small, Large, Red = 1,\s*AB\s*\}", source);
			Assert.Matches(@"enum F : byte \{ A = 1, B = 4, AB = A \| B, Green = 2\s*\}", source);
			Assert.Empty(StructMoveTests.Errors(m_folder, false));
		}

		/// <summary>A type renamed, then its member, in C# and in VB.NET: the doc comments' crefs naming them follow, alone, qualified and with parameters, an override's too.</summary>
		[Fact]
		public void A_type_and_a_member_renamed_are_renamed_in_the_doc_comments_crefs()
		{
			string file = Path.Combine(m_folder, "Zoo.cs");
			// The crefs take every form the rename must follow: a bare type, Type.Member without
			// parameters, a namespace-qualified member with a parameter list, a member of the same
			// type by bare name, a member of a derived type, and inheritdoc on an override.
			File.WriteAllText(file, "namespace Zoo\n{\n    /// <summary>Feeds an <see cref=\"Animal\"/> with <see cref=\"Animal.Eat\"/>, <see cref=\"Zoo.Animal.Eat(int)\"/>.</summary>\n"
				+ "    public class Keeper\n    {\n        public void Feed(Animal a) { }\n    }\n\n"
				+ "    /// <summary>Eats with <see cref=\"Eat(int)\"/>, as <see cref=\"Dog.Eat\"/>.</summary>\n    public class Animal\n    {\n        public virtual void Eat(int n) { }\n    }\n\n"
				+ "    public class Dog : Animal\n    {\n        /// <inheritdoc cref=\"Animal.Eat(int)\"/>\n        public override void Eat(int n) { }\n    }\n}\n");
			string zoo = HostSession.OpenProject(m_folder).getName() + ".Zoo.";
			Assert.True(NameRuleTests.Rename(zoo + "Animal", "Beast"));
			// The member is addressed through Beast, the type's new name, so this rename depends
			// on the one before it.
			Assert.True(NameRuleTests.Rename(zoo + "Beast.Eat", "Graze"));
			string source = File.ReadAllText(file);
			// "Feed(Beast a)" checks that the plain type reference in a parameter list is renamed
			// as well as the crefs.
			foreach (string cref in new[] { "<see cref=\"Beast\"/> with <see cref=\"Beast.Graze\"/>, <see cref=\"Zoo.Beast.Graze(int)\"/>", "<see cref=\"Graze(int)\"/>, as <see cref=\"Dog.Graze\"/>", "<inheritdoc cref=\"Beast.Graze(int)\"/>", "Feed(Beast a)" })
				Assert.Contains(cref, source);
			Assert.Empty(StructMoveTests.Errors(m_folder, false));

			string vb = Path.Combine(m_folder, "Vb");
			Directory.CreateDirectory(vb);
			// The project file holds only an empty Project element; the VB.NET source beside it is
			// what the renames act on.
			File.WriteAllText(Path.Combine(vb, "Zoo.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(vb, "Zoo.vb"), "Namespace Zoo\n    ''' <summary>Feeds an <see cref=\"Animal\"/> with <see cref=\"Animal.Eat\"/>.</summary>\n"
				+ "    Public Class Keeper\n    End Class\n\n    Public Class Animal\n        Public Sub Eat()\n        End Sub\n    End Class\nEnd Namespace\n");
			zoo = HostSession.OpenProject(vb).getName() + ".Zoo.";
			Assert.True(NameRuleTests.Rename(zoo + "Animal", "Beast"));
			Assert.True(NameRuleTests.Rename(zoo + "Beast.Eat", "Graze"));
			Assert.Contains("<see cref=\"Beast\"/> with <see cref=\"Beast.Graze\"/>", File.ReadAllText(Path.Combine(vb, "Zoo.vb")));
			// The second argument is true because this folder is the VB.NET project.
			Assert.Empty(StructMoveTests.Errors(vb, true));
		}

		[Fact]
		public void Members_made_and_pasted_into_a_CRLF_file_are_written_with_CRLF_lines()
		{
			string file = Path.Combine(m_folder, "Zoo.cs");
			// Every line in the file ends in CRLF, so any lone LF after the edits can only come
			// from written text.
			File.WriteAllText(file, "namespace Farm\r\n{\r\n    public class Dog\r\n    {\r\n        public void Bark()\r\n        {\r\n        }\r\n    }\r\n\r\n    public class Cat\r\n    {\r\n    }\r\n}\r\n");
			string farm = HostSession.OpenProject(m_folder).getName() + ".Farm.";
			// Three different writers of new text are used on one file: a created operation and a
			// created property in Dog, and a pasted copy of Bark in Cat.
			Assert.StartsWith("$create_operation: done", HostSession.Run("$create_operation", farm + "Dog"));
			Assert.StartsWith("$create_property: done", HostSession.Run("$create_property", farm + "Dog"));
			HostSession.Run("$copy", farm + "Dog.Bark");
			Assert.StartsWith("$paste: done", HostSession.Run("$paste", farm + "Cat"));
			string source = File.ReadAllText(file);
			Assert.Matches(@"class Cat\s*\{\s*public void Bark\(\)", source);
			// Compares the count of LF characters with the count of CRLF pairs; they are equal
			// only if no line ends in a lone LF. For example, "a\r\nb\n" has two LFs but one CRLF,
			// so the assertion would fail.
			Assert.Equal(source.Count(c => c == '\n'), source.Split(new[] { "\r\n" }, StringSplitOptions.None).Length - 1);
			Assert.Empty(StructMoveTests.Errors(m_folder, false));
		}
	}
}
