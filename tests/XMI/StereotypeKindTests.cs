/*
 * Builds three fixture projects in one temporary folder and sends them through
 * RoundTripCompileTests.RoundTrip, which requires each target to compile, then checks the
 * regenerated source text or the imported model. Model lookups use qualified names whose first
 * segment is a project name, so each lookup names the target the round trip just created, such as
 * Yard or Hall1. The Cinema project starts empty and is filled through host commands by the use
 * case test.
 */
using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.XMI
{
	/// <summary>
	/// A user's C# and VB.NET projects opened by the start, exported to XMI and imported into new projects (export and
	/// import are behind the licence: the code they guard is called), the imported sources compiling: the types the
	/// export marks with a stereotype for their kind (delegate, struct, enum) come back as that kind, a VB.NET property
	/// comes back with its Get and Set blocks, and a use case diagram's include and extend links come back as such.
	/// </summary>
	[Collection("Start")]
	public class StereotypeKindTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "xmikind-" + Guid.NewGuid().ToString("N"));

		public StereotypeKindTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Zoo"));
			// Zoo puts a delegate, an interface, a struct implementing it and an enum at namespace
			// level, and a nested delegate inside Lion. Lion's fields and events are typed by
			// each, so they only compile if every kind comes back as itself.
			File.WriteAllText(Path.Combine(m_folder, "Zoo", "Lion.cs"), "namespace Zoo\n{\n\tpublic delegate void Alarm(string why);\n\n\tpublic interface IBox\n\t{\n\t\tint Size();\n\t}\n\n"
				+ "\tpublic struct Pen : IBox\n\t{\n\t\tpublic int Size()\n\t\t{\n\t\t\treturn 1;\n\t\t}\n\t}\n\n\tpublic enum Mood\n\t{\n\t\tCalm,\n\t\tAngry\n\t}\n\n"
				+ "\tpublic class Lion\n\t{\n\t\tpublic delegate void Yawn(int times);\n\n\t\tpublic event Alarm Roared;\n\t\tpublic event Yawn Yawned;\n\t\tpublic Mood Now;\n\t\tpublic Pen Home;\n\t}\n}\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Den"));
			File.WriteAllText(Path.Combine(m_folder, "Den", "Den.vbproj"), "<Project />");
			// The Name property reads and writes the protected _name field through explicit Get
			// and Set blocks.
			File.WriteAllText(Path.Combine(m_folder, "Den", "Lion.vb"), "Namespace Zoo\n    Public Delegate Sub Alarm(why As String)\n\n    Public Class Lion\n        Protected _name As String\n\n"
				+ "        Public Event Roared As Alarm\n\n        Public Property Name As String\n            Get\n                Return _name\n            End Get\n"
				+ "            Set(value As String)\n                _name = value\n            End Set\n        End Property\n    End Class\nEnd Namespace\n");
			Directory.CreateDirectory(Path.Combine(m_folder, "Cinema"));
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void A_delegate_struct_and_enum_come_back_from_XMI_as_their_kinds_so_an_event_typed_by_the_delegate_compiles()
		{
			// Delegate parameters are not part of the expected lines: Alarm and Yawn are matched
			// with empty parameter lists.
			string cs = RoundTripCompileTests.RoundTrip(m_folder, "Zoo", "Yard", false, 0), vb = RoundTripCompileTests.RoundTrip(m_folder, "Zoo", "Pen", true, 0);
			foreach (string type in new[] { "\tpublic delegate void Alarm();\n", "\tpublic struct Pen : IBox\n", "\tpublic enum Mood\n", "\t\tpublic delegate void Yawn();\n", "public event Alarm Roared;", "public event Yawn Yawned;" })
				Assert.Contains(type, cs);
			foreach (string type in new[] { "    Public Delegate Sub Alarm()\n", "    Public Structure Pen\n        Implements IBox\n", "    Public Enum Mood\n", "        Public Delegate Sub Yawn()\n", "Public Event Roared As Alarm\n" })
				Assert.Contains(type, vb);
			// The delegate must not also appear as a class, and no System.Drawing import may be
			// added.
			Assert.DoesNotContain("class Alarm", cs);
			Assert.DoesNotContain("using System.Drawing;", cs);
		}

		[Fact]
		public void A_class_bearing_a_stereotype_of_its_own_comes_back_from_XMI_a_class_bearing_it()
		{
			HostSession.OpenProject(Path.Combine(m_folder, "Zoo"));
			// The stereotype is set on the source model before the export. The class must come
			// back both as a plain class in source and as a Class element still bearing entity.
			ModelAccess.getInstance().FindByName("Zoo.Zoo.Lion").setPropertyValue("@stereotype", "entity");
			Assert.Contains("\tpublic class Lion\n", RoundTripCompileTests.RoundTrip(m_folder, "Zoo", "Yard", false, 0));
			Element lion = ModelAccess.getInstance().FindByName("Yard.Zoo.Lion");
			Assert.Equal("Class", lion.getUniqueName().getMetaclass());
			Assert.Equal("entity", lion.getPropertyValue("@stereotype"));
		}

		[Fact]
		public void A_VB_NET_property_beside_its_field_comes_back_from_XMI_with_its_Get_and_Set_blocks()
		{
			string vb = RoundTripCompileTests.RoundTrip(m_folder, "Den", "Lair", true, 0), cs = RoundTripCompileTests.RoundTrip(m_folder, "Den", "Cave", false, 0);
			Assert.Contains("        Public Property Name As String\n            Get\n            End Get\n            Set(value As String)\n            End Set\n        End Property\n", vb);
			Assert.Contains("    Public Delegate Sub Alarm()\n", vb);
			Assert.Contains("\tpublic delegate void Alarm();\n", cs);
		}

		[Fact]
		public void Include_and_extend_links_of_a_use_case_diagram_come_back_from_XMI_as_include_and_extend_links()
		{
			// The helper from another test class creates a use case diagram holding three use
			// cases, addressed as UseCase1 to UseCase3 in creation order.
			string d = Host.ToolStateChooserTests.Diagram(HostSession.OpenProject(Path.Combine(m_folder, "Cinema")), "$create_use_case_diagram", "$create_usecase", "$create_usecase", "$create_usecase");
			// A host command answers with text that begins with its own name followed by ": done"
			// when it succeeds.
			Assert.StartsWith("$create_includes_link: done", HostSession.Run("$create_includes_link", d + ".UseCase1", d + ".UseCase2"));
			Assert.StartsWith("$create_extends_link: done", HostSession.Run("$create_extends_link", d + ".UseCase3", d + ".UseCase1"));
			// Variant 1 puts the use cases under the imported diagram and variant 0 directly under
			// the project, so the lookup prefix on follows the variant.
			foreach (int variant in new[] { 1, 0 })
			{
				string into = "Hall" + variant, on = variant == 1 ? into + ".UseCaseDiagram1." : into + ".";
				RoundTripCompileTests.RoundTrip(m_folder, "Cinema", into, false, variant);
				Link includes = (Link)ModelAccess.getInstance().FindByName(on + "UseCase1.Includes Link"), extends = (Link)ModelAccess.getInstance().FindByName(on + "UseCase3.Extends Link");
				Assert.Equal("UseCase2", ((Entity)includes.Destination).getName());
				Assert.Equal("UseCase1", ((Entity)extends.Destination).getName());
				// Only variant 1 brings the diagram back, and there it must hold references to
				// both links, found by their ids.
				if (variant == 1)
				{
					ReferenceCollection diagram = (ReferenceCollection)ModelAccess.getInstance().FindByName(into + ".UseCaseDiagram1");
					Assert.NotNull(diagram.findReference(includes.getUniqueName().getID()));
					Assert.NotNull(diagram.findReference(extends.getUniqueName().getID()));
				}
			}
		}
	}
}
