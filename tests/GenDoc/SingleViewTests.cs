using System;
using System.IO;
using System.Text.RegularExpressions;
using Elrevia.Stubs.Host;
using Elrevia.Together.GenDoc;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.GenDoc
{
	/// <summary>
	/// Documentation with images and the navigation tree in each navigation view the project's
	/// settings offer, generated from behind the licence check (the command the menu action runs
	/// once the dialog is closed), of a project with use case diagrams in a package and in the project
	/// and a note on the package's diagram.
	/// </summary>
	[Collection("Start")]
	public class SingleViewTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "singleview-" + Guid.NewGuid().ToString("N"));
		private readonly string m_directory = Directory.GetCurrentDirectory();
		private readonly Entity m_project;

		public SingleViewTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
			ModelAccess model = ModelAccess.getInstance();
			Entity zoo = model.CreateEntity(m_project, "Package", "Zoo");
			Drawn(zoo, "Actor", "Use Case");
			Drawn(m_project, "Actor", "Use Case");
			HostSession.Run("$create_note", m_project.getName() + ".Zoo.PackageDiagram1");
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.SetCurrentDirectory(m_directory);
			Directory.Delete(m_folder, true);
		}

		// A use case diagram of the owner showing an actor and a use case it communicates with.
		private static void Drawn(Entity owner, string source, string destination)
		{
			ReferenceCollection diagram = owner.createChildReferenceCollection("Use Case Diagram", null);
			Entity from = diagram.createChildEntity(source, null), to = diagram.createChildEntity(destination, null);
			diagram.addReference(from, null);
			diagram.addReference(to, null);
			diagram.addReference(ModelAccess.getInstance().CreateLink("Communicates Link", from, to), null);
		}

		private string Generate(NavigationViewType view)
		{
			TogetherConfigManagerAccess.Instance.GetConfigForProject(m_project.getName()).Items["Gendoc.NavigationViewType"].Value = view;
			string output = Path.Combine(m_folder, "out", view.ToString());
			string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config");
			GenDocOptioner optioner = new GenDocOptioner(m_project);
			GenDocOptioner.SetOutputFolder(output);
			optioner.GenerationScope = GenDocOptioner.SCOPE_ALL;
			optioner.XSLTransformation = Path.Combine(config, "uml.xsl");
			optioner.CSSPath = Path.Combine(config, "stylesheet.css");
			optioner.GenerateImages = true;
			optioner.Navigation = true;
			optioner.LaunchViewer = false;
			new GenDocDialog.DocCommand(optioner, new GenDocTracer()).execute();
			return output;
		}

		// Each link of each page (image maps too) and each node of the navigation tree names a page
		// that was written and, after '#', an anchor that page writes.
		[Fact]
		public void Every_link_of_every_view_names_a_written_page_and_anchor()
		{
			foreach (NavigationViewType view in Enum.GetValues(typeof(NavigationViewType)))
			{
				string output = Generate(view);
				foreach (string page in Directory.GetFiles(output, "*.html", SearchOption.AllDirectories))
					foreach (Match m in Regex.Matches(File.ReadAllText(page), "(?:href|src)\\s*=\\s*\"([^\"#]*)(?:#([^\"]*))?\"", RegexOptions.IgnoreCase))
						AssertWritten(page, Path.GetDirectoryName(page), m, view + ": " + page);
				foreach (Match m in Regex.Matches(File.ReadAllText(Path.Combine(output, "model-tree/model.tree")), "REF = ([^#]*?)(?:#([^-]*))?->"))
					AssertWritten(null, output, m, view + ": model.tree");
			}
		}

		// A link without a page is one to the page it is on (none for the tree).
		private static void AssertWritten(string page, string folder, Match link, string from)
		{
			string file = link.Groups[1].Value == "" ? page : Path.Combine(folder, link.Groups[1].Value);
			Assert.True(file != null && File.Exists(file), from + " links to missing " + link.Value);
			if (link.Groups[2].Success)
				Assert.True(File.ReadAllText(file).Contains("name=\"" + link.Groups[2].Value + "\""), from + " links to missing anchor " + link.Value);
		}
	}
}
