using System;
using System.IO;
using Elrevia.Stubs.Host;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	/// <summary>
	/// A user's C# and VB.NET projects opened by the start, exported to XMI in the Unisys variant and with the dialog's
	/// extended XMI properties ticked, and imported into new projects (export and import are behind the licence: the code
	/// it guards is called), the imported sources compiling: a delegate, struct and enum that the Unisys file marks by
	/// stereotypes written after them come back as their kinds, and the extension block written inside each element takes
	/// no part of a generalization's ends or a parameter's type.
	/// </summary>
	[Collection("Start")]
	public class ExtendedUnisysTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "xmiext-" + Guid.NewGuid().ToString("N"));

		public ExtendedUnisysTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Zoo"));
			File.WriteAllText(Path.Combine(m_folder, "Zoo", "Lion.cs"), "namespace Zoo\n{\n\tpublic delegate void Alarm(string why);\n\n\tpublic struct Cage\n\t{\n\t\tpublic int Size;\n\t}\n\n"
				+ "\tpublic enum Mood\n\t{\n\t\tCalm,\n\t\tAngry\n\t}\n\n\tpublic class Lion\n\t{\n\t\tpublic event Alarm Roared;\n\t\tpublic Mood Now;\n\t\tpublic Cage Home;\n\t}\n}\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Den"));
			File.WriteAllText(Path.Combine(m_folder, "Den", "Den.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Den", "Lion.vb"), "Namespace Zoo\n    Public Delegate Sub Alarm(why As String)\n\n    Public Structure Cage\n        Public Size As Integer\n    End Structure\n\n"
				+ "    Public Enum Mood\n        Calm\n        Angry\n    End Enum\n\n    Public Class Lion\n        Public Event Roared As Alarm\n        Public Now As Mood\n        Public Home As Cage\n    End Class\nEnd Namespace\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Farm"));
			File.WriteAllText(Path.Combine(m_folder, "Farm", "Goat.cs"), "namespace Barn\n{\n\tpublic interface IGrazer\n\t{\n\t\tvoid Graze(int hours);\n\t}\n\n\tpublic class Beast\n\t{\n\t\tpublic void Run(int miles, string way)\n\t\t{\n\t\t}\n\t}\n\n"
				+ "\tpublic class Goat : Beast, IGrazer\n\t{\n\t\tpublic void Graze(int hours)\n\t\t{\n\t\t}\n\t}\n}\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Meadow"));
			File.WriteAllText(Path.Combine(m_folder, "Meadow", "Meadow.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Meadow", "Cow.vb"), "Namespace Barn\n    Public Interface IGrazer\n        Sub Graze(hours As Integer)\n    End Interface\n\n"
				+ "    Public Class Beast\n        Public Sub Run(miles As Integer, way As String)\n        End Sub\n    End Class\n\n"
				+ "    Public Class Cow\n        Inherits Beast\n        Implements IGrazer\n\n"
				+ "        Public Sub Graze(hours As Integer) Implements IGrazer.Graze\n        End Sub\n    End Class\nEnd Namespace\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void A_delegate_struct_and_enum_come_back_from_Unisys_XMI_as_their_kinds_so_an_event_typed_by_the_delegate_compiles()
		{
			string cs = RoundTripCompileTests.RoundTrip(m_folder, "Zoo", "Yard", false, 1), vb = RoundTripCompileTests.RoundTrip(m_folder, "Den", "Pen", true, 1);
			foreach (string type in new[] { "public delegate void Alarm();\n", "public struct Cage\n", "public enum Mood\n", "public event Alarm Roared;" })
				Assert.Contains(type, cs);
			foreach (string type in new[] { "Public Delegate Sub Alarm()\n", "Public Structure Cage\n", "Public Enum Mood\n", "Public Event Roared As Zoo.Alarm\n" })
				Assert.Contains(type, vb);
		}

		[Fact]
		public void A_class_exported_with_extended_XMI_properties_keeps_its_base_class_interface_and_parameter_types()
		{
			foreach (int variant in new[] { 0, 1 })
			{
				string cs = RoundTripCompileTests.RoundTrip(m_folder, "Farm", "Yard" + variant, false, variant, true), vb = RoundTripCompileTests.RoundTrip(m_folder, "Meadow", "Pasture" + variant, true, variant, true);
				foreach (string member in new[] { "public class Goat : Beast, IGrazer\n", "public void Run(int miles, string way)\n", "public void Graze(int hours)\n" })
					Assert.Contains(member, cs);
				foreach (string member in new[] { "Public Class Cow\n        Inherits Beast\n        Implements IGrazer\n", "Public Sub Run(miles As Integer, way As String)\n", "Sub Graze(hours As Integer)" })
					Assert.Contains(member, vb);
			}
		}
	}
}
