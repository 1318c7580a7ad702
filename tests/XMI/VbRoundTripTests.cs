/*
 * Sends one VB.NET class by hand through the export dialog's export and the XMI 1.1 import, into a
 * Pasture project whose folder and .vbproj exist before the host starts. It then checks the
 * imported model's metaclasses, the regenerated member lines and a Roslyn compile of the new
 * files.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.Wizards;
using Elrevia.Together.XMIExchange.util;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	/// <summary>
	/// A user's own VB.NET project opened by the start, exported to XMI and imported into an empty VB.NET
	/// project (export and import are behind the licence: the code they guard is called).
	/// </summary>
	[Collection("Start")]
	public class VbRoundTripTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "xmivb-" + Guid.NewGuid().ToString("N"));

		public VbRoundTripTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Meadow"));
			Directory.CreateDirectory(Path.Combine(m_folder, "Pasture"));
			File.WriteAllText(Path.Combine(m_folder, "Meadow", "Meadow.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Pasture", "Pasture.vbproj"), "<Project />");
			// Cow holds one of each member kind: a field, a ReadOnly property with a Get block, an
			// auto-implemented property, a function and a Sub.
			File.WriteAllText(Path.Combine(m_folder, "Meadow", "Farm.vb"), "Namespace Farm\n    Public Class Cow\n        Public Legs As Integer\n\n"
				+ "        Public ReadOnly Property Age As Integer\n            Get\n                Return 3\n            End Get\n        End Property\n\n        Public Property Name As String\n\n"
				+ "        Public Function Milk(days As Integer) As Integer\n            Return days\n        End Function\n\n        Public Sub Moo()\n        End Sub\n    End Class\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void A_VB_NET_property_exported_to_XMI_is_imported_as_a_property()
		{
			XMIExportProperties data = new XMIExportProperties();
			data.setProject(HostSession.OpenProject(Path.Combine(m_folder, "Meadow")));
			data.setFileName(Path.Combine(m_folder, "meadow.xml"));
			XMIExportDialog.export(data, 0, false);
			Entity target = HostSession.OpenProject(Path.Combine(m_folder, "Pasture"));
			XMI11Import.importXMI(new XMIImportData(target, Path.Combine(m_folder, "meadow.xml")));

			// The two arrays pair by position: Legs is an Attribute, Age and Name are Properties,
			// and Milk and Moo are Operations. Each lookup is prefixed with the target project's
			// name.
			Assert.Equal(new[] { "Attribute", "Property", "Property", "Operation", "Operation" }, new[] { "Legs", "Age", "Name", "Milk", "Moo" }
				.Select(m => ModelAccess.getInstance().FindByName(target.getName() + ".Farm.Cow." + m).getUniqueName().getMetaclass()));
			string[] files = Directory.GetFiles(Path.Combine(m_folder, "Pasture"), "*.vb");
			string source = string.Concat(files.Select(File.ReadAllText)).Replace("\r", "");
			// The expected Age line has no ReadOnly, so it only matches a line written without
			// that keyword.
			foreach (string member in new[] { "Public Legs As Integer\n", "Public Property Age As Integer\n", "Public Property Name As String\n", "Public Function Milk(days As Integer) As Integer\n", "Public Sub Moo()\n" })
				Assert.Contains(member, source);
			// The compilation references the core library and the assembly of
			// EditorBrowsableAttribute, and embeds the VB.NET runtime so no Microsoft.VisualBasic
			// reference is needed. A library output needs no entry point.
			Microsoft.CodeAnalysis.Compilation compilation = Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilation.Create("Pasture", files.Select(f => Microsoft.CodeAnalysis.VisualBasic.VisualBasicSyntaxTree.ParseText(File.ReadAllText(f))),
				new[] { typeof(object), typeof(System.ComponentModel.EditorBrowsableAttribute) }.Select(t => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(t.Assembly.Location)),
				new Microsoft.CodeAnalysis.VisualBasic.VisualBasicCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary).WithEmbedVbCoreRuntime(true));
			// Only errors fail the test; warnings are allowed.
			Assert.Empty(compilation.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error));
		}
	}
}
