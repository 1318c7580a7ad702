/*
 * Builds one diagram of each kind (state, activity, component, deployment and use case) in a new
 * C# project folder, and checks it only through the registered actions. Create opens the project,
 * runs the kind's create action, and keeps the new diagram and its open view in fields. Run and
 * Link then execute palette actions as undoable actions against that diagram and read the created
 * element back from the view. Property finds an inspector property by name, so editors and
 * rejected values can be checked. AssertDrawn and AssertFilled render the view to a bitmap and
 * sample its pixels. Each test calls Create first, since the other helpers read m_diagram and
 * m_view.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.Inspector.PropertyManagerAccess;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Kinds
{
	/// <summary>
	/// Each diagram kind made through its module's own actions after the program's start: its create
	/// action (from behind the licence check, which refuses here), one of each node and link kind its
	/// palette offers, a link its rules forbid, its property editors, and its drawing.
	/// </summary>
	[Collection("Start")]
	public class DiagramKindsTests : IDisposable
	{
		/// <summary>
		/// A new folder for each test instance, named from a fresh GUID; Dispose closes the project
		/// and then deletes the folder with everything in it.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "kinds-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Set by Create and read by Run as the diagram that new nodes and links go into; it stays
		/// null until Create has run.
		/// </summary>
		private ReferenceCollection m_diagram;
		private IDiagramView m_view;

		public DiagramKindsTests()
		{
			Directory.CreateDirectory(m_folder);
			// The project file is named after the folder, as kinds-<guid>.csproj, and holds only
			// an empty SDK-style project element with no items.
			File.WriteAllText(Path.Combine(m_folder, Path.GetFileName(m_folder) + ".csproj"), "<Project Sdk=\"Microsoft.NET.Sdk\" />");
			HostSession.Start();
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		private static ActionContext Context(IAction action, Element subject)
		{
			// The context is built on the action's first declared use area, or on the canvas when
			// it declares none; the cast means every action passed here must derive from
			// AbstractAction.
			IList areas = ((AbstractAction)action).UseAreas;
			return new ActionContext(areas.Count > 0 ? (ActionUseArea)areas[0] : ActionUseArea.CANVAS, subject);
		}

		/// <summary>The diagram kind's create action, which the licence refuses here, applied from behind that check.</summary>
		private void Create(string actionId, string kind)
		{
			Entity project = HostSession.OpenProject(m_folder);
			IAction action = ActionsAccess.ActionRegistry.GetAction(actionId);
			ActionContext context = Context(action, project);
			// With the licence refusing, CanApply is false, yet Apply must still run and report
			// success; PostApply is then called after Apply returns, in the order of an action's
			// steps.
			Assert.False(action.CanApply(context));
			Assert.True(action.Apply(context));
			action.PostApply(context);
			// The last ReferenceCollection among the project's children is kept as the new
			// diagram; if there is none, m_diagram stays null and the next line fails on it.
			foreach (Element e in project.getChildEntities())
				if (e is ReferenceCollection)
					m_diagram = (ReferenceCollection)e;
			Assert.Equal(kind, m_diagram.getUniqueName().getMetaclass());
			// The diagram is opened by its ID, and Run later reads created elements back from this
			// view's DiagramService.
			m_view = DiagramManagerAccess.Manager.openDiagram(m_diagram.getUniqueName().getID());
		}

		/// <summary>A node in the given place (inside a parent node when one is given) or a link between two elements, as its palette tool runs it; null when refused.</summary>
		private IDiagramElement Run(string actionId, int x, int y, int w, int h, IDiagramElement parent = null, IDiagramElement destination = null)
		{
			IAction action = ActionsAccess.ActionRegistry.GetAction(actionId);
			// A member or link runs on its parent's model element (for a link, the parent is the
			// source); anything else runs on the diagram itself.
			ActionContext context = Context(action, parent == null ? (Element)m_diagram : parent.ElementReference);
			context.Diagram = m_diagram;
			// Each run gets a new reference-collection template from the model, along with the
			// diagram the action works in.
			context.Template = ModelAccess.getInstance().createReferenceCollectionTemplate();
			// Node actions read their place and size from $bounds; Link passes an empty rectangle,
			// because a link takes its ends from Source and Destination instead.
			context.SetParameter("$bounds", new Rectangle(x, y, w, h));
			// Only a link sets Source and Destination, both as model element references, so a link
			// call needs a non-null parent.
			if (destination != null)
			{
				context.SetParameter("Source", parent.ElementReference);
				context.SetParameter("Destination", destination.ElementReference);
			}
			// When ExecuteUndoableAction reports false, the action was refused and Run gives null;
			// the tests assert this with Assert.Null for each forbidden link.
			if (!ActionsUtil.ExecuteUndoableAction(action, context))
				return null;
			// The created element is the last one AllElements yields, so this relies on a new
			// element coming last in that sequence; if the view holds no elements, the result is
			// null.
			IDiagramElement created = null;
			foreach (IDiagramElement e in ((DiagramService)m_view.DiagramService).AllElements)
				created = e;
			return created;
		}

		private IDiagramElement Link(string actionId, IDiagramElement source, IDiagramElement destination)
		{
			// A link has no bounds of its own, so it gets an empty rectangle, with source standing
			// as the parent.
			return Run(actionId, 0, 0, 0, 0, source, destination);
		}

		/// <summary>Every element has a shape that the diagram's picture shows: a node along its lower edge (a member anywhere in its box), a link about its middle.</summary>
		private void AssertDrawn(params IDiagramElement[] elements)
		{
			// The metaclass of each element with no non-white pixel in its sampled area is
			// collected, so one failure lists every undrawn kind at once.
			ArrayList missing = new ArrayList();
			using (Bitmap png = ((DiagramView)m_view).render())
				foreach (IDiagramElement e in elements)
				{
					// An element without a shape samples an empty rectangle, finds no pixel and is
					// listed as missing.
					Rectangle r = e.Shape == null ? Rectangle.Empty : e.Shape.DisplayBox;
					// A link samples a 7 by 7 square about its box's centre: for a display box at
					// (100, 40) sized 60 by 20, that is X 127 to 133 and Y 47 to 53.
					if (e is IDiagramLink)
						r = new Rectangle(r.X + r.Width / 2 - 3, r.Y + r.Height / 2 - 3, 7, 7);
					else if (e.Shape != null && ((IShape)e.Shape).Movable)
						r = Rectangle.FromLTRB(r.Left, r.Bottom - 3, r.Right, r.Bottom);
					bool drawn = false;
					// Both ranges are clipped to the bitmap, and both loops stop at the first
					// pixel whose ARGB differs from opaque white.
					for (int x = Math.Max(r.Left, 0); x < Math.Min(r.Right, png.Width) && !drawn; x++)
						for (int y = Math.Max(r.Top, 0); y < Math.Min(r.Bottom, png.Height) && !drawn; y++)
							drawn = png.GetPixel(x, y).ToArgb() != Color.White.ToArgb();
					if (!drawn)
						missing.Add(e.Metaclass);
				}
			Assert.Empty(missing);
		}

		/// <summary>Solid shapes are filled, in the black their create actions give them.</summary>
		private void AssertFilled(params IDiagramElement[] elements)
		{
			// Only the pixel at the centre of each display box is read, with integer division
			// rounding down; a 20 by 20 start at (240, 20) is read at (250, 30). Each element
			// given here must have a shape.
			using (Bitmap png = ((DiagramView)m_view).render())
				foreach (IDiagramElement e in elements)
				{
					Rectangle r = e.Shape.DisplayBox;
					Assert.True(png.GetPixel(r.X + r.Width / 2, r.Y + r.Height / 2).ToArgb() == Color.Black.ToArgb(), e.Metaclass + " is not filled");
				}
		}

		private static IProperty Property(IDiagramElement e, string name)
		{
			// The result is the first property of the element's entity whose descriptor name
			// matches, or null; callers that read Descriptor or Value on it throw if the name is
			// not offered.
			foreach (IProperty p in PropertyManager.GetProperties(e.ElementReference.getEntity()))
				if (p.Descriptor.PropertyName == name)
					return p;
			return null;
		}

		/// <summary>
		/// History, internal transition and deferred event are made inside the state by passing it
		/// as parent. A transition from end to start must be refused, while start to state is
		/// accepted. Start, end and both bars must be filled black.
		/// </summary>
		[Fact]
		public void StatechartDiagram()
		{
			Create("$create_statechart_diagram", "State Diagram");
			IDiagramElement state = Run("$create_state", 20, 20, 160, 100);
			IDiagramElement start = Run("$create_start", 240, 20, 20, 20);
			IDiagramElement end = Run("$create_end", 320, 20, 20, 20);
			IDiagramElement history = Run("$create_history", 40, 60, 30, 30, state);
			IDiagramElement hbar = Run("$create_hfork", 20, 160, 120, 10);
			IDiagramElement vbar = Run("$create_vfork", 240, 140, 10, 80);
			IDiagramElement inner = Run("$create_internal_transition", 0, 0, 0, 0, state);
			IDiagramElement deferred = Run("$create_deferred_event", 0, 0, 0, 0, state);
			Assert.Equal(new[] { "Internal Transition", "Deferred Event" }, new[] { inner.Metaclass, deferred.Metaclass });
			IDiagramElement transition = Link("$create_transition_link", state, end);
			Assert.NotNull(Link("$create_transition_link", start, state));
			Assert.Null(Link("$create_transition_link", end, start));
			Assert.Equal("$editor.boolean", Property(history, "$deep").Descriptor.EditorId);
			AssertDrawn(state, start, end, history, hbar, vbar, inner, deferred, transition);
			AssertFilled(start, end, hbar, vbar);
		}

		/// <summary>
		/// The swimlane must come back with its own SwimLaneShape, and an object flow from a
		/// decision to an object is refused. A $name set through the inspector property is read
		/// back from the entity.
		/// </summary>
		[Fact]
		public void ActivityDiagram()
		{
			Create("$create_activity_diagram", "Activity Diagram");
			IDiagramElement activity = Run("$create_activity", 20, 20, 140, 60);
			IDiagramElement decision = Run("$create_decision", 220, 20, 40, 40);
			IDiagramElement receipt = Run("$create_signal_receipt", 20, 120, 120, 50);
			IDiagramElement send = Run("$create_signal_send", 220, 120, 120, 50);
			IDiagramElement obj = Run("$create_object", 20, 220, 100, 50);
			IDiagramElement state = Run("$create_state", 220, 220, 120, 60);
			IDiagramElement start = Run("$create_start", 400, 20, 20, 20);
			IDiagramElement end = Run("$create_end", 400, 80, 20, 20);
			IDiagramElement history = Run("$create_history", 240, 240, 30, 30, state);
			IDiagramElement hbar = Run("$create_hfork", 20, 320, 120, 10);
			IDiagramElement vbar = Run("$create_vfork", 400, 220, 10, 80);
			IDiagramElement lane = Run("$create_swimline", 480, 20, 160, 300);
			Assert.IsType<Elrevia.Together.DiagramActivity.Shapes.SwimLaneShape>(lane.Shape);
			IDiagramElement flow = Link("$create_objectflow_link", send, obj);
			IDiagramElement transition = Link("$create_transition_link", start, activity);
			Assert.Null(Link("$create_objectflow_link", decision, obj));
			Property(activity, "$name").Value = "pay";
			Assert.Equal("pay", activity.getEntityProperty("$name"));
			AssertDrawn(activity, decision, receipt, send, obj, state, start, end, history, hbar, vbar, lane, flow, transition);
		}

		/// <summary>
		/// A supports link gets the stereotype supports and goes only from component to interface:
		/// the reversed link is refused, and canSetParticipants on the created link agrees both
		/// ways. The stereotype combo offers interface, yet setting it on a component throws
		/// InvalidOperationException.
		/// </summary>
		[Fact]
		public void ComponentDiagram()
		{
			Create("$create_component_diagram", "Component Diagram");
			IDiagramElement component = Run("$create_component", 20, 20, 140, 80);
			IDiagramElement iface = Run("$create_component_interface", 240, 20, 120, 80);
			IDiagramElement subsystem = Run("$create_subsystem", 20, 160, 200, 140);
			Assert.Equal("interface", iface.getEntityProperty("@stereotype"));
			IDiagramElement supports = Link("$create_supports_link", component, iface);
			Assert.Equal("supports", supports.getEntityProperty("@stereotype"));
			IDiagramElement dependency = Link("$create_dependency_link", subsystem, component);
			Assert.Null(Link("$create_supports_link", iface, component));
			Link rerouted = (Link)supports.ElementReference.getEntity();
			Assert.True(rerouted.canSetParticipants(component.ElementReference.getEntity(), iface.ElementReference.getEntity()));
			Assert.False(rerouted.canSetParticipants(iface.ElementReference.getEntity(), component.ElementReference.getEntity()));
			Assert.Contains<object>("interface", ((ComboBoxEditor)PropertyManager.GetEditor(Property(component, "@stereotype").Descriptor.EditorId)).Values.Cast<object>());
			Assert.Throws<InvalidOperationException>(() => Property(component, "@stereotype").Value = "interface");
			AssertDrawn(component, iface, subsystem, supports, dependency);
		}

		/// <summary>
		/// Two nodes are joined by an aggregates link, whose link property is aggregation and whose
		/// line style has a start decoration. Aggregating a node with an interface is refused.
		/// </summary>
		[Fact]
		public void DeploymentDiagram()
		{
			Create("$create_deployment_diagram", "Deployment Diagram");
			IDiagramElement node = Run("$create_node", 20, 20, 140, 80);
			IDiagramElement part = Run("$create_node", 260, 20, 140, 80);
			IDiagramElement component = Run("$create_component", 20, 160, 140, 80);
			IDiagramElement iface = Run("$create_component_interface", 260, 160, 120, 80);
			IDiagramElement aggregates = Link("$create_aggregates_link", node, part);
			Assert.Equal("aggregation", aggregates.getEntityProperty("@link"));
			Assert.NotNull(((Elrevia.Together.DiagramBasics.Shapes.Link.LinkShape)aggregates.Shape).LinkStyle.StartDecoration);
			IDiagramElement association = Link("$create_association_link", component, node);
			IDiagramElement supports = Link("$create_supports_link", component, iface);
			Assert.Null(Link("$create_aggregates_link", node, iface));
			Assert.NotNull(Property(node, "$type"));
			AssertDrawn(node, part, component, iface, aggregates, association, supports);
		}

		/// <summary>
		/// The extension point is made inside the use case. An abstract value outside the editor's
		/// choices throws and leaves $abstract unset, the link between two actors has the
		/// Generalization Link metaclass, and an includes link from an actor is refused.
		/// </summary>
		[Fact]
		public void UseCaseDiagram()
		{
			Create("$create_use_case_diagram", "Use Case Diagram");
			IDiagramElement actor = Run("$create_actor", 20, 20, 60, 90);
			IDiagramElement useCase = Run("$create_usecase", 200, 20, 140, 70);
			IDiagramElement included = Run("$create_usecase", 200, 160, 140, 70);
			IDiagramElement boundary = Run("$create_system_boundary", 420, 20, 200, 200);
			IDiagramElement point = Run("$create_extension_point", 0, 0, 0, 0, useCase);
			IDiagramElement communicates = Link("$create_communicates_link", actor, useCase);
			Assert.Equal("communicate", communicates.getEntityProperty("@stereotype"));
			IDiagramElement extends = Link("$create_extends_link", included, useCase);
			IDiagramElement includes = Link("$create_includes_link", useCase, included);
			IDiagramElement parent = Run("$create_actor", 20, 200, 60, 90);
			IDiagramElement generalization = Link("$create_generalization_link", actor, parent);
			Assert.Equal("Generalization Link", generalization.Metaclass);
			Assert.Null(Link("$create_includes_link", actor, useCase));
			Assert.Throws<InvalidOperationException>(() => Property(useCase, "$abstract").Value = "sometimes");
			Assert.Null(useCase.getEntityProperty("$abstract"));
			Assert.Contains<object>("actor", ((ComboBoxEditor)PropertyManager.GetEditor(Property(useCase, "@stereotype").Descriptor.EditorId)).Values.Cast<object>());
			AssertDrawn(actor, useCase, included, boundary, point, parent, communicates, extends, includes, generalization);
		}
	}
}
