using System;
using System.IO;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	/// <summary>
	/// A user's C# project and VB.NET project, each of two namespaces, whose class names a type of the other namespace only as a
	/// type argument (a field, a parameter and a return type), opened by the start, exported to XMI and imported into a new
	/// project of its language (export and import are behind the licence: the code they guard is called), the imported sources compiling.
	/// </summary>
	[Collection("Start")]
	public class TypeArgumentUsingTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "xmitypearg-" + Guid.NewGuid().ToString("N"));

		public TypeArgumentUsingTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Opx"));
			File.WriteAllText(Path.Combine(m_folder, "Opx", "Thing.cs"), "namespace Opx.A\n{\n\tpublic class Thing\n\t{\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Opx", "Bag.cs"), "using System.Collections.Generic;\nusing Opx.A;\n\nnamespace Opx.B\n{\n\tpublic class Bag\n\t{\n\t\tpublic List<Thing> Items;\n\n"
				+ "\t\tpublic void Add(Dictionary<string, Thing> more)\n\t\t{\n\t\t}\n\n\t\tpublic List<Thing> All()\n\t\t{\n\t\t\treturn null;\n\t\t}\n\t}\n}\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "OpxVb"));
			File.WriteAllText(Path.Combine(m_folder, "OpxVb", "OpxVb.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "OpxVb", "Thing.vb"), "Namespace Opx.A\n    Public Class Thing\n    End Class\nEnd Namespace\n");
			File.WriteAllText(Path.Combine(m_folder, "OpxVb", "Bag.vb"), "Imports System.Collections.Generic\nImports Opx.A\n\nNamespace Opx.B\n    Public Class Bag\n        Public Items As List(Of Thing)\n\n"
				+ "        Public Sub Add(more As Dictionary(Of String, Thing))\n        End Sub\n\n        Public Function All() As List(Of Thing)\n            Return Nothing\n        End Function\n    End Class\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void A_type_of_another_namespace_named_only_as_a_type_argument_imported_from_XMI_gets_that_namespace_s_using_or_Imports()
		{
			Assert.Contains("using Opx.A;", RoundTripCompileTests.RoundTrip(m_folder, "Opx", "Sack", false, 0));
			Assert.Contains("Imports Opx.A\n", RoundTripCompileTests.RoundTrip(m_folder, "OpxVb", "Pouch", true, 0));
		}
	}
}
