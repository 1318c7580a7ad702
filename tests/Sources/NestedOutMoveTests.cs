/*
 * Moves the nested interface Goat.IFeed out of Goat and checks the rewritten references and a
 * single undo. Cow names the interface two ways, Goat.IFeed and Barn.Goat.IFeed, and both must
 * become the new name. The theory saves every .cs file's name and text before the move and
 * compares them after the undo. The undo therefore has to restore both the file set and the file
 * contents.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.Undo;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>A user's nested type cut out of its type and pasted into a namespace or another type from the program's start, the sources compiling after it and as before after one undo.</summary>
	[Collection("Start")]
	public class NestedOutMoveTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "nestedoutmove-" + Guid.NewGuid().ToString("N"));

		public NestedOutMoveTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Goat.cs"), "namespace Barn\n{\n\tpublic class Goat\n\t{\n\t\tpublic interface IFeed\n\t\t{\n\t\t\tvoid Eat();\n\t\t}\n\n\t\tpublic int Age;\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Cow.cs"), "namespace Barn\n{\n\tpublic class Cow : Goat.IFeed\n\t{\n\t\tpublic void Eat() { }\n\t\tpublic Barn.Goat.IFeed Next;\n\t}\n}\n");
			// Town supplies a non-generic class and the generic Crate<T> as paste targets.
			File.WriteAllText(Path.Combine(m_folder, "Sheep.cs"), "namespace Town\n{\n\tpublic class Sheep\n\t{\n\t}\n\n\tpublic class Crate<T>\n\t{\n\t}\n}\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Theory]
		[InlineData("Barn", "Barn.IFeed")]
		[InlineData("Town", "Town.IFeed")]
		[InlineData("Town.Sheep", "Town.Sheep.IFeed")]
		public void A_type_moved_out_of_its_type_is_named_by_its_new_place_where_the_sources_qualify_it_by_that_type(string destination, string named)
		{
			string project = HostSession.OpenProject(m_folder).getName();
			// Sorted file names and their texts are captured before the move; the undo check
			// compares both arrays in the same order.
			string[] files = Directory.GetFiles(m_folder, "*.cs").OrderBy(f => f).ToArray(), before = files.Select(File.ReadAllText).ToArray();
			HostSession.Run("$cut", project + ".Barn.Goat.IFeed");
			Assert.Equal("$paste: done", HostSession.Run("$paste", project + "." + destination));
			// Both references in Cow take the same new name. For destination Town.Sheep,
			// Goat.IFeed and Barn.Goat.IFeed both become Town.Sheep.IFeed.
			Assert.Contains("class Cow : " + named + "\n\t{\n\t\tpublic void Eat() { }\n\t\tpublic " + named + " Next;", File.ReadAllText(Path.Combine(m_folder, "Cow.cs")));
			Assert.Empty(StructMoveTests.Errors(m_folder, false));
			((IUndoService)ServiceProvider.Instance.GetService(typeof(IUndoService))).Undo();
			// Comparing the file lists catches a file the move created or removed and the undo did
			// not restore.
			Assert.Equal(files, Directory.GetFiles(m_folder, "*.cs").OrderBy(f => f).ToArray());
			Assert.Equal(before, files.Select(File.ReadAllText).ToArray());
		}

		/// <summary>Into a generic type, whose type arguments the sources naming it would lack, the paste is disabled.</summary>
		[Fact]
		public void A_type_is_not_pasted_into_a_generic_type()
		{
			string project = HostSession.OpenProject(m_folder).getName();
			HostSession.Run("$cut", project + ".Barn.Goat.IFeed");
			// The model path names Crate without its type parameter.
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", project + ".Town.Crate"));
		}
	}
}
