/*
 * Writes the same small Zoo project in C# and in VB.NET to a fresh temporary folder and checks
 * that moving Animal and IFeed out of Zoo leaves a class diagram's links intact. The constructor
 * writes the sources and calls HostSession.Start. Dispose closes the project and only then deletes
 * the folder. The theory opens one language folder and draws Dog, Animal and IFeed on a new class
 * diagram. It records the diagram's links sorted by id, performs the two cut-and-paste moves, then
 * compares ids, owners and destinations with the recorded links.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>A user's types moved into another namespace from the program's start, the links ending at them shown on a class diagram.</summary>
	[Collection("Start")]
	public class MoveLinkIdTests : IDisposable
	{
		/// <summary>
		/// The GUID suffix keeps each test instance's files apart from any other run. Both language
		/// subfolders live under this folder, and Dispose removes the whole tree.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "movelinkid-" + Guid.NewGuid().ToString("N"));

		public MoveLinkIdTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Cs"));
			File.WriteAllText(Path.Combine(m_folder, "Cs", "Animal.cs"), "namespace Zoo\n{\n\tpublic abstract class Animal : IFeed\n\t{\n\t\tpublic abstract void Eat(int a);\n\t}\n\n"
				+ "\tpublic interface IFeed\n\t{\n\t\tvoid Eat(int a);\n\t}\n\n\tpublic class Dog : Animal\n\t{\n\t\tpublic override void Eat(int a) { }\n\t}\n}\n");
			// Keeper.cs declares the Staff namespace with a class and an empty Food namespace.
			// These are the two paste targets, so both must exist in the project before the moves.
			File.WriteAllText(Path.Combine(m_folder, "Cs", "Keeper.cs"), "using Zoo;\n\nnamespace Staff\n{\n\tpublic class Keeper\n\t{\n\t}\n}\n\nnamespace Food\n{\n}\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Vb"));
			// The VB folder gets a minimal project file beside its sources; the C# folder has
			// none.
			File.WriteAllText(Path.Combine(m_folder, "Vb", "Vb.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Vb", "Animal.vb"), "Namespace Zoo\n    Public MustInherit Class Animal\n        Implements IFeed\n\n"
				+ "        Public MustOverride Sub Eat(a As Integer) Implements IFeed.Eat\n    End Class\n\n    Public Interface IFeed\n        Sub Eat(a As Integer)\n    End Interface\n\n"
				+ "    Public Class Dog\n        Inherits Animal\n\n        Public Overrides Sub Eat(a As Integer)\n        End Sub\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_folder, "Vb", "Keeper.vb"), "Imports Zoo\n\nNamespace Staff\n    Public Class Keeper\n    End Class\nEnd Namespace\n\nNamespace Food\nEnd Namespace\n");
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
		public void Links_ending_at_a_type_moved_into_another_namespace_keep_their_ids_and_their_nodes(string language)
		{
			string project = HostSession.OpenProject(Path.Combine(m_folder, language)).getName();
			// The project element, found by its name, owns the new class diagram; the three Zoo
			// types are then added to it as references.
			ReferenceCollection diagram = ((Entity)ModelAccess.getInstance().FindByName(project)).createChildReferenceCollection("Class Diagram", null);
			foreach (string type in new string[] { "Dog", "Animal", "IFeed" })
				diagram.addReference((Entity)ModelAccess.getInstance().FindByName(project + ".Zoo." + type), null);
			Elrevia.Together.OpenAPI3.Diagram.DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			// The sources give two relations among the three drawn types, Dog to Animal and Animal
			// to IFeed. Their ids are sorted so they can be compared with the ids read after the
			// moves, which are sorted the same way.
			Link[] links = diagram.AllReferences.Cast<Reference>().Select(r => r.getEntity()).OfType<Link>().OrderBy(l => l.getUniqueName().getID()).ToArray();
			Assert.Equal(2, links.Length);
			// Animal goes to Staff and IFeed to Food. Dog's link then ends at a moved type, and
			// Animal's link both starts and ends at moved types.
			foreach (string[] move in new string[][] { new string[] { "Animal", "Staff" }, new string[] { "IFeed", "Food" } })
			{
				HostSession.Run("$cut", project + ".Zoo." + move[0]);
				// Only the paste result is checked; the cut's return value is ignored.
				Assert.Equal("$paste: done", HostSession.Run("$paste", project + "." + move[1]));
			}
			// The ids read from the diagram after the moves must equal the recorded ones, so the
			// same links are still on it.
			Assert.Equal(links.Select(l => l.getUniqueName().getID()), diagram.AllReferences.Cast<Reference>().Select(r => r.getEntity()).OfType<Link>().Select(l => l.getUniqueName().getID()).OrderBy(id => id));
			// Each recorded link must still be a child of its source entity.
			Assert.All(links, l => Assert.Contains(l, l.Source.getChildEntities().Cast<Element>()));
			// Destinations are compared as sorted "name in parent" strings. Dog's link to Animal
			// gives "Animal in Staff" and Animal's link to IFeed gives "IFeed in Food".
			Assert.Equal(new string[] { "Animal in Staff", "IFeed in Food" }, links.Select(l => l.Destination.getName() + " in " + l.Destination.getParent().getName()).OrderBy(d => d));
		}
	}
}
