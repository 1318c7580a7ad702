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
	/// <summary>Sequence diagrams generated from C# methods by the round trip module (014).</summary>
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
				"\t\t\treturn total;\n\t\t}\n\t\tprivate void Log(int v) { }\n\t}\n" +
				"\tpublic class Adder\n\t{\n\t\tpublic int Add(int a, int b) { return Check(a) + b; }\n" +
				"\t\tprivate int Check(int v) { return v; }\n\t}\n}\n");
			HostSession.Start();
			HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>Runs the action, accepting the calls its dialog lists as the user does with OK.</summary>
		private static bool Accepting(IAction action, IActionContext context)
		{
			using (Timer timer = new Timer())
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
						if (form.Modal)
							((Button)form.Controls.Find("anOkButton", true)[0]).PerformClick();
				};
				timer.Start();
				return action.Apply(context);
			}
		}

		private ReferenceCollection Generate(string method)
		{
			IActionContext context = HostSession.Context(Path.GetFileName(m_folder) + ".Demo." + method);
			Assert.True(Accepting(ActionsAccess.ActionRegistry.GetAction("Sdr.GenerateSequenceDiagram"), context));
			ReferenceCollection diagram = null;
			foreach (ReferenceCollection d in ModelAccess.getInstance().Diagrams)
				if (d.getName() == method && d.Project == context.Subject.Project)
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
				ActionContext context = new ActionContext(ActionUseArea.CANVAS, add);
				context.Diagram = diagram;
				Assert.True(Accepting(ActionsAccess.ActionRegistry.GetAction("Sdr.AddCallsToSequenceDiagram"), context));
				Assert.Equal("Check(int):int", Child(add.Destination, "Message Link", 0).getPropertyValue("Operation"));
			}
			finally
			{
				options.setOption("SDR.MaxCallNestingNum", null);
			}
		}
	}
}
