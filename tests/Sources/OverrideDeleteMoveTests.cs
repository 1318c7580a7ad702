/*
 * Writes a Farm project in C# and in VB.NET and tests deletes, moves and renames on it. In Farm,
 * Animal has a virtual Feed, Goat derives from Animal and implements IFeed, and Kid derives from
 * Goat. Market in Town refers to Farm.Goat only by qualified names. The tests delete an interface
 * or its member, move Goat out of Farm, and rename Animal.Feed or have that rename refused. After
 * each step they check the exact rewritten text and, through StructMoveTests.Errors, that the
 * folder still compiles. NameRuleTests.Rename supplies the rename and its accepted-or-refused
 * result.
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
	/// A user's C# and VB.NET projects of two namespaces, an interface with implementers and a base class with virtual
	/// members, from the program's start: an interface or its member deleted, a type cut and pasted into the other
	/// namespace and a virtual member renamed, the sources compiling after each step.
	/// </summary>
	[Collection("Start")]
	public class OverrideDeleteMoveTests : IDisposable
	{
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "overridedeletemove-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "overridedeletemove-vb-" + Guid.NewGuid().ToString("N"));

		public OverrideDeleteMoveTests()
		{
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			// The C# Goat implements IFeed explicitly, so deleting Eat or IFeed must also remove
			// Goat's IFeed.Eat and, for the interface, IFeed.Weight.
			File.WriteAllText(Path.Combine(m_cs, "Farm.cs"), "namespace Farm\n{\n    public interface IFeed\n    {\n        void Eat();\n        int Weight { get; }\n    }\n\n"
				+ "    public class Animal\n    {\n        public virtual void Feed() { }\n    }\n\n"
				+ "    public class Goat : Animal, IFeed\n    {\n        void IFeed.Eat() { }\n        int IFeed.Weight { get { return 3; } }\n        public override void Feed() { }\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_cs, "Kid.cs"), "namespace Farm\n{\n    public class Kid : Goat\n    {\n        public override void Feed() { }\n        public void Graze() { }\n    }\n}\n");
			// Market uses Farm.Goat as a field type, in a new expression and as the receiver of a
			// static call: three places where the qualifier must change on a move.
			File.WriteAllText(Path.Combine(m_cs, "Town.cs"), "namespace Town\n{\n    public class Market\n    {\n        Farm.Goat g;\n        public Farm.Animal Sell() { return new Farm.Goat(); }\n        public bool Sold() { return Farm.Goat.ReferenceEquals(g, null); }\n    }\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Farm.vbproj"), "<Project />");
			// The VB IFeed has only Eat, and Goat implements it through an Implements clause.
			File.WriteAllText(Path.Combine(m_vb, "Farm.vb"), "Namespace Farm\n    Public Interface IFeed\n        Sub Eat()\n    End Interface\n\n"
				+ "    Public Class Animal\n        Public Overridable Sub Feed()\n        End Sub\n    End Class\n\n"
				+ "    Public Class Goat\n        Inherits Animal\n        Implements IFeed\n\n        Public Sub Eat() Implements IFeed.Eat\n        End Sub\n\n        Public Overrides Sub Feed()\n        End Sub\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_vb, "Kid.vb"), "Namespace Farm\n    Public Class Kid\n        Inherits Goat\n\n        Public Overrides Sub Feed()\n        End Sub\n\n        Public Sub Graze()\n        End Sub\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_vb, "Town.vb"), "Namespace Town\n    Public Class Market\n        Private g As Farm.Goat\n\n        Public Function Sell() As Farm.Animal\n            Return New Farm.Goat()\n        End Function\n\n        Public Function Sold() As Boolean\n            Return Farm.Goat.ReferenceEquals(g, Nothing)\n        End Function\n    End Class\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		[Fact]
		public void An_interface_member_deleted_takes_its_explicit_implementations_with_it()
		{
			string farm = HostSession.OpenProject(m_cs).getName() + ".Farm.";
			// Counts Goat's children whose names end in ".Eat", read from the model afresh at each
			// call. It gives 1 before the delete and 0 after it.
			Func<int> eats = () =>
			{
				int n = 0;
				for (Elrevia.Together.OpenAPI3.Model.Enums.EntityEnumeration e = ((Entity)ModelAccess.getInstance().FindByName(farm + "Goat")).children(); e.hasMoreElements(); )
					n += e.next().getName().EndsWith(".Eat") ? 1 : 0;
				return n;
			};
			Assert.Equal(1, eats());
			Assert.Equal("$delete: done", HostSession.Run("$delete", farm + "IFeed.Eat"));
			// Goat keeps IFeed in its base list, since Weight remains, and its body now starts
			// with IFeed.Weight.
			Assert.Matches(@"class Goat : Animal, IFeed\s*\{\s*int IFeed.Weight", File.ReadAllText(Path.Combine(m_cs, "Farm.cs")));
			Assert.Equal(0, eats());
			Assert.Empty(StructMoveTests.Errors(m_cs, false));
		}

		[Fact]
		public void An_interface_deleted_takes_the_explicit_implementations_of_its_members_with_it()
		{
			string farm = HostSession.OpenProject(m_cs).getName() + ".Farm.";
			Assert.Equal("$delete: done", HostSession.Run("$delete", farm + "IFeed"));
			// With the interface gone, Goat keeps only Animal as its base and only its Feed
			// override.
			Assert.Matches(@"class Goat : Animal\s*\{\s*public override void Feed\(\) \{ \}\s*\}", File.ReadAllText(Path.Combine(m_cs, "Farm.cs")));
			Assert.Empty(StructMoveTests.Errors(m_cs, false));
		}

		[Fact]
		public void A_type_moved_into_another_namespace_is_named_by_it_where_the_sources_qualified_it()
		{
			string cs = HostSession.OpenProject(m_cs).getName();
			HostSession.Run("$cut", cs + ".Farm.Goat");
			Assert.Equal("$paste: done", HostSession.Run("$paste", cs + ".Town"));
			// Each of Market's three qualified Goat uses becomes Town.Goat, while Farm.Animal
			// stays.
			Assert.Contains("Town.Goat g;\n        public Farm.Animal Sell() { return new Town.Goat(); }\n        public bool Sold() { return Town.Goat.ReferenceEquals(g, null); }", File.ReadAllText(Path.Combine(m_cs, "Town.cs")));
			// Kid, still in Farm, names Goat without a qualifier, so it gets a using for Town at
			// the top of its file.
			Assert.StartsWith("using Town;\n", File.ReadAllText(Path.Combine(m_cs, "Kid.cs")));
			Assert.Empty(StructMoveTests.Errors(m_cs, false));

			// The VB half repeats the move; only Market's text is checked there.
			string vb = HostSession.OpenProject(m_vb).getName();
			HostSession.Run("$cut", vb + ".Farm.Goat");
			Assert.Equal("$paste: done", HostSession.Run("$paste", vb + ".Town"));
			Assert.Contains("Private g As Town.Goat\n\n        Public Function Sell() As Farm.Animal\n            Return New Town.Goat()", File.ReadAllText(Path.Combine(m_vb, "Town.vb")));
			Assert.Contains("Return Town.Goat.ReferenceEquals(g, Nothing)", File.ReadAllText(Path.Combine(m_vb, "Town.vb")));
			Assert.Empty(StructMoveTests.Errors(m_vb, true));
		}

		[Fact]
		public void A_type_moved_into_the_project_loses_the_qualifier()
		{
			string cs = HostSession.OpenProject(m_cs).getName();
			HostSession.Run("$cut", cs + ".Farm.Goat");
			// The paste target is the project itself, so Market's references lose the Farm
			// qualifier altogether.
			Assert.Equal("$paste: done", HostSession.Run("$paste", cs));
			Assert.Contains("{\n        Goat g;\n        public Farm.Animal Sell() { return new Goat(); }\n        public bool Sold() { return Goat.ReferenceEquals(g, null); }", File.ReadAllText(Path.Combine(m_cs, "Town.cs")));
			Assert.Empty(StructMoveTests.Errors(m_cs, false));
		}

		[Fact]
		public void A_virtual_member_renamed_renames_the_members_overriding_it()
		{
			string farm = HostSession.OpenProject(m_cs).getName() + ".Farm.";
			// Goat and Kid both override Feed, in two files, and each override must follow the
			// rename.
			Assert.True(NameRuleTests.Rename(farm + "Animal.Feed", "Nourish"));
			Assert.Contains("public virtual void Nourish() { }", File.ReadAllText(Path.Combine(m_cs, "Farm.cs")));
			Assert.Contains("public override void Nourish() { }", File.ReadAllText(Path.Combine(m_cs, "Farm.cs")));
			Assert.Contains("public override void Nourish() { }", File.ReadAllText(Path.Combine(m_cs, "Kid.cs")));
			// The renamed override must also be found in Kid in the model.
			Assert.NotNull(ModelAccess.getInstance().FindByName(farm + "Kid.Nourish"));
			Assert.Empty(StructMoveTests.Errors(m_cs, false));

			farm = HostSession.OpenProject(m_vb).getName() + ".Farm.";
			Assert.True(NameRuleTests.Rename(farm + "Animal.Feed", "Nourish"));
			Assert.Contains("Public Overridable Sub Nourish()", File.ReadAllText(Path.Combine(m_vb, "Farm.vb")));
			Assert.Contains("Public Overrides Sub Nourish()", File.ReadAllText(Path.Combine(m_vb, "Farm.vb")));
			Assert.Contains("Public Overrides Sub Nourish()", File.ReadAllText(Path.Combine(m_vb, "Kid.vb")));
			Assert.Empty(StructMoveTests.Errors(m_vb, true));
		}

		[Fact]
		public void A_virtual_member_takes_no_name_a_member_of_a_class_overriding_it_bears()
		{
			string farm = HostSession.OpenProject(m_cs).getName() + ".Farm.";
			string before = File.ReadAllText(Path.Combine(m_cs, "Farm.cs"));
			// Kid overrides Feed and also declares Graze, so renaming Feed to Graze is refused and
			// Farm.cs stays as it was.
			Assert.False(NameRuleTests.Rename(farm + "Animal.Feed", "Graze"));
			Assert.Equal(before, File.ReadAllText(Path.Combine(m_cs, "Farm.cs")));

			farm = HostSession.OpenProject(m_vb).getName() + ".Farm.";
			before = File.ReadAllText(Path.Combine(m_vb, "Kid.vb"));
			// The VB name given is lower-case graze while Kid declares Graze, and the rename is
			// still refused; Kid.vb is the file compared.
			Assert.False(NameRuleTests.Rename(farm + "Animal.Feed", "graze"));
			Assert.Equal(before, File.ReadAllText(Path.Combine(m_vb, "Kid.vb")));
		}
	}
}
