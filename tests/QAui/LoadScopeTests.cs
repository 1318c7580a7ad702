using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Xunit;

namespace Elrevia.Together.Tests.QAui
{
	/// <summary>
	/// A whole-file finding on a line inside a type, and findings inside property and indexer accessors,
	/// saved and loaded back, started behind the licence check as ReportLoadTests does; and the index of
	/// the documentation of the same project.
	/// </summary>
	public class LoadScopeTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "qascope-" + Guid.NewGuid().ToString("N"));
		private readonly string m_home = PluginConfigAccess.getInstance().GetValue("user.home");
		private readonly string m_directory = Directory.GetCurrentDirectory();

		public LoadScopeTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Dog.cs"), "// Dog.cs\nnamespace Farm\n{\n    public class Dog\n    {\n        public int Bark(int times) { return times + times + times + times + times + times + times + times; }\n    }\n}\n");
			HostSession.Start();
			if (MessagePaneManager.Instance == null)
				new Elrevia.Together.IDECoreImpl.MessagePane.MessagePaneManagerImpl(new global::MessagePaneProvider());
			PluginConfigAccess.getInstance().SetValue("user.home", m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			PluginConfigAccess.getInstance().SetValue("user.home", m_home);
			Directory.SetCurrentDirectory(m_directory);
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void A_loaded_line_too_long_row_keeps_the_file_as_its_resource_beside_a_row_of_the_type_on_the_same_line()
		{
			string[][][] rows = ReportLoadTests.SaveAndLoad(m_folder, "LL", "PJDC");

			Assert.Contains(rows[0], r => r[0] == "LL" && r[3] == "Dog.cs" && r[5] == "6");
			Assert.Contains(rows[0], r => r[0] == "PJDC" && r[3] == "Dog" && r[5] == "6");
			Assert.Equal(rows[0], rows[1]);
		}

		[Fact]
		public void The_documentation_index_links_each_letter_that_starts_an_entry_to_its_section()
		{
			string index = File.ReadAllText(Path.Combine(GenDoc.DocCommentTests.Generate(m_folder, Path.Combine(m_folder, "out", "doc")), "index-all.html"));
			Assert.Matches("<p>\\s*<a href=\"#D\">D</a>\\s*<a href=\"#F\">F</a>\\s*<a href=\"#P\">P</a>\\s*</p>", index);
			Assert.Matches("<a name=\"D\"\\s*/>D</h2>\\s*<a href=\"Farm/Dog.html\">Dog</a>", index);
		}

		[Fact]
		public void Loaded_rows_inside_accessors_keep_their_class()
		{
			File.WriteAllText(Path.Combine(m_folder, "Holder.cs"), "public class Holder\n{\n    int[] data = new int[3];\n    public int Prop { get { return 10 / 1 + data[0]; } }\n    public int Prop2 { get { return data[1] * 17; } set { data[2] = value * 19; } }\n    public int this[int i] { get { return data[i] * 23; } }\n    public Holder() { data[2] = 41; }\n    public int M() { return data[0] * 29; }\n}\n");

			string[][][] rows = ReportLoadTests.SaveAndLoad(m_folder, "NLC");

			Assert.Equal(new[] { "Holder 3", "Holder 4", "Holder 5", "Holder 6", "Holder 7", "Holder 8" }, rows[0].Select(r => r[3] + " " + r[5]).Distinct().OrderBy(r => r));
			Assert.Equal(rows[0], rows[1]);
		}
	}
}
