using System;
using System.IO;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	/// <summary>
	/// A user's VB.NET project whose class implements an interface that inherits another, with a class holding a nested
	/// enum named as a library's type and a class naming a type of its own namespace that another namespace declares too,
	/// opened by the start, exported to XMI and imported into new VB.NET and C# projects (export and import are behind
	/// the licence: the code they guard is called), the imported sources compiling.
	/// </summary>
	[Collection("Start")]
	public class InheritedInterfaceImportTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "xmiinh-" + Guid.NewGuid().ToString("N"));

		public InheritedInterfaceImportTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Kennel"));
			File.WriteAllText(Path.Combine(m_folder, "Kennel", "Kennel.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Kennel", "Pets.vb"), "Namespace Zoo\n    Public Interface IPet\n        Sub Feed(grams As Integer)\n    End Interface\n\n"
				+ "    Public Interface ITrained\n        Inherits IPet\n        Function Sit() As Boolean\n    End Interface\n\n"
				+ "    Public Class Cat\n        Implements ITrained\n\n        Public Sub Feed(grams As Integer) Implements ITrained.Feed\n        End Sub\n\n"
				+ "        Public Function Sit() As Boolean Implements ITrained.Sit\n            Return False\n        End Function\n    End Class\n\n"
				+ "    Public Class Outer\n        Public Enum Color\n            Red\n        End Enum\n\n        Public Shade As Color\n    End Class\n\n"
				+ "    Public Class Item\n    End Class\n\n    Public Class Shelf\n        Public Top As Item\n    End Class\nEnd Namespace\n\n"
				+ "Namespace Shop\n    Public Class Item\n    End Class\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void A_member_of_an_inherited_interface_keeps_its_Implements_clause_and_a_type_the_sources_declare_brings_no_using()
		{
			Assert.Contains("Public Sub Feed(grams As Integer) Implements ITrained.Feed\n", RoundTripCompileTests.RoundTrip(m_folder, "Kennel", "Cattery", true, 0));
			string cs = RoundTripCompileTests.RoundTrip(m_folder, "Kennel", "Pound", false, 0);
			Assert.DoesNotContain("using System.Drawing;", cs);
			Assert.DoesNotContain("using Shop;", cs);
		}
	}
}
