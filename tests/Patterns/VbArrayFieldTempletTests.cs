using System;
using System.IO;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.Patterns
{
	/// <summary>
	/// A class of a VB.NET project of a user's own opened by the start, saved as a templet and the
	/// templet applied, both behind the licence check: a field with its array rank on its name.
	/// </summary>
	[Collection("Start")]
	public class VbArrayFieldTempletTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "N" + Guid.NewGuid().ToString("N"));

		public VbArrayFieldTempletTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>
		/// Holder, whose two-dimensional array fields have their rank on the name (b(,) As Double, grid(1, 2) As Double),
		/// saved as a templet and applied: Holder1's fields are typed as VB writes them (Double(,)), and the sources compile.
		/// </summary>
		[Fact]
		public void A_vb_templet_writes_the_array_rank_on_a_field_name_as_vb_does()
		{
			File.WriteAllText(Path.Combine(m_folder, "N.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Holder.vb"), "Namespace N\n    Public Class Holder\n"
				+ "        Private b(,) As Double\n        Private grid(1, 2) As Double\n    End Class\nEnd Namespace\n");
			string n = HostSession.OpenProject(m_folder).getName() + ".N";
			TempletAccessorUndoTests.SaveAndApplyTemplet(n, "Holder", "HolderTemplet");

			string holder1 = File.ReadAllText(Path.Combine(m_folder, "Holder1.vb"));
			Assert.Contains("b As Double(,)", holder1);
			Assert.Contains("grid As Double(,)", holder1);
			Assert.Empty(Sources.StructMoveTests.Errors(m_folder, true));
		}
	}
}
