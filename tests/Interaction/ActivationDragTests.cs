using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.DiagramInteraction.Tool;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>
	/// An activation of a sequence diagram dragged by the user onto another object, from the start:
	/// Object1 sends chain messages 1 to Object2, 2 to Object3 and 3 to Object2; the activation of
	/// message 3 is dropped on Object3 at its own height, below the activation of message 2 there.
	/// </summary>
	[Collection("Start")]
	public class ActivationDragTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "actdrag-" + Guid.NewGuid().ToString("N"));

		public ActivationDragTests()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		[Fact]
		public void Activation_dropped_below_another_takes_the_order_after_it()
		{
			Entity project = HostSession.OpenProject(m_folder);
			string diagram = Host.ToolStateChooserTests.Diagram(project, "$create_sequence_diagram", "$create_object", "$create_object", "$create_object");
			foreach (string to in new[] { "Object2", "Object3", "Object2" })
				HostSession.Run("$diagram.interaction.tbx.create_message_link", diagram + ".Object1", diagram + "." + to);
			ReferenceCollection d = (ReferenceCollection)ModelAccess.getInstance().FindByName(diagram);
			Entity object3 = (Entity)ModelAccess.getInstance().FindByName(diagram + ".Object3");
			Entity last = (Entity)((Entity)ModelAccess.getInstance().FindByName(diagram + ".Object2")).getChildEntities().OfType<Entity>().Last(e => e.getUniqueName().getMetaclass() == "Activation");
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(d.getUniqueName().getID());
			IDiagramElement node = view.DiagramService.getDiagramElement(d.findReference(last.getUniqueName().getID()).getUniqueName().getID());
			IDiagramElement target = view.DiagramService.getDiagramElement(d.findReference(object3.getUniqueName().getID()).getUniqueName().getID());
			Rectangle from = node.Shape.DisplayBox;
			Point press = new Point(from.X + from.Width / 2, from.Y + 5);
			Point drop = new Point(target.Shape.DisplayBox.X + target.Shape.DisplayBox.Width / 2, press.Y);

			ActivationDragTool tool = new ActivationDragTool();
			tool.DiagramView = view;
			tool.setData(new object[] { node });
			tool.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, press.X, press.Y, 0));
			tool.MouseDrag(new MouseEventArgs(MouseButtons.Left, 1, press.X + 20, press.Y, 0));
			tool.MouseDrag(new MouseEventArgs(MouseButtons.Left, 1, drop.X, drop.Y, 0));
			tool.MouseUp(new MouseEventArgs(MouseButtons.Left, 1, drop.X, drop.Y, 0));

			Assert.Equal(new[] { "1", "2" }, object3.getChildEntities().OfType<Entity>().Where(e => e.getUniqueName().getMetaclass() == "Activation").Select(e => e.getPropertyValue("OrderNumber")).ToArray());
		}
	}
}
