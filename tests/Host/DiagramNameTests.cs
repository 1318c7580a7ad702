using System;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Host
{
	/// <summary>A diagram named by its name in the start, where its package's default diagram shows it as a node of that name.</summary>
	[Collection("Start")]
	public class DiagramNameTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "park-" + Guid.NewGuid().ToString("N"));

		public DiagramNameTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Zoo"));
			File.WriteAllText(Path.Combine(m_folder, "Zoo", "Lion.cs"), "namespace Zoo\n{\n\tpublic class Animal { }\n\tpublic class Lion : Animal { }\n\tpublic class Keeper { }\n}\n");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>Links, shown as a node on Zoo's default diagram, is the class diagram by its name, acted on and drawn as by its path.</summary>
		[Fact]
		public void A_diagram_shown_on_the_default_diagram_is_named_by_its_name()
		{
			string zoo = HostSession.OpenProject(m_folder).getName() + ".Zoo";
			ReferenceCollection links = ((Entity)ModelAccess.getInstance().FindByName(zoo)).createChildReferenceCollection("Class Diagram", null);
			links.setPropertyValue("$name", "Links");
			foreach (string type in new[] { "Lion", "Keeper" })
				links.addReference((Entity)ModelAccess.getInstance().FindByName(zoo + "." + type), null);
			HostSession.Png(zoo + ".PackageDiagram1", Path.Combine(m_folder, "p1.png"));

			ReferenceCollection diagram;
			Assert.Same(links, HostSession.Subject("Links", out diagram));
			Assert.Same(links, diagram);
			HostSession.Png("Links", Path.Combine(m_folder, "p2.png"));
			HostSession.Png(zoo + ".Links", Path.Combine(m_folder, "p3.png"));
			Assert.Equal(File.ReadAllBytes(Path.Combine(m_folder, "p3.png")), File.ReadAllBytes(Path.Combine(m_folder, "p2.png")));
		}
	}
}
