/*
 * Writes a C# and a VB.NET project with matching types into two temporary folders, then drives
 * generalization links on a package diagram and indexer creation, checking which commands answer
 * "disabled" and which answer "done". The generalization test runs the same steps on each folder
 * in turn and checks the base clauses written in each language only after the loop.
 * StructMoveTests.Errors is asserted empty after each group of steps, with true as its second
 * argument for the VB.NET folder.
 */
using System;
using System.IO;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// A user's C# and VB.NET bases drawn from the program's start to generic and nested types, and an
	/// indexer made beside a member named Item: what the compiler would refuse is disabled, and the
	/// sources still compile.
	/// </summary>
	[Collection("Start")]
	public class GenericBaseTests : IDisposable
	{
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "genericbase-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "genericbase-vb-" + Guid.NewGuid().ToString("N"));

		public GenericBaseTests()
		{
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			// Box and IRepo are generic, Tag is nested in Animal, Crate has a field named Item and
			// Bag has none; each case below depends on one of these.
			File.WriteAllText(Path.Combine(m_cs, "Farm.cs"), "namespace Farm\n{\n\tpublic class Box<T> { }\n\tpublic class Animal { public class Tag { } }\n\tpublic class Cat { }\n"
				+ "\tpublic interface IRepo<T> { }\n\tpublic class Crate<T> { public T Item; }\n\tpublic class Bag { }\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Farm.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_vb, "Farm.vb"), "Namespace Farm\n    Public Class Box(Of T)\n    End Class\n\n    Public Class Animal\n        Public Class Tag\n        End Class\n    End Class\n\n"
				+ "    Public Class Cat\n    End Class\n\n    Public Interface IRepo(Of T)\n    End Interface\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		[Fact]
		public void A_generalization_to_a_generic_type_or_from_a_class_to_its_own_nested_class_is_disabled_and_one_to_a_nested_type_names_its_containing_type()
		{
			foreach (string folder in new[] { m_cs, m_vb })
			{
				// Diagram elements are addressed under the diagram's own name, PackageDiagram1,
				// inside the Farm namespace.
				string farm = HostSession.OpenProject(folder).getName() + ".Farm.", diagram = farm + "PackageDiagram1.";
				HostSession.Run("$copy", farm + "Animal.Tag");
				// A shortcut to the nested Tag is pasted onto the diagram so that Tag can be the
				// target end of a link.
				Assert.Equal("$paste_shortcut: done", HostSession.Run("$paste_shortcut", farm + "PackageDiagram1"));
				// Links from Cat to the generic Box and IRepo, and from Animal to its own nested
				// Tag, are refused; only Cat to Tag is accepted.
				Assert.Equal("$create_generalization_link: disabled", HostSession.Run("$create_generalization_link", diagram + "Cat", diagram + "Box"));
				Assert.Equal("$create_generalization_link: disabled", HostSession.Run("$create_generalization_link", diagram + "Cat", diagram + "IRepo"));
				Assert.Equal("$create_generalization_link: disabled", HostSession.Run("$create_generalization_link", diagram + "Animal", diagram + "Tag"));
				Assert.Equal("$create_generalization_link: done", HostSession.Run("$create_generalization_link", diagram + "Cat", diagram + "Tag"));
				// folder == m_vb is true only on the loop's VB.NET pass.
				Assert.Empty(StructMoveTests.Errors(folder, folder == m_vb));
			}
			// The accepted link names the base through its containing type, Animal.Tag, in both
			// languages.
			Assert.Contains("class Cat : Animal.Tag", File.ReadAllText(Path.Combine(m_cs, "Farm.cs")));
			Assert.Contains("Inherits Animal.Tag", File.ReadAllText(Path.Combine(m_vb, "Farm.vb")));
		}

		[Fact]
		public void An_indexer_is_disabled_in_a_class_with_a_member_named_Item()
		{
			string farm = HostSession.OpenProject(m_cs).getName() + ".Farm.";
			// Crate is refused because of its field Item; Bag accepts, and the answer names the
			// new indexer "this" under Bag.
			Assert.Equal("$create_indexer: disabled", HostSession.Run("$create_indexer", farm + "Crate"));
			Assert.Equal("$create_indexer: done (" + farm + "Bag.this)", HostSession.Run("$create_indexer", farm + "Bag"));
			Assert.Empty(StructMoveTests.Errors(m_cs, false));
		}
	}
}
