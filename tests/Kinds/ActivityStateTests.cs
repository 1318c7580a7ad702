using System;
using System.Collections;
using System.Drawing;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Xunit;

namespace Elrevia.Together.Tests.Kinds
{
	/// <summary>Statechart and activity diagrams built through their modules' own actions.</summary>
	[Collection("Start")]
	public class ActivityStateTests
	{
		private ReferenceCollection m_diagram;
		private IDiagramView m_view;

		public ActivityStateTests()
		{
			Load(new DiagramBasicsModule(), "Module.Diagram.Basics");
			Load(new Elrevia.Together.DiagramStateChart.DiagramModule(), "Module.Diagram.StateChart");
			Load(new Elrevia.Together.DiagramActivity.DiagramModule(), "Module.Diagram.Activity");
			if (ActionsAccess.ActionRegistry == null)
				new Elrevia.Together.Actions.ActionManager();
		}

		private static void Load(ITogetherPlugin module, string name)
		{
			if (ModuleManagerAccess.Manager.FindModule(name) == null)
				module.OnLoad();
		}

		/// <summary>The diagram as its create action would make it, past the licence check that guards that action.</summary>
		private void Open(string diagramKind)
		{
			Entity project = ModelAccess.getInstance().CreateProject("Kinds" + Guid.NewGuid().ToString("N"), "csharp", System.IO.Path.GetTempPath());
			m_diagram = project.createChildReferenceCollection(diagramKind, null);
			m_view = DiagramManagerAccess.Manager.openDiagram(m_diagram.getUniqueName().getID());
		}

		/// <summary>Runs an action on the diagram: a node from the given menu, a link from the toolbox.</summary>
		private IDiagramElement Run(string actionId, ActionUseArea area, Rectangle bounds, IDiagramElement source, IDiagramElement destination)
		{
			ActionContext context = new ActionContext(area, m_diagram);
			context.Diagram = m_diagram;
			context.SetParameter("$bounds", bounds);
			if (source != null)
			{
				context.SetParameter("Source", source.ElementReference);
				context.SetParameter("Destination", destination.ElementReference);
			}
			if (!ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction(actionId), context))
				return null;
			IDiagramElement created = null;
			foreach (IDiagramElement e in ((DiagramService)m_view.DiagramService).AllElements)
				created = e;
			return created;
		}

		[Fact]
		public void StatechartLinksStartToEndButNotBack()
		{
			Open("State Diagram");
			IDiagramElement start = Run("$create_start", ActionUseArea.ContextMenu, new Rectangle(20, 20, 30, 30), null, null);
			IDiagramElement end = Run("$create_end", ActionUseArea.ContextMenu, new Rectangle(220, 40, 30, 30), null, null);
			Assert.IsType<Elrevia.Together.DiagramStateChart.Shapes.StartShape>(start.Shape);
			Assert.IsType<Elrevia.Together.DiagramStateChart.Shapes.EndShape>(end.Shape);
			Assert.Equal("Transition", Run("$create_transition_link", ActionUseArea.Diagram, Rectangle.Empty, start, end).Metaclass);
			Assert.Null(Run("$create_transition_link", ActionUseArea.Diagram, Rectangle.Empty, end, start));
		}

		[Fact]
		public void ActivityFlowsObjectsFromSignalsButNotFromDecisions()
		{
			Open("Activity Diagram");
			IDiagramElement decision = Run("$create_decision", ActionUseArea.CM, new Rectangle(20, 20, 40, 40), null, null);
			IDiagramElement send = Run("$create_signal_send", ActionUseArea.CM, new Rectangle(120, 20, 80, 40), null, null);
			IDiagramElement obj = Run("$create_object", ActionUseArea.CANVAS, new Rectangle(260, 20, 80, 40), null, null);
			Assert.IsType<Elrevia.Together.DiagramActivity.Shapes.DecisionShape>(decision.Shape);
			Assert.IsType<Elrevia.Together.DiagramActivity.Shapes.SignalSendingShape>(send.Shape);
			Assert.Equal("Object Flow", Run("$create_objectflow_link", ActionUseArea.TB, Rectangle.Empty, send, obj).Metaclass);
			Assert.Null(Run("$create_objectflow_link", ActionUseArea.TB, Rectangle.Empty, decision, obj));
		}
	}
}
