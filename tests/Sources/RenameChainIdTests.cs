/*
 * Writes a small C# or VB.NET project into a new folder and records the ids of the members that a
 * rename should carry along. It renames a member through NameRuleTests.Rename, opens the folder
 * again, and checks that the members under their new names have the same ids in the same order.
 * Each test also compiles the rewritten sources through StructMoveTests.Errors, with the flag set
 * for VB.NET.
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
	/// A member renamed in the inspector from the program's start on a C# and a VB.NET project of a user's own: the members renamed
	/// with it (overrides, an interface member's implementations, an explicit one too, and the chain an implementing override is of) keep their elements, also in the next start;
	/// a class named by its name is the class, not its constructor.
	/// </summary>
	[Collection("Start")]
	public class RenameChainIdTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "chainid-" + Guid.NewGuid().ToString("N"));

		public RenameChainIdTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>The ids of the elements named.</summary>
		private static int[] Ids(params string[] paths)
		{
			// The ids are returned in argument order, so two arrays can be compared member by
			// member.
			return paths.Select(p => ModelAccess.getInstance().FindByName(p).getUniqueName().getID()).ToArray();
		}

		[Fact]
		public void The_overrides_and_implementations_renamed_with_a_CSharp_member_keep_their_elements()
		{
			File.WriteAllText(Path.Combine(m_folder, "Animal.cs"), "namespace Pets\n{\n\tpublic interface IFeed\n\t{\n\t\tvoid Drink();\n\t}\n\n"
				+ "\tpublic class Animal : IFeed\n\t{\n\t\tpublic Animal() { }\n\t\tpublic virtual void Eat(int food) { }\n\t\tpublic virtual void Sleep() { }\n\t\tpublic void Drink() { }\n\t}\n\n"
				+ "\tpublic class Dog : Animal, IFeed\n\t{\n\t\tpublic Dog() { }\n\t\tpublic override void Eat(int food) { }\n\t\tvoid IFeed.Drink() { }\n\t}\n\n"
				+ "\tpublic class Puppy : Dog\n\t{\n\t\tpublic override void Eat(int food) { }\n\t\tpublic override void Sleep() { }\n\t}\n}\n");
			string pets = HostSession.OpenProject(m_folder).getName() + ".Pets.";
			// Ids are taken before any rename. Dog's explicit IFeed.Drink appears in the model
			// under Dog with the interface's full path as part of its name.
			int[] ids = Ids(pets + "Dog.Eat", pets + "Puppy.Eat", pets + "Animal.Drink", pets + "Dog.Pets.IFeed.Drink");
			// Renaming Animal.Eat must carry along the overrides in Dog and Puppy. Renaming
			// IFeed.Drink must carry along Animal's implementation and Dog's explicit one.
			Assert.True(NameRuleTests.Rename(pets + "Animal.Eat", "Consume"));
			Assert.True(NameRuleTests.Rename(pets + "IFeed.Drink", "Sip"));
			// Opening again checks that the ids survive a fresh read of the rewritten sources.
			HostSession.OpenProject(m_folder);
			// The same ids under the new names show the elements were renamed rather than
			// replaced.
			Assert.Equal(ids, Ids(pets + "Dog.Consume", pets + "Puppy.Consume", pets + "Animal.Sip", pets + "Dog.Pets.IFeed.Sip"));
			Assert.Empty(StructMoveTests.Errors(m_folder, false));
			// Animal and Dog also have constructors of their own names, so listing actions by
			// those names must resolve to the classes, where creating an operation applies.
			StringWriter actions = new StringWriter();
			HostSession.ListActions("Animal", actions);
			HostSession.ListActions("Dog", actions);
			Assert.DoesNotContain("$create_operation\tnot applicable", actions.ToString());
		}

		[Fact]
		public void A_CSharp_interface_member_renamed_renames_the_chain_of_an_override_implementing_it()
		{
			File.WriteAllText(Path.Combine(m_folder, "Cat.cs"), "namespace Pets\n{\n\tinterface IFeed\n\t{\n\t\tvoid Drink(int amount);\n\t}\n\n"
				+ "\tclass Base\n\t{\n\t\tpublic virtual void Drink(int amount) { }\n\t\tpublic void Gulp(int amount) { }\n\t}\n\n"
				+ "\tclass Cat : Base, IFeed\n\t{\n\t\tpublic override void Drink(int amount) { }\n\t}\n}\n");
			string pets = HostSession.OpenProject(m_folder).getName() + ".Pets.";
			// Base.Drink is the virtual that Cat overrides, and through Cat it also implements
			// IFeed.Drink, so the rename must reach it.
			int[] ids = Ids(pets + "Base.Drink", pets + "Cat.Drink");
			// Gulp is refused because Base already has Gulp(int), which the renamed Base.Drink
			// would clash with.
			Assert.False(NameRuleTests.Rename(pets + "IFeed.Drink", "Gulp"));
			Assert.True(NameRuleTests.Rename(pets + "IFeed.Drink", "Sip"));
			HostSession.OpenProject(m_folder);
			Assert.Equal(ids, Ids(pets + "Base.Sip", pets + "Cat.Sip"));
			Assert.Empty(StructMoveTests.Errors(m_folder, false));
		}

		[Fact]
		public void The_overrides_renamed_with_a_VB_member_keep_their_elements()
		{
			File.WriteAllText(Path.Combine(m_folder, "Pets.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Animal.vb"), "Namespace Pets\n    Public Class Animal\n        Public Overridable Sub Eat(food As Integer)\n        End Sub\n    End Class\n\n"
				+ "    Public Class Dog\n        Inherits Animal\n        Public Overrides Sub Eat(food As Integer)\n        End Sub\n    End Class\n\n"
				+ "    Public Class Puppy\n        Inherits Dog\n        Public Overrides Sub Eat(food As Integer)\n        End Sub\n    End Class\nEnd Namespace\n");
			string pets = HostSession.OpenProject(m_folder).getName() + ".Pets.";
			// This is the same chain in VB.NET, written with Overridable and Overrides.
			int[] ids = Ids(pets + "Dog.Eat", pets + "Puppy.Eat");
			Assert.True(NameRuleTests.Rename(pets + "Animal.Eat", "Consume"));
			HostSession.OpenProject(m_folder);
			Assert.Equal(ids, Ids(pets + "Dog.Consume", pets + "Puppy.Consume"));
			Assert.Empty(StructMoveTests.Errors(m_folder, true));
		}
	}
}
