/*
 * Writes a C# and a VB.NET project into two temporary folders, with interface chains, a chain of
 * class overrides and two namespaces that each declare a Goat. Tests then run deletes, link
 * deletes, a cut and paste between namespaces, and renames. Each test works on the C# project
 * first and, where it also covers VB.NET, opens the VB.NET project afterwards and repeats the
 * step. Results are checked against the file text and with StructMoveTests.Errors, whose second
 * argument is true for the VB.NET folder.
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
	/// A user's C# and VB.NET projects, from the program's start: an interface a class implements through a derived
	/// interface deleted (or that interface's link to it), a type cut and pasted into another namespace where another
	/// type bears its name, and an override in the middle of a chain renamed, the sources compiling after each step.
	/// </summary>
	[Collection("Start")]
	public class InterfaceChainMoveTests : IDisposable
	{
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "interfacechainmove-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "interfacechainmove-vb-" + Guid.NewGuid().ToString("N"));

		public InterfaceChainMoveTests()
		{
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			// Cat implements IAnimal only through IPet, while Dog names both IPet and IAnimal;
			// both implement Feed explicitly.
			File.WriteAllText(Path.Combine(m_cs, "Zoo.cs"), "namespace Zoo\n{\n    public interface IAnimal\n    {\n        void Feed();\n    }\n\n    public interface IPet : IAnimal\n    {\n    }\n\n"
				+ "    public class Cat : IPet\n    {\n        void IAnimal.Feed() { }\n    }\n\n    public class Dog : IPet, IAnimal\n    {\n        void IAnimal.Feed() { }\n    }\n}\n");
			// Circle and Square override Shape.Weight and Ring overrides Circle's; Square also has
			// Area, which the last test relies on.
			File.WriteAllText(Path.Combine(m_cs, "Shapes.cs"), "namespace Zoo\n{\n    public class Shape\n    {\n        public virtual int Weight() { return 1; }\n    }\n\n"
				+ "    public class Circle : Shape\n    {\n        public override int Weight() { return 2; }\n    }\n\n"
				+ "    public class Ring : Circle\n    {\n        public override int Weight() { return 3; }\n    }\n\n"
				+ "    public class Square : Shape\n    {\n        public override int Weight() { return 4; }\n        public int Area() { return 16; }\n    }\n}\n");
			// Hamster gets IAnimal from Base and also through IPet; UserRepo implements the
			// generic IRepo<int> only through IUserRepo.
			File.WriteAllText(Path.Combine(m_cs, "Pets.cs"), "namespace Zoo\n{\n    public class Base : IAnimal\n    {\n        public void Feed() { }\n    }\n\n    public class Hamster : Base, IPet\n    {\n        void IAnimal.Feed() { }\n    }\n\n"
				+ "    public interface IRepo<T>\n    {\n        void Save(T item);\n    }\n\n    public interface IUserRepo : IRepo<int>\n    {\n    }\n\n    public class UserRepo : IUserRepo\n    {\n        void IRepo<int>.Save(int item) { }\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_cs, "Barn.cs"), "namespace Farm.Barn\n{\n    public class Goat\n    {\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_cs, "Other.cs"), "namespace Farm.Other\n{\n    public class Goat\n    {\n    }\n}\n");
			// Ranch reaches Farm.Other.Goat through its using and names Farm.Barn.Goat qualified;
			// Pen reaches Farm.Barn.Goat unqualified through its using.
			File.WriteAllText(Path.Combine(m_cs, "Ranch.cs"), "using Farm.Other;\n\nnamespace Farm\n{\n    public class Ranch\n    {\n        Goat mine;\n        Farm.Barn.Goat theirs;\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_cs, "Pen.cs"), "using Farm.Barn;\n\nnamespace Farm\n{\n    public class Pen\n    {\n        Goat kept;\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_cs, "Town.cs"), "namespace Town\n{\n    public class Market\n    {\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Zoo.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_vb, "Zoo.vb"), "Namespace Zoo\n    Public Interface IAnimal\n        Sub Feed()\n    End Interface\n\n    Public Interface IPet\n        Inherits IAnimal\n    End Interface\n\n"
				+ "    Public Class Cat\n        Implements IPet\n\n        Public Sub Feed() Implements IAnimal.Feed\n        End Sub\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_vb, "Shapes.vb"), "Namespace Zoo\n    Public Class Shape\n        Public Overridable Function Weight() As Integer\n            Return 1\n        End Function\n    End Class\n\n"
				+ "    Public Class Circle\n        Inherits Shape\n\n        Public Overrides Function Weight() As Integer\n            Return 2\n        End Function\n    End Class\n\n"
				+ "    Public Class Ring\n        Inherits Circle\n\n        Public Overrides Function Weight() As Integer\n            Return 3\n        End Function\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_vb, "Barn.vb"), "Namespace Farm.Barn\n    Public Class Goat\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_vb, "Other.vb"), "Namespace Farm.Other\n    Public Class Goat\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_vb, "Ranch.vb"), "Imports Farm.Other\n\nNamespace Farm\n    Public Class Ranch\n        Private mine As Goat\n        Private theirs As Farm.Barn.Goat\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_vb, "Town.vb"), "Namespace Town\n    Public Class Market\n    End Class\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		[Fact]
		public void An_interface_deleted_takes_the_explicit_implementations_of_classes_implementing_it_through_a_derived_interface()
		{
			string zoo = HostSession.OpenProject(m_cs).getName() + ".Zoo.";
			Assert.Equal("$delete: done", HostSession.Run("$delete", zoo + "IAnimal"));
			// Cat's explicit IAnimal.Feed goes with the interface, leaving an empty body.
			Assert.Matches(@"class Cat : IPet\s*\{\s*\}", File.ReadAllText(Path.Combine(m_cs, "Zoo.cs")));
			Assert.Empty(StructMoveTests.Errors(m_cs, false));

			zoo = HostSession.OpenProject(m_vb).getName() + ".Zoo.";
			Assert.Equal("$delete: done", HostSession.Run("$delete", zoo + "IAnimal"));
			// In VB.NET, Feed stays as a plain method, and its line ends where the Implements
			// clause stood.
			Assert.Contains("Public Sub Feed()\n", File.ReadAllText(Path.Combine(m_vb, "Zoo.vb")));
			Assert.Empty(StructMoveTests.Errors(m_vb, true));
		}

		[Fact]
		public void A_derived_interface_s_link_deleted_takes_the_explicit_implementations_only_of_classes_no_longer_implementing_the_base()
		{
			string zoo = HostSession.OpenProject(m_cs).getName() + ".Zoo.";
			// Only IPet's child links whose metaclass is "Generalization Link" are taken, and
			// ToArray collects them before any delete runs, so the deletes do not happen inside
			// the enumeration.
			foreach (Link link in ((Entity)ModelAccess.getInstance().FindByName(zoo + "IPet")).getChildEntities().Cast<Element>().OfType<Link>().Where(l => l.getUniqueName().getMetaclass() == "Generalization Link").ToArray())
				link.delete();
			string source = File.ReadAllText(Path.Combine(m_cs, "Zoo.cs"));
			// Without IPet extending IAnimal, Cat no longer implements IAnimal and loses Feed,
			// while Dog still lists IAnimal and keeps its implementation.
			Assert.Matches(@"class Cat : IPet\s*\{\s*\}", source);
			Assert.Matches(@"class Dog : IPet, IAnimal\s*\{\s*void IAnimal.Feed\(\) \{ \}", source);
			// Hamster loses IAnimal.Feed although Base implements IAnimal: C# allows an explicit
			// implementation only for an interface in the class's own base list or in the
			// interfaces listed there.
			Assert.Matches(@"class Hamster : Base, IPet\s*\{\s*\}", File.ReadAllText(Path.Combine(m_cs, "Pets.cs")));
			// All of IUserRepo's child links are deleted, with no filter on metaclass; with
			// IRepo<int> gone as its base, UserRepo's explicit Save goes too.
			foreach (Link link in ((Entity)ModelAccess.getInstance().FindByName(zoo + "IUserRepo")).getChildEntities().Cast<Element>().OfType<Link>().ToArray())
				link.delete();
			source = File.ReadAllText(Path.Combine(m_cs, "Pets.cs"));
			Assert.Matches(@"interface IUserRepo\s*\{\s*\}", source);
			Assert.Matches(@"class UserRepo : IUserRepo\s*\{\s*\}", source);
			Assert.Empty(StructMoveTests.Errors(m_cs, false));
		}

		[Fact]
		public void A_type_moved_into_another_namespace_adds_its_using_only_where_the_sources_name_it_unqualified()
		{
			string cs = HostSession.OpenProject(m_cs).getName();
			HostSession.Run("$cut", cs + ".Farm.Barn.Goat");
			Assert.Equal("$paste: done", HostSession.Run("$paste", cs + ".Town"));
			// In Ranch, the unqualified Goat already binds to Farm.Other.Goat, so no using is
			// added and only the qualified name becomes Town.Goat; the whole file is compared so
			// nothing else may change.
			Assert.Equal("using Farm.Other;\n\nnamespace Farm\n{\n    public class Ranch\n    {\n        Goat mine;\n        Town.Goat theirs;\n    }\n}\n", File.ReadAllText(Path.Combine(m_cs, "Ranch.cs")));
			// Pen names Goat unqualified, so "using Town;" is added right after its existing
			// using.
			Assert.StartsWith("using Farm.Barn;\nusing Town;\n", File.ReadAllText(Path.Combine(m_cs, "Pen.cs")));
			Assert.Empty(StructMoveTests.Errors(m_cs, false));

			string vb = HostSession.OpenProject(m_vb).getName();
			HostSession.Run("$cut", vb + ".Farm.Barn.Goat");
			Assert.Equal("$paste: done", HostSession.Run("$paste", vb + ".Town"));
			// The VB.NET Ranch keeps its Imports line unchanged at the top and gets the qualified
			// Town.Goat.
			Assert.StartsWith("Imports Farm.Other\n\n", File.ReadAllText(Path.Combine(m_vb, "Ranch.vb")));
			Assert.Contains("Private theirs As Town.Goat", File.ReadAllText(Path.Combine(m_vb, "Ranch.vb")));
			Assert.Empty(StructMoveTests.Errors(m_vb, true));
		}

		[Fact]
		public void An_override_renamed_renames_the_member_it_overrides_and_every_override_of_it()
		{
			string zoo = HostSession.OpenProject(m_cs).getName() + ".Zoo.";
			// Renaming the override in the middle of the chain renames Shape's virtual method and
			// every override of it, including Square's on a sibling branch reached through Shape.
			Assert.True(NameRuleTests.Rename(zoo + "Circle.Weight", "Mid"));
			string source = File.ReadAllText(Path.Combine(m_cs, "Shapes.cs"));
			Assert.Contains("public virtual int Mid() { return 1; }", source);
			Assert.Contains("public override int Mid() { return 2; }", source);
			Assert.Contains("public override int Mid() { return 3; }", source);
			Assert.Contains("public override int Mid() { return 4; }", source);
			// The model element is found under its new name after the rename.
			Assert.NotNull(ModelAccess.getInstance().FindByName(zoo + "Circle.Mid"));
			Assert.Empty(StructMoveTests.Errors(m_cs, false));

			zoo = HostSession.OpenProject(m_vb).getName() + ".Zoo.";
			Assert.True(NameRuleTests.Rename(zoo + "Circle.Weight", "Mid"));
			source = File.ReadAllText(Path.Combine(m_vb, "Shapes.vb"));
			Assert.Contains("Public Overridable Function Mid() As Integer", source);
			// Splitting on the override text gives one more piece than there are matches; the two
			// matches are Circle and Ring, since the VB.NET file has no Square.
			Assert.Equal(2, source.Split(new[] { "Public Overrides Function Mid() As Integer" }, StringSplitOptions.None).Length - 1);
			Assert.Empty(StructMoveTests.Errors(m_vb, true));
		}

		[Fact]
		public void An_override_takes_no_name_a_member_of_a_class_in_its_chain_bears()
		{
			string zoo = HostSession.OpenProject(m_cs).getName() + ".Zoo.";
			string before = File.ReadAllText(Path.Combine(m_cs, "Shapes.cs"));
			// Area belongs to Square, which shares Shape with Ring, so the rename answers false.
			Assert.False(NameRuleTests.Rename(zoo + "Ring.Weight", "Area"));
			// The file's text must be the same as before the refused rename.
			Assert.Equal(before, File.ReadAllText(Path.Combine(m_cs, "Shapes.cs")));
		}
	}
}
