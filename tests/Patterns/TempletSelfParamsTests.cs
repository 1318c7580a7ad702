using System;
using System.IO;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.Patterns
{
	/// <summary>
	/// A class of a C# or VB.NET project of a user's own opened by the start, saved as a templet and the
	/// templet applied, both behind the licence check: the parameters typed by the class itself.
	/// </summary>
	[Collection("Start")]
	public class TempletSelfParamsTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "N" + Guid.NewGuid().ToString("N"));

		public TempletSelfParamsTests()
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
		/// Keeper, whose Merge takes Keepers (one by reference, and an array or a list of them), saved as a
		/// templet on a class diagram of its namespace and applied there: each of Keeper1's Merge parameters
		/// is a Keeper1, and the sources compile.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void A_templet_retypes_every_parameter_typed_by_the_class(bool vb)
		{
			if (vb)
				File.WriteAllText(Path.Combine(m_folder, "N.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, vb ? "Keeper.vb" : "Keeper.cs"), vb
				? "Imports System.Collections.Generic\nNamespace N\n    Public Class Keeper\n        Public Function Merge(a As Keeper, ByRef b As Keeper, c() As Keeper, d As List(Of Keeper)) As Keeper\n"
					+ "            Return a\n        End Function\n    End Class\nEnd Namespace\n"
				: "using System.Collections.Generic;\nnamespace N\n{\n    public class Keeper\n    {\n"
					+ "        public Keeper Merge(Keeper a, ref Keeper b, Keeper[] c, Dictionary<Keeper, int> d) { return a; }\n    }\n}\n");
			string n = HostSession.OpenProject(m_folder).getName() + ".N";
			TempletAccessorUndoTests.SaveAndApplyTemplet(n, "Keeper", "KeeperTemplet" + (vb ? "Vb" : ""));

			string keeper1 = File.ReadAllText(Path.Combine(m_folder, vb ? "Keeper1.vb" : "Keeper1.cs"));
			Assert.Contains(vb ? "Merge(a As N.Keeper1, ByRef b As N.Keeper1, c() As N.Keeper1, d As List(Of N.Keeper1)) As N.Keeper1"
				: "N.Keeper1 Merge(N.Keeper1 a, ref N.Keeper1 b, N.Keeper1[] c, Dictionary<N.Keeper1, int> d)", keeper1);
			Assert.Empty(Sources.StructMoveTests.Errors(m_folder, vb));
		}
	}
}
