using System;
using System.IO;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	/// <summary>
	/// A user's VB.NET project whose class implements an interface of another namespace, named through an Imports, with
	/// members whose parameters are of a type of that namespace (a type argument too), and a class implementing it in its own
	/// namespace, and the same C# project, opened by the start, exported to XMI in each variant of the dialog and imported into
	/// a new project of its language (export and import are behind the licence: the code they guard is called), the imported
	/// sources compiling.
	/// </summary>
	[Collection("Start")]
	public class VbImplementsImportTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "xmiimpl-" + Guid.NewGuid().ToString("N"));

		public VbImplementsImportTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Harbour"));
			File.WriteAllText(Path.Combine(m_folder, "Harbour", "Harbour.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Harbour", "A.vb"), "Imports System.Collections.Generic\n\nNamespace A\n    Public Class Vessel\n    End Class\n\n"
				+ "    Public Interface IDock\n        Sub Moor(ByVal v As Vessel)\n        Sub Ping(ByVal n As Integer)\n        Sub Load(ByVal vs As List(Of Vessel))\n    End Interface\n\n"
				+ "    Public Class Dinghy\n        Implements IDock\n\n        Public Sub Moor(ByVal v As Vessel) Implements IDock.Moor\n        End Sub\n\n"
				+ "        Public Sub Ping(ByVal n As Integer) Implements IDock.Ping\n        End Sub\n\n        Public Sub Load(ByVal vs As List(Of Vessel)) Implements IDock.Load\n        End Sub\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_folder, "Harbour", "B.vb"), "Imports System.Collections.Generic\nImports A\n\nNamespace B\n    Public Class Tug\n        Implements IDock\n\n"
				+ "        Public Sub Moor(ByVal v As Vessel) Implements IDock.Moor\n        End Sub\n\n        Public Sub Ping(ByVal n As Integer) Implements IDock.Ping\n        End Sub\n\n"
				+ "        Public Sub Load(ByVal vs As List(Of Vessel)) Implements IDock.Load\n        End Sub\n    End Class\nEnd Namespace\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Quay"));
			File.WriteAllText(Path.Combine(m_folder, "Quay", "A.cs"), "namespace A\n{\n\tpublic class Vessel\n\t{\n\t}\n\n\tpublic interface IDock\n\t{\n\t\tvoid Moor(Vessel v);\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Quay", "B.cs"), "using A;\n\nnamespace B\n{\n\tpublic class Tug : IDock\n\t{\n\t\tpublic void Moor(Vessel v)\n\t\t{\n\t\t}\n\t}\n}\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void A_VB_NET_member_implementing_an_interface_of_an_imported_namespace_is_imported_from_XMI_with_its_Implements_clause()
		{
			foreach (int variant in new[] { 0, 1, 2, 3 })
				foreach (bool extended in new[] { false, true })
				{
					string vb = RoundTripCompileTests.RoundTrip(m_folder, "Harbour", "Port" + variant + extended, true, variant, extended);
					foreach (string member in new[] { "Public Sub Moor(v As Vessel) Implements A.IDock.Moor\n", "Public Sub Ping(n As Integer) Implements A.IDock.Ping\n", "Public Sub Load(vs As List(Of Vessel)) Implements A.IDock.Load\n",
						"Public Sub Moor(v As Vessel) Implements IDock.Moor\n", "Public Sub Load(vs As List(Of Vessel)) Implements IDock.Load\n" })
						Assert.Contains(member, vb);
				}
			Assert.Contains("public class Tug : A.IDock\n", RoundTripCompileTests.RoundTrip(m_folder, "Quay", "Wharf", false, 0));
		}
	}
}
