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
	/// A user's VB.NET events, of an own delegate and of library ones (mscorlib's, which the compile references), opened by the start: each event's TypeName
	/// reads its type, and exported to XMI and imported into new C# and VB.NET projects (export and import are
	/// behind the licence: the code they guard is called) the events keep their types and the sources compile;
	/// a C# interface's event imported into VB.NET keeps its type, too.
	/// </summary>
	[Collection("Start")]
	public class VbEventTypeTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "xmievent-" + Guid.NewGuid().ToString("N"));

		public VbEventTypeTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Barn"));
			File.WriteAllText(Path.Combine(m_folder, "Barn", "Barn.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Barn", "Cow.vb"), "Namespace Q\n    Public Delegate Sub RingHandler(n As Integer)\n\n"
				+ "    Public Interface IBell\n        Event Tolled As System.UnhandledExceptionEventHandler\n    End Interface\n\n"
				+ "    Public Class Cow\n        Public Event Mooed As RingHandler\n        Public Event Ran As System.EventHandler\n        Public Event Grazed As System.UnhandledExceptionEventHandler\n    End Class\nEnd Namespace\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Clocks"));
			File.WriteAllText(Path.Combine(m_folder, "Clocks", "Clock.cs"), "namespace Time\n{\n\tpublic interface IAlarm\n\t{\n\t\tevent System.UnhandledExceptionEventHandler Rang;\n\t}\n}\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>Exports a project to XMI and imports it into a new project of the language asked; gives the new project's sources, which compile.</summary>
		private string RoundTrip(string from, string into, bool vb)
		{
			XMIExportProperties data = new XMIExportProperties();
			data.setProject(HostSession.OpenProject(Path.Combine(m_folder, from)));
			data.setFileName(Path.Combine(m_folder, from + ".xml"));
			XMIExportDialog.export(data, 0, false);
			string folder = Path.Combine(m_folder, into);
			Directory.CreateDirectory(folder);
			if (vb)
				File.WriteAllText(Path.Combine(folder, into + ".vbproj"), "<Project />");
			XMI11Import.importXMI(new XMIImportData(HostSession.OpenProject(folder), Path.Combine(m_folder, from + ".xml")));
			Assert.Empty(Sources.StructMoveTests.Errors(folder, vb));
			return string.Concat(Directory.GetFiles(folder, vb ? "*.vb" : "*.cs").Select(File.ReadAllText)).Replace("\r", "");
		}

		[Fact]
		public void A_VB_NET_event_reads_its_type_and_keeps_it_exported_to_XMI_and_imported_into_CSharp_and_VB_NET()
		{
			HostSession.OpenProject(Path.Combine(m_folder, "Barn"));
			Assert.Equal("Q.RingHandler", ModelAccess.getInstance().FindByName("Barn.Q.Cow.Mooed").getPropertyValue("TypeName"));
			Assert.Equal("System.UnhandledExceptionEventHandler", ModelAccess.getInstance().FindByName("Barn.Q.IBell.Tolled").getPropertyValue("TypeName"));
			string cs = RoundTrip("Barn", "Yard", false), vb = RoundTrip("Barn", "Pasture", true), fromCs = RoundTrip("Clocks", "Dial", true);
			foreach (string member in new[] { "\t\tevent System.UnhandledExceptionEventHandler Tolled;\n", "public Q.RingHandler Mooed;", "public System.EventHandler Ran;", "public System.UnhandledExceptionEventHandler Grazed;" })
				Assert.Contains(member, cs);
			foreach (string member in new[] { "        Event Tolled As System.UnhandledExceptionEventHandler\n", "Public Mooed As Q.RingHandler\n", "Public Ran As System.EventHandler\n", "Public Grazed As System.UnhandledExceptionEventHandler\n" })
				Assert.Contains(member, vb);
			Assert.Contains("        Event Rang As System.UnhandledExceptionEventHandler\n", fromCs);
		}
	}
}
