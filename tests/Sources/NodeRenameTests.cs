/*
 * Builds a one-file Shop project, in C# or VB.NET per theory case, and draws Book and Author on a
 * class diagram named Store with an association between them. It then renames Book through its
 * node on that diagram using NameRuleTests.Rename. The test checks the model element's name, the
 * declaration in the source, and that the renamed node path leads to the same Book element.
 */
using System;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>A class renamed in the inspector from its node on a class diagram, on a C# and a VB.NET project.</summary>
	[Collection("Start")]
	public class NodeRenameTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "noderename-" + Guid.NewGuid().ToString("N"));

		public NodeRenameTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>The node selected on the diagram hands the inspector the class it shows: its name set there renames the class and its declaration.</summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void Name_set_on_a_node_renames_the_class_it_shows(bool vb)
		{
			string file = Path.Combine(m_folder, "Shop" + (vb ? ".vb" : ".cs"));
			if (vb)
			{
				// The VB case needs a project file in the folder; the C# case has none.
				File.WriteAllText(Path.Combine(m_folder, "Shop.vbproj"), "<Project />");
				File.WriteAllText(file, "Namespace Shop\n    Public Class Product\n    End Class\n\n    Public Class Book\n        Inherits Product\n        Public Writer As Author\n    End Class\n\n"
					+ "    Public Class Author\n    End Class\nEnd Namespace\n");
			}
			else
				File.WriteAllText(file, "namespace Shop\n{\n\tpublic class Product\n\t{\n\t}\n\n\tpublic class Book : Product\n\t{\n\t\tpublic Author Writer;\n\t}\n\n\tpublic class Author\n\t{\n\t}\n}\n");
			string ns = HostSession.OpenProject(m_folder).getName() + ".Shop";
			ReferenceCollection store = ((Entity)ModelAccess.getInstance().FindByName(ns)).createChildReferenceCollection("Class Diagram", null);
			// The diagram is named Store so its nodes can be addressed as Shop.Store.Book and
			// Shop.Store.Author.
			store.setPropertyValue("$name", "Store");
			Entity book = (Entity)ModelAccess.getInstance().FindByName(ns + ".Book");
			store.addReference(book, null);
			store.addReference((Entity)ModelAccess.getInstance().FindByName(ns + ".Author"), null);
			// The association from Book to Author is created through node paths; only its success
			// is checked.
			Assert.Equal("$create_association_link: done", HostSession.Run("$create_association_link", ns + ".Store.Book", ns + ".Store.Author"));

			// The path names the node on Store, not the class in Shop.
			Assert.True(NameRuleTests.Rename(ns + ".Store.Book", "Novel"));
			Assert.Equal("Novel", book.getName());
			Assert.Contains(vb ? "Public Class Novel\n        Inherits Product\n" : "public class Novel : Product\n", File.ReadAllText(file));
			// The node is found under the new name, and its reference still points at the same
			// Book entity.
			Assert.Same(book, ((Reference)HostSession.Subject(ns + ".Store.Novel", out _)).getEntity());
		}
	}
}
