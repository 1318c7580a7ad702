/*
 * Writes a C# Zoo project and a VB.NET Zoo project to two temporary folders and drives the host's
 * rename, link creation and cut-and-paste on them. Rename is the shared helper, also called from
 * other test classes: it resolves an element path to the inspector's $name property and reports
 * whether setting it was accepted. After each change the tests read the source file back and look
 * for the expected text. Most tests also compile the folder through StructMoveTests.Errors,
 * passing true for the VB folder.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.PropertyManagerAccess;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// Names as a new user meets them from the program's start on a C# and a VB.NET project of their own: a node
	/// of a default diagram not drawn yet, an interface member renamed in the inspector and a member renamed or
	/// moved to a name another member of its type bears (Item beside an indexer), the sources compiling after each step.
	/// </summary>
	[Collection("Start")]
	public class NameRuleTests : IDisposable
	{
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "namerule-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "namerule-vb-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Both paths are set in the constructor, and the tests read these files back after each
		/// change.
		/// </summary>
		private readonly string m_csFile, m_vbFile;

		public NameRuleTests()
		{
			m_csFile = Path.Combine(m_cs, "Zoo.cs");
			m_vbFile = Path.Combine(m_vb, "Zoo.vb");
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			// Dog holds one member of each kind a rename can collide with: property, method,
			// field, indexer, event, nested type and an explicit IFeed implementation. Animal has
			// two Feed overloads, and only the int one matches IFeed's signature.
			File.WriteAllText(m_csFile, "namespace Zoo\n{\n    public interface IFeed\n    {\n        void Feed(int amount);\n    }\n\n"
				+ "    public class Animal\n    {\n        public virtual void Feed(int amount) { }\n        public void Feed(string what) { }\n    }\n\n"
				+ "    public class Cat : Animal\n    {\n        public override void Feed(int amount) { }\n    }\n\n"
				+ "    public class Dog : IFeed\n    {\n        public string Name { get; set; }\n        public void Legs() { }\n        public int Tail;\n        public int this[int i] { get { return i; } }\n"
				+ "        public event System.EventHandler Ran;\n        public class Pup { }\n        void IFeed.Feed(int amount) { }\n    }\n\n"
				+ "    public class Keeper\n    {\n        public void Name(int x) { }\n        public void Walk() { }\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Zoo.vbproj"), "<Project />");
			// The VB members are declared legs and name in lower case. The VB test still expects
			// renaming Dog.Name to Legs to be refused.
			File.WriteAllText(m_vbFile, "Namespace Zoo\n    Public Class Dog\n        Public Property Name As String\n        Public Sub legs()\n        End Sub\n    End Class\n\n"
				+ "    Public Class Keeper\n        Public Sub name(x As Integer)\n        End Sub\n    End Class\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		/// <summary>The element named selected as the start selects it and its name set in the inspector (one undoable command); false where the inspector refuses the name.</summary>
		internal static bool Rename(string element, string name)
		{
			ReferenceCollection diagram;
			// HostSession.Subject resolves the path to the selected element and hands back its
			// diagram through the out parameter, which is unused here. Single throws unless
			// exactly one property is named $name.
			IProperty property = PropertyManager.GetProperties(HostSession.Subject(element, out diagram)).Cast<IProperty>().Single(p => p.Descriptor.PropertyName == "$name");
			try
			{
				// Setting the value performs the rename. A refused name surfaces as
				// InvalidOperationException and becomes false; any other exception reaches the
				// test.
				property.Value = name;
				return true;
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		}

		[Fact]
		public void A_node_of_a_default_diagram_not_drawn_yet_is_named_by_the_diagram_path()
		{
			// The path goes through PackageDiagram1 of Zoo, a diagram the test never creates or
			// opens.
			string diagram = HostSession.OpenProject(m_cs).getName() + ".Zoo.PackageDiagram1.";
			// Listing Cat's actions into a discarded writer is the only step before the link
			// command; its output is not checked.
			HostSession.ListActions(diagram + "Cat", new StringWriter());
			Assert.Equal("$create_generalization_link: done", HostSession.Run("$create_generalization_link", diagram + "Cat", diagram + "IFeed"));
			// The generalization from Cat to the interface IFeed must appear in Cat's base list
			// after Animal.
			Assert.Contains("public class Cat : Animal, IFeed\n", File.ReadAllText(m_csFile));
			Assert.Empty(StructMoveTests.Errors(m_cs, false));
		}

		[Fact]
		public void A_CSharp_interface_member_renamed_in_the_inspector_renames_the_members_implementing_it()
		{
			// Animal is made to implement IFeed before the project opens. IFeed.Feed then has an
			// implicit implementer, Animal.Feed(int), which Cat overrides, and an explicit one in
			// Dog.
			File.WriteAllText(m_csFile, File.ReadAllText(m_csFile).Replace("public class Animal\n", "public class Animal : IFeed\n"));
			string zoo = HostSession.OpenProject(m_cs).getName() + ".Zoo.";
			Assert.True(Rename(zoo + "IFeed.Feed", "Eat"));
			string source = File.ReadAllText(m_csFile);
			// Feed(string) has a different signature, so it keeps its name, while every Feed(int)
			// follows the interface member to Eat.
			foreach (string renamed in new[] { "void Eat(int amount);", "public virtual void Eat(int amount) { }", "public void Feed(string what) { }", "public override void Eat(int amount) { }", "void IFeed.Eat(int amount) { }" })
				Assert.Contains(renamed, source);
			Assert.Empty(StructMoveTests.Errors(m_cs, false));
			// Reopening reads the sources again, and Cat.Eat must then be found in the new model.
			HostSession.OpenProject(m_cs);
			Assert.NotNull(ModelAccess.getInstance().FindByName(zoo + "Cat.Eat"));
		}

		[Fact]
		public void A_member_takes_no_name_another_member_of_its_type_bears_and_methods_overload()
		{
			string zoo = HostSession.OpenProject(m_cs).getName() + ".Zoo.";
			string before = File.ReadAllText(m_csFile);
			// The first five refusals pair Dog's property, method, field, event and nested type in
			// a cycle. The last two try the type's own name and Item, the name C# gives an indexer
			// by default.
			Assert.False(Rename(zoo + "Dog.Name", "Legs"));
			Assert.False(Rename(zoo + "Dog.Legs", "Tail"));
			Assert.False(Rename(zoo + "Dog.Tail", "Ran"));
			Assert.False(Rename(zoo + "Dog.Ran", "Pup"));
			Assert.False(Rename(zoo + "Dog.Pup", "Name"));
			Assert.False(Rename(zoo + "Dog.Legs", "Dog"));
			Assert.False(Rename(zoo + "Dog.Tail", "Item"));
			HostSession.Run("$cut", zoo + "Keeper.Name");
			// Keeper.Name(int) cannot move into Dog, which has a Name property. The disabled paste
			// and the refused renames must leave the file exactly as before.
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", zoo + "Dog"));
			Assert.Equal(before, File.ReadAllText(m_csFile));
			// Walk may take the name Name because Keeper.Name is a method and methods overload:
			// Walk() becomes Name() beside Name(int x).
			Assert.True(Rename(zoo + "Keeper.Walk", "Name"));
			Assert.Contains("public void Name() { }", File.ReadAllText(m_csFile));
			Assert.Empty(StructMoveTests.Errors(m_cs, false));

			zoo = HostSession.OpenProject(m_vb).getName() + ".Zoo.";
			before = File.ReadAllText(m_vbFile);
			Assert.False(Rename(zoo + "Dog.Name", "Legs"));
			// The VB path uses the member's declared lower-case name.
			HostSession.Run("$cut", zoo + "Keeper.name");
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", zoo + "Dog"));
			Assert.Equal(before, File.ReadAllText(m_vbFile));
			Assert.Empty(StructMoveTests.Errors(m_vb, true));
		}
	}
}
