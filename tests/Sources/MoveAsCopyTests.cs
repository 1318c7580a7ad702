/*
 * Writes a C# and a VB.NET project with interfaces, abstract, static and plain classes, a struct
 * and a module. Tests then move members into types of another kind through Move and check whether
 * each paste answers "done" or "disabled". The text written is matched with carriage returns
 * stripped, and the sources are then checked with StructMoveTests.Errors, passing true for the
 * VB.NET folder.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>Members of a C# and a VB.NET project cut and pasted from the program's start into other kinds of type, the sources compiling after each step.</summary>
	[Collection("Start")]
	public class MoveAsCopyTests : IDisposable
	{
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "moveascopy-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "moveascopy-vb-" + Guid.NewGuid().ToString("N"));

		public MoveAsCopyTests()
		{
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			File.WriteAllText(Path.Combine(m_cs, "Farm.cs"), "namespace Barn\n{\n\tpublic interface IFeeder\n\t{\n\t\tvoid Feed(int n);\n\t\tint Count(string s);\n\t}\n\n"
				+ "\tpublic abstract class Runner\n\t{\n\t\tpublic abstract void Run();\n\n\t\tprotected static void Hide()\n\t\t{\n\t\t}\n\n\t\tpublic static int Legs = 4;\n\t}\n\n"
				+ "\tpublic class Pen\n\t{\n\t}\n\n\tpublic struct Stall\n\t{\n\t\tpublic int Size;\n\t}\n\n\tpublic static class Tools\n\t{\n\t}\n\n\tpublic interface IGate\n\t{\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Farm.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_vb, "Grove.vb"), "Namespace Grove\n    Public Interface IPicker\n        Function Count(s As String) As Integer\n    End Interface\n\n"
				+ "    Public Class Tree\n        Protected Shared Sub Hide()\n        End Sub\n\n        Public Overridable Sub Sway()\n        End Sub\n    End Class\n\n"
				+ "    Public Class Bin\n    End Class\n\n    Public Module Tools\n    End Module\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		/// <summary>Cuts the element and pastes it into the container; what the paste answers.</summary>
		private static string Move(string element, string container)
		{
			HostSession.Run("$cut", element);
			return HostSession.Run("$paste", container);
		}

		[Fact]
		public void A_member_is_moved_where_its_copy_may_stand_and_written_as_its_copy_is()
		{
			string barn = HostSession.OpenProject(m_cs).getName() + ".Barn.";
			// Feed goes into class Pen and Count into struct Stall, both gaining bodies.
			Assert.Equal("$paste: done", Move(barn + "IFeeder.Feed", barn + "Pen"));
			Assert.Equal("$paste: done", Move(barn + "IFeeder.Count", barn + "Stall"));
			// The protected static Hide into static Tools and the field Legs into IGate are
			// refused, while the abstract Run into IGate is accepted.
			Assert.Equal("$paste: disabled", Move(barn + "Runner.Hide", barn + "Tools"));
			Assert.Equal("$paste: disabled", Move(barn + "Runner.Legs", barn + "IGate"));
			Assert.Equal("$paste: done", Move(barn + "Runner.Run", barn + "IGate"));
			string cs = File.ReadAllText(Path.Combine(m_cs, "Farm.cs")).Replace("\r", "");
			Assert.Matches(@"class Pen\s*\{\s*public void Feed\(int n\)\s*\{\s*\}", cs);
			// Count returns int, so its body throws NotImplementedException, whereas the void Feed
			// gets an empty body.
			Assert.Matches(@"struct Stall\s*\{\s*public int Size;\s*public int Count\(string s\)\s*\{\s*throw new System.NotImplementedException\(\);", cs);
			// Run is written into the interface as a bare declaration, with no modifiers.
			Assert.Matches(@"interface IGate\s*\{\s*void Run\(\);\s*\}", cs);
			Assert.Empty(StructMoveTests.Errors(m_cs, false));

			string grove = HostSession.OpenProject(m_vb).getName() + ".Grove.";
			Assert.Equal("$paste: done", Move(grove + "IPicker.Count", grove + "Bin"));
			// The Protected Shared Hide is refused in the module, and the Overridable Sway is
			// accepted.
			Assert.Equal("$paste: disabled", Move(grove + "Tree.Hide", grove + "Tools"));
			Assert.Equal("$paste: done", Move(grove + "Tree.Sway", grove + "Tools"));
			string vb = File.ReadAllText(Path.Combine(m_vb, "Grove.vb")).Replace("\r", "");
			Assert.Matches(@"Class Bin\s*Function Count\(s As String\) As Integer\s*End Function\s*End Class", vb);
			// Sway arrives in the module as a plain Public Sub, without Overridable.
			Assert.Matches(@"Module Tools\s*Public Sub Sway\(\)\s*End Sub\s*End Module", vb);
			Assert.Empty(StructMoveTests.Errors(m_vb, true));
		}

		[Fact]
		public void A_set_only_property_moved_into_a_class_or_struct_gets_a_set_block()
		{
			// Both files are written before OpenProject, so the project opened below includes
			// them; Tap.cs adds to namespace Barn, whose Pen and Stall are in Farm.cs.
			File.WriteAllText(Path.Combine(m_cs, "Tap.cs"), "namespace Barn\n{\n\tpublic interface ITap\n\t{\n\t\tint Flow { set; }\n\t}\n\n\tpublic abstract class Valve\n\t{\n\t\tpublic abstract int Open { set; }\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Tap.vb"), "Namespace Grove\n    Public Interface ISprinkler\n        WriteOnly Property Rate As Integer\n        Property Level As Integer\n    End Interface\nEnd Namespace\n");
			string barn = HostSession.OpenProject(m_cs).getName() + ".Barn.";
			Assert.Equal("$paste: done", Move(barn + "ITap.Flow", barn + "Pen"));
			Assert.Equal("$paste: done", Move(barn + "Valve.Open", barn + "Stall"));
			string cs = File.ReadAllText(Path.Combine(m_cs, "Farm.cs")).Replace("\r", "");
			// A set-only property gets an empty set block in a class, and the abstract Open, moved
			// into the struct, is written as public with one as well.
			Assert.Matches(@"class Pen\s*\{\s*public int Flow \{ set \{ \} \}\s*\}", cs);
			Assert.Matches(@"struct Stall\s*\{\s*public int Size;\s*public int Open \{ set \{ \} \}\s*\}", cs);
			Assert.Empty(StructMoveTests.Errors(m_cs, false));

			string grove = HostSession.OpenProject(m_vb).getName() + ".Grove.";
			// Rate is WriteOnly and Level is read-write, so Level gets both Get and Set blocks in
			// Bin.
			Assert.Equal("$paste: done", Move(grove + "ISprinkler.Rate", grove + "Bin"));
			Assert.Equal("$paste: done", Move(grove + "ISprinkler.Level", grove + "Bin"));
			Assert.Matches(@"Class Bin\s*WriteOnly Property Rate As Integer\s*Set\(value As Integer\)\s*End Set\s*End Property\s*"
				+ @"Property Level As Integer\s*Get\s*End Get\s*Set\(value As Integer\)\s*End Set\s*End Property\s*End Class", File.ReadAllText(Path.Combine(m_vb, "Grove.vb")).Replace("\r", ""));
			Assert.Empty(StructMoveTests.Errors(m_vb, true));
		}
	}
}
