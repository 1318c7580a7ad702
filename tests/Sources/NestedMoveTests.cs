/*
 * Writes matching C# and VB.NET Zoo projects and moves IFeed into a class. In them, Keeper refers
 * to IFeed both by its simple name and as Zoo.IFeed. Each test opens one folder, cuts IFeed and
 * pastes it, then checks the rewritten references and that the folder compiles through
 * StructMoveTests.Errors. The theory also checks that the model element and Animal's link to it
 * survive. The constructor starts the host, and Dispose closes the project before deleting the
 * temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>A user's type cut and pasted into another type from the program's start, the sources compiling after it.</summary>
	[Collection("Start")]
	public class NestedMoveTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "nestedmove-" + Guid.NewGuid().ToString("N"));

		public NestedMoveTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Cs"));
			File.WriteAllText(Path.Combine(m_folder, "Cs", "Animal.cs"), "namespace Zoo\n{\n\tpublic abstract class Animal : IFeed\n\t{\n\t\tpublic abstract void Eat(int a);\n\t}\n\n"
				+ "\tpublic interface IFeed\n\t{\n\t\tvoid Eat(int a);\n\t}\n\n\tpublic class Dog : Animal\n\t{\n\t\tpublic override void Eat(int a) { }\n\t}\n}\n");
			// Keeper's two fields give both forms a reference can take: IFeed found through the
			// using, and Zoo.IFeed qualified.
			File.WriteAllText(Path.Combine(m_folder, "Cs", "Keeper.cs"), "using Zoo;\n\nnamespace Staff\n{\n\tpublic class Keeper\n\t{\n\t\tIFeed f;\n\t\tZoo.IFeed g;\n\t}\n}\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Vb"));
			File.WriteAllText(Path.Combine(m_folder, "Vb", "Vb.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Vb", "Animal.vb"), "Namespace Zoo\n    Public MustInherit Class Animal\n        Implements IFeed\n\n"
				+ "        Public MustOverride Sub Eat(a As Integer) Implements IFeed.Eat\n    End Class\n\n    Public Interface IFeed\n        Sub Eat(a As Integer)\n    End Interface\n\n"
				+ "    Public Class Dog\n        Inherits Animal\n\n        Public Overrides Sub Eat(a As Integer)\n        End Sub\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_folder, "Vb", "Keeper.vb"), "Imports Zoo\n\nNamespace Staff\n    Public Class Keeper\n        Dim f As IFeed\n        Dim g As Zoo.IFeed\n    End Class\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Theory]
		[InlineData("Cs")]
		[InlineData("Vb")]
		public void A_type_moved_into_a_type_is_named_by_its_new_place_and_keeps_its_link(string language)
		{
			// ext picks the file extension from the language argument; the expected texts also
			// differ by language below.
			string folder = Path.Combine(m_folder, language), project = HostSession.OpenProject(folder).getName(), ext = language == "Cs" ? ".cs" : ".vb";
			// The element and the link are captured before the move so their identity can be
			// checked after it.
			Entity feed = (Entity)ModelAccess.getInstance().FindByName(project + ".Zoo.IFeed");
			// Single fails if Animal owns any link besides the one to IFeed.
			Link link = ((Entity)ModelAccess.getInstance().FindByName(project + ".Zoo.Animal")).getChildEntities().OfType<Link>().Single();
			HostSession.Run("$cut", project + ".Zoo.IFeed");
			Assert.Equal("$paste: done", HostSession.Run("$paste", project + ".Zoo.Dog"));
			string animal = File.ReadAllText(Path.Combine(folder, "Animal" + ext)), keeper = File.ReadAllText(Path.Combine(folder, "Keeper" + ext));
			// Inside Zoo, Dog.IFeed is enough. In Keeper, the using-based reference becomes
			// Dog.IFeed and the qualified one becomes Zoo.Dog.IFeed.
			Assert.Contains(language == "Cs" ? "class Animal : Dog.IFeed" : "Implements Dog.IFeed\n", animal);
			Assert.Contains(language == "Cs" ? "Dog.IFeed f;\n\t\tZoo.Dog.IFeed g;" : "Dim f As Dog.IFeed\n        Dim g As Zoo.Dog.IFeed", keeper);
			Assert.Empty(StructMoveTests.Errors(folder, language == "Vb"));
			// Same, not Equal: after the move the link must still end at the very element captured
			// before, stay under Animal, and be found under Dog's path.
			Assert.Same(feed, link.Destination);
			Assert.Contains(link, ((Entity)ModelAccess.getInstance().FindByName(project + ".Zoo.Animal")).getChildEntities().Cast<Element>());
			Assert.Same(feed, ModelAccess.getInstance().FindByName(project + ".Zoo.Dog.IFeed"));
		}

		/// <summary>Where the new containing type's name names no such type (Keeper of Staff, in Zoo's file), the moved type is named by its qualified name, and no using is added.</summary>
		[Fact]
		public void A_type_moved_into_a_type_of_another_namespace_is_named_by_its_qualified_name_where_its_name_alone_does_not_find_it()
		{
			// Only the C# folder is used here.
			string folder = Path.Combine(m_folder, "Cs"), project = HostSession.OpenProject(folder).getName();
			HostSession.Run("$cut", project + ".Zoo.IFeed");
			Assert.Equal("$paste: done", HostSession.Run("$paste", project + ".Staff.Keeper"));
			string animal = File.ReadAllText(Path.Combine(folder, "Animal.cs"));
			// Animal's file is in Zoo, where Keeper alone names no type. The base is therefore
			// written Staff.Keeper.IFeed, and no using Staff is added.
			Assert.Contains("class Animal : Staff.Keeper.IFeed", animal);
			Assert.DoesNotContain("using Staff;", animal);
			Assert.Empty(StructMoveTests.Errors(folder, false));
		}
	}
}
