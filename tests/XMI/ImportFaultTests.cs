/*
 * Each test writes C# source under a folder unique to the test-class instance, round-trips it with
 * RoundTripCompileTests.RoundTrip, and asserts on the source text it returns, or, for
 * associations, on the imported model. The constructor starts the host session, and Dispose closes
 * the open project before deleting the folder and every project the tests made in it. Under xUnit,
 * classes in the "Start" collection never run in parallel with each other.
 */
using System;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	/// <summary>
	/// A user's C# projects exported to XMI and imported into new C# and VB.NET projects (behind the licence: the code
	/// it guards is called), the imported sources compiling each time: a class's event implementing an interface's,
	/// a constructor's parameters in the Unisys variant, a field and property whose names differ in case alone, and an
	/// association drawn as an aggregation or composition, which comes back as one in each variant.
	/// </summary>
	[Collection("Start")]
	public class ImportFaultTests : IDisposable
	{
		/// <summary>
		/// The "N" format gives 32 hex digits with no dashes, and xUnit makes a new instance for
		/// each test, so each test gets a folder of its own.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "xmifault-" + Guid.NewGuid().ToString("N"));

		public ImportFaultTests()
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
		/// Makes the project folder and one source file, both named after the project, e.g.
		/// "Herd/Herd.cs"; no project file is written.
		/// </summary>
		private void Write(string project, string source)
		{
			Directory.CreateDirectory(Path.Combine(m_folder, project));
			File.WriteAllText(Path.Combine(m_folder, project, project + ".cs"), source);
		}

		[Fact]
		public void A_class_event_implementing_an_interface_event_is_imported_from_XMI_as_an_event()
		{
			Write("Herd", "using System;\n\nnamespace Barn\n{\n\tpublic interface IGrazer\n\t{\n\t\tevent EventHandler Hungry;\n\t}\n\n"
				+ "\tpublic class Goat : IGrazer\n\t{\n\t\tpublic event EventHandler Hungry;\n\t}\n}\n");
			// The fourth argument is false where the result is checked as C# and true where it is
			// checked as VB.NET; the fifth is the variant.
			Assert.Contains("public event EventHandler Hungry;", RoundTripCompileTests.RoundTrip(m_folder, "Herd", "Flock", false, 0));
			Assert.Contains("Public Event Hungry As EventHandler", RoundTripCompileTests.RoundTrip(m_folder, "Herd", "Drove", true, 0));
		}

		[Fact]
		public void A_constructor_exported_to_XMI_in_the_Unisys_variant_keeps_its_parameter_types()
		{
			Write("Zoo", "namespace Wild\n{\n\tpublic class Beast\n\t{\n\t\tpublic Beast(string name, int legs)\n\t\t{\n\t\t}\n\n\t\tpublic void Run(int miles)\n\t\t{\n\t\t}\n\t}\n}\n");
			Assert.Contains("public Beast(string name, int legs)\n", RoundTripCompileTests.RoundTrip(m_folder, "Zoo", "Park", false, 1));
			Assert.Contains("Public Sub New(name As String, legs As Integer)\n", RoundTripCompileTests.RoundTrip(m_folder, "Zoo", "Reserve", true, 1));
		}

		[Fact]
		public void A_field_and_property_named_alike_but_for_case_are_imported_into_VB_NET_with_a_free_name_and_the_classes_after_them()
		{
			Write("Farm", "namespace Barn\n{\n\tpublic class Horse\n\t{\n\t\tprivate string name;\n\n\t\tpublic string Name\n\t\t{\n\t\t\tget { return name; }\n\t\t\tset { name = value; }\n\t\t}\n\t}\n\n"
				+ "\tpublic class Stable\n\t{\n\t\tpublic int Stalls;\n\t}\n}\n");
			// VB.NET names are case-insensitive, so the property cannot keep "Name" beside the
			// field "name"; the asserts expect it as "Name1", with the Stable class still coming
			// after it.
			string vb = RoundTripCompileTests.RoundTrip(m_folder, "Farm", "Ranch", true, 0);
			foreach (string member in new[] { "Private name As String\n", "Property Name1 As String\n", "Public Class Stable\n", "Public Stalls As Integer\n" })
				Assert.Contains(member, vb);
		}

		[Fact]
		public void An_aggregation_and_a_composition_are_imported_from_XMI_as_the_association_kinds_they_were_in_each_variant()
		{
			Write("Pen", "namespace Wild\n{\n\tpublic class Herd\n\t{\n\t}\n\n\tpublic class Cow\n\t{\n\t}\n}\n");
			// This prefix plus "Herd", "Cow" or "Association Link" gives the qualified names the
			// commands and lookups below use.
			string diagram = HostSession.OpenProject(Path.Combine(m_folder, "Pen")).getName() + ".Wild.PackageDiagram1.";
			Assert.Equal("$create_association_link: done", HostSession.Run("$create_association_link", diagram + "Herd", diagram + "Cow"));
			// The two arrays are paired by index: the "$link_type." suffix set on the link, and
			// the "@link" value expected after import, so a composition comes back as
			// "aggregationByValue".
			string[] kinds = { "aggregation", "composition" }, links = { "aggregation", "aggregationByValue" };
			for (int k = 0; k < 2; k++)
			{
				// The source project is reopened on each pass because the inner loop leaves an
				// imported project open.
				HostSession.OpenProject(Path.Combine(m_folder, "Pen"));
				Assert.Equal("$link_type." + kinds[k] + ": done", HostSession.Run("$link_type." + kinds[k], diagram + "Association Link"));
				for (int variant = 0; variant < 4; variant++)
				{
					// (variant + k) % 2 picks the language: aggregations go to VB.NET in variants
					// 1 and 3, compositions in 0 and 2, so over the two kinds each variant is
					// imported into each language once.
					RoundTripCompileTests.RoundTrip(m_folder, "Pen", kinds[k] + variant, (variant + k) % 2 == 1, variant);
					string into = HostSession.OpenProject(Path.Combine(m_folder, kinds[k] + variant)).getName();
					Assert.Equal(links[k], ModelAccess.getInstance().FindByName(into + ".Wild.Herd.Association Link").getPropertyValue("@link"));
				}
			}
		}
	}
}
