/*
 * Writes a VB.NET project whose Cow and Pig classes implement IFeed members through Implements
 * clauses, including one method that implements members of two interfaces and one whose name
 * differs from the member it implements. Each test deletes or moves an IFeed member and checks
 * that, in both files, only the entries naming that member leave the clauses. It then asserts that
 * StructMoveTests.Errors is empty for the VB.NET folder.
 */
using System;
using System.IO;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.Sources
{
	/// <summary>
	/// A user's interface members that classes implement, deleted and cut and pasted from the program's start: the
	/// VB.NET Implements clauses naming them go with them, the sources compiling.
	/// </summary>
	[Collection("Start")]
	public class ImplementsClauseTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "implementsclause-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Assigned in the constructor because it is built from m_folder; Dispose deletes m_folder
		/// recursively, which removes this folder as well.
		/// </summary>
		private readonly string m_vb;

		public ImplementsClauseTests()
		{
			m_vb = Path.Combine(m_folder, "Zoo");
			Directory.CreateDirectory(m_vb);
			File.WriteAllText(Path.Combine(m_vb, "Zoo.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_vb, "Feed.vb"), "Namespace Zoo\n    Public Interface IFeed\n        Sub Weigh()\n        Function Count() As Integer\n    End Interface\n\n"
				+ "    Public Interface IClean\n        Sub Wash()\n    End Interface\n\n    Public Interface IGraze\n        Sub Chew()\n    End Interface\n\n"
				+ "    Public Class Cow\n        Implements IFeed, IClean\n\n        Public Sub Weigh() Implements IClean.Wash, IFeed.Weigh\n        End Sub\n\n"
				+ "        Public Function Count() As Integer Implements IFeed.Count\n            Return 1\n        End Function\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_vb, "Pig.vb"), "Namespace Zoo\n    Public Class Pig\n        Implements IFeed\n\n        Public Sub Scale() Implements IFeed.Weigh\n        End Sub\n\n"
				+ "        Public Function Count() As Integer Implements IFeed.Count\n            Return 2\n        End Function\n    End Class\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void An_interface_member_deleted_leaves_the_Implements_clauses()
		{
			string zoo = HostSession.OpenProject(m_vb).getName() + ".Zoo.";
			// Cow.Weigh implements both IClean.Wash and IFeed.Weigh, so only IClean.Wash may
			// remain on it.
			Assert.Equal("$delete: done", HostSession.Run("$delete", zoo + "IFeed.Weigh"));
			Assert.Contains("Public Sub Weigh() Implements IClean.Wash\n", File.ReadAllText(Path.Combine(m_vb, "Feed.vb")));
			// Pig.Scale implements only IFeed.Weigh, so its whole clause goes; the match requires
			// the line to end right after the parentheses.
			Assert.Contains("Public Sub Scale()\n", File.ReadAllText(Path.Combine(m_vb, "Pig.vb")));
			Assert.Empty(StructMoveTests.Errors(m_vb, true));
		}

		[Fact]
		public void An_interface_member_cut_and_pasted_into_another_type_leaves_the_Implements_clauses()
		{
			string zoo = HostSession.OpenProject(m_vb).getName() + ".Zoo.";
			HostSession.Run("$cut", zoo + "IFeed.Count");
			// The pasted Count lands in IGraze as a bare interface declaration after Chew.
			Assert.Equal("$paste: done", HostSession.Run("$paste", zoo + "IGraze"));
			Assert.Matches(@"Interface IGraze\s*Sub Chew\(\)\s*Function Count\(\) As Integer\s*End Interface", File.ReadAllText(Path.Combine(m_vb, "Feed.vb")));
			// Pig.Count's clause named only IFeed.Count, so its line must now end after "As
			// Integer".
			Assert.Contains("Public Function Count() As Integer\n", File.ReadAllText(Path.Combine(m_vb, "Pig.vb")));
			Assert.Empty(StructMoveTests.Errors(m_vb, true));
		}
	}
}
