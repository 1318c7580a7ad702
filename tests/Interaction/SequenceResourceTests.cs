using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.DiagramBasics.Shapes.Link;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;
using PropertyManager = Elrevia.Together.OpenAPI3.Inspector.PropertyManagerAccess.PropertyManager;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>DiagramInteraction's strings, images and dialogs on a sequence diagram generated from OrderService.Place.</summary>
	[Collection("Start")]
	public class SequenceResourceTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "seqres-" + Guid.NewGuid().ToString("N"));
		private readonly ReferenceCollection m_diagram;

		public SequenceResourceTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Shop.cs"),
				"namespace Demo\n{\n\tpublic class Order\n\t{\n\t\tpublic void Add(int n) { }\n\t}\n" +
				"\tpublic class OrderService\n\t{\n\t\tpublic Order Place(int n)\n\t\t{\n\t\t\tOrder o = new Order();\n\t\t\to.Add(n);\n\t\t\treturn o;\n\t\t}\n\t\tpublic void Idle() { }\n\t}\n}\n");
			HostSession.Start();
			HostSession.OpenProject(m_folder);
			// generated past the licence check of the action's CanApply, its call list accepted
			IActionContext context = HostSession.Context(Path.GetFileName(m_folder) + ".Demo.OrderService.Place");
			IAction generate = ActionsAccess.ActionRegistry.GetAction("Sdr.GenerateSequenceDiagram");
			Assert.False(generate.CanApply(context));
			Assert.True(SdrTests.Answering(() => generate.Apply(context), form => (Button)form.AcceptButton));
			m_diagram = (ReferenceCollection)ModelAccess.getInstance().FindByName("OrderService.Place");
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private static Entity Child(Entity parent, string metaclass, int index = 0)
		{
			foreach (Entity e in parent.getChildEntities())
				if (e.getUniqueName().getMetaclass() == metaclass && index-- == 0)
					return e;
			return null;
		}

		private string Id(Element e)
		{
			return e.getUniqueName().getID().ToString();
		}

		private Entity Place
		{
			get { return Child(Child(Child(m_diagram, "Object", 0), "Activation"), "Message Link"); }
		}

		/// <summary>The operation chooser on the Place message is titled, and lists OrderService's operations sorted by name.</summary>
		[Fact]
		public void OperationChooserIsTitledAndSorted()
		{
			string seen = null;
			SdrTests.Answering(() => HostSession.Run("$diagram.interaction.choose_operation", Id(Place)), form =>
			{
				seen = form.Text + "|" + SdrTests.Find<TreeView>(form).Nodes[0].Text;
				foreach (TreeNode node in SdrTests.Find<TreeView>(form).Nodes[0].Nodes)
					seen += "|" + node.Text;
				return (Button)form.CancelButton;
			});
			Assert.Equal("Choose Operation|Demo.OrderService|Idle()|Place(int)", seen);
		}

		/// <summary>
		/// Unlinking the object o from Order asks with the question icon DiagramInteraction ships (the size of its
		/// box); the Add message, its operation unlinked, is drawn in a later run with its argument
		/// against "undefined".
		/// </summary>
		[Fact]
		public void UnlinkAsksWithItsIconAndTheMessageIsDrawnUndefined()
		{
			Entity add = Child(Child(Child(m_diagram, "Object", 1), "Activation"), "Message Link", 1);
			Size icon = Size.Empty;
			SdrTests.Answering(() => HostSession.Run("$unlink_class", Id(Child(m_diagram, "Object", 2))), form =>
			{
				icon = SdrTests.Find<PictureBox>(form).Image.Size;
				return SdrTests.Find<Button>(form, "Unlink");
			});
			Assert.Equal(new Size(32, 32), icon);
			HostSession.CloseProject();
			HostSession.OpenProject(m_folder);
			HostSession.Png("OrderService.Place", Path.Combine(m_folder, "d.png"));
			ReferenceCollection diagram = (ReferenceCollection)ModelAccess.getInstance().FindByName("OrderService.Place");
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			LinkShape shape = (LinkShape)view.DiagramService.getDiagramElement(diagram.findReference(add.getUniqueName().getID()).getUniqueName().getID()).Shape;
			Assert.Equal("1.2: undefined(n)", ((ITextShape)shape.LabelShapes[0]).Text);
		}

		/// <summary>An operation typed into the Place message's Operation property that OrderService lacks opens the create operation dialog; cancelled, the value is refused.</summary>
		[Fact]
		public void OperationPropertyOpensTheCreateOperationDialog()
		{
			foreach (IProperty property in PropertyManager.GetProperties(Place))
				if (property.Descriptor.PropertyName == "Operation")
				{
					string asked = null;
					IPropertyValidator validator = ((PropertyEditor)((InspectorProperty)property).Editor).Validator;
					Assert.False(SdrTests.Answering(() => validator.CanSetValue("Ship(int):Order"), form =>
					{
						asked = form.Text + "|" + SdrTests.Find<Label>(form).Text;
						return SdrTests.Find<Button>(form, "Cancel");
					}));
					Assert.Equal("Create Operation|Operation Ship(int):Order does not exist in Demo.OrderService.", asked);
				}
		}

		/// <summary>
		/// Paint(int[,]):void typed into the Operation property of the message Game.Start sends to a
		/// Board, which lacks it: created from the dialog, Paint is written into Board with its one
		/// two-dimensional array parameter.
		/// </summary>
		[Fact]
		public void OperationCreatedFromTheOperationPropertyKeepsATwoDimensionalArrayParameter()
		{
			File.WriteAllText(Path.Combine(m_folder, "Game.cs"),
				"namespace Demo\n{\n\tpublic class Board\n\t{\n\t\tpublic void Fill(int n) { }\n\t}\n" +
				"\tpublic class Game\n\t{\n\t\tprivate Board board = new Board();\n\t\tpublic void Start() { board.Fill(2); }\n\t}\n}\n");
			HostSession.OpenProject(m_folder);
			Entity fill = Child(Child(Child(SdrTests.Generated(Path.GetFileName(m_folder) + ".Demo.Game.Start", "Game.Start"), "Object", 1), "Activation"), "Message Link");
			int validated = 0;
			foreach (IProperty property in PropertyManager.GetProperties(fill))
				if (property.Descriptor.PropertyName == "Operation")
				{
					validated++;
					IPropertyValidator validator = ((PropertyEditor)((InspectorProperty)property).Editor).Validator;
					Assert.True(SdrTests.Answering(() => validator.CanSetValue("Paint(int[,]):void"), form => SdrTests.Find<Button>(form, "Create") ?? SdrTests.Find<Button>(form)));
				}
			Assert.Equal(1, validated);
			Assert.Contains("Paint(int[,] p0)", File.ReadAllText(Path.Combine(m_folder, "Game.cs")));
		}

		/// <summary>Every action DiagramInteraction registers has its description; those the Place message's menu offers have their menu texts.</summary>
		[Fact]
		public void ModuleActionsHaveTheirTexts()
		{
			IActionContext context = HostSession.Context(Id(Place));
			IActionSet actions = ActionsAccess.ActionRegistry.GetAllActions();
			string missing = "";
			for (int i = 0; i < actions.Count; i++)
				if (actions[i].GetType().Assembly == typeof(Elrevia.Together.DiagramInteraction.Layout.SequenceLayoutFactory).Assembly && !(actions[i] is IDynamicAction)
					&& actions[i].GetUIDescriptor(context).GetUIResourceText(ActionUIResource.Description) == null)
					missing += actions[i].Id + " ";
			Assert.Equal("", missing);
			string menu = "";
			foreach (string id in new string[] { "$diagram.interaction.choose_operation", "$diagram.interaction.unlink_operation", "$diagram.interaction.add_operation", "$diagram.interaction.branch_with_prev" })
				menu += ActionsAccess.ActionRegistry.GetAction(id).GetUIDescriptor(context).GetUIResourceText(ActionUIResource.MenuText) + "|";
			Assert.Equal("Choose Operation...|Unlink Operation|Add Operation|Branch with Previous|", menu);
		}
	}
}
