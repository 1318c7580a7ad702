using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.DiagramInteraction.Shapes;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Interaction
{
	/// <summary>Sequence diagrams generated from C# methods by the round trip module (Sdr).</summary>
	[Collection("Start")]
	public class SdrTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "sdr-" + Guid.NewGuid().ToString("N"));

		public SdrTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Calc.cs"),
				"namespace Demo\n{\n\tpublic class Calc\n\t{\n\t\tprivate Adder adder = new Adder();\n" +
				"\t\tpublic int Run(int n)\n\t\t{\n\t\t\tint total = 0;\n\t\t\tfor (int i = 0; i < n; i++)\n\t\t\t{\n" +
				"\t\t\t\tif (i % 2 == 0)\n\t\t\t\t\ttotal = adder.Add(total, i);\n\t\t\t\telse\n\t\t\t\t\tLog(total);\n\t\t\t}\n" +
				"\t\t\treturn total;\n\t\t}\n\t\tprivate void Log(int v) { }\n" +
				"\t\tpublic int Make()\n\t\t{\n\t\t\tAdder made = new Adder();\n\t\t\treturn made.Add(1, 2);\n\t\t}\n\t}\n" +
				"\tpublic class Adder\n\t{\n\t\tpublic int Add(int a, int b) { return Check(a) + b; }\n" +
				"\t\tprivate int Check(int v) { return v; }\n\t}\n}\n");
			File.WriteAllText(Path.Combine(m_folder, "Shop.cs"),
				"namespace Demo\n{\n\tpublic class Order\n\t{\n\t\tpublic Order() { }\n\t\tpublic void Add(int n) { }\n\t}\n" +
				"\tpublic class Inventory\n\t{\n\t\tpublic bool Has(int n) { return n > 0; }\n\t}\n" +
				"\tpublic class OrderService\n\t{\n\t\tprivate Inventory inventory = new Inventory();\n\t\tpublic Order Place(int n)\n\t\t{\n" +
				"\t\t\tOrder o = new Order();\n\t\t\tif (inventory.Has(n))\n\t\t\t\to.Add(n);\n" +
				"\t\t\tfor (int i = 0; i < n; i++)\n\t\t\t\to.Add(i);\n\t\t\treturn o;\n\t\t}\n\t\tpublic void Idle() { }\n\t}\n}\n");
			HostSession.Start();
			HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>The title and OK button of each dialog accepted.</summary>
		private readonly System.Collections.ArrayList m_dialogs = new System.Collections.ArrayList();

		/// <summary>Runs the action, accepting what its dialog shows as the user does with OK.</summary>
		private bool Accepting(IAction action, IActionContext context)
		{
			using (Timer timer = new Timer())
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
						if (form.Modal)
						{
							m_dialogs.Add(form.Text + "|" + ((Button)form.AcceptButton).Text);
							((Button)form.AcceptButton).PerformClick();
						}
				};
				timer.Start();
				return action.Apply(context);
			}
		}

		/// <summary>Runs the action from the start on the element, answering each dialog it opens with the button the user presses.</summary>
		private static string Running(string actionId, Entity element, Func<Form, Button> answer)
		{
			return Answering(() => HostSession.Run(actionId, element.getUniqueName().getID().ToString()), answer);
		}

		/// <summary>Runs the job, answering each dialog it opens with the button the user presses.</summary>
		internal static T Answering<T>(Func<T> job, Func<Form, Button> answer)
		{
			using (Timer timer = new Timer())
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
						if (form.Modal && form.Visible)
							answer(form).PerformClick();
				};
				timer.Start();
				return job();
			}
		}

		internal static T Find<T>(Control parent, string text = null) where T : Control
		{
			foreach (Control control in parent.Controls)
			{
				T found = control is T && (text == null || control.Text == text) ? (T)control : Find<T>(control, text);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>The diagram generated from the method, past the licence check of the action's CanApply.</summary>
		private ReferenceCollection Generate(string method, string name = null)
		{
			IActionContext context = HostSession.Context(Path.GetFileName(m_folder) + ".Demo." + method);
			IAction action = ActionsAccess.ActionRegistry.GetAction("Sdr.GenerateSequenceDiagram");
			Assert.False(action.CanApply(context));
			Assert.True(Accepting(action, context));
			return Diagram(context, name ?? method);
		}

		/// <summary>The diagram generated from the element named, past the licence check of the action's CanApply, its dialog accepted.</summary>
		internal static ReferenceCollection Generated(string element, string name)
		{
			IActionContext context = HostSession.Context(element);
			IAction action = ActionsAccess.ActionRegistry.GetAction("Sdr.GenerateSequenceDiagram");
			Assert.False(action.CanApply(context));
			Assert.True(Answering(() => action.Apply(context), form => (Button)form.AcceptButton));
			return Diagram(context, name);
		}

		private static ReferenceCollection Diagram(IActionContext context, string name)
		{
			ReferenceCollection diagram = null;
			foreach (ReferenceCollection d in ModelAccess.getInstance().Diagrams)
				if (d.getName() == name && d.Project == context.Subject.Project)
					diagram = d;
			return diagram;
		}

		private static Entity Child(Entity parent, string metaclass, int index)
		{
			foreach (Entity e in parent.getChildEntities())
				if (e.getUniqueName().getMetaclass() == metaclass && index-- == 0)
					return e;
			return null;
		}

		private static string Target(Entity element)
		{
			return ((Link)Child(element, "Dependency Link", 0)).Destination.getName();
		}

		/// <summary>
		/// Calc.Run, traced: the actor calls Run on a Calc object, whose activation holds the for
		/// loop (with its if and else blocks) and then, in order, the call to the Adder object and
		/// the self call to Log; each message is bound to its operation, each object to its class.
		/// </summary>
		[Fact]
		public void GeneratedDiagramShowsLifelinesNestedCallsAndBlocksInOrder()
		{
			ReferenceCollection diagram = Generate("Calc.Run");
			Assert.Equal("Sequence", diagram.getPropertyValue("ViewType"));

			Entity actor = Child(diagram, "Object", 0), calc = Child(diagram, "Object", 1), adder = Child(diagram, "Object", 2);
			Assert.Equal(new string[] { "Calc", "Adder" }, new string[] { Target(calc), Target(adder) });
			Entity run = Child(Child(actor, "Activation", 0), "Message Link", 0);
			Assert.Equal("Run(int):int", run.getPropertyValue("Operation"));
			Entity body = Child(calc, "Activation", 0);
			Assert.Same(body, ((Link)run).Destination);

			Entity loop = Child(body, "Conditional Block", 0);
			Assert.Equal("for", loop.getPropertyValue("StatementType"));
			Assert.Equal("int i = 0;i < n;i++", loop.getPropertyValue("StatementExpression"));
			Assert.Equal("i % 2 == 0", Child(loop, "Conditional Block", 0).getPropertyValue("StatementExpression"));
			Assert.Equal("else", Child(loop, "Conditional Block", 1).getPropertyValue("StatementType"));

			Link add = (Link)Child(Child(loop, "Conditional Block", 0), "Message Link", 0), log = (Link)Child(Child(loop, "Conditional Block", 1), "Message Link", 0);
			Assert.Equal(new string[] { "Add(int,int):int", "1", "Log(int):void", "2" },
				new string[] { add.getPropertyValue("Operation"), add.getPropertyValue("OrderNumber"), log.getPropertyValue("Operation"), log.getPropertyValue("OrderNumber") });
			Assert.Same(adder, add.Destination.getParent());
			Assert.Same(log.Source, log.Destination.getParent());
			Assert.Equal("Add", Target(add));
		}

		private static IShape Shape(IDiagramView view, ReferenceCollection diagram, Entity element)
		{
			return view.DiagramService.getDiagramElement(diagram.findReference(element.getUniqueName().getID()).getUniqueName().getID()).Shape;
		}

		/// <summary>
		/// Generated one call deep, Calc.Run's diagram is laid out on opening and draws its lifelines
		/// and activation bars; Run, Add and the self call Log run down the diagram in that order
		/// below the for block, Run and Add drawn level from the caller's bar to the callee's bar on
		/// the next lifeline.
		/// Adding the calls of the Add message then puts Adder's self call to Check under Add's
		/// activation.
		/// </summary>
		[Fact]
		public void GeneratedDiagramIsDrawnAndExtendedByTheCallsOfAMessage()
		{
			IConfigLevel options = ConfigAccess.getInstance().getDefaultLevel();
			options.setOption("SDR.MaxCallNestingNum", "1");
			try
			{
				ReferenceCollection diagram = Generate("Calc.Run");
				IDiagramView view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
				Entity loop = Child(Child(Child(diagram, "Object", 1), "Activation", 0), "Conditional Block", 0);
				Link[] messages = { (Link)Child(Child(Child(diagram, "Object", 0), "Activation", 0), "Message Link", 0),
					(Link)Child(Child(loop, "Conditional Block", 0), "Message Link", 0), (Link)Child(Child(loop, "Conditional Block", 1), "Message Link", 0) };
				using (Bitmap png = ((DiagramView)view).render())
				{
					Func<int, int, bool> ink = (x, y) => png.GetPixel(x, y).ToArgb() != Color.White.ToArgb();
					int[] rows = new int[3], lifelines = new int[3];
					for (int i = 0; i < 3; i++)
					{
						Rectangle box = Shape(view, diagram, Child(diagram, "Object", i)).DisplayBox;
						bool lifeline = false;
						lifelines[i] = box.Left + box.Width / 2;
						for (int y = box.Top + box.Height / 2; y < box.Bottom; y++)
							lifeline |= ink(lifelines[i], y);
						Assert.True(lifeline);
					}
					for (int i = 0; i < 3; i++)
					{
						ILinkShape arrow = (ILinkShape)Shape(view, diagram, messages[i]);
						Rectangle from = Shape(view, diagram, messages[i].Source).DisplayBox, to = Shape(view, diagram, messages[i].Destination).DisplayBox;
						foreach (Rectangle bar in new Rectangle[] { from, to })
							Assert.True(ink(bar.Left, bar.Top + bar.Height / 2) && ink(bar.Left + ActivationShape.minWidth, bar.Top + bar.Height / 2));
						rows[i] = arrow.SourcePoint.Y;
						if (i < 2)
						{
							Assert.Equal(new Point[] { new Point(from.Left + ActivationShape.minWidth, to.Top), new Point(to.Left, to.Top) }, new Point[] { arrow.SourcePoint, arrow.DestinationPoint });
							Assert.True(ink((from.Right + to.Left) / 2, to.Top));
							if (i == 0)
								Assert.InRange(lifelines[i] - from.Left, 7, 8);
							Assert.InRange(lifelines[i + 1] - to.Left, 7, 8);
						}
					}
					Rectangle block = Shape(view, diagram, loop).DisplayBox, branch = Shape(view, diagram, messages[1].Source).DisplayBox;
					Assert.True(rows[0] < block.Top && rows[1] < rows[2] && rows[2] < block.Bottom, string.Join(",", rows));
					Assert.InRange(rows[1], branch.Top, branch.Bottom);
				}

				Link add = messages[1];
				Assert.Null(Child(add.Destination, "Message Link", 0));
				IActionContext context = HostSession.Context(add.getUniqueName().getID().ToString());
				IAction extend = ActionsAccess.ActionRegistry.GetAction("Sdr.AddCallsToSequenceDiagram");
				Assert.False(extend.CanApply(context));
				Assert.True(Accepting(extend, context));
				Assert.Equal("Check(int):int", Child(add.Destination, "Message Link", 0).getPropertyValue("Operation"));
			}
			finally
			{
				options.setOption("SDR.MaxCallNestingNum", null);
			}
		}

		/// <summary>The dialog lists the calls under its own title and buttons.</summary>
		[Fact]
		public void CallListDialogShowsItsTitleAndButtons()
		{
			Generate("Calc.Run");
			Assert.Equal("Generate Sequence Diagram|OK", m_dialogs[0]);
		}

		private static Entity Message(Entity activation, int index)
		{
			return Child(activation, "Message Link", index);
		}

		/// <summary>
		/// Calc.Make, which makes an Adder with its default constructor and calls it, kept in the
		/// model file: in a later run the diagram, its elements and their ids are there, a property
		/// set to null is still null, Make links to its diagram and the diagram's first message is
		/// bound to Make. Drawn then, the creation arrow runs level from Calc's bar to the head of
		/// the made object, which stands lower than the others, and the call that follows runs from
		/// Calc's bar to the next bar on Adder's lifeline; the messages are numbered.
		/// </summary>
		[Fact]
		public void GeneratedDiagramIsKeptAndDrawnInALaterRun()
		{
			ReferenceCollection diagram = Generate("Calc.Make");
			Entity calc = Child(diagram, "Object", 1), made = Child(diagram, "Object", 2);
			Entity body = Child(calc, "Activation", 0);
			int[] ids = { diagram.getUniqueName().getID(), calc.getUniqueName().getID(), made.getUniqueName().getID(),
				Message(body, 0).getUniqueName().getID(), Message(body, 1).getUniqueName().getID() };
			Entity first = Message(Child(Child(diagram, "Object", 0), "Activation", 0), 0);
			first.setPropertyValue("Ref_Chain_Number", null);

			HostSession.CloseProject();
			HostSession.OpenProject(m_folder);

			diagram = (ReferenceCollection)ModelAccess.getInstance().findElement(ids[0]);
			Assert.Equal("Calc.Make", diagram.getName());
			calc = (Entity)ModelAccess.getInstance().findElement(ids[1]);
			made = (Entity)ModelAccess.getInstance().findElement(ids[2]);
			Link create = (Link)ModelAccess.getInstance().findElement(ids[3]), add = (Link)ModelAccess.getInstance().findElement(ids[4]);
			Assert.Same(made, create.Destination.getParent());
			Assert.Same(made, add.Destination.getParent());
			first = Message(Child(Child(diagram, "Object", 0), "Activation", 0), 0);
			Assert.True(first.hasProperty("Ref_Chain_Number"));
			Assert.Null(first.getPropertyValue("Ref_Chain_Number"));
			Entity make = (Entity)ModelAccess.getInstance().FindByName(Path.GetFileName(m_folder) + ".Demo.Calc.Make");
			Assert.Same(make, ((Link)Child(first, "Dependency Link", 0)).Destination);
			Assert.Equal("element://" + diagram.getUniqueName().getUin(), make.getPropertyValue("@url"));
			Assert.Equal("'<<create>>'", create.getPropertyValue("Operation"));

			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(ids[0]);
			Assert.Equal(new string[] { "1.1", "1.2" }, new string[] {
				diagram.findReference(ids[3]).getPropertyValue("SequenceNumber"), diagram.findReference(ids[4]).getPropertyValue("SequenceNumber") });
			Rectangle caller = Shape(view, diagram, calc).DisplayBox, head = Shape(view, diagram, made).DisplayBox;
			Rectangle bar = Shape(view, diagram, create.Source).DisplayBox;
			ILinkShape arrow = (ILinkShape)Shape(view, diagram, create), call = (ILinkShape)Shape(view, diagram, add);
			Assert.True(head.Top > caller.Top);
			Assert.Equal(new Point[] { new Point(bar.Left + ActivationShape.minWidth, arrow.SourcePoint.Y), new Point(head.Left, arrow.SourcePoint.Y) },
				new Point[] { arrow.SourcePoint, arrow.DestinationPoint });
			Assert.InRange(arrow.SourcePoint.Y, head.Top, head.Bottom);
			Rectangle to = Shape(view, diagram, add.Destination).DisplayBox;
			Assert.Equal(new Point[] { new Point(bar.Left + ActivationShape.minWidth, to.Top), new Point(to.Left, to.Top) },
				new Point[] { call.SourcePoint, call.DestinationPoint });
		}

		/// <summary>
		/// A method generated from twice: the second diagram, named after the first with "(1)",
		/// comes from the method although the first diagram has the method's dotted path.
		/// </summary>
		[Fact]
		public void GeneratingTwiceNumbersTheSecondDiagram()
		{
			ReferenceCollection first = Generate("Calc.Run");
			Assert.Equal(ModelAccess.QualifiedName(first), Path.GetFileName(m_folder) + ".Demo.Calc.Run");
			ReferenceCollection second = Generate("Calc.Run", "Calc.Run(1)");
			Assert.NotNull(second);
			Assert.Equal("Run", Target(Message(Child(Child(second, "Object", 0), "Activation", 0), 0)));
		}

		/// <summary>
		/// OrderService.Place, whose objects take more than a row, shown as a collaboration diagram,
		/// then drawn in a later run as it is and laid out: the objects stand apart, and each message
		/// shows its sequence number beside the link between its objects, inside the picture, which
		/// holds the whole diagram where it lies.
		/// </summary>
		[Fact]
		public void GeneratedDiagramShownAsCollaborationNumbersItsMessages()
		{
			ReferenceCollection diagram = Generate("OrderService.Place");
			DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$diagram.interaction.show_as_collaboration"),
				new ActionContext(ActionUseArea.MainMenu, diagram)));
			HostSession.CloseProject();
			HostSession.OpenProject(m_folder);
			diagram = (ReferenceCollection)ModelAccess.getInstance().findElement(diagram.getUniqueName().getID());
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			AssertObjectsApartAndMessagesNumbered(view, diagram);
			ActionContext context = new ActionContext(ActionUseArea.MainMenu, diagram);
			context.Diagram = diagram;
			ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$do_full_layout"), context);
			AssertObjectsApartAndMessagesNumbered(view, diagram);
		}

		/// <summary>The object whose lifeline holds the activation or block.</summary>
		private static Entity Owner(Element element)
		{
			while (element.getUniqueName().getMetaclass() != "Object")
				element = element.getParent();
			return (Entity)element;
		}

		private static void AssertObjectsApartAndMessagesNumbered(IDiagramView view, ReferenceCollection diagram)
		{
			Rectangle bounds = view.DiagramBounds;
			using (Bitmap png = ((DiagramView)view).render())
			{
				Func<Rectangle, Rectangle> drawn = r => new Rectangle(r.X - bounds.X, r.Y - bounds.Y, r.Width, r.Height);
				Func<int, int, bool> ink = (x, y) => png.GetPixel(x, y).ToArgb() != Color.White.ToArgb();
				Rectangle[] objects = new Rectangle[4];
				for (int i = 0; i < objects.Length; i++)
				{
					objects[i] = Shape(view, diagram, Child(diagram, "Object", i)).DisplayBox;
					for (int j = 0; j < i; j++)
						Assert.False(objects[i].IntersectsWith(objects[j]), objects[i] + " " + objects[j]);
					Rectangle box = drawn(objects[i]);
					for (int x = box.Left + 1; i > 0 && x < box.Right - 1; x++)
						Assert.True(ink(x, box.Top), objects[i] + " " + bounds);
				}
				Entity body = Child(Child(diagram, "Object", 1), "Activation", 0);
				Entity[] messages = { Message(Child(Child(diagram, "Object", 0), "Activation", 0), 0), Message(body, 0), Message(body, 1),
					Message(Child(body, "Conditional Block", 0), 0), Message(Child(body, "Conditional Block", 1), 0) };
				for (int i = 0; i < messages.Length; i++)
				{
					Elrevia.Together.DiagramBasics.Shapes.Node.ContainerNodeShape shape = (Elrevia.Together.DiagramBasics.Shapes.Node.ContainerNodeShape)Shape(view, diagram, messages[i]);
					string label = null;
					foreach (IShape part in shape.Shapes)
						label = part is ITextShape ? ((ITextShape)part).Text : label;
					Assert.StartsWith(new string[] { "1:", "1.1:", "1.2:", "1.3:", "1.4:" }[i], label);
					Rectangle between = Rectangle.Union(Shape(view, diagram, Owner(((Link)messages[i]).Source)).DisplayBox,
						Shape(view, diagram, Owner(((Link)messages[i]).Destination)).DisplayBox);
					between.Inflate(60, 60);
					Assert.True(between.IntersectsWith(shape.DisplayBox), label + " " + shape.DisplayBox + " " + between);
					Assert.True(new Rectangle(Point.Empty, png.Size).Contains(drawn(shape.DisplayBox)), label + " " + shape.DisplayBox + " " + bounds);
				}
			}
		}

		/// <summary>
		/// On the open diagram: a statement block of the kind chosen in its dialog is made in Calc's
		/// activation; a class made for Calc's object is what the object instantiates; and the
		/// condition of the for block opens for editing.
		/// </summary>
		[Fact]
		public void StatementBlockClassForObjectAndConditionEditRunOnTheOpenDiagram()
		{
			ReferenceCollection diagram = Generate("Calc.Run");
			DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			Entity calc = Child(diagram, "Object", 1), body = Child(calc, "Activation", 0);
			Entity loop = Child(body, "Conditional Block", 0);

			ActionContext context = new ActionContext(ActionUseArea.Diagram, body);
			context.Diagram = diagram;
			context.Template = ModelAccess.getInstance().createReferenceCollectionTemplate();
			context.SetParameter("$bounds", new Rectangle(300, 400, 80, 40));
			Assert.True(Accepting(ActionsAccess.ActionRegistry.GetAction("$create_statement_block"), context));
			Assert.Equal("Statement Block|OK", m_dialogs[1]);
			Entity block = Child(body, "Conditional Block", 1);
			Assert.Equal("if", block.getPropertyValue("StatementType"));

			context = new ActionContext(ActionUseArea.MainMenu, calc);
			context.Diagram = diagram;
			Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$create_class_for_object"), context));
			Entity made = (Entity)ModelAccess.getInstance().FindByName(Path.GetFileName(m_folder) + "." + calc.getPropertyValue("Instantiates"));
			Assert.Equal("Class", made.getUniqueName().getMetaclass());

			context = new ActionContext(ActionUseArea.MainMenu, loop);
			context.Diagram = diagram;
			Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$diagram.interaction.edit_contidion"), context));
		}
	

		/// <summary>
		/// Unlinking OrderService's object from its class asks, for the Place message, whether to keep
		/// its text; answered Unlink, the object has no class and the message no operation.
		/// </summary>
		[Fact]
		public void UnlinkClassAsksAndUnlinksTheMessages()
		{
			ReferenceCollection diagram = Generate("OrderService.Place");
			Entity service = Child(diagram, "Object", 1), place = Message(Child(Child(diagram, "Object", 0), "Activation", 0), 0);
			string asked = null;
			Assert.EndsWith("done", Running("$unlink_class", service, form =>
			{
				asked = form.Text + "|" + Find<Label>(form, "Message 1 calls Place(int):Order of Demo.OrderService: unlink it, or keep its text?").Text;
				return Find<Button>(form, "Unlink");
			}));
			Assert.StartsWith("Unlink Class|", asked);
			Assert.Null(Child(service, "Dependency Link", 0));
			Assert.Null(Child(place, "Dependency Link", 0));
			Assert.Equal("", place.getPropertyValue("Operation"));
		}

		/// <summary>
		/// The operation chooser on the Place message opens with Place chosen, OK ready and a Cancel
		/// button: cancelled, the message keeps Place; with Idle chosen, it calls Idle and only Idle.
		/// </summary>
		[Fact]
		public void ChosenOperationReplacesTheMessagesOperation()
		{
			ReferenceCollection diagram = Generate("OrderService.Place");
			Entity place = Message(Child(Child(diagram, "Object", 0), "Activation", 0), 0);
			System.Collections.ArrayList opened = new System.Collections.ArrayList();
			foreach (string chosen in new string[] { null, "Idle()" })
				Running("$diagram.interaction.choose_operation", place, form =>
				{
					TreeView tree = Find<TreeView>(form);
					opened.Add(tree.SelectedNode.Text + "|" + form.AcceptButton.DialogResult + "|" + ((Button)form.AcceptButton).Enabled + "|" + ((Button)form.CancelButton).Text + "|" + (form.ActiveControl == tree));
					if (chosen == null)
						return (Button)form.CancelButton;
					foreach (TreeNode node in tree.Nodes[0].Nodes)
						if (node.Text == chosen)
							tree.SelectedNode = node;
					return (Button)form.AcceptButton;
				});
			Assert.Equal(new object[] { "Place(int)|OK|True|Cancel|True", "Place(int)|OK|True|Cancel|True" }, opened.ToArray());
			Assert.Equal("Idle", Target(place));
			Assert.Null(Child(place, "Dependency Link", 1));
			Assert.Equal("Idle():void", place.getPropertyValue("Operation"));
		}

		/// <summary>A new operation added for the Place message is the message's one operation.</summary>
		[Fact]
		public void AddedOperationReplacesTheMessagesOperation()
		{
			ReferenceCollection diagram = Generate("OrderService.Place");
			Entity place = Message(Child(Child(diagram, "Object", 0), "Activation", 0), 0);
			Assert.EndsWith("done", HostSession.Run("$diagram.interaction.add_operation", place.getUniqueName().getID().ToString()));
			Assert.Equal("Operation1", Target(place));
			Assert.Null(Child(place, "Dependency Link", 1));
			Assert.Equal("Operation1():void", place.getPropertyValue("Operation"));
		}

		/// <summary>
		/// A class made from the start for the object Place creates: a constructor added on the
		/// creation message and a destructor on the last message to the object are written into
		/// Class1.cs, each message calls its new member and only it (the first stays a creation), and a
		/// later run reads the class and its constructor back, still called by the creation message.
		/// </summary>
		[Fact]
		public void ConstructorAndDestructorAddedForTheObjectsNewClassAreWrittenAndKept()
		{
			ReferenceCollection diagram = Generate("OrderService.Place");
			Entity body = Child(Child(diagram, "Object", 1), "Activation", 0);
			Link create = (Link)Message(body, 0), last = (Link)Message(Child(body, "Conditional Block", 1), 0);
			Assert.EndsWith("done", HostSession.Run("$create_class_for_object", Owner(create.Destination).getUniqueName().getID().ToString()));
			Assert.EndsWith("done", HostSession.Run("$diagram.interaction.add_constructor", create.getUniqueName().getID().ToString()));
			Assert.EndsWith("done", HostSession.Run("$diagram.interaction.add_destructor", last.getUniqueName().getID().ToString()));
			string nl = Environment.NewLine;
			Assert.Contains("\t\tpublic Class1()" + nl + "\t\t{" + nl + "\t\t}" + nl + "\t\t~Class1()" + nl, File.ReadAllText(Path.Combine(m_folder, "Class1.cs")));
			Assert.Equal(new object[] { "Constructor", "True", null, "Destructor", null },
				new object[] { ((Link)Child(create, "Dependency Link", 0)).Destination.getUniqueName().getMetaclass(), create.getPropertyValue("Creation"),
					Child(create, "Dependency Link", 1), ((Link)Child(last, "Dependency Link", 0)).Destination.getUniqueName().getMetaclass(), Child(last, "Dependency Link", 1) });

			HostSession.CloseProject();
			HostSession.OpenProject(m_folder);
			Entity made = (Entity)ModelAccess.getInstance().FindByName(Path.GetFileName(m_folder) + ".Demo.Class1");
			create = (Link)ModelAccess.getInstance().findElement(create.getUniqueName().getID());
			Assert.Same(Child(made, "Constructor", 0), ((Link)Child(create, "Dependency Link", 0)).Destination);
		}

		/// <summary>
		/// Loop headers written over two lines of a file with Windows line ends: the for and foreach
		/// blocks of Tally.Count show their headers on one line, with no carriage return left in them.
		/// </summary>
		[Fact]
		public void LoopHeadersOverTwoLinesOfACrlfFileShowNoLineBreak()
		{
			File.WriteAllText(Path.Combine(m_folder, "Tally.cs"),
				"namespace Demo\r\n{\r\n\tpublic class Tally\r\n\t{\r\n\t\tprivate Adder adder = new Adder();\r\n" +
				"\t\tpublic int Count(int n, int[] items)\r\n\t\t{\r\n\t\t\tint total = 0;\r\n" +
				"\t\t\tfor (int i = 0; i < n\r\n\t\t\t\t&& total < 100; i++)\r\n\t\t\t\ttotal = adder.Add(total, i);\r\n" +
				"\t\t\tforeach (int item in n > 0\r\n\t\t\t\t? items : items)\r\n\t\t\t\ttotal = adder.Add(total, item);\r\n" +
				"\t\t\treturn total;\r\n\t\t}\r\n\t}\r\n}\r\n");
			HostSession.OpenProject(m_folder);
			Entity body = Child(Child(Generate("Tally.Count"), "Object", 1), "Activation", 0);
			string loop = Child(body, "Conditional Block", 0).getPropertyValue("StatementExpression"), each = Child(body, "Conditional Block", 1).getPropertyValue("StatementExpression");
			Assert.DoesNotContain("\r", loop);
			Assert.DoesNotContain("\r", each);
			Assert.Equal(new string[] { "int i = 0;i < n && total < 100;i++", "Int32 item in n > 0 ? items : items" },
				new string[] { System.Text.RegularExpressions.Regex.Replace(loop, " +", " "), System.Text.RegularExpressions.Regex.Replace(each, " +", " ") });
		}

		/// <summary>
		/// Owner.Play calls Run on a dog typed by IDog, which extends IWalk and IRun, IRun extending
		/// IWalk too: the operation chooser on the Run message lists IWalk's Walk under IWalk, though
		/// IWalk is reached twice.
		/// </summary>
		[Fact]
		public void OperationChooserListsTheOperationsOfAnInterfaceReachedTwice()
		{
			File.WriteAllText(Path.Combine(m_folder, "Kennel.cs"),
				"namespace Demo\n{\n\tpublic interface IWalk { void Walk(); }\n\tpublic interface IRun : IWalk { void Run(); }\n" +
				"\tpublic interface IDog : IWalk, IRun { }\n" +
				"\tpublic class Owner\n\t{\n\t\tprivate IDog dog;\n\t\tpublic void Play() { dog.Run(); }\n\t}\n}\n");
			HostSession.OpenProject(m_folder);
			Entity run = Message(Child(Child(Generate("Owner.Play"), "Object", 1), "Activation", 0), 0);
			System.Collections.ArrayList listed = new System.Collections.ArrayList();
			Running("$diagram.interaction.choose_operation", run, form =>
			{
				foreach (TreeNode type in Find<TreeView>(form).Nodes)
				{
					string line = type.Text + ":";
					foreach (TreeNode node in type.Nodes)
						line += " " + node.Text;
					listed.Add(line);
				}
				return (Button)form.CancelButton;
			});
			Assert.Contains("Demo.IWalk: Walk()", listed.ToArray());
		}

		/// <summary>
		/// A free label given to the Ring message Door.Open sends is drawn after its number and
		/// operation, set off by " //".
		/// </summary>
		[Fact]
		public void MessageLabelIsDrawnApartFromItsOperation()
		{
			File.WriteAllText(Path.Combine(m_folder, "Door.cs"),
				"namespace Demo\n{\n\tpublic class Bell\n\t{\n\t\tpublic void Ring() { }\n\t}\n" +
				"\tpublic class Door\n\t{\n\t\tprivate Bell bell = new Bell();\n\t\tpublic void Open() { bell.Ring(); }\n\t}\n}\n");
			HostSession.OpenProject(m_folder);
			ReferenceCollection diagram = Generate("Door.Open");
			Entity ring = Message(Child(Child(diagram, "Object", 1), "Activation", 0), 0);
			ring.setPropertyValue("@label", "twice");
			HostSession.CloseProject();
			HostSession.OpenProject(m_folder);
			diagram = (ReferenceCollection)ModelAccess.getInstance().findElement(diagram.getUniqueName().getID());
			IDiagramView view = DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			Elrevia.Together.DiagramBasics.Shapes.Link.LinkShape shape = (Elrevia.Together.DiagramBasics.Shapes.Link.LinkShape)Shape(view, diagram, ring);
			Assert.Equal("1.1:Ring():void //twice", ((ITextShape)shape.LabelShapes[0]).Text);
		}
	}
}
