/*
 * Each test opens a fresh project whose one source file declares Zoo, with Animal (holding a Legs
 * field) and Cow, and Farm, with Barn. m_zoo and m_farm are the qualified prefixes of the two
 * namespaces, each ending in a dot. Commands run by name and are checked by their result text, by
 * the references a package diagram holds, by dark pixels in a rendered picture, or by the source
 * file written after a move.
 */
using System;
using System.Drawing;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>
	/// The diagram framework's edit commands on the package diagrams of a user's C# project, from the
	/// start: shortcuts pasted after a copy or cut and taken off the view, a node cut, and an
	/// association's link type drawn.
	/// </summary>
	[Collection("Start")]
	public class ShortcutCutTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "shortcut-" + Guid.NewGuid().ToString("N"));
		private readonly string m_zoo, m_farm;

		public ShortcutCutTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Proj.csproj"), "<Project />");
			File.WriteAllText(Path.Combine(m_folder, "Zoo.cs"), "namespace Zoo\n{\n    public class Animal\n    {\n        public int Legs;\n    }\n\n    public class Cow\n    {\n    }\n}\n\nnamespace Farm\n{\n    public class Barn\n    {\n    }\n}\n");
			HostSession.Start();
			string project = HostSession.OpenProject(m_folder).getName();
			m_zoo = project + ".Zoo.";
			m_farm = project + ".Farm.";
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>
		/// Gives the diagram's reference to the element, looked up by the element's id; the tests
		/// read a null result as the element not being on that diagram.
		/// </summary>
		private Reference Shown(string diagram, string element)
		{
			return ((ReferenceCollection)ModelAccess.getInstance().FindByName(diagram)).findReference(ModelAccess.getInstance().FindByName(element).getUniqueName().getID());
		}

		[Fact]
		public void A_copied_element_or_node_is_pasted_as_a_shortcut_where_the_diagram_does_not_show_it()
		{
			Assert.Equal("$copy: done", HostSession.Run("$copy", m_zoo + "Animal"));
			// A shortcut paste is refused on Zoo's own diagram, which already shows Animal, but
			// done on Farm's. A node copied from a diagram pastes the same way, while the copied
			// Legs field cannot be pasted as a shortcut at all.
			Assert.Equal("$paste_shortcut: disabled", HostSession.Run("$paste_shortcut", m_zoo + "PackageDiagram1"));
			Assert.Equal("$paste_shortcut: done", HostSession.Run("$paste_shortcut", m_farm + "PackageDiagram1"));
			Assert.Equal("True", Shown(m_farm + "PackageDiagram1", m_zoo + "Animal").getPropertyValue("Shortcut"));
			Assert.Equal("$copy: done", HostSession.Run("$copy", m_zoo + "PackageDiagram1.Cow"));
			Assert.Equal("$paste_shortcut: done", HostSession.Run("$paste_shortcut", m_farm + "PackageDiagram1"));
			Assert.Equal("True", Shown(m_farm + "PackageDiagram1", m_zoo + "Cow").getPropertyValue("Shortcut"));
			Assert.Equal("$copy: done", HostSession.Run("$copy", m_zoo + "Animal.Legs"));
			Assert.Equal("$paste_shortcut: disabled", HostSession.Run("$paste_shortcut", m_farm + "PackageDiagram1"));
		}

		[Fact]
		public void A_shortcut_is_taken_off_a_package_diagram_with_its_links_and_its_element_stays()
		{
			HostSession.Run("$copy", m_zoo + "Animal");
			HostSession.Run("$paste_shortcut", m_farm + "PackageDiagram1");
			Assert.Equal("$create_association_link: done", HostSession.Run("$create_association_link", m_farm + "PackageDiagram1.Barn", m_farm + "PackageDiagram1.Animal"));
			Assert.NotNull(Shown(m_farm + "PackageDiagram1", m_farm + "Barn.Association Link"));
			// Only the shortcut can be taken off the view: the Zoo diagram's own Animal node is
			// refused. Removing the Farm shortcut also drops the association link drawn to it,
			// while Zoo still shows Animal.
			Assert.Equal("$delete_from_view: not applicable", HostSession.Run("$delete_from_view", m_zoo + "PackageDiagram1.Animal"));
			Assert.Equal("$delete_from_view: done", HostSession.Run("$delete_from_view", m_farm + "PackageDiagram1.Animal"));
			Assert.Null(Shown(m_farm + "PackageDiagram1", m_zoo + "Animal"));
			Assert.Null(Shown(m_farm + "PackageDiagram1", m_farm + "Barn.Association Link"));
			Assert.NotNull(Shown(m_zoo + "PackageDiagram1", m_zoo + "Animal"));
		}

		/// <summary>The pixels of the diagram's picture darker than mid grey.</summary>
		private int Dark(string diagram)
		{
			// A new file name for each call keeps a picture from an earlier call from being read
			// again.
			string png = Path.Combine(m_folder, Guid.NewGuid().ToString("N") + ".png");
			HostSession.Png(diagram, png);
			int dark = 0;
			using (Bitmap picture = new Bitmap(png))
				for (int x = 0; x < picture.Width; x++)
					for (int y = 0; y < picture.Height; y++)
						if (picture.GetPixel(x, y).GetBrightness() < 0.5f)
							dark++;
			return dark;
		}

		[Fact]
		public void An_aggregation_is_drawn_with_a_hollow_and_a_composition_with_a_filled_diamond()
		{
			Assert.Equal("$create_association_link: done", HostSession.Run("$create_association_link", m_zoo + "PackageDiagram1.Cow", m_zoo + "PackageDiagram1.Animal"));
			int association = Dark(m_zoo + "PackageDiagram1");
			Assert.Equal("$link_type.aggregation: done", HostSession.Run("$link_type.aggregation", m_zoo + "PackageDiagram1.Association Link"));
			int aggregation = Dark(m_zoo + "PackageDiagram1");
			Assert.Equal("$link_type.composition: done", HostSession.Run("$link_type.composition", m_zoo + "PackageDiagram1.Association Link"));
			int composition = Dark(m_zoo + "PackageDiagram1");
			// A hollow diamond adds its outline to the plain association, and a filled one adds
			// its inside as well, so the dark count must strictly grow at each step.
			Assert.True(association < aggregation && aggregation < composition, association + " " + aggregation + " " + composition);
		}

		[Fact]
		public void A_node_is_cut_and_pasted_as_its_element()
		{
			Assert.Equal("$cut: done", HostSession.Run("$cut", m_zoo + "PackageDiagram1.Cow"));
			// The cut node is pasted on the Farm namespace itself, the prefix without its dot. The
			// class must then be found under Farm, Cow.cs must declare it in namespace Farm, and
			// StructMoveTests.Errors must report nothing for the folder.
			Assert.Equal("$paste: done", HostSession.Run("$paste", m_farm.TrimEnd('.')));
			Assert.NotNull(ModelAccess.getInstance().FindByName(m_farm + "Cow"));
			Assert.Matches(@"namespace Farm\s*\{\s*public class Cow", File.ReadAllText(Path.Combine(m_folder, "Cow.cs")));
			Assert.Empty(Sources.StructMoveTests.Errors(m_folder, false));
		}
	}
}
