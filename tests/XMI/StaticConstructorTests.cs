using System;
using System.IO;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	/// <summary>
	/// A user's C# class with a static constructor beside one with parameters, and a struct whose constructor
	/// assigns its field, and the same in VB.NET, opened by the start: exported to XMI and imported into new
	/// projects, and the class saved as a templet and applied, both behind the licence (the code they guard is
	/// called), the static constructor coming back without access modifiers and the sources compiling.
	/// </summary>
	[Collection("Start")]
	public class StaticConstructorTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "staticctor-" + Guid.NewGuid().ToString("N"));

		public StaticConstructorTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Harbor"));
			File.WriteAllText(Path.Combine(m_folder, "Harbor", "Dock.cs"), "namespace Harbor.Core\n{\n\tpublic class Dock\n\t{\n\t\tprivate string code;\n\t\tprivate int size;\n\n\t\tstatic Dock() { }\n\n"
				+ "\t\tpublic Dock(string code, int size)\n\t\t{\n\t\t\tthis.code = code;\n\t\t\tthis.size = size;\n\t\t}\n\t}\n\n"
				+ "\tpublic struct Berth\n\t{\n\t\tprivate int number;\n\n\t\tpublic Berth(int number)\n\t\t{\n\t\t\tthis.number = number;\n\t\t}\n\t}\n}\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Quay"));
			File.WriteAllText(Path.Combine(m_folder, "Quay", "Quay.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Quay", "Dock.vb"), "Namespace Harbor.Core\n    Public Class Dock\n        Private code As String\n        Private size As Integer\n\n"
				+ "        Shared Sub New()\n        End Sub\n\n        Public Sub New(code As String, size As Integer)\n            Me.code = code\n            Me.size = size\n        End Sub\n    End Class\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void A_static_constructor_and_a_struct_constructor_imported_from_XMI_compile()
		{
			string cs = RoundTripCompileTests.RoundTrip(m_folder, "Harbor", "Pier", false, 0), vb = RoundTripCompileTests.RoundTrip(m_folder, "Harbor", "Wharf", true, 1, true);
			Assert.Contains("\t\tstatic Dock()\n", cs);
			Assert.Contains("public Berth(int number) : this()\n", cs);
			Assert.Contains("        Shared Sub New()\n", vb);
			Assert.Contains("        Shared Sub New()\n", RoundTripCompileTests.RoundTrip(m_folder, "Quay", "Jetty", true, 2));
		}

		[Theory]
		[InlineData("Harbor", false)]
		[InlineData("Quay", true)]
		public void A_templet_of_a_class_with_a_static_constructor_applied_compiles(string project, bool vb)
		{
			string folder = Path.Combine(m_folder, project);
			Patterns.TempletAccessorUndoTests.SaveAndApplyTemplet(HostSession.OpenProject(folder).getName() + ".Harbor.Core", "Dock", "DockTemplet" + project);
			Assert.Contains(vb ? "        Shared Sub New()\n" : "\t\tstatic Dock1()\n", File.ReadAllText(Path.Combine(folder, vb ? "Dock1.vb" : "Dock1.cs")).Replace("\r", ""));
			Assert.Empty(Sources.StructMoveTests.Errors(folder, vb));
		}
	}
}
