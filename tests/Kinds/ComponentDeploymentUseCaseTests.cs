using System;
using System.Drawing;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.InternalAPI.Diagram;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Xunit;

namespace Elrevia.Together.Tests.Kinds
{
	/// <summary>Component, deployment and use case diagrams built through their modules' own actions.</summary>
	[Collection("Start")]
	public class ComponentDeploymentUseCaseTests
	{
		private ReferenceCollection m_diagram;
		private IDiagramView m_view;

		public ComponentDeploymentUseCaseTests()
		{
			Load(new DiagramBasicsModule(), "Module.Diagram.Basics");
			Load(new Elrevia.Together.DiagramComponent.DiagramModule(), "Module.Diagram.Component");
			Load(new Elrevia.Together.DiagramDeployment.DiagramModule(), "Module.Diagram.Deployment");
			Load(new Elrevia.Together.DiagramUseCase.DiagramModule(), "Module.Diagram.UseCase");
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

		/// <summary>Runs an action as the palette tools do: a node on the diagram, a link with its source as subject, each with a fresh template.</summary>
		private IDiagramElement Run(string actionId, Rectangle bounds, IDiagramElement source, IDiagramElement destination)
		{
			ActionContext context = new ActionContext(ActionUseArea.CANVAS, source == null ? m_diagram : source.ElementReference);
			context.Diagram = m_diagram;
			context.Template = ModelAccess.getInstance().createReferenceCollectionTemplate();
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
		public void ComponentSupportsInterfaceButNotTheReverse()
		{
			Open("Component Diagram");
			IDiagramElement component = Run("$create_component", new Rectangle(20, 20, 120, 80), null, null);
			IDiagramElement iface = Run("$create_component_interface", new Rectangle(220, 20, 120, 80), null, null);
			Assert.Equal("interface", iface.getEntityProperty("@stereotype"));
			IDiagramElement supports = Run("$create_supports_link", Rectangle.Empty, component, iface);
			Assert.Equal("supports", supports.getEntityProperty("@stereotype"));
			Assert.Null(Run("$create_supports_link", Rectangle.Empty, iface, component));
		}

		[Fact]
		public void DeploymentNodesAggregateAndDrawAsCubes()
		{
			Open("Deployment Diagram");
			IDiagramElement node = Run("$create_node", new Rectangle(20, 20, 120, 80), null, null);
			IDiagramElement part = Run("$create_node", new Rectangle(220, 20, 120, 80), null, null);
			IDiagramElement link = Run("$create_aggregates_link", Rectangle.Empty, node, part);
			Assert.Equal("aggregation", link.getEntityProperty("@link"));
			Assert.Same(node.Shape, ((ILinkShape)link.Shape).SourceShape);
			using (Bitmap png = ((DiagramView)m_view).render())
				Assert.NotEqual(Color.White.ToArgb(), png.GetPixel(node.Shape.DisplayBox.Right - 2, node.Shape.DisplayBox.Y + 2).ToArgb());
		}

		[Fact]
		public void ActorCommunicatesWithUseCaseButIncludesNone()
		{
			Open("Use Case Diagram");
			IDiagramElement actor = Run("$create_actor", new Rectangle(20, 20, 60, 90), null, null);
			IDiagramElement useCase = Run("$create_usecase", new Rectangle(220, 20, 120, 60), null, null);
			IDiagramElement link = Run("$create_communicates_link", Rectangle.Empty, actor, useCase);
			Assert.Equal("communicate", link.getEntityProperty("@stereotype"));
			Assert.Same(useCase.Shape, ((ILinkShape)link.Shape).DestinationShape);
			Assert.Null(Run("$create_includes_link", Rectangle.Empty, actor, useCase));
		}
	}
}
