/*
 * Checks that a cut type or method cannot be pasted where a type of the same name, or a method of
 * the same signature, already exists, and that the refused pastes leave every source file as it
 * was. It does this once for a C# project and once for a VB.NET project. The constructor writes
 * both projects into fresh temporary folders and starts the host session. Dispose closes the open
 * project before it deletes the folders. The class is in the Start collection, so xUnit runs it
 * one test at a time with the other start tests that share the static host session.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.Start
{
	/// <summary>Cuts pasted where the destination already holds the name, run from the program's start on a C# and a VB.NET project.</summary>
	[Collection("Start")]
	public class MoveClashTests : IDisposable
	{
		/// <summary>
		/// Each test instance gets its own GUID-named folder, so no two instances write to the same
		/// files.
		/// </summary>
		private readonly string m_cs = Path.Combine(Path.GetTempPath(), "moveclash-" + Guid.NewGuid().ToString("N"));
		private readonly string m_vb = Path.Combine(Path.GetTempPath(), "moveclash-vb-" + Guid.NewGuid().ToString("N"));

		public MoveClashTests()
		{
			Directory.CreateDirectory(m_cs);
			Directory.CreateDirectory(m_vb);
			File.WriteAllText(Path.Combine(m_cs, "A.cs"), "namespace Zoo.A\n{\n\tpublic class Animal\n\t{\n\t\tpublic void Feed(int n)\n\t\t{\n\t\t}\n\t}\n}\n");
			// Zoo.B holds an interface called Animal, which clashes by name with the class being
			// cut. Keeper.Feed(int x) differs from Animal.Feed(int n) only in its parameter name,
			// so the two methods have the same signature.
			File.WriteAllText(Path.Combine(m_cs, "B.cs"), "namespace Zoo.B\n{\n\tpublic interface Animal\n\t{\n\t}\n\n\tpublic class Keeper\n\t{\n\t\tpublic void Feed(int x)\n\t\t{\n\t\t}\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_vb, "Zoo.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_vb, "A.vb"), "Namespace ZA\n    Public Class Animal\n        Public Sub Feed(n As Integer)\n        End Sub\n    End Class\nEnd Namespace\n");
			// Here animal and feed differ from ZA's Animal and Feed only in letter case, and
			// VB.NET names are case-insensitive, so these are clashes too.
			File.WriteAllText(Path.Combine(m_vb, "B.vb"), "Namespace ZB\n    Public Class animal\n    End Class\n\n    Public Class Keeper\n        Public Sub feed(x As Integer)\n        End Sub\n    End Class\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_cs, true);
			Directory.Delete(m_vb, true);
		}

		private static string[] Sources(string folder)
		{
			// Model files are left out so that only source text is compared. The files are sorted
			// by path so that two snapshots line up element by element in Assert.Equal.
			return Directory.GetFiles(folder).Where(f => !f.EndsWith(".model")).OrderBy(f => f).Select(File.ReadAllText).ToArray();
		}

		[Fact]
		public void Move_is_refused_where_the_destination_holds_a_type_of_its_name_or_a_member_of_its_signature()
		{
			string cs = HostSession.OpenProject(m_cs).getName();
			string[] before = Sources(m_cs);
			HostSession.Run("$cut", cs + ".Zoo.A.Animal");
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", cs + ".Zoo.B"));
			HostSession.Run("$cut", cs + ".Zoo.A.Animal.Feed");
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", cs + ".Zoo.B.Keeper"));
			// Matching the snapshot shows that neither the cuts nor the refused pastes changed any
			// file.
			Assert.Equal(before, Sources(m_cs));

			string vb = HostSession.OpenProject(m_vb).getName();
			before = Sources(m_vb);
			HostSession.Run("$cut", vb + ".ZA.Animal");
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", vb + ".ZB"));
			HostSession.Run("$cut", vb + ".ZA.Animal.Feed");
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", vb + ".ZB.Keeper"));
			Assert.Equal(before, Sources(m_vb));
		}
	}
}
