/*
 * Gives each test a fresh folder holding a csproj named after the folder, and opens it in the host
 * session. Create runs a diagram's create action on the project and returns what it made. The
 * tests check the view type after creation and after switching views, the layout and rendering of
 * an actor and an object placed from the toolbox, and message numbering built through the SDA
 * model's factory. Numbers are read back with InteractionModelUtil from each message's model
 * element.
 */
using System;
using System.Drawing;
using System.IO;
using Elrevia.Stubs.Host;
using Elrevia.Together.DiagramInteraction.Layout;
using Elrevia.Together.DiagramInteraction.SDA;
using Elrevia.Together.DiagramInteraction.SDA.Events;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.OpenAPI3.SDA.Events;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>Sequence and collaboration diagrams (DiagramInteraction) through the module's actions and its SDA model.</summary>
	[Collection("Start")]
	public class InteractionTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "interaction-" + Guid.NewGuid().ToString("N"));
		private readonly Entity m_project;

		public InteractionTests()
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

		// a diagram as its create action makes it, past the licence check of the action's CanApply
		private ReferenceCollection Create(string actionId)
		{
			IAction action = ActionsAccess.ActionRegistry.GetAction(actionId);
			ActionContext context = new ActionContext(ActionUseArea.MainMenu, m_project);
			context.Template = ModelAccess.getInstance().createReferenceCollectionTemplate();
			Assert.False(action.CanApply(context));
			Assert.True(action.Apply(context));
			ReferenceCollection created = null;
			// Keeps the last ReferenceCollection among the project's children, so the new diagram
			// is expected to be listed last; if there is none, null is returned.
			foreach (Entity e in m_project.getChildEntities())
				created = e as ReferenceCollection ?? created;
			return created;
		}

		/// <summary>
		/// Only the name is set on the object the factory makes.
		/// </summary>
		private static SdaObject Lifeline(SdaModel model, string name)
		{
			SdaObject o = model.Factory.createObject();
			o.Name = name;
			return o;
		}

		/// <summary>
		/// Joins the sequence from GetMessageSequenceNumber with dots, so {1, 2} gives "1.2"; the
		/// message must be an SdaMessageImpl.
		/// </summary>
		private static string Number(SdaMessage message)
		{
			return string.Join(".", InteractionModelUtil.GetMessageSequenceNumber(((SdaMessageImpl)message).CorrespondingElement));
		}

		[Fact]
		public void SequenceAndCollaborationDiagramsAreCreated()
		{
			Assert.Equal("Sequence", Create("$create_sequence_diagram").getPropertyValue("ViewType"));
			Assert.Equal("Collaboration", Create("$create_collaboration_diagram").getPropertyValue("ViewType"));
		}

		/// <summary>An actor and an object placed from the toolbox: the sequence layout lines them up side by side, and they are drawn.</summary>
		[Fact]
		public void ActorAndObjectAreLaidOutAsLifelinesAndDrawn()
		{
			ReferenceCollection diagram = Create("$create_sequence_diagram");
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			// Each entry pairs a toolbox action id with the $bounds rectangle it is placed at: the
			// actor at (20, 20), 60 by 60, and the object at (200, 20), 80 by 40.
			foreach (object[] node in new object[][] { new object[] { "$create_object_actor", new Rectangle(20, 20, 60, 60) }, new object[] { "$create_object", new Rectangle(200, 20, 80, 40) } })
			{
				ActionContext context = new ActionContext(ActionUseArea.CANVAS, diagram);
				context.Diagram = diagram;
				context.Template = ModelAccess.getInstance().createReferenceCollectionTemplate();
				context.SetParameter("$bounds", node[1]);
				Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction((string)node[0]), context));
			}
			// The whole diagram is laid out explicitly before any positions are read.
			new SequenceLayoutFactory().createDiagramLayout(view.DiagramService).layoutAll();
			IDiagramElement[] objects = new IDiagramElement[2];
			int i = 0;
			// Object elements are gathered in AllElements order, with the actor expected first.
			foreach (IDiagramElement e in ((DiagramService)view.DiagramService).AllElements)
				if (e.ElementReference.getUniqueName().getMetaclass() == "Object")
					objects[i++] = e;
			Assert.Equal("actor", objects[0].getEntityProperty("@stereotype"));
			Rectangle actor = objects[0].Shape.DisplayBox, shape = objects[1].Shape.DisplayBox;
			Assert.Equal(actor.Top, shape.Top);
			// After layout the object must lie to the right of the actor, with a gap of 1 to 100
			// pixels.
			Assert.InRange(shape.Left - actor.Right, 1, 100);
			using (Bitmap png = ((DiagramView)view).render())
				Assert.NotEqual(Color.White.ToArgb(), png.GetPixel(shape.Left, shape.Top + 10).ToArgb());
		}

		[Fact]
		public void ViewSwitchesBetweenSequenceAndCollaboration()
		{
			ReferenceCollection diagram = Create("$create_sequence_diagram");
			DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			ActionContext context = new ActionContext(ActionUseArea.MainMenu, diagram);
			// Each action changes the diagram's ViewType, and the second switches it back.
			Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$diagram.interaction.show_as_collaboration"), context));
			Assert.Equal("Collaboration", diagram.getPropertyValue("ViewType"));
			Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$diagram.interaction.show_as_sequence"), context));
			Assert.Equal("Sequence", diagram.getPropertyValue("ViewType"));
		}

		/// <summary>
		/// Lifelines with an initial message, a call with a return, a self message, a message in a
		/// statement block and a creation: each numbered below the initial one, in the order added,
		/// and renumbered when one of them is deleted.
		/// </summary>
		[Fact]
		public void MessagesAndBlocksAreNumberedAndRenumberedAfterADelete()
		{
			// setupModel wraps the new diagram in an SDA model, whose Factory builds the
			// lifelines, messages and blocks below.
			SdaModel model = SdaModelAccess.Instance.setupModel(Create("$create_sequence_diagram"));
			SdaObject user = Lifeline(model, "user"), cart = Lifeline(model, "cart"), store = Lifeline(model, "store");
			// The initial message is number 1; messages created under run nest below it as 1.1,
			// 1.2 and so on.
			SdaMessage run = model.Factory.createInitialMessage(user, cart);
			SdaMessage call = model.Factory.createMessage(run, store);
			call.Return = "price";
			SdaMessage self = model.Factory.createMessage(run, cart);
			// The block takes no number of its own: the message inside it continues run's sequence
			// as 1.3.
			SdaConditionalBranching block = model.Factory.createConditionalBranching(run);
			block.Expression = "price > 0";
			SdaMessage inner = model.Factory.createMessage(block, store);
			SdaMessage create = model.Factory.createMessage(run, Lifeline(model, "order"));
			create.Creation = true;

			Assert.Equal(new string[] { "1", "1.1", "1.2", "1.3", "1.4" }, new string[] { Number(run), Number(call), Number(self), Number(inner), Number(create) });
			Assert.Equal("price", call.Return);
			Assert.True(self.ToSelf);
			Assert.False(call.ToSelf);
			Assert.True(create.Creation);
			Assert.Equal("Conditional Block", ((SdaConditionalBranchingImpl)block).CorrespondingElement.getUniqueName().getMetaclass());
			Assert.Equal("price > 0", block.Expression);

			((SdaMessageImpl)call).CorrespondingElement.delete();
			Assert.Equal(new string[] { "1", "1.1", "1.2", "1.3" }, new string[] { Number(run), Number(self), Number(inner), Number(create) });
			// A negative result places 1.1 before 2.
			Assert.True(InteractionModelUtil.CompareSequenceNumbers(new int[] { 1, 1 }, new int[] { 2 }) < 0);
		}
	}
}
