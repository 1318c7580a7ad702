using System;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.Tests.Host;
using Xunit;

namespace Elrevia.Together.Tests.Diagrams
{
	/// <summary>
	/// A kind neither a diagram nor the element it lies in may hold is refused there, as the start
	/// hands the diagram's create and paste actions the diagram or the reference of a node on it.
	/// </summary>
	[Collection("Start")]
	public class ChildKindTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "childkind-" + Guid.NewGuid().ToString("N"));
		private readonly Entity m_project;

		public ChildKindTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, Path.GetFileName(m_folder) + ".csproj"), "<Project />");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>The entities of the kind in the element and all it holds.</summary>
		private static int Count(Entity element, string metaclass)
		{
			return element.getChildEntities().OfType<Entity>().Sum(e => (e.getUniqueName().getMetaclass() == metaclass ? 1 : 0) + Count(e, metaclass));
		}

		[Fact]
		public void History_is_made_in_a_state_of_an_activity_diagram_only()
		{
			string d = ToolStateChooserTests.Diagram(m_project, "$create_activity_diagram", "$create_state");
			Assert.Equal("$create_history: disabled", HostSession.Run("$create_history", d));
			Assert.Equal("$create_history: done", HostSession.Run("$create_history", d + ".State1"));
			Assert.Equal("State", ((Entity)ModelAccess.getInstance().FindByName(d + ".State1.History1")).getParent().getUniqueName().getMetaclass());
			Assert.Equal(1, Count(m_project, "History"));
		}

		[Fact]
		public void Use_case_is_not_pasted_on_a_component_diagram()
		{
			string u = ToolStateChooserTests.Diagram(m_project, "$create_use_case_diagram", "$create_usecase");
			string c = ToolStateChooserTests.Diagram(m_project, "$create_component_diagram");
			HostSession.Run("$copy", u + ".UseCase1");
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", c));
			Assert.Equal(1, Count(m_project, "Use Case"));
		}

		[Fact]
		public void Component_is_not_made_in_an_interface()
		{
			string d = ToolStateChooserTests.Diagram(m_project, "$create_component_diagram", "$create_component_interface");
			Assert.Equal("$create_component: not applicable", HostSession.Run("$create_component", d + ".Component1"));
			Assert.Equal(1, Count(m_project, "Component"));
		}
	}
}
