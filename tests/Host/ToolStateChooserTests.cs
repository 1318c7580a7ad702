using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.Tests.Interaction;
using Xunit;

namespace Elrevia.Together.Tests.Host
{
	/// <summary>
	/// What the start hands the diagram actions of a user's C# project (the diagrams made behind the
	/// licence check): the Show Hidden dialog's list, a message named by its id, and the tools of
	/// a collaboration view.
	/// </summary>
	[Collection("Start")]
	public class ToolStateChooserTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "toolstate-" + Guid.NewGuid().ToString("N"));
		private readonly Entity m_project;

		public ToolStateChooserTests()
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

		private string Diagram(string actionId, params string[] nodes)
		{
			return Diagram(m_project, actionId, nodes);
		}

		/// <summary>The diagram its create action makes on the project, past the licence check of the action's CanApply, with the nodes made there from the start.</summary>
		internal static string Diagram(Entity project, string actionId, params string[] nodes)
		{
			ActionContext context = new ActionContext(ActionUseArea.MainMenu, project) { Template = ModelAccess.getInstance().createReferenceCollectionTemplate() };
			Assert.True(ActionsAccess.ActionRegistry.GetAction(actionId).Apply(context));
			string diagram = ModelAccess.QualifiedName(project.getChildEntities().OfType<ReferenceCollection>().Last());
			foreach (string node in nodes)
				HostSession.Run(node, diagram);
			return diagram;
		}

		[Fact]
		public void Hidden_use_case_taken_off_the_Show_Hidden_list_is_shown_again()
		{
			string d = Diagram("$create_use_case_diagram", "$create_usecase", "$create_usecase");
			HostSession.Run("$hide", d + ".UseCase2");
			bool okBefore = true;
			SdrTests.Answering(() => HostSession.Run("$show_hide", d), form =>
			{
				okBefore = ((Button)form.AcceptButton).Enabled;
				SdrTests.Find<TabControl>(form).SelectedIndex = 1;
				SdrTests.Find<ListBox>(form).SelectedIndex = 0;
				SdrTests.Find<Button>(form, "Remove").PerformClick();
				return ((Button)form.AcceptButton).Enabled ? (Button)form.AcceptButton : (Button)form.CancelButton;
			});
			Assert.False(okBefore);
			Assert.Equal("False", HostSession.Subject(d + ".UseCase2", out _).getPropertyValue("$hidden"));
		}

		[Fact]
		public void Message_named_by_its_id_is_branched_with_the_previous_one()
		{
			string d = Diagram("$create_sequence_diagram", "$create_object", "$create_object", "$create_object");
			HostSession.Run("$diagram.interaction.tbx.create_message_link", d + ".Object1", d + ".Object2");
			HostSession.Run("$diagram.interaction.tbx.create_message_link", d + ".Object2", d + ".Object3");
			Entity object2 = (Entity)ModelAccess.getInstance().FindByName(d + ".Object2"), activation = object2.getChildEntities().OfType<Entity>().Single(e => e.getUniqueName().getMetaclass() == "Activation");
			HostSession.Run("$diagram.interaction.tbx.create_message_link", activation.getUniqueName().getID().ToString(), d + ".Object1");
			Link first = activation.getChildEntities().OfType<Link>().First(), second = activation.getChildEntities().OfType<Link>().Last();
			Assert.Equal("$diagram.interaction.branch_with_prev: done", HostSession.Run("$diagram.interaction.branch_with_prev", second.getUniqueName().getID().ToString()));
			Assert.Single(object2.getChildEntities().OfType<Entity>().SelectMany(a => a.getChildEntities().OfType<Link>()), m => m.getPropertyValue("branchingAnchorUid") == first.getUniqueName().getUin());
		}

		[Fact]
		public void Association_tool_draws_on_a_collaboration_view_only()
		{
			foreach (string view in new[] { "sequence", "collaboration" })
			{
				string d = Diagram("$create_" + view + "_diagram", "$create_object", "$create_object");
				Assert.Equal("$diagram.interaction.tbx.create_association_link: " + (view == "sequence" ? "disabled" : "done"),
					HostSession.Run("$diagram.interaction.tbx.create_association_link", d + ".Object1", d + ".Object2"));
			}
		}
	}
}
