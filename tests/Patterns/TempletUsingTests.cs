using System;
using System.IO;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.Patterns
{
	/// <summary>
	/// A class of a C# or VB.NET project of a user's own opened by the start, saved as a templet and the
	/// templet applied, both behind the licence check: the applied class's file as its members need it.
	/// </summary>
	[Collection("Start")]
	public class TempletUsingTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "Store" + Guid.NewGuid().ToString("N"));

		public TempletUsingTests()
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
		/// Shop (its file with a using or Imports at its top, C# one more in its namespace) saved as a templet on a
		/// class diagram of its namespace and applied there: the text of Shop1's file.
		/// </summary>
		private string Applied(bool vb)
		{
			if (vb)
				File.WriteAllText(Path.Combine(m_folder, "Store.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, vb ? "Shop.vb" : "Shop.cs"), vb
				? "Imports System\nImports System.Collections.Generic\n\nNamespace Store\n    Public Class Item\n    End Class\n\n    Public Class Ledger\n    End Class\n\n"
					+ "    Public Class Shop\n        Private ledger As New Ledger()\n        Private items As List(Of Item)\n\n"
					+ "        Public Function Count(o As Object) As Integer\n            Try\n                Return CType(o, Integer)\n            Catch ex As InvalidCastException\n                Return 0\n            End Try\n        End Function\n    End Class\nEnd Namespace\n"
				: "using System;\n\nnamespace Store\n{\n    using System.Collections.Generic;\n\n    public class Item\n    {\n    }\n\n    public class Ledger\n    {\n    }\n\n"
					+ "    public class Shop\n    {\n        private Ledger ledger = new Ledger();\n        private List<Item> items;\n\n"
					+ "        public int Count(object o)\n        {\n            try { return (int)o; } catch (InvalidCastException) { return 0; }\n        }\n    }\n}\n");
			string store = HostSession.OpenProject(m_folder).getName() + ".Store";
			TempletAccessorUndoTests.SaveAndApplyTemplet(store, "Shop", "ShopTemplet" + (vb ? "Vb" : ""));
			return File.ReadAllText(Path.Combine(m_folder, vb ? "Shop1.vb" : "Shop1.cs")).Replace("\r", "");
		}

		/// <summary>The applied class's file has the usings (Imports) of Shop's, those in its namespace too, and the sources compile.</summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void A_class_applied_from_a_templet_has_the_usings_of_its_original_file(bool vb)
		{
			Assert.StartsWith(vb ? "Imports System\nImports System.Collections.Generic\n" : "using System;\nusing System.Collections.Generic;\n", Applied(vb));
			Assert.Empty(Sources.StructMoveTests.Errors(m_folder, vb));
		}

		/// <summary>The applied class's field keeps the initial value Shop's had (a VB.NET As New one as an initial value).</summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void A_class_applied_from_a_templet_keeps_its_fields_initial_values(bool vb)
		{
			Assert.Contains(vb ? "Private ledger As Ledger = New Ledger()\n" : "private Ledger ledger = new Ledger();\n", Applied(vb));
		}
	}
}
