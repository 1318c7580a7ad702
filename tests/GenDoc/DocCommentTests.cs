using System;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.GenDoc;
using Elrevia.Together.Tests.Engine;
using Xunit;

namespace Elrevia.Together.Tests.GenDoc
{
	/// <summary>
	/// A type's doc comment under a file's header comment: the type's description in the documentation
	/// generated from behind the licence check, while the header stays the file's comment for the audit.
	/// </summary>
	[Collection("Start")]
	public class DocCommentTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "doccomment-" + Guid.NewGuid().ToString("N"));
		private readonly string m_directory = Directory.GetCurrentDirectory();

		public DocCommentTests()
		{
			Directory.CreateDirectory(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.SetCurrentDirectory(m_directory);
			Directory.Delete(m_folder, true);
		}

		/// <summary>The page of the type generated for the project in the folder holding the file.</summary>
		private string Page(string project, string file, string source, string type)
		{
			string folder = Path.Combine(m_folder, project);
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, file), source);
			if (file.EndsWith(".vb"))
				File.WriteAllText(Path.Combine(folder, project + ".vbproj"), "<Project Sdk=\"Microsoft.NET.Sdk\" />\n");
			HostSession.Start();
			return File.ReadAllText(Path.Combine(Generate(folder, Path.Combine(m_folder, "out", project)), type + ".html"));
		}

		/// <summary>The documentation of the whole project in the folder generated into the output folder, which it gives back.</summary>
		internal static string Generate(string folder, string output)
		{
			string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config");
			GenDocOptioner optioner = new GenDocOptioner(HostSession.OpenProject(folder));
			GenDocOptioner.SetOutputFolder(output);
			optioner.GenerationScope = GenDocOptioner.SCOPE_ALL;
			optioner.XSLTransformation = Path.Combine(config, "uml.xsl");
			optioner.CSSPath = Path.Combine(config, "stylesheet.css");
			optioner.LaunchViewer = false;
			new GenDocDialog.DocCommand(optioner, new GenDocTracer()).execute();
			return output;
		}

		[Fact]
		public void A_class_under_a_file_header_comment_shows_its_doc_comment()
		{
			Assert.Contains("<p>A horse in the stable.</p>", Page("Stable", "Horse.vb",
				"' Horse.vb - the stable's horses.\n\n''' <summary>A horse in the stable.</summary>\nPublic Class Horse\n    ''' <summary>The horse's name.</summary>\n    Public Name As String\nEnd Class\n", "Horse"));
			Assert.Contains("<p>A goat on the farm.</p>", Page("Farm", "Goat.cs",
				"// Goat.cs - the farm's goats.\n// A plain comment.\n/// <summary>A goat on the farm.</summary>\npublic class Goat\n{\n}\n", "Goat"));
		}

		[Fact]
		public void The_file_comment_is_the_header_and_not_the_doc_comment_of_the_class_the_file_opens_with()
		{
			using (VelberoFolder velbero = new VelberoFolder())
			{
				Assert.Equal("", velbero.Run("// T.cs - the farm's goats.\n\n/// <summary>A goat on the farm.</summary>\npublic class T { }\n", "+PFC"));
				Assert.EndsWith("File comment missing: T.cs\n", velbero.Run("/// <summary>A T on the farm.</summary>\npublic class T { }\n", "+PFC").Replace("\r", ""));
			}
		}
	}
}
