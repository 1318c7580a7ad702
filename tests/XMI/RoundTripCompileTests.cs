/*
 * Writes small C# and VB.NET projects as source text into one fresh temporary folder, starts the
 * host, and sends projects through an export to XMI and an import into a new folder. It then
 * checks the regenerated sources for exact member lines. RoundTrip carries the whole path: it
 * opens the source project, exports to an XML file named after it, creates and opens the target
 * folder, imports, requires an error-free compile and returns the target's sources joined. Other
 * test classes call its static overload with their own folder, variant and extended flag.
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
	/// A user's C# class with a constructor, fields and a method with parameters, and a VB.NET one, opened by the
	/// start, exported to XMI and imported into new C# and VB.NET projects (export and import are behind the
	/// licence: the code they guard is called), the imported sources compiling each time; an interface with an event, and
	/// members and parameters named with keywords of the other language, and a VB.NET project's events (each one's
	/// TypeName read from its As clause), which keep their types, too.
	/// </summary>
	[Collection("Start")]
	public class RoundTripCompileTests : IDisposable
	{
		/// <summary>
		/// Each test instance gets its own folder through the GUID, since xUnit builds a new
		/// instance for every test; Dispose deletes it again.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "xmitrip-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// Each subfolder becomes one project, and only the VB.NET ones get a .vbproj holding just
		/// "&lt;Project /&gt;", as RoundTrip does for a VB.NET target. Sources use \n line ends to
		/// match the expected lines once RoundTrip drops carriage returns.
		/// </summary>
		public RoundTripCompileTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Farm"));
			// Goat has three fields of built-in types, a one-parameter constructor, a
			// two-parameter function and a void method, so the constructor and the type-name
			// mapping can both be checked from C#.
			File.WriteAllText(Path.Combine(m_folder, "Farm", "Goat.cs"), "namespace Barn\n{\n\tpublic class Goat\n\t{\n\t\tpublic int Age;\n\t\tpublic string Name;\n\t\tpublic bool Horned;\n\n"
				+ "\t\tpublic Goat(int age)\n\t\t{\n\t\t\tAge = age;\n\t\t}\n\n\t\tpublic string Bleat(int times, bool loud)\n\t\t{\n\t\t\treturn Name;\n\t\t}\n\n\t\tpublic void Graze()\n\t\t{\n\t\t}\n\t}\n}\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Meadow"));
			File.WriteAllText(Path.Combine(m_folder, "Meadow", "Meadow.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Meadow", "Cow.vb"), "Namespace Barn\n    Public Class Cow\n        Public Legs As Integer\n        Public Name As String\n        Public Horned As Boolean\n\n"
				+ "        Public Sub New(legs As Integer)\n            Me.Legs = legs\n        End Sub\n\n        Public Function Milk(days As Integer, morning As Boolean) As String\n            Return Name\n        End Function\n\n        Public Sub Moo()\n        End Sub\n    End Class\nEnd Namespace\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Clocks"));
			// Clock gives an interface event typed by EventHandler, and members named Next, Set
			// and when, which are VB.NET keywords and must come back bracketed.
			File.WriteAllText(Path.Combine(m_folder, "Clocks", "Clock.cs"), "using System;\nusing System.IO;\n\nnamespace Time\n{\n\tpublic interface IAlarm\n\t{\n\t\tevent EventHandler Rang;\n\t}\n\n"
				+ "\tpublic class Clock\n\t{\n\t\tpublic int Next;\n\n\t\tpublic void Set(DateTime when, Stream s)\n\t\t{\n\t\t}\n\t}\n}\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Bells"));
			File.WriteAllText(Path.Combine(m_folder, "Bells", "Bells.vbproj"), "<Project />");
			// The names lock, fixed, int and base are C# keywords, so the C# import must prefix
			// them with @ for the sources to compile.
			File.WriteAllText(Path.Combine(m_folder, "Bells", "Bell.vb"), "Namespace Time\n    Public Class Bell\n        Public lock As Integer\n\n        Public Sub fixed(int As Integer, base As Integer)\n        End Sub\n    End Class\nEnd Namespace\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Kids"));
			File.WriteAllText(Path.Combine(m_folder, "Kids", "Kid.cs"), "namespace Barn\n{\n\tpublic class Kid\n\t{\n\t\tpublic Kid()\n\t\t{\n\t\t}\n\n\t\tpublic Kid(int age)\n\t\t{\n\t\t}\n\n\t\tpublic Kid(string name, int age)\n\t\t{\n\t\t}\n\t}\n}\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Calves"));
			File.WriteAllText(Path.Combine(m_folder, "Calves", "Calves.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Calves", "Calf.vb"), "Namespace Barn\n    Public Class Calf\n        Public Sub New()\n        End Sub\n\n        Public Sub New(age As Integer)\n        End Sub\n    End Class\nEnd Namespace\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Barn"));
			File.WriteAllText(Path.Combine(m_folder, "Barn", "Barn.vbproj"), "<Project />");
			// Each event is typed by an As clause: an interface event with no modifier and two
			// class events of different delegate types, all qualified with System.
			File.WriteAllText(Path.Combine(m_folder, "Barn", "Cow.vb"), "Namespace Q\n"
				+ "    Public Interface IBell\n        Event Tolled As System.UnhandledExceptionEventHandler\n    End Interface\n\n"
				+ "    Public Class Cow\n        Public Event Ran As System.EventHandler\n        Public Event Grazed As System.UnhandledExceptionEventHandler\n    End Class\nEnd Namespace\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Belfry"));
			File.WriteAllText(Path.Combine(m_folder, "Belfry", "Belfry.vbproj"), "<Project />");
			// The event is typed by a delegate of its own namespace, so its TypeName is expected
			// with the namespace, Q.RingHandler.
			File.WriteAllText(Path.Combine(m_folder, "Belfry", "Cow.vb"), "Namespace Q\n    Public Delegate Sub RingHandler(n As Integer)\n\n    Public Class Cow\n        Public Event Mooed As RingHandler\n    End Class\nEnd Namespace\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Alarms"));
			File.WriteAllText(Path.Combine(m_folder, "Alarms", "Clock.cs"), "namespace Time\n{\n\tpublic interface IAlarm\n\t{\n\t\tevent System.UnhandledExceptionEventHandler Rang;\n\t}\n}\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private string RoundTrip(string from, string into, bool vb)
		{
			return RoundTrip(m_folder, from, into, vb, 0);
		}

		/// <summary>Exports a project of the folder to XMI in the dialog's variant given (with its extended XMI properties ticked where asked) and imports it into a new project of the language asked; gives the new project's sources.</summary>
		internal static string RoundTrip(string m_folder, string from, string into, bool vb, int variant, bool extended = false)
		{
			// The base folder arrives as a parameter, not the field, because the method is static
			// and shared with other test classes.
			XMIExportProperties data = new XMIExportProperties();
			data.setProject(HostSession.OpenProject(Path.Combine(m_folder, from)));
			// The XMI file is named after the source folder, so two round trips of one source in a
			// test rewrite the same file, and each import reads the export just made.
			data.setFileName(Path.Combine(m_folder, from + ".xml"));
			XMIExportDialog.export(data, variant, extended);
			string folder = Path.Combine(m_folder, into);
			// The target folder, and for VB.NET its .vbproj, must exist before OpenProject below
			// opens it.
			Directory.CreateDirectory(folder);
			if (vb)
				File.WriteAllText(Path.Combine(folder, into + ".vbproj"), "<Project />");
			XMI11Import.importXMI(new XMIImportData(HostSession.OpenProject(folder), Path.Combine(m_folder, from + ".xml")));
			// This comes before any text is returned, so a caller's assertions run only once
			// Errors, from another test class, gives nothing for the target folder.
			Assert.Empty(Sources.StructMoveTests.Errors(folder, vb));
			// File order from the directory is not fixed, so callers match lines with Contains.
			// Carriage returns are dropped so the expected lines can use \n alone.
			return string.Concat(Directory.GetFiles(folder, vb ? "*.vb" : "*.cs").Select(File.ReadAllText)).Replace("\r", "");
		}

		[Fact]
		public void A_constructor_exported_to_XMI_is_imported_as_a_constructor_into_CSharp_and_VB_NET()
		{
			// Goat goes to C# and to VB.NET, where int age must become "age As Integer"; Cow goes
			// from VB.NET to C#.
			Assert.Contains("public Goat(int age)\n", RoundTrip("Farm", "Yard", false));
			Assert.Contains("Public Sub New(age As Integer)\n", RoundTrip("Farm", "Pasture", true));
			Assert.Contains("public Cow(int legs)\n", RoundTrip("Meadow", "Paddock", false));
		}

		[Fact]
		public void Built_in_types_imported_from_XMI_take_the_names_of_the_project_language()
		{
			// Each language is sent into the other, so every built-in name must be mapped: int,
			// string and bool against Integer, String and Boolean.
			string vb = RoundTrip("Farm", "Pasture", true), cs = RoundTrip("Meadow", "Yard", false);
			foreach (string member in new[] { "Public Age As Integer\n", "Public Name As String\n", "Public Horned As Boolean\n", "Public Function Bleat(times As Integer, loud As Boolean) As String\n", "Public Sub Graze()\n" })
				Assert.Contains(member, vb);
			foreach (string member in new[] { "public int Legs;", "public string Name;", "public bool Horned;", "public string Milk(int days, bool morning)\n", "public void Moo()\n" })
				Assert.Contains(member, cs);
		}

		[Fact]
		public void An_interface_event_and_names_that_are_keywords_are_imported_from_XMI_as_members_that_compile()
		{
			// Clocks goes to both languages and Bells goes from VB.NET into C#, covering keyword
			// escaping in each direction.
			string cs = RoundTrip("Clocks", "Watch", false), vb = RoundTrip("Clocks", "Dial", true), fromVb = RoundTrip("Bells", "Chime", false);
			Assert.Contains("\t\tevent EventHandler Rang;\n", cs);
			// The expected interface event lines carry no access modifier in either language, so
			// they begin with indentation alone.
			Assert.Contains("        Event Rang As EventHandler\n", vb);
			foreach (string member in new[] { "Public [Next] As Integer\n", "Public Sub [Set]([when] As DateTime, s As Stream)\n" })
				Assert.Contains(member, vb);
			foreach (string member in new[] { "public int @lock;", "public void @fixed(int @int, int @base)\n" })
				Assert.Contains(member, fromVb);
		}

		[Fact]
		public void Overloaded_constructors_with_a_parameterless_one_first_are_all_imported_from_XMI_with_their_parameters()
		{
			string cs = RoundTrip("Kids", "Nursery", false), vb = RoundTrip("Kids", "Creche", true), fromVb = RoundTrip("Calves", "Pen", false);
			foreach (string constructor in new[] { "public Kid()\n", "public Kid(int age)\n", "public Kid(string name, int age)\n" })
				Assert.Contains(constructor, cs);
			foreach (string constructor in new[] { "Public Sub New()\n", "Public Sub New(age As Integer)\n", "Public Sub New(name As String, age As Integer)\n" })
				Assert.Contains(constructor, vb);
			foreach (string constructor in new[] { "public Calf()\n", "public Calf(int age)\n" })
				Assert.Contains(constructor, fromVb);
		}

		[Fact]
		public void A_VB_NET_event_reads_its_type_and_keeps_it_exported_to_XMI_and_imported_into_CSharp_and_VB_NET()
		{
			// The TypeName is read from the open model before any export. Lookups begin with the
			// project's name, which here is its folder name.
			HostSession.OpenProject(Path.Combine(m_folder, "Belfry"));
			Assert.Equal("Q.RingHandler", ModelAccess.getInstance().FindByName("Belfry.Q.Cow.Mooed").getPropertyValue("TypeName"));
			HostSession.OpenProject(Path.Combine(m_folder, "Barn"));
			Assert.Equal("System.UnhandledExceptionEventHandler", ModelAccess.getInstance().FindByName("Barn.Q.IBell.Tolled").getPropertyValue("TypeName"));
			// Barn goes to both languages, and Alarms goes from C# into VB.NET with its qualified
			// delegate type kept in the As clause.
			string cs = RoundTrip("Barn", "Byre", false), vb = RoundTrip("Barn", "Shippon", true), fromCs = RoundTrip("Alarms", "Gong", true);
			foreach (string member in new[] { "\t\tevent System.UnhandledExceptionEventHandler Tolled;\n", "public event System.EventHandler Ran;", "public event System.UnhandledExceptionEventHandler Grazed;" })
				Assert.Contains(member, cs);
			foreach (string member in new[] { "        Event Tolled As System.UnhandledExceptionEventHandler\n", "Public Event Ran As System.EventHandler\n", "Public Event Grazed As System.UnhandledExceptionEventHandler\n" })
				Assert.Contains(member, vb);
			Assert.Contains("        Event Rang As System.UnhandledExceptionEventHandler\n", fromCs);
		}
	}
}
