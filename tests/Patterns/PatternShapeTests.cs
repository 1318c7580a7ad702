using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Patterns
{
	/// <summary>
	/// The pattern node on a class diagram of a user's C# project opened by the start, after the
	/// Observer pattern (refused by the licence from the start) is applied behind the check.
	/// </summary>
	[Collection("Start")]
	public class PatternShapeTests : IDisposable
	{
		private const BindingFlags Field = BindingFlags.NonPublic | BindingFlags.Instance;
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "Orders" + Guid.NewGuid().ToString("N"));

		public PatternShapeTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Order.cs"), "namespace Shop\n{\n    public class Order\n    {\n    }\n}\n");
			HostSession.Start();
			HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>Observer applied on the diagram with the wizard: its node shows every participant line whole.</summary>
		[Fact]
		public void PatternNodeShowsTheWholeParticipantList()
		{
			string project = Path.GetFileName(m_folder);
			ReferenceCollection board = ((Entity)ModelAccess.getInstance().FindByName(project + ".Shop")).createChildReferenceCollection("Class Diagram", null);
			board.setPropertyValue("$name", "Board");
			board.addReference((Entity)ModelAccess.getInstance().FindByName(project + ".Shop.Order"), null);
			IActionContext context = HostSession.Context(project + ".Shop.Board");
			Assert.False(ActionsAccess.ActionRegistry.GetAction("$create_by_pattern").CanApply(context));
			using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard((ActionContext)context, Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Class))
			{
				wizard.Show();
				TreeView patterns = (TreeView)wizard.GetType().GetField("trvPatterns", Field).GetValue(wizard);
				patterns.SelectedNode = patterns.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).First(n => n.Text == "Observer");
				object grid = ((PropertyGrid)((Panel)wizard.GetType().GetField("pnlPatternProperties", Field).GetValue(wizard)).Controls[0]).SelectedObject;
				TypeDescriptor.GetProperties(grid)["Subject"].SetValue(grid, "Order");
				wizard.DialogResult = DialogResult.OK;
				wizard.Close();
			}
			Entity pattern = (Entity)ModelAccess.getInstance().FindByName(project + ".Shop.Board.Observer");
			Assert.Equal("Subject: Order1\r\nObserver: IObserver", Elrevia.Together.DesignPatterns.Model.Utils.ParticipantsUtil.getParticipants(pattern));

			HostSession.OpenProject(m_folder);
			board = (ReferenceCollection)ModelAccess.getInstance().FindByName(project + ".Shop.Board");
			HostSession.Png(project + ".Shop.Board", Path.Combine(m_folder, "board.png"));
			object shape = ((Elrevia.Together.InternalAPI.Diagram.DiagramService)DiagramManagerAccess.Manager.getDiagram(board.getUniqueName().getID())).AllElements.Cast<IDiagramElement>().Single(e => e.Metaclass == "Pattern").Shape;
			var text = (Elrevia.Together.DiagramBasics.Shapes.Node.MultiTextShape)shape.GetType().GetField("mParticipantsText", Field).GetValue(shape);
			Assert.Equal(text.getPreferredSize(), text.Size);
		}
	}
}
