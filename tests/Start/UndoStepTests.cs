using System;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.Undo;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Xunit;

namespace Elrevia.Together.Tests.Start
{
	/// <summary>Commands run from the program's start on a C# and a VB.NET project, undone one at a time through the IDE core's undo, the sources compiling after each step.</summary>
	[Collection("Start")]
	public class UndoStepTests : IDisposable
	{
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "undostep-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "undostep-vb-" + Guid.NewGuid().ToString("N"));

		public UndoStepTests()
		{
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			File.WriteAllText(Path.Combine(m_cs, "Animals.cs"), "namespace Farm.Barnyard\n{\n\tpublic class Goat\n\t{\n\t\tpublic int Age;\n\t}\n\n"
				+ "\tpublic class Cow\n\t{\n\t\tpublic int Horns;\n\n\t\tpublic int Tail;\n\n\t\tpublic void Moo()\n\t\t{\n\t\t}\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_cs, "Market.cs"), "namespace Farm.Market\n{\n\tpublic class Stall\n\t{\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Farm.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_vb, "Animals.vb"), "Namespace Barnyard\n    Public Class Goat\n        Public Age As Integer\n    End Class\n\n"
				+ "    Public Class Cow\n        Public Horns As Integer\n\n        Public Tail As Integer\n\n        Public Sub Moo()\n        End Sub\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_vb, "Market.vb"), "Namespace Market\n    Public Class Stall\n    End Class\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		private static Element Find(string name)
		{
			return ModelAccess.getInstance().FindByName(name);
		}

		/// <summary>
		/// A type cut and pasted into another namespace, then a member of the file it left deleted: one undo
		/// takes back the delete alone (the type stays where it was pasted), a rename that renamed its file its file and name, the next the paste; two deletes
		/// in one file are taken back one undo each.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void Each_undo_takes_back_one_command_the_files_as_they_stood_before_it(bool vb)
		{
			string folder = vb ? m_vb : m_cs, ext = vb ? ".vb" : ".cs", ns = vb ? "" : ".Farm";
			string animals = Path.Combine(folder, "Animals" + ext), goat = Path.Combine(folder, "Goat" + ext);
			string p = HostSession.OpenProject(folder).getName() + ns;
			IUndoService undo = (IUndoService)ServiceProvider.Instance.GetService(typeof(IUndoService));
			Assert.Equal("$cut: done", HostSession.Run("$cut", p + ".Barnyard.Goat"));
			Assert.Equal("$paste: done", HostSession.Run("$paste", p + ".Market"));
			Assert.Equal("$delete: done", HostSession.Run("$delete", p + ".Barnyard.Cow.Horns"));
			string pasted = File.ReadAllText(goat);
			Assert.Empty(Sources.StructMoveTests.Errors(folder, vb));

			undo.Undo();
			Assert.Contains("Horns", File.ReadAllText(animals));
			Assert.DoesNotContain("Goat", File.ReadAllText(animals));
			Assert.Equal(pasted, File.ReadAllText(goat));
			Assert.NotNull(Find(p + ".Barnyard.Cow.Horns"));
			Assert.NotNull(Find(p + ".Market.Goat"));
			Assert.Null(Find(p + ".Barnyard.Goat"));
			Assert.Empty(Sources.StructMoveTests.Errors(folder, vb));

			Assert.True(Sources.NameRuleTests.Rename(p + ".Market.Goat", "Kid"));
			Assert.False(File.Exists(goat));
			undo.Undo();
			Assert.Equal(pasted, File.ReadAllText(goat));
			Assert.NotNull(Find(p + ".Market.Goat"));
			Assert.Null(Find(p + ".Market.Kid"));

			undo.Undo();
			Assert.Contains("Goat", File.ReadAllText(animals));
			Assert.False(File.Exists(goat));
			Assert.NotNull(Find(p + ".Barnyard.Goat"));
			Assert.Null(Find(p + ".Market.Goat"));
			Assert.Empty(Sources.StructMoveTests.Errors(folder, vb));

			string before = File.ReadAllText(animals);
			Assert.Equal("$delete: done", HostSession.Run("$delete", p + ".Barnyard.Cow.Tail"));
			string once = File.ReadAllText(animals);
			Assert.Equal("$delete: done", HostSession.Run("$delete", p + ".Barnyard.Cow.Moo"));
			undo.Undo();
			Assert.Equal(once, File.ReadAllText(animals));
			Assert.NotNull(Find(p + ".Barnyard.Cow.Moo"));
			Assert.Null(Find(p + ".Barnyard.Cow.Tail"));
			Assert.Empty(Sources.StructMoveTests.Errors(folder, vb));
			undo.Undo();
			Assert.Equal(before, File.ReadAllText(animals));
			Assert.NotNull(Find(p + ".Barnyard.Cow.Tail"));
			Assert.Empty(Sources.StructMoveTests.Errors(folder, vb));
		}
	}
}
